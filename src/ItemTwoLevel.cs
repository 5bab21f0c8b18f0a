/*
 * Drives one category button: a click switches to the song panel, records its position in
 * StaticData.twolevelIndex and rebuilds the songs from its stored table.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemTwoLevel : MonoBehaviour
{
    public int m_Index;
    public Text MusicName;
    public Button m_Btn;
    private Hashtable m_Data;
    void Awake()
    {
    }

    public void OnClickTwoBtn()
    {
        UIManage.Single.basePracticePanel.TwoPanelToThreePanel();
        // This must come before the rebuild, because song rows build their local paths from it.
        StaticData.twolevelIndex = m_Index.ToString();
        UIManage.Single.basePracticePanel.RefreshThreeLevelDir(m_Data);
    }


	void Update () {
	}

    /// <summary>
    /// 设置独有数据
    /// </summary>
    public void Reset(string name, int num, Hashtable ht)
    {
        m_Index = num;
        MusicName.text = name;
        m_Data = ht;
        m_Btn.onClick.AddListener(OnClickTwoBtn);
    }

}
