/*
 * Two-level picker for a MIDI keyboard: first the brand list from StaticData.hashtable["brands"],
 * then, after a brand is clicked, that brand's models. ResetBox(1) builds the brand buttons.
 * ResetBox(2) builds model toggles for the brand in MidiConfigListIndex, and toggling a model
 * writes both indices into StaticData. HideView can save the choice to PlayerPrefs and asks the
 * key config panel to reload. When the stored "IsUser_Defined" flag is true, opening the popup
 * resets both selections to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using LitJson;
public class PopupMidiSelect : UIbase 
{
	public Button BtnBack;
    public Button BtnBackOneList;
	public GameObject MidiSelectPanel;
    public GameObject MidiModelsPanel;
    public GameObject MidiSelectBox;
    public GameObject MidiModelsBox;
    public GameObject SelectItem;
    public GameObject ModelsItem;
    private int MidiConfigListIndex=0;
	private int MidiSelectIndex=0;
    private void Awake()
    {
        BtnBack.onClick.AddListener(() => {

			
            HideView();
		});
        BtnBackOneList.onClick.AddListener(() => 
        {
            ResetBox(1);

        });
    }

    void Start()
    {
        SelectItem.gameObject.SetActive(false);
    }
    void Update() 
    {

    }
	public override void ShowView()
    {
		// A missing flag is stored as "False" first, so the bool.Parse calls below get a value
		// they can parse.
		if (PlayerPrefs.GetString ("IsUser_Defined") == string.Empty)
			PlayerPrefs.SetString ("IsUser_Defined", "False");
		StaticData.MidiConfigListIndex = (bool.Parse(PlayerPrefs.GetString ("IsUser_Defined")))?0:StaticData.MidiConfigListIndex;
		StaticData.MidiSelectIndex = (bool.Parse(PlayerPrefs.GetString ("IsUser_Defined")))?0:StaticData.MidiSelectIndex;
        ResetBox(1);
        base.ShowView();
    }

    public override void HideView()
    {
		// The choice is written to PlayerPrefs only when StaticData equals the local indices, as
		// after a model toggle in this session. ResetBox and the key reload run either way.
		if (StaticData.MidiConfigListIndex == MidiConfigListIndex && StaticData.MidiSelectIndex == MidiSelectIndex) {
			PlayerPrefs.SetInt ("MidiSelectIndex", MidiSelectIndex);
			PlayerPrefs.SetInt ("MidiConfigListIndex", MidiConfigListIndex);
			PlayerPrefs.SetString ("IsUser_Defined", "False");
		}
		ResetBox(1);
		UIManage.Single.midiKeyConfigPanel.LoadMidiKey ();
        base.HideView(); 
    }
    /// <summary>
    /// 获取品牌列表初始化盒子
    /// </summary>
	public void ResetBox()
	{
		// Builds toggles for the models of the stored brand into the brand box. When the flag is
		// "True" the ticked index is the brand count minus one; otherwise it is the saved
		// MidiSelectIndex.
		ClearBoxAll(MidiSelectBox.transform);
		ArrayList midiConfigAl = StaticData.hashtable["brands"] as ArrayList;
		Hashtable midiConfigHt = midiConfigAl[StaticData.MidiConfigListIndex] as Hashtable;
		ArrayList midiData = midiConfigHt["models"] as ArrayList;
		StaticData.MidiSelectIndex = (bool.Parse(PlayerPrefs.GetString ("IsUser_Defined") == string.Empty ? "false" : PlayerPrefs.GetString ("IsUser_Defined")))?midiConfigAl.Count-1:PlayerPrefs.GetInt ("MidiSelectIndex");
		for (int i = 0; i < midiData.Count; i++)
		{
			GameObject go = Instantiate(SelectItem);
			go.SetActive (true);
			go.transform.SetParent (MidiSelectBox.transform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.GetComponent<Toggle>().isOn = StaticData.MidiSelectIndex==i;
			go.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (midiData[i] as Hashtable)["brandName"].ToString();
		}
	}
	/// <summary>
	/// 1会刷新选择所有品牌 2会刷新当前品牌下的所有乐器名称
	/// </summary>
	/// <param name="type">Type.</param>
	public void ResetBox(int type)
	{
		ArrayList midiConfigAl =  StaticData.hashtable["brands"] as ArrayList;
		// Type 1 shows the brand panel and marks the stored brand by activating the second child
		// under each button's first child.
		if (type == 1) {

			MidiSelectPanel.SetActive (true);
			MidiModelsPanel.SetActive (false);
			BtnBackOneList.gameObject.SetActive (false);
			ClearBoxAll (MidiSelectBox.transform);
			for (int i = 0; i < midiConfigAl.Count; i++)
			{
				Hashtable midiConfigHt = midiConfigAl[i] as Hashtable;
				ArrayList midiData = midiConfigHt["models"] as ArrayList;
				GameObject go = Instantiate(SelectItem);
				go.SetActive(true);
				go.transform.SetParent(MidiSelectBox.transform);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				// The index is kept in the object name and parsed back in the click handler rather
				// than capturing the loop variable.
				go.name = i.ToString();
				go.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = midiConfigHt ["brandName"].ToString ();
				go.transform.GetChild (0).GetChild (1).gameObject.SetActive (StaticData.MidiConfigListIndex == i);
                go.GetComponent<Button> ().onClick.AddListener(()=>{
					MidiConfigListIndex = int.Parse(go.name);
					ResetBox(2);
				});
			}


			return;
		}
		if (type == 2) {
			
			MidiSelectPanel.SetActive (false);
			MidiModelsPanel.SetActive (true);
			BtnBackOneList.gameObject.SetActive (true);
			ClearBoxAll(MidiModelsBox.transform);
			Hashtable midiConfigHt = midiConfigAl[MidiConfigListIndex] as Hashtable;
			ArrayList midiData = midiConfigHt["models"] as ArrayList;
			for (int i = 0; i < midiData.Count; i++)
			{
				Hashtable data = midiData [i] as Hashtable;
				GameObject go = Instantiate(ModelsItem);
				go.SetActive(true);
				go.transform.SetParent(MidiModelsBox.transform);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				go.name = i.ToString ();
				// The stored model is ticked only when this is the stored brand. isOn is set
				// before the listener is added, so it does not change StaticData.
				if(StaticData.MidiConfigListIndex == MidiConfigListIndex)
					go.GetComponent<Toggle> ().isOn = StaticData.MidiSelectIndex == i;
				go.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = data ["brandName"] .ToString ()+"-"+data["modelNum"].ToString ();
				// Any value change, including a toggle turning off, overwrites the global brand
				// and model indices with this row's.
				go.GetComponent<Toggle> ().onValueChanged.AddListener (delegate (bool isOn) {
					MidiSelectIndex = int.Parse (go.name);
					StaticData.MidiConfigListIndex = MidiConfigListIndex;
					StaticData.MidiSelectIndex = MidiSelectIndex;
				});
			}
			return;
		}
		// Any other type shows an error popup and logs it.
		UIManage.Single.popupCommonality.ShowView ("刷新未知的品牌列表");
		Debug.LogError("Not Resfet Box");
	}

    private void ClearBoxAll(Transform box)
    {
        // Clearing stops above index 0, leaving the first child in place.
        for (int i = box.childCount - 1; i > 0; i--)
        {
            Destroy(box.GetChild(i).gameObject);
        }

    }
}
