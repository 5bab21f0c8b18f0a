using System.IO;
using UnityEngine;

//全局工具类
public class GlobalTool
{
    //测试日志
    public static void TestLog(string log)
    {
        Debug.Log(log);
    }

    /// <summary>
    /// 取出安卓插件消息"设备#线路#通道#音符#力度"中的音符号
    /// </summary>
    public static int GetMidiNote(string content)
    {
        return int.Parse(content.Split('#')[3]);
    }

    /// <summary>
    /// 文件是否存在
    /// </summary>
    /// <param name="type">1 本地路径</param>
    public static bool FileIsExist(string path, int type)
    {
        return File.Exists(path);
    }
}
