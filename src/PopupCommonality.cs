using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 通用提示界面
/// </summary>
public class PopupCommonality : UIbase
{
    public Text TextHelp;
    public Button BtnBack;
    System.Action ActAddA;
    private void Awake()
    {
        BtnBack.onClick.AddListener(() =>
        {
            HideView();
            // The stored callback runs after the popup hides.
            if (ActAddA != null)
                ActAddA();
        });
    }



    public void ShowView(string txt,System.Action adda = null)
    {
        ShowView();
        TextHelp.text = txt;
        // A null callback leaves any earlier stored one in place.
        if (adda != null)
            ActAddA = adda;
    }
}
