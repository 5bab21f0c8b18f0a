using UnityEngine;

//键盘监听，保存音符事件的处理函数和监听状态
public class keyboardlisten : MonoBehaviour
{
    public bool isListen;           //是否监听音符
    public bool IsListenOther;      //是否监听其它输入
    public IntArrayDelegate OnEvent;    //音符事件处理函数
}
