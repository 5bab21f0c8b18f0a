/*
 * Drives three home-screen popups by clicking scene paths and checks their labels and visibility.
 * One test restarts the Host with the same data path to prove that a chosen keyboard survives in
 * PlayerPrefs. Another feeds BLE announcements and watches the device list fill and empty. The
 * last sends an add-device form with a blank field and checks the hint dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    const string Key = "MidiKeyConfigPanel/TxtMidiKey";

    [Fact]
    public void A_picked_keyboard_is_saved_shown_and_back_after_a_restart()
    {
        Host h = new Host();
        h.Click("HomePanel/MidiKeyBtn");
        // The default model shown before any pick.
        Assert.Equal("雅马哈-P-45", h.Text(Key));
        h.Click("MidiKeyConfigPanel/BtnSelect");
        // Picking brand 1 fills the models box; its model 1 then becomes the label.
        h.Click("PopupMidiSelect/MidiSelectPanel/MidiSelectBox/1");
        Assert.Equal("卡西欧-PX-S1100", h.Text("PopupMidiSelect/MidiModelsPanel/MidiModelsBox/0/Bg/Text"));
        h.Click("PopupMidiSelect/MidiModelsPanel/MidiModelsBox/1");
        h.Click("PopupMidiSelect/BtnBack");
        Assert.Equal("卡西欧-CDP-S100", h.Text(Key));

        // The in-memory indexes are zeroed before the restart so the shown model can only come
        // from saved prefs.
        StaticData.MidiConfigListIndex = StaticData.MidiSelectIndex = 0;
        h = new Host(restart: true);
        h.Click("HomePanel/MidiKeyBtn");
        Assert.Equal("卡西欧-CDP-S100", h.Text(Key));
        h.Click("MidiKeyConfigPanel/BtnSelect");
        // The mark follows the saved brand, 1, not brand 0.
        Assert.True(h.Shown("PopupMidiSelect/MidiSelectPanel/MidiSelectBox/1/Bg/Mark"));
        Assert.False(h.Shown("PopupMidiSelect/MidiSelectPanel/MidiSelectBox/0/Bg/Mark"));
        // Choosing a brand without a model and going back changes neither the label nor the saved
        // index, which stays 1.
        h.Click("PopupMidiSelect/MidiSelectPanel/MidiSelectBox/0");
        h.Click("PopupMidiSelect/BtnBack");
        Assert.Equal("卡西欧-CDP-S100", h.Text(Key));
        Assert.Equal(1, PlayerPrefs.GetInt("MidiConfigListIndex"));
    }

    [Fact]
    public void Bluetooth_popup_lists_found_midi_devices_while_shown()
    {
        const string Content = "PopupBluetoothSelect/ScrollView/Viewport/Content";
        Host h = new Host();
        h.Click("HomePanel/BluetoothBtn");
        Assert.True(h.Shown("PopupBluetoothSelect/DotHaveBuetooth"));
        Assert.False(h.Shown("PopupBluetoothSelect/ScrollView"));
        // Only announcements carrying the MIDI service are listed, so the speaker is skipped.
        // Content grows from one child to three, and child 2 is the last MIDI device announced.
        BleRadio.Announce("Piano-A", "uuid-a", Scene.MidiService);
        BleRadio.Announce("Speaker", "uuid-s", "180A");
        BleRadio.Announce("Piano-B", "uuid-b", Scene.MidiService);
        h.Run(0.04f);
        Assert.False(h.Shown("PopupBluetoothSelect/DotHaveBuetooth"));
        Assert.Equal(3, h.scene.Find(Content).transform.childCount);
        Assert.Equal("Piano-B", h.Text(Content + "/2/Name"));
        Assert.Equal("未连接（点击连接）", h.Text(Content + "/2/State"));
        // Closing trims Content back to one child, and reopening lists both devices again without
        // new announcements.
        h.Click("PopupBluetoothSelect/BackBtn");
        Assert.Equal(1, h.scene.Find(Content).transform.childCount);
        h.Click("HomePanel/BluetoothBtn");
        Assert.Equal(3, h.scene.Find(Content).transform.childCount);
    }

    [Fact]
    public void Add_device_refuses_an_empty_field_with_the_hint()
    {
        Host h = new Host();
        h.Click("HomePanel/AddDeviceBtn");
        h.scene.Type("PopupAddDevicePanel/Image/deviceType/deviceTypeInputField", "电钢琴");
        h.scene.Type("PopupAddDevicePanel/Image/deviceName/deviceNameInputField", "客厅");
        // One field of the form is left blank, so confirm must show the hint instead of adding the
        // device.
        h.Click("PopupAddDevicePanel/comfirmButton");
        Assert.Equal("提示", h.Text("HintPanel/Title"));
        Assert.Equal("信息不能为空", h.Text("HintPanel/Content"));
        Assert.Equal("确定", h.Text("HintPanel/ButtonBox/1/Text"));
        // Button 1 of the hint confirms and hides it.
        h.Click("HintPanel/ButtonBox/1");
        Assert.False(h.Shown("HintPanel"));
    }
}
