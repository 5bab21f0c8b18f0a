/*
 * Checks four list-cell prefabs and the countdown through the scene that Host builds and steps
 * frame by frame. Each test starts a fresh Host, so scene and static state never carry over
 * between tests. Cell copies a prefab into the scene, and Text reads a child label. The countdown
 * tests advance time in steps and check its sprite, its callback, and the state of the countdown
 * object and mask3 after each step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CellTests
{
    /// <summary>
    /// The prefab path comes from the type name, so Cell&lt;ChildInfoCell&gt; loads
    /// Prefabs/ChildInfoCell.
    /// </summary>
    static T Cell<T>(Host h) where T : Component
    {
        GameObject cell = UnityEngine.Object.Instantiate(h.scene.Find("Prefabs/" + typeof(T).Name));
        cell.transform.SetParent(h.scene.root.transform);
        return cell.GetComponent<T>();
    }

    /// <summary>
    /// Throws if the child path or its Text component is absent, which fails the test at that
    /// point.
    /// </summary>
    static string Text(Component cell, string child) { return cell.transform.Find(child).GetComponent<Text>().text; }

    [Fact]
    public void Child_cell_shows_its_texts_and_the_head_image_of_its_url()
    {
        Host h = new Host();
        ChildInfoCell cell = Cell<ChildInfoCell>(h);
        CircleImage head = cell.transform.Find("headImg/headImage").GetComponent<CircleImage>();
        // The head image arrives over the network, so only a frame-driven wait can see the sprite;
        // a fixed check right after the call would still find it null.
        cell.setChildInfoCell("7", "小明", "Lv3", "95", Host.Server + "files/head.png");
        Assert.Equal("小明|Lv3|95", Text(cell, "nameText") + "|" + Text(cell, "lvText") + "|" + Text(cell, "gradeText"));
        h.RunUntil(() => head.sprite != null);
        Assert.Equal(48, head.sprite.rect.width);
        Sprite sprite = head.sprite;
        // The url "null" must leave the loaded sprite in place, so the same instance is expected
        // 0.1 s later.
        cell.setChildInfoCell("7", "小明", "Lv4", "96", "null");
        h.Run(0.1f);
        Assert.Same(sprite, head.sprite);
    }

    [Fact]
    public void Device_grade_and_system_cells_show_their_values()
    {
        Host h = new Host();
        DeviceInfoCell device = Cell<DeviceInfoCell>(h);
        int unbound = 0;
        device.setDeviceInfoCell("1", "电钢琴", "SN01", "2026-12-01");
        device.addUnBindBtnOnClickListener(() => unbound++);
        // The listener is added after setDeviceInfoCell, and one click must count exactly once.
        device.transform.Find("unbindImageBtn").GetComponent<Button>().Click();
        Assert.Equal("电钢琴 SN01 2026-12-01 1", Text(device, "deviceNameText") + " " + Text(device, "machineCodeText") + " " + Text(device, "timeText") + " " + unbound);

        GradeInfoCell grade = Cell<GradeInfoCell>(h);
        grade.setGradeInfoCell("练习", "12-01", "5");
        Assert.Equal("+5", Text(grade, "addNumText"));

        SystemInfoCell system = Cell<SystemInfoCell>(h);
        // Ten characters are shown whole; eleven are cut to the first ten plus "...". isReadText
        // shows only while the read flag is false.
        system.setSystemInfoCell("1", "0123456789", "12-01", false);
        Assert.Equal("0123456789", Text(system, "contentText"));
        Assert.True(system.transform.Find("isReadText").gameObject.activeSelf);
        system.setSystemInfoCell("1", "0123456789A", "12-01", true);
        Assert.Equal("0123456789...", Text(system, "contentText"));
        Assert.False(system.transform.Find("isReadText").gameObject.activeSelf);
    }

    [Fact]
    public void Countdown_shows_3_2_1_a_second_each_then_calls_back()
    {
        Host h = new Host();
        CountBackwards count = h.scene.Find("Floor3/CountBackwards").GetComponent<CountBackwards>();
        Image image = count.GetComponent<Image>();
        int ended = 0;
        // The first digit must already be showing at 0.5 s, and each digit lasts one second. The
        // callback fires only after the third second, and then both the countdown and mask3 are
        // hidden.
        count.StartCountBackwards(() => ended++);
        h.Run(0.5f);
        Assert.Equal("3", image.sprite.name);
        h.Run(1f);
        Assert.Equal("2", image.sprite.name);
        h.Run(1f);
        Assert.Equal("1", image.sprite.name);
        Assert.Equal(0, ended);
        h.Run(1f);
        Assert.Equal(1, ended);
        Assert.False(count.gameObject.activeSelf || UIManage.Single.mask3.activeSelf);
    }

    [Fact]
    public void Back_key_mid_count_ends_it_at_once_and_still_calls_back()
    {
        Host h = new Host();
        CountBackwards count = h.scene.Find("Floor3/CountBackwards").GetComponent<CountBackwards>();
        int ended = 0;
        // The practice panel is opened first so that Escape has a panel it could close; the panel
        // is still shown afterwards because the countdown took the key.
        h.Click("HomePanel/PracticeBtn");
        count.StartCountBackwards(() => ended++);
        h.Run(0.5f);
        Assert.True(UIManage.Single.mask3.activeSelf);
        Engine.PressKey(KeyCode.Escape);
        h.Run(0.04f);
        Assert.Equal(1, ended);
        Assert.False(count.gameObject.activeSelf || UIManage.Single.mask3.activeSelf);
        Assert.True(h.Shown("BasePracticePanel"));
        // Three more seconds must not fire the callback again.
        h.Run(3f);
        Assert.Equal(1, ended);
    }
}
