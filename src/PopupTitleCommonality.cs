using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 带标题的通用提示界面
/// </summary>
public class PopupTitleCommonality : UIbase
{
    public Text TextTitle;
    public Text TextHelp;
    public Button BtnBack;
    private void Awake()
    {
        BtnBack.onClick.AddListener(() =>
        {
            HideView();
        });
    }

    public void ShowView(string title, string txt)
    {
        ShowView();
        TextTitle.text = title;
        TextHelp.text = txt;
    }
}
