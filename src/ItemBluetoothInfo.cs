/*
 * One row in the Bluetooth device list, holding a device's name, id and list position and showing
 * whether it is connected. PopupBluetoothSelect clones it and calls Reset. Reset and SetState pick
 * the label text and colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBluetoothInfo : MonoBehaviour {
	public PopupBluetoothSelect MyParent;
	public Text TxtNickName;
	public Text TxtBtnState;
	public Button BtnMy;
	[SerializeField]
	private int Index = 0;
	private string deviceName;
	private string idstr;
	private bool IsLink;
	private const string MidiService = "03B80E5A-EDE8-4B33-A751-6CE34EC4C700";
	private const string MidiIO = "7772E5DB-3868-4112-A1A9-F2669D106BF3";
	private void Awake()
	{
		TxtNickName = transform.Find("Name").GetComponent<Text>();
		TxtBtnState = transform.Find("State").GetComponent<Text>();
		BtnMy = GetComponent<Button> ();
	}
	void Start () {
		
	}

	void Update () {
	}
	public void Reset(int index,string nickname,string idstr,bool Islink = false)
	{
		Index = index;
		this.deviceName = nickname;
		this.idstr = idstr;
		TxtNickName.text = deviceName; 
		IsLink = Islink;
		// The link flag passed in shows as connected only while StaticData.BlueIsConnect equals 1;
		// otherwise the row reads as not connected even when Islink is true.
		if(StaticData.BlueIsConnect == 1)
		{
			SetState(Islink);
		}
		else 
		{
			SetState(false);
		}
	}
	public void SetState(bool isConnected)
	{
		if (isConnected)
		{
			TxtBtnState.text = "已连接（点击断开）";
			TxtBtnState.color = new Color32(55, 255, 229, 255);
		}
		else 
		{
			TxtBtnState.text = "未连接（点击连接）";
			TxtBtnState.color = new Color32(137, 211, 238, 255);
		}
	}
	void LinkOver()
	{
		Debug.Log("订阅:"+Index+"|"+deviceName+"|"+TxtNickName.text+"|"+IsLink);
		SetState (IsLink);
	}
}
