using System.Collections;
using System.Collections.Generic;

//全局数据
public class StaticData
{
    public static Hashtable hashtable = new Hashtable();   //服务器菜单数据：menu、isActivate、brands
    public static int OneLevelCount;            //难度等级数量
    public static string onelevelIndex;         //当前难度等级序号
    public static string twolevelIndex;         //当前练习类型序号
    public static string threelevelIndex;       //当前歌曲序号
    public static string ThreelevelName;        //当前歌曲名称
    public static int MusicID;                  //当前歌曲ID
    public static int BlueIsConnect;            //蓝牙是否已连接，1 为已连接
    public static int MidiConfigListIndex;      //已选择的键盘品牌
    public static int MidiSelectIndex;          //已选择的键盘型号

    private static Stack<VoidDelegate> backStack = new Stack<VoidDelegate>();     //返回键操作栈

    //压入返回键操作
    public static void PushBackStack(VoidDelegate back)
    {
        backStack.Push(back);
    }

    //弹出栈顶的返回键操作，栈为空时返回 null
    public static VoidDelegate PopBackStack()
    {
        return backStack.Count > 0 ? backStack.Pop() : null;
    }
}
