/*
 * Drives one level tile in the first menu strip. BasePractice sets its index, caption, icons and
 * lock state. A click either opens the activation popup or asks BasePractice to select this level,
 * and selection shows by turning the tile's first two children on or off.
 */
using UnityEngine;
using UnityEngine.UI;

//一层界面预设脚本
public class ItemOneLevel : MonoBehaviour {
    
	public int m_Index;					
	private Text m_Txt;                  	


	private Button m_Btn;
	private Image m_onImg; 
	private Image m_offImg;
	private bool m_IsActive ;                  //是否被选择
    private bool m_IsUnlock;

    void Awake()
    {
       
		// Stays -1 until Reset assigns the list position.
		m_Index = -1;
        // The tile's own Image holds the unselected icon and its child "Image" holds the selected
        // one.
        m_offImg=transform.GetComponent<Image>();
        m_onImg = transform.Find("Image").GetComponent<Image>();
        m_Btn = GetComponent<Button>();
		m_Txt = transform.Find("Text").GetComponent<Text>();
        m_Btn.onClick.AddListener(() =>
        {
            // A locked tile in a non-activated app opens the activation popup. Every other click
            // goes to RefreshOneLevelDir, which handles the locked but activated case itself.
            if (StaticData.hashtable["isActivate"].ToString() != "1"&&!m_IsUnlock)
            {
                UIManage.Single.popupActive.ShowView();
            }
            else
            {
                UIManage.Single.basePracticePanel.RefreshOneLevelDir(m_Index);              //点击改动，刷新二三级界面
            }
            
        });
		
    }

	// Use this for initialization
	void Start () {
            
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	
	/// <summary>
    /// 控制选择还是非选择
    /// </summary>
    /// <param name="isActive">被选择或者非选择</param>

    public void Reset(bool isActive = false)                     
    {
        m_IsActive = isActive;
		transform.GetChild(0).gameObject.SetActive(m_IsActive);  
        transform.GetChild(1).gameObject.SetActive(m_IsActive);
    }

    ///<summary>
    ///设置独有数据
    /// <para name="index">该预制编号</para>
    ///<para name="m_name">难度等级显示名称</para>
    ///<para name="on">被选择on的图片序号</para>
    ///<para name="off">未选择off的图片序号</para>
    /// <para name="isActive">是否被选择</para>
    /// <para name="unlock">是否解锁</para>
    ///</summary>

	public void Reset(int index,string m_name,int on,int off, bool isActive = false , bool unlock = false)
    {
		m_Index = index;
        m_Txt.text= m_name;
        m_IsUnlock=unlock;
        // Sprites load from Resources by number, e.g. on = 3 gives "UI/OneLevelImg/3on".
        m_onImg.sprite = Resources.Load<Sprite>("UI/OneLevelImg/"+on.ToString()+"on");
        m_offImg.sprite = Resources.Load<Sprite>("UI/OneLevelImg/" + off.ToString() + "off");
        Reset(isActive);
	}


	public bool GetUnlockState()
	{
        return m_IsUnlock;
	}
}
