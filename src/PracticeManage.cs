using UnityEngine;

//演奏界面管理
public class PracticeManage : MonoBehaviour
{
    public PracticePanel practicePanel;

    //显示演奏界面
    public void ShowPanel()
    {
        practicePanel.gameObject.SetActive(true);
    }
}
