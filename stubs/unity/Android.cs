// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the app's Android
// plugin behind it. There is no Java side here: each call is logged and kept in calls. The host plays
// the plugin's part by sending its messages (onMidiNoteOn, ...) to the object "AndroidAppName".
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName);
            Debug.Log("Android plugin: " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : new() { return new T(); }
    }
}
