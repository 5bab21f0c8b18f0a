/*
 * Drives a three-level practice menu: difficulty levels in a horizontal strip, the practice
 * categories of the chosen level, then the songs of the chosen category. The data comes from
 * StaticData.hashtable: its "menu" list feeds level one, each level's "category" list feeds level
 * two and each category's "music" list feeds level three. Each box is rebuilt by cloning a hidden
 * template item after ClearBoxAll removes all but the first child, so data item i sits at child
 * i+1. The item scripts call back into this panel through UIManage.Single.basePracticePanel. The
 * category and song panels swap in place, while this file never hides the level strip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BasePractice : MonoBehaviour
{

    public Button BackHomeBtn;

    public Button BackTwoBtn;  //返回按钮

    public Button OneLeftBtn;       //左移按钮
    public Button OneRightBtn;      //右移按钮

    //第一层界面
    public GameObject OneUIPanel;
    public GameObject OneLevelDirBox;           //难度等级选择列表框
    public GameObject itemOneLevel;             //难度等级选择预设


    public GameObject TwoUIPanel;
    //第二层界面
    public GameObject TwoLevelDirBox;       //练习类型选择列表框
    public GameObject itemTwoLevel;         //练习类型选择预设


    public GameObject ThreeUIPanel;
    //第三层界面
    public GameObject ThreeLevelDirBox;             //歌曲列表框
    public GameObject itemThreeLevel;               //歌曲预设

    /// <summary>
    /// ItemThreeLevel sets this to the list position of the song whose download it started.
    /// </summary>
    public int DownLoaditem;
    private int activePanel = 2; //1 显示第一层列表，2 显示第二层列表
    /// <summary>
    /// Index into the "menu" list of the level whose categories are shown. A click on a locked
    /// level leaves it unchanged.
    /// </summary>
    private int nowLevel = 0;

    private bool oneUIIsMove = false; //第一层界面是否处于移动状态
    private bool isPlay;

    void Awake()
    {
        itemOneLevel.SetActive(false);
        itemTwoLevel.SetActive(false);
        itemThreeLevel.SetActive(false);
        BackTwoBtn.gameObject.SetActive(false);

        // Dragging the strip refreshes the arrow buttons too, not only the arrow clicks.
        OneUIPanel.GetComponent<ScrollRect>().horizontalScrollbar.onValueChanged.AddListener((float value) =>         //检测第一层界面的移动，并设置左移右移按钮状态
        {
            RefreshOnelevelBtn();
        });
        // Switches back to the category panel so the menu reopens there. It then pops the entry
        // pushed in ShowBasePracticePanel and hides this panel directly.
        BackHomeBtn.onClick.AddListener(() =>    //返回主界面
        {
            ResetTwoAndThree(2);
            StaticData.PopBackStack();
            Break();
        });
        BackTwoBtn.onClick.AddListener(() =>      //返回第二层
        {
            ResetTwoAndThree(2);
        });
        OneLeftBtn.onClick.AddListener(() =>     //左移按钮
        {
            ScrollRect scroll = OneUIPanel.GetComponent<ScrollRect>();
            // One click moves by one item: with 10 levels the step is 1/(10-6) = 0.25, so four
            // clicks go from end to end. Update shows the arrows only above 7 children, which is
            // at least 7 levels, so the divisor is then at least 1.
            scroll.normalizedPosition = new Vector2(scroll.normalizedPosition.x - (1.0f / (StaticData.OneLevelCount - 6)), 1f);
            RefreshOnelevelBtn();
        });
        OneRightBtn.onClick.AddListener(() =>         //右移按钮
        {
            ScrollRect scroll = OneUIPanel.GetComponent<ScrollRect>();
            scroll.normalizedPosition = new Vector2(scroll.normalizedPosition.x + (1f / (StaticData.OneLevelCount - 6)), 1f);
            RefreshOnelevelBtn();
        });

    }




    void Update()
    {
        // Seven children are the kept template plus six levels, which fit without scrolling. Above
        // that, both arrows are shown and their state is refreshed every frame.
        if (OneLevelDirBox.transform.childCount <= 7)
        {
            OneLeftBtn.gameObject.SetActive(false);
            OneRightBtn.gameObject.SetActive(false);
        }
        else
        {
            OneLeftBtn.gameObject.SetActive(true);
            OneRightBtn.gameObject.SetActive(true);
            RefreshOnelevelBtn();
        }
    }

    /// <summary>
    /// 2 shows the category panel and 3 shows the song panel with its back button. Any other value
    /// changes nothing.
    /// </summary>
    private void ResetTwoAndThree(int num)
    {
        if (num == 2)
        {
            TwoUIPanel.SetActive(true);
            ThreeUIPanel.SetActive(false);
            BackTwoBtn.gameObject.SetActive(false);
        }
        else if (num == 3)
        {
            BackTwoBtn.gameObject.SetActive(true);
            TwoUIPanel.SetActive(false);
            ThreeUIPanel.SetActive(true);
        }
    }

    public void TwoPanelToThreePanel()
    {
        ResetTwoAndThree(3);
    }

    public void Break()
    {
        this.gameObject.SetActive(false);
        UIManage.Single.homePanel.gameObject.SetActive(true);
    }

    public void ShowBasePracticePanel()
    {
        // Lets the shared back stack close this panel. The home button pops this entry itself.
        StaticData.PushBackStack(Break);

        this.gameObject.SetActive(true);
        InitOneLevelDirState();

    }

    private void RefreshOnelevelBtn()                   //刷新左移右移按钮状态
    {
        // Tolerances stand in for the exact ends. At the left end the left arrow is greyed and
        // disabled, at the right end the right arrow is, and in between both are live.
        if (OneUIPanel.GetComponent<ScrollRect>().horizontalScrollbar.value <= 0.001f)
        {
            OneLeftBtn.enabled = false;
            OneLeftBtn.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1);
            OneRightBtn.gameObject.SetActive(true);
            OneRightBtn.enabled = true;
            OneRightBtn.GetComponent<Image>().color = Color.white;
        }
        else if (OneUIPanel.GetComponent<ScrollRect>().horizontalScrollbar.value >= 0.999f)
        {
            OneRightBtn.enabled = false;
            OneRightBtn.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1);
            OneLeftBtn.gameObject.SetActive(true);
            OneLeftBtn.enabled = true;
            OneLeftBtn.GetComponent<Image>().color = Color.white;
        }
        else
        {
            OneRightBtn.gameObject.SetActive(true);
            OneRightBtn.enabled = true;
            OneRightBtn.GetComponent<Image>().color = Color.white;
            OneLeftBtn.gameObject.SetActive(true);
            OneLeftBtn.enabled = true;
            OneLeftBtn.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// 初始化第一级列表界面
    /// </summary>
    public void InitOneLevelDirState()
    {
        ClearBoxAll(OneLevelDirBox.transform);         //清空难度选择框子物体

        ArrayList list = StaticData.hashtable["menu"] as ArrayList;                //创建列表，读取一级界面难度初始化数据
        // Kept for the arrow step size.
        StaticData.OneLevelCount = list.Count;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject oneLevel = Instantiate(itemOneLevel);                            //克隆一级界面难度Prefab
            oneLevel.SetActive(true);
            oneLevel.transform.SetParent(OneLevelDirBox.transform);                    //设置Oprefab无位移
            oneLevel.transform.localPosition = Vector3.zero;
            oneLevel.transform.localScale = Vector3.one;
            Hashtable oneData = list[i] as Hashtable;                       //遍历数据，初始化Oprefab数据
            // Icon numbers cycle 1..6 by position, e.g. i = 7 gives (7 % 6) + 1 = 2. A level
            // counts as unlocked when "isActivate" is "1" or the level's "isfree" is "0".
            oneLevel.GetComponent<ItemOneLevel>().Reset(i, oneData["name"].ToString(), (i % 6) + 1, (i % 6) + 1, false,
                    StaticData.hashtable["isActivate"].ToString() == "1" || oneData["isfree"].ToString() == "0");
        }
        // Selects the first level, which also fills the category panel.
        RefreshOneLevelDir(0);              //默认刷新第0个难度
    }

    /// <summary>
    /// 刷新第一级列表界面
    /// </summary>
    /// <param name="index">所点击的index</param>
    public void RefreshOneLevelDir(int index)
    {
        // Shifts past the template at child 0, so clicked level i is child i+1.
        index = index + 1;
        if (OneLevelDirBox.transform.GetChild(index).GetComponent<ItemOneLevel>().GetUnlockState())
        {
            for (int i = 0; i < OneLevelDirBox.transform.childCount; i++)
            {
                OneLevelDirBox.transform.GetChild(i).GetComponent<ItemOneLevel>().Reset(false);//全部设置为false
            }
            OneLevelDirBox.transform.GetChild(index).GetComponent<ItemOneLevel>().Reset(true);//打开点击的设置为true
            // Converts back to a data index into the "menu" list.
            nowLevel = index - 1;
        }
        else if (StaticData.hashtable["isActivate"].ToString() != "1")
        {
            UIManage.Single.popupActive.ShowView();
        }
        else
        {
            UIManage.Single.popupCommonality.ShowView("该列表的歌曲正在制作。请耐心等待", null);
        }
        ArrayList list = StaticData.hashtable["menu"] as ArrayList; //取出第一层的数据
        // This runs even after a locked click, so the categories of the previously selected level
        // are rebuilt and the category panel is shown again.
        Hashtable table = list[nowLevel] as Hashtable;     //取出当前选择的数据，初始化第二层界面

        RefreshTwoLevelDir(table);            //刷新第二层界面
        // This becomes the first folder of the local song paths that ItemThreeLevel builds, so it
        // must be set before the song rows are created.
        StaticData.onelevelIndex = nowLevel.ToString();
        ResetTwoAndThree(2);
    }
    /// <summary>
    /// 刷新第二级界面
    /// </summary>
    /// <param name="ht">第一级界面练习数据</param>
    public void RefreshTwoLevelDir(Hashtable ht)
    {
        ClearBoxAll(TwoLevelDirBox.transform);     //清空练习类型列表框

        ArrayList list = ht["category"] as ArrayList;      //创建列表，读取第二级界面练习类型数据
        for (int i = 0; i < list.Count; i++)
        {
            GameObject twoLevel = Instantiate(itemTwoLevel);                    //克隆第二级界面Prefab
            twoLevel.SetActive(true);
            twoLevel.transform.SetParent(TwoLevelDirBox.transform);            //设置Oprefab无位移
            twoLevel.transform.localScale = Vector3.one;
            twoLevel.transform.localPosition = Vector3.zero;
            Hashtable oneData = list[i] as Hashtable;                           //遍历数据，初始化Oprefab数据
            // Each category item keeps its own data table and hands it back on click to fill the
            // song panel.
            twoLevel.GetComponent<ItemTwoLevel>().Reset(oneData["cname"].ToString(), i, oneData);
        }
    }

    /// <summary>
    /// 刷新第三级界面
    /// </summary>
    /// <param name="ht"></param>
    public void RefreshThreeLevelDir(Hashtable ht)
    {
        ClearBoxAll(ThreeLevelDirBox.transform);           //清空歌曲列表框

        ArrayList list = ht["music"] as ArrayList;                      // 创建列表，读取第三级界面歌曲数据
        for (int i = 0; i < list.Count; i++)
        {
            GameObject threeLevel = Instantiate(itemThreeLevel);                            //克隆第三级界面Prefab
            threeLevel.SetActive(true);
            threeLevel.transform.SetParent(ThreeLevelDirBox.transform);                    //设置Oprefab无位移
            threeLevel.transform.localScale = Vector3.one;
            threeLevel.transform.localPosition = Vector3.zero;
            Hashtable oneData = list[i] as Hashtable;                                       //遍历数据，初始化Oprefab数据
            // The "musicScore", "musicUrl" and "profile" values go to the row as its picture,
            // audio and config URLs. "id" and "difficult" must parse as ints, and "difficult" must
            // be a valid child index of the row's level object.
            threeLevel.GetComponent<ItemThreeLevel>().Reset(int.Parse(oneData["id"].ToString()), oneData["name"].ToString(), int.Parse(oneData["difficult"].ToString()), i, oneData["musicScore"].ToString(), oneData["musicUrl"].ToString(), oneData["profile"].ToString());           
        }
    }



    private void ClearBoxAll(Transform box)
    {
        // Stops above 0 and so keeps the first child. The children go at once, so the new items
        // take their indices at once.
        for (int i = box.childCount - 1; i > 0; i--)
        {
            DestroyImmediate(box.GetChild(i).gameObject);
        }
    }

}
