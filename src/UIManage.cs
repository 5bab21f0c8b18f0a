using System.Collections;
using UnityEngine;

//界面管理类
public class UIManage : MonoBehaviour
{
    public static UIManage Single;

    public GameObject homePanel;                        //主界面
    public BasePractice basePracticePanel;              //歌曲选择界面
    public PopupActive popupActive;                     //激活弹窗
    public PopupCommonality popupCommonality;           //通用提示
    public PopupTitleCommonality popupTitleCommonality; //带标题的通用提示
    public HintPanel hintPanel;                         //按钮提示
    public MidiKeyConfigPanel midiKeyConfigPanel;       //键盘配置界面
    public PracticeManage PracticePanel;                //演奏界面
    public GameObject floor3;
    public GameObject mask3;

    void Awake()
    {
        Single = this;
    }

    void Start()
    {
        HttpGetMenu();
        popupActive.GetActiveHelpTxt();
    }

    void Update()
    {
        //返回键执行返回栈顶的操作
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            VoidDelegate back = StaticData.PopBackStack();
            if (back != null)
                back();
        }
    }

    /// <summary>
    /// 获取菜单，服务器按设备号回复是否已激活
    /// </summary>
    public void HttpGetMenu()
    {
        Hashtable ht = new Hashtable();
        ht["unique"] = popupActive.GetTheOneID();
        HttpMngr.GetSingleton().Get("base/getMenu", ht, (Hashtable backdata) =>
        {
            StaticData.hashtable = backdata;
        });
    }
}
