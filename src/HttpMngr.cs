using System;
using System.Collections;
using UnityEngine;
using LitJson;

//服务器请求管理类
public class HttpMngr : MonoBehaviour
{
    private static HttpMngr single;

    public string serverUrl = "http://localhost:5080/";    //服务器地址

    void Awake()
    {
        single = this;
    }

    public static HttpMngr GetSingleton()
    {
        return single;
    }

    /// <summary>
    /// GET 请求，参数放在地址中
    /// </summary>
    public void Get(string api, Hashtable ht, Action<Hashtable> callback)
    {
        string query = "";
        foreach (DictionaryEntry de in ht)
        {
            query += (query == "" ? "?" : "&") + Uri.EscapeDataString(de.Key.ToString()) + "=" + Uri.EscapeDataString(de.Value.ToString());
        }
        StartCoroutine(Send(new WWW(serverUrl + api + query), callback));
    }

    /// <summary>
    /// POST 请求，参数放在表单中
    /// </summary>
    public void Post(string api, Hashtable ht, Action<Hashtable> callback)
    {
        WWWForm form = new WWWForm();
        foreach (DictionaryEntry de in ht)
        {
            form.AddField(de.Key.ToString(), de.Value.ToString());
        }
        StartCoroutine(Send(new WWW(serverUrl + api, form), callback));
    }

    IEnumerator Send(WWW www, Action<Hashtable> callback)
    {
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("请求失败：" + www.url + " " + www.error);
            yield break;
        }
        callback(ToObject(JsonMapper.ToObject(www.text)) as Hashtable);
    }

    /// <summary>
    /// Json 转换：对象为 Hashtable，数组为 ArrayList，其它为字符串
    /// </summary>
    public static object ToObject(JsonData data)
    {
        if (data == null)
            return null;
        if (data.IsObject)
        {
            Hashtable ht = new Hashtable();
            foreach (string key in data.Keys)
                ht[key] = ToObject(data[key]);
            return ht;
        }
        if (data.IsArray)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < data.Count; i++)
                list.Add(ToObject(data[i]));
            return list;
        }
        return data.ToString();
    }
}
