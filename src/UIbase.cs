using UnityEngine;

//弹窗基类
public class UIbase : MonoBehaviour
{
    public virtual void ShowView()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideView()
    {
        gameObject.SetActive(false);
    }
}
