/*
 * Drives the activation popup through Host. Open taps the home screen's activate button and types
 * an activation code, a phone number and an SMS code. Each test then taps a popup button and
 * checks the hint labels, button text, shared popups and stored state. Where a request goes out,
 * the test runs frames until the refusal's popup or hint shows.
 */
using System.Linq;
using Xunit;

public class ActivationTests
{
    const string Popup = "PopupActive/";

    static Host Open(string code, string phone, string sms)
    {
        Host h = new Host();
        h.Click("HomePanel/ActiveBtn");
        h.scene.Type(Popup + "InputActiveNum", code);
        h.scene.Type(Popup + "InputPhone", phone);
        h.scene.Type(Popup + "InputPhoneActiveNum", sms);
        return h;
    }

    /// <summary>
    /// Help0 to Help3 must be shown exactly for the listed indices, so with no indices every hint
    /// must be hidden.
    /// </summary>
    static void AssertHints(Host h, params int[] lit)
    {
        for (int i = 0; i < 4; i++)
            Assert.Equal(lit.Contains(i), h.Shown(Popup + "Help" + i));
    }

    /// <summary>
    /// For example, an empty code with a valid phone lights Help0 and Help1, and a three-digit
    /// phone lights Help2 only; retyping the phone afterwards must clear every hint.
    /// </summary>
    [Theory]
    [InlineData("", "13800000000", "1234", "BtnActive", new[] { 0, 1 })]
    [InlineData("A1", "", "1234", "BtnActive", new[] { 2 })]
    [InlineData("A1", "13800000000", "", "BtnActive", new[] { 3 })]
    [InlineData("A1", "138", "1234", "BtnActive", new[] { 2 })]
    [InlineData("", "13800000000", "", "BtnActiveNum", new[] { 0, 1 })]
    [InlineData("A1", "138", "", "BtnActiveNum", new[] { 2 })]
    public void Each_mistake_lights_its_own_hint(string code, string phone, string sms, string button, int[] lit)
    {
        Host h = Open(code, phone, sms);
        h.Click(Popup + button);
        AssertHints(h, lit);
        h.scene.Type(Popup + "InputPhone", phone + "0");
        AssertHints(h);
    }

    /// <summary>
    /// The button counts from 60 while disabled; 1.5 seconds after the refusal popup it must read
    /// 重新获取 and be enabled again.
    /// </summary>
    [Fact]
    public void Get_code_counts_down_until_the_server_refuses()
    {
        Host h = Open("A1", "13800000000", "");
        h.Click(Popup + "BtnActiveNum");
        Assert.Equal("60", h.Text(Popup + "BtnActiveNum/Text"));
        Assert.False(UIManage.Single.popupActive.BtnActiveNum.enabled);
        h.RunUntil(() => h.Shown("PopupCommonality"));
        Assert.Equal("短信服务暂不可用，请稍后再试", h.Text("PopupCommonality/Text"));
        h.Run(1.5f);
        Assert.Equal("重新获取", h.Text(Popup + "BtnActiveNum/Text"));
        Assert.True(UIManage.Single.popupActive.BtnActiveNum.enabled);
    }

    [Fact]
    public void Activate_is_refused_and_help_shows_the_tips()
    {
        Host h = Open("A1", "13800000000", "1234");
        h.Click(Popup + "BtnActive");
        h.RunUntil(() => h.Shown(Popup + "Help1"));
        Assert.Equal("0", StaticData.hashtable["isActivate"]);
        h.Click(Popup + "BtnActiveHelp");
        Assert.Equal("如何获取激活码", h.Text("PopupTitleCommonality/Title"));
        Assert.StartsWith("激活码随琴附赠", h.Text("PopupTitleCommonality/Text"));
        h.Click("PopupTitleCommonality/BtnBack");
        Assert.False(h.Shown("PopupTitleCommonality"));
        h.Click(Popup + "BtnBack");
        Assert.False(h.Shown("PopupActive"));
        Assert.Equal("", UIManage.Single.popupActive.InputPhone.text);
    }
}
