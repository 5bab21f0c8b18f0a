/*
 * Checks what a scene start sets up and two input paths. After start, the singletons point at
 * scene objects, exactly one native call asks for USB MIDI, and the server data is in StaticData.
 * Escape runs the top of the back stack, and the notice popup runs its callback on close. USB MIDI
 * messages reach OnEvent until CloseUsbMidi stops listening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_sets_the_singletons_fetches_the_menu_and_listens_to_usb_midi()
    {
        // Cleared first, so the assertion below sees only the calls made by this start.
        AndroidJavaObject.calls.Clear();
        Host h = new Host();
        h.Run(0.04f);
        Assert.Same(h.scene.Find("UIManage").GetComponent<UIManage>(), UIManage.Single);
        Assert.Same(h.scene.Find("UIRelated").GetComponent<UIRelated>(), UIRelated.GetSingleton());
        Assert.Same(h.scene.Find("EventSystem"), UIRelated.ui.eventSystem);
        Assert.Equal(new[] { "listenUsbMidi" }, AndroidJavaObject.calls);
        Assert.Same(AndroidApp.single, GameObject.Find("AndroidAppName").GetComponent<AndroidApp>());
        // These values are fetched from the server during start: isActivate is "0", and the lists
        // hold eight menu entries and two brands.
        Assert.Equal("0", StaticData.hashtable["isActivate"]);
        Assert.Equal(8, ((ArrayList)StaticData.hashtable["menu"]).Count);
        Assert.Equal(2, ((ArrayList)StaticData.hashtable["brands"]).Count);
    }

    [Fact]
    public void Back_key_runs_the_top_of_the_back_stack()
    {
        Host h = new Host();
        h.Click("HomePanel/PracticeBtn");
        Assert.True(h.Shown("BasePracticePanel"));
        // The top entry is the practice panel's back action, so Escape returns to HomePanel.
        Engine.PressKey(KeyCode.Escape);
        h.Run(0.04f);
        Assert.False(h.Shown("BasePracticePanel"));
        Assert.True(h.Shown("HomePanel"));
    }

    [Fact]
    public void Notice_back_hides_it_and_runs_its_callback()
    {
        Host h = new Host();
        int called = 0;
        UIManage.Single.popupCommonality.ShowView("该列表的歌曲正在制作", () => called++);
        Assert.Equal("该列表的歌曲正在制作", h.Text("PopupCommonality/Text"));
        // Back both hides the notice and runs its callback exactly once.
        h.Click("PopupCommonality/BtnBack");
        Assert.False(h.Shown("PopupCommonality"));
        Assert.Equal(1, called);
    }

    [Fact]
    public void Usb_midi_notes_reach_the_handler_until_closed()
    {
        Host h = new Host();
        List<int[]> events = new List<int[]>();
        AndroidApp.single.OnEvent = e => events.Add(e);
        GameObject plugin = GameObject.Find("AndroidAppName");
        // Fields are split on '#'; the fourth is the note and the fifth the velocity, and the
        // event's first int is 0 for on and 1 for off.
        plugin.SendMessage("onMidiNoteOn", "1#0#0#60#100");
        plugin.SendMessage("onMidiNoteOff", "1#0#0#60#0");
        // After closing, isListen is false and note 62 never reaches the handler.
        AndroidApp.single.CloseUsbMidi();
        Assert.False(plugin.GetComponent<keyboardlisten>().isListen);
        plugin.SendMessage("onMidiNoteOn", "1#0#0#62#90");
        Assert.Equal(new[] { new[] { 0, 60, 100 }, new[] { 1, 60, 0 } }, events);
    }
}
