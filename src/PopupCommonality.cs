/*
 * Message popup whose back button hides it and then runs the stored callback, if one is set.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 通用提示界面
/// </summary>
public class PopupCommonality : UIbase
{
    public Text TextHelp;
    public Button BtnBack;
    System.Action BackCallback;
    private void Awake()
    {
        BtnBack.onClick.AddListener(() =>
        {
            HideView();
            if (BackCallback != null)
                BackCallback();
        });
    }



    public void ShowView(string txt,System.Action callback = null)
    {
        ShowView();
        TextHelp.text = txt;
        // A null callback keeps the previous one, which then runs on later closes too.
        if (callback != null)
            BackCallback = callback;
    }
}
