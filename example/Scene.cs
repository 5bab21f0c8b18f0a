// The start, host side: builds the scene that the scripts in src/ expect, as Unity's editor holds it
// (objects and children named as the scripts find them, inspector fields, home buttons wired to the
// panels, each list's template as child 0 of its box), and acts on it as the user does.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public const string MidiService = "03B80E5A-EDE8-4B33-A751-6CE34EC4C700";    //BLE MIDI service
    public GameObject root;

    /// <summary>A new start of the app: builds the scene and makes it active, so the scripts awake.
    /// A null serverUrl keeps HttpMngr's own setting.</summary>
    public static Scene Build(string serverUrl)
    {
        Engine.Reset();
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        Transform c = canvas.transform;
        Add(c, "EventSystem");
        Add(c, "UIRelated", typeof(UIRelated));
        Add(c, "AndroidApp", typeof(keyboardlisten), typeof(AndroidApp));
        GameObject manage = Add(c, "UIManage", typeof(UIManage), typeof(HttpMngr));
        if (serverUrl != null)
            manage.GetComponent<HttpMngr>().serverUrl = serverUrl;
        UIManage ui = manage.GetComponent<UIManage>();
        ui.homePanel = Add(c, "HomePanel");
        ui.basePracticePanel = BuildBasePractice(c);

        ui.PracticePanel = Add(c, "PracticeManage", typeof(PracticeManage)).GetComponent<PracticeManage>();
        PracticePanel practice = ui.PracticePanel.practicePanel = Popup(c, "PracticePanel").AddComponent<PracticePanel>();
        practice.TxtMusicName = Label(practice.transform, "Name", "");
        practice.ScoreImg = Add(practice.transform, "Score", typeof(Image)).GetComponent<Image>();
        practice.MusicAudio = practice.gameObject.AddComponent<AudioSource>();

        PopupActive active = ui.popupActive = Popup(c, "PopupActive").AddComponent<PopupActive>();
        Transform t = active.transform;
        active.InputActiveNum = Field(t, "InputActiveNum");
        active.InputPhone = Field(t, "InputPhone");
        active.InputPhoneActiveNum = Field(t, "InputPhoneActiveNum");
        active.BtnActiveNum = Btn(t, "BtnActiveNum", "获取验证码");
        active.TxtActivennumNum = active.BtnActiveNum.transform.GetChild(0).GetComponent<Text>();
        active.BtnActive = Btn(t, "BtnActive", "激活");
        active.BtnActiveHelp = Btn(t, "BtnActiveHelp", "如何获取激活码");
        active.BtnBack = Btn(t, "BtnBack", "返回");
        active.help = new[] { "*", "请输入正确的激活码", "请输入正确的手机号", "请输入正确的验证码" }
            .Select((text, i) => Label(t, "Help" + i, text).gameObject).ToArray();

        MidiKeyConfigPanel key = ui.midiKeyConfigPanel = Popup(c, "MidiKeyConfigPanel").AddComponent<MidiKeyConfigPanel>();
        key.TxtMidiKey = Label(key.transform, "TxtMidiKey", "");
        PopupMidiSelect select = BuildMidiSelect(c);
        Btn(key.transform, "BtnSelect", "选择键盘").onClick.AddListener(select.ShowView);
        Btn(key.transform, "BtnBack", "返回").onClick.AddListener(() => key.gameObject.SetActive(false));

        GameObject blue = Popup(c, "PopupBluetoothSelect");
        Button blueBack = Btn(blue.transform, "BackBtn", "返回");
        Transform content = Add(Add(Add(blue.transform, "ScrollView").transform, "Viewport").transform, "Content", typeof(GridLayoutGroup)).transform;
        GameObject blueItem = Popup(content, "Item");
        blueItem.AddComponent<Button>();
        blueItem.AddComponent<ItemBluetoothInfo>();
        Label(blueItem.transform, "Name", "");
        Label(blueItem.transform, "State", "");
        Label(blue.transform, "DotHaveBuetooth", "没有发现蓝牙设备");
        PopupBluetoothSelect bluetooth = blue.AddComponent<PopupBluetoothSelect>();
        blueBack.onClick.AddListener(bluetooth.HideView);

        GameObject device = Popup(c, "PopupAddDevicePanel");
        Transform form = Add(device.transform, "Image").transform;
        Field(Add(form, "deviceType").transform, "deviceTypeInputField");
        Field(Add(form, "deviceName").transform, "deviceNameInputField");
        Field(Add(form, "machineCode").transform, "machineInputField");
        Btn(device.transform, "comfirmButton", "提交");
        Btn(device.transform, "BtnBack", "返回").onClick.AddListener(() => device.SetActive(false));
        device.AddComponent<PopupAddDevicePanel>();

        ui.floor3 = Popup(c, "Floor3");
        ui.mask3 = Popup(ui.floor3.transform, "Mask3");
        CountBackwards count = Popup(ui.floor3.transform, "CountBackwards").AddComponent<CountBackwards>();
        count.gameObject.AddComponent<Image>();
        count.numImage = new[] { "1", "2", "3" }.Select(n => new Sprite { name = n }).ToArray();

        PopupCommonality common = ui.popupCommonality = Popup(c, "PopupCommonality").AddComponent<PopupCommonality>();
        common.TextHelp = Label(common.transform, "Text", "");
        common.BtnBack = Btn(common.transform, "BtnBack", "确定");
        PopupTitleCommonality titled = ui.popupTitleCommonality = Popup(c, "PopupTitleCommonality").AddComponent<PopupTitleCommonality>();
        titled.TextTitle = Label(titled.transform, "Title", "");
        titled.TextHelp = Label(titled.transform, "Text", "");
        titled.BtnBack = Btn(titled.transform, "BtnBack", "确定");
        HintPanel hint = ui.hintPanel = Popup(c, "HintPanel").AddComponent<HintPanel>();
        hint.TextTitle = Label(hint.transform, "Title", "");
        hint.TextContent = Label(hint.transform, "Content", "");
        hint.ButtonBox = Add(hint.transform, "ButtonBox").transform;
        Btn(hint.ButtonBox, "Button", "").gameObject.SetActive(false);

        GameObject loading = Add(c, "Loading");
        Add(loading.transform, "Image", typeof(Image));
        loading.AddComponent<LoadingScript>();
        BuildCellPrefabs(Popup(c, "Prefabs").transform);

        Transform home = ui.homePanel.transform;
        Btn(home, "PracticeBtn", "练习").onClick.AddListener(() =>
        {
            ui.homePanel.SetActive(false);
            ui.basePracticePanel.ShowBasePracticePanel();
        });
        Btn(home, "ActiveBtn", "激活").onClick.AddListener(active.ShowView);
        Btn(home, "MidiKeyBtn", "键盘配置").onClick.AddListener(() => key.gameObject.SetActive(true));
        Btn(home, "BluetoothBtn", "蓝牙键盘").onClick.AddListener(bluetooth.ShowView);
        Btn(home, "AddDeviceBtn", "添加设备").onClick.AddListener(() => device.SetActive(true));
        Btn(home, "CountBtn", "倒计时").onClick.AddListener(() => count.StartCountBackwards(() => Debug.Log("倒计时结束")));

        canvas.SetActive(true);
        return new Scene { root = canvas };
    }

    static BasePractice BuildBasePractice(Transform c)
    {
        BasePractice b = Popup(c, "BasePracticePanel").AddComponent<BasePractice>();
        Transform p = b.transform;
        b.BackHomeBtn = Btn(p, "BackHomeBtn", "返回主页");
        b.BackTwoBtn = Btn(p, "BackTwoBtn", "返回");
        b.OneLeftBtn = Btn(p, "OneLeftBtn", "<");
        b.OneRightBtn = Btn(p, "OneRightBtn", ">");
        b.OneUIPanel = Add(p, "OneUIPanel", typeof(ScrollRect));
        b.OneUIPanel.GetComponent<ScrollRect>().horizontalScrollbar = Add(b.OneUIPanel.transform, "Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
        b.OneLevelDirBox = Add(b.OneUIPanel.transform, "OneLevelDirBox");
        b.itemOneLevel = Add(b.OneLevelDirBox.transform, "ItemOneLevel", typeof(Image), typeof(Button), typeof(ItemOneLevel));
        Add(b.itemOneLevel.transform, "Image", typeof(Image));
        Add(b.itemOneLevel.transform, "Selected");
        Label(b.itemOneLevel.transform, "Text", "");
        b.TwoUIPanel = Add(p, "TwoUIPanel");
        b.TwoLevelDirBox = Add(b.TwoUIPanel.transform, "TwoLevelDirBox");
        b.itemTwoLevel = Add(b.TwoLevelDirBox.transform, "ItemTwoLevel", typeof(Button), typeof(ItemTwoLevel));
        ItemTwoLevel two = b.itemTwoLevel.GetComponent<ItemTwoLevel>();
        two.m_Btn = two.GetComponent<Button>();
        two.MusicName = Label(two.transform, "Text", "");
        b.ThreeUIPanel = Add(p, "ThreeUIPanel");
        b.ThreeLevelDirBox = Add(b.ThreeUIPanel.transform, "ThreeLevelDirBox");
        b.itemThreeLevel = Add(b.ThreeLevelDirBox.transform, "ItemThreeLevel", typeof(ItemThreeLevel));
        ItemThreeLevel three = b.itemThreeLevel.GetComponent<ItemThreeLevel>();
        three.MusicNameTxt = Label(three.transform, "Name", "");
        three.MusicLevelObj = Add(three.transform, "MusicLevel");
        for (int i = 0; i < 5; i++)
            Label(three.MusicLevelObj.transform, "Level" + i, "难度" + i).gameObject.SetActive(false);
        three.DownLoadBtn = Btn(three.transform, "DownLoadBtn", "下载");
        three.InsertBtn = Btn(three.transform, "InsertBtn", "演奏");
        return b;
    }

    static PopupMidiSelect BuildMidiSelect(Transform c)
    {
        PopupMidiSelect m = Popup(c, "PopupMidiSelect").AddComponent<PopupMidiSelect>();
        m.BtnBack = Btn(m.transform, "BtnBack", "关闭");
        m.BtnBackOneList = Btn(m.transform, "BtnBackOneList", "返回品牌");
        m.MidiSelectPanel = Add(m.transform, "MidiSelectPanel");
        m.MidiSelectBox = Add(m.MidiSelectPanel.transform, "MidiSelectBox");
        m.SelectItem = ListItem(m.MidiSelectBox.transform, "SelectItem", typeof(Button));
        Label(m.SelectItem.transform.GetChild(0), "Mark", "当前");
        m.MidiModelsPanel = Add(m.transform, "MidiModelsPanel");
        m.MidiModelsBox = Add(m.MidiModelsPanel.transform, "MidiModelsBox");
        m.ModelsItem = ListItem(m.MidiModelsBox.transform, "ModelsItem", typeof(Toggle));
        return m;
    }

    /// <summary>The list cells that other panels of the app fill.</summary>
    static void BuildCellPrefabs(Transform prefabs)
    {
        Transform child = Add(prefabs, "ChildInfoCell", typeof(ChildInfoCell)).transform;
        Label(child, "nameText", "");
        Label(child, "lvText", "");
        Label(child, "gradeText", "");
        Add(Add(child, "headImg").transform, "headImage", typeof(CircleImage));
        Transform device = Add(prefabs, "DeviceInfoCell", typeof(DeviceInfoCell)).transform;
        Label(device, "deviceNameText", "");
        Label(device, "machineCodeText", "");
        Label(device, "timeText", "");
        Btn(device, "unbindImageBtn", "解绑");
        Transform grade = Add(prefabs, "GradeInfoCell", typeof(GradeInfoCell)).transform;
        Label(grade, "titleText", "");
        Label(grade, "timeText", "");
        Label(grade, "addNumText", "");
        Transform system = Add(prefabs, "SystemInfoCell", typeof(SystemInfoCell)).transform;
        Label(system, "contentText", "");
        Label(system, "timeText", "");
        Label(system, "isReadText", "未读");
    }

    static GameObject Add(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>Inactive until something shows it.</summary>
    static GameObject Popup(Transform parent, string name)
    {
        GameObject go = Add(parent, name);
        go.SetActive(false);
        return go;
    }

    static Text Label(Transform parent, string name, string text)
    {
        Text label = Add(parent, name, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(Transform parent, string name, string text)
    {
        Button button = Add(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
        Label(button.transform, "Text", text);
        return button;
    }

    static InputField Field(Transform parent, string name)
    {
        return Add(parent, name, typeof(InputField)).GetComponent<InputField>();
    }

    /// <summary>A list template: child 0 "Bg" holds the "Text".</summary>
    static GameObject ListItem(Transform box, string name, Type type)
    {
        GameObject item = Popup(box, name);
        item.AddComponent(type);
        Label(Add(item.transform, "Bg").transform, "Text", "");
        return item;
    }

    /// <summary>The object at a path of child names below the canvas; a number that names no child
    /// picks the child at that index.</summary>
    public GameObject Find(string path)
    {
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
        {
            int index;
            Transform next = t.Find(part) ?? (int.TryParse(part, out index) && index < t.childCount ? t.GetChild(index) : null);
            if (next == null)
                throw new ArgumentException("no object " + path);
            t = next;
        }
        return t.gameObject;
    }

    /// <summary>A tap: reaches the object's button and toggle, if they are active and enabled.</summary>
    public void Click(string path)
    {
        GameObject go = Find(path);
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        if (button != null) button.Click();
        if (toggle != null) toggle.Click();
    }

    public void Type(string path, string text)
    {
        Find(path).GetComponent<InputField>().text = text;
    }

    /// <summary>The active objects, each with its index, texts and state.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        Print(root.transform, 0, 0, sb);
        return sb.ToString();
    }

    static void Print(Transform t, int depth, int index, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf)
            return;
        sb.Append(new string(' ', depth * 2)).Append(index).Append(' ').Append(t.name);
        Text text = t.GetComponent<Text>();
        InputField field = t.GetComponent<InputField>();
        Toggle toggle = t.GetComponent<Toggle>();
        Button button = t.GetComponent<Button>();
        Image image = t.GetComponent<Image>();
        AudioSource audio = t.GetComponent<AudioSource>();
        if (text != null) sb.Append(" \"").Append(text.text).Append('"');
        if (field != null) sb.Append(" [").Append(field.text).Append(']');
        if (toggle != null) sb.Append(toggle.isOn ? " (on)" : " (off)");
        if (button != null && !button.enabled) sb.Append(" (disabled)");
        if (image != null && image.color.r < 1) sb.Append(" (grey)");
        if (image != null && image.sprite != null)
            sb.Append(" sprite:").Append(image.sprite.name ?? image.sprite.rect.width + "x" + image.sprite.rect.height);
        if (audio != null && audio.clip != null) sb.Append(" clip:").Append(audio.clip.name);
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1, i, sb);
    }
}
