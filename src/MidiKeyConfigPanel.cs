using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 键盘配置界面，显示已选择的键盘"品牌-型号"
/// </summary>
public class MidiKeyConfigPanel : MonoBehaviour
{
    public Text TxtMidiKey;

    void Start()
    {
        LoadMidiKey();
    }

    /// <summary>
    /// 读取保存的品牌和型号
    /// </summary>
    public void LoadMidiKey()
    {
        StaticData.MidiConfigListIndex = PlayerPrefs.GetInt("MidiConfigListIndex");
        StaticData.MidiSelectIndex = PlayerPrefs.GetInt("MidiSelectIndex");
        ArrayList brands = StaticData.hashtable["brands"] as ArrayList;
        if (brands == null)     //菜单还没有获取到
            return;
        ArrayList models = (brands[StaticData.MidiConfigListIndex] as Hashtable)["models"] as ArrayList;
        Hashtable model = models[StaticData.MidiSelectIndex] as Hashtable;
        TxtMidiKey.text = model["brandName"].ToString() + "-" + model["modelNum"].ToString();
    }
}
