/*
 * Carries USB MIDI input from the Android side into the game. Awake asks the current Activity to
 * start USB MIDI listening, and the string callbacks below turn note messages into three-int
 * events passed to OnEvent. Setting OnEvent also hands the delegate to the keyboardlisten
 * component on the same object, so both input paths report through one delegate.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

//安卓插件接口管理类
public class AndroidApp : MonoBehaviour
{

    private keyboardlisten keylisten;

    //安卓广播单例变量，可在项目任意地方直接获等操作
    public static AndroidApp single;

    public bool isOnClose = false; //关闭应用后取消播报语音
    public void SetKeyboardIsListenOther(bool islistern)
    {
        keylisten.IsListenOther = islistern;
    }
    private IntArrayDelegate onevent;
    public IntArrayDelegate OnEvent
    {
        get
        {
            return onevent;
        }
        set
        {
            // The same delegate goes to both this class and keyboardlisten, and listening is
            // switched on while a delegate is set.
            onevent = value;
            keylisten.OnEvent = value;
            keylisten.isListen = value != null;
        }
    }

    private AndroidJavaObject activity;


    public void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Other code reaches this component through the static single, so a second AndroidApp
        // would overwrite it.
        single = this;
        // keyboardlisten must sit on the same GameObject. Listening stays off until OnEvent is
        // given a delegate.
        keylisten = GetComponent<keyboardlisten>();
        keylisten.isListen = false;
        {
            //安卓Unity 上下文的类
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            //上下文的当前Activity
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            //启动页面安卓插件检测方法
            activity.Call("listenUsbMidi");
        }
        name = "AndroidAppName";
    }

    public void Start()
    {
    }

    private bool IsCaiCha = false;//是否启用纠错模式
    int CaiChaLiDu = 60; //纠错力度

    //当有usb 被插入时监听
    private void onMidiOutputDeviceAttached(string content)
    {

        GlobalTool.TestLog("attached: " + content);
    }
    //当有usb 被拔出时监听
    private void onMidiOutputDeviceDetached(string content)
    {
        GlobalTool.TestLog("Detached: " + content);

    }



    //安卓结束音符回调
    private void onMidiNoteOff(string content)
    {
        Debug.Log("1NoteOff: " + content);
        int noteNo = GlobalTool.GetMidiNote(content);
        if (OnEvent != null)
        {
            OnEvent(new int[] { 1, noteNo, 0 });
        }


    }
    //安卓开始音符回调
    private void onMidiNoteOn(string content)
    {
        Debug.Log("2NoteOn: " + content);
        int noteNo = GlobalTool.GetMidiNote(content);
        if (OnEvent != null)
        {
            // A note-on sends {0, note, value}, where value is the fifth '#'-separated field of
            // content parsed as an int, so content needs at least five fields.
            OnEvent(new int[] { 0, noteNo, int.Parse(content.Split('#')[4]) });

            Debug.Log(int.Parse(content.Split('#')[4]));
        }

    }


    public void CloseUsbMidi()
    {
        // Going through the property also clears keyboardlisten's delegate and turns its listening
        // off.
        OnEvent = null;
    }
}
