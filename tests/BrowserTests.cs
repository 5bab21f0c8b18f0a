/*
 * Walks the practice browser through Host. Browse taps the home screen's practice button. Tests
 * then read the level list, the category grid and the song rows by scene path and tap buttons.
 * Levels holds the first-level item boxes, and Row is the second row of the third-level song list.
 * Greyed treats a button as greyed when it is disabled and its Image's red channel is below 1. The
 * last test downloads a song into persistentDataPath/0/1/104 and checks that playing it reads
 * those local files, with a refusal when one is missing.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BrowserTests
{
    const string Levels = "BasePracticePanel/OneUIPanel/OneLevelDirBox/";
    const string Row = "BasePracticePanel/ThreeUIPanel/ThreeLevelDirBox/2/";

    static Host Browse()
    {
        Host h = new Host();
        h.Click("HomePanel/PracticeBtn");
        return h;
    }

    static bool Greyed(Host h, string button)
    {
        Button b = h.scene.Find("BasePracticePanel/" + button).GetComponent<Button>();
        return !b.enabled && b.GetComponent<Image>().color.r < 1;
    }

    /// <summary>
    /// Levels 1 to 3 are unlocked and 4 to 8 are locked. The first left tap hits a disabled arrow
    /// and does nothing, so the two right taps go from the first position to the middle and then to
    /// the last, which greys the right arrow.
    /// </summary>
    [Fact]
    public void Levels_show_lock_state_icons_and_arrows_greyed_at_the_ends()
    {
        Host h = Browse();
        for (int i = 1; i <= 8; i++)
            Assert.Equal(i <= 3, h.scene.Find(Levels + i).GetComponent<ItemOneLevel>().GetUnlockState());
        Assert.Equal("大师", h.Text(Levels + "8/Text"));
        Assert.Equal("1off", h.scene.Find(Levels + "7").GetComponent<Image>().sprite.name);
        Assert.True(h.Shown(Levels + "1/Image"));
        Assert.Equal("儿歌", h.Text("BasePracticePanel/TwoUIPanel/TwoLevelDirBox/2/Text"));
        Assert.True(Greyed(h, "OneLeftBtn") && !Greyed(h, "OneRightBtn"));
        h.Click("BasePracticePanel/OneLeftBtn");
        h.Click("BasePracticePanel/OneRightBtn");
        Assert.False(Greyed(h, "OneLeftBtn") || Greyed(h, "OneRightBtn"));
        h.Click("BasePracticePanel/OneRightBtn");
        Assert.True(Greyed(h, "OneRightBtn") && !Greyed(h, "OneLeftBtn"));
    }

    /// <summary>
    /// Even after the popup opens, level 1 must stay the selected one.
    /// </summary>
    [Fact]
    public void A_locked_level_opens_the_activation_popup()
    {
        Host h = Browse();
        h.Click(Levels + "4");
        Assert.True(h.Shown("PopupActive"));
        Assert.Equal("入门", h.Text(Levels + "1/Text"));
        Assert.True(h.Shown(Levels + "1/Selected"));
    }

    /// <summary>
    /// After going home and opening the browser again, level 1 must still be selected.
    /// </summary>
    [Fact]
    public void A_category_lists_its_songs_and_the_back_buttons_return()
    {
        Host h = Browse();
        h.Click("BasePracticePanel/TwoUIPanel/TwoLevelDirBox/1");
        Assert.False(h.Shown("BasePracticePanel/TwoUIPanel"));
        Assert.Equal("G大调音阶", h.Text(Row + "Name"));
        Assert.True(h.Shown(Row + "MusicLevel/Level2"));
        h.Click("BasePracticePanel/BackTwoBtn");
        Assert.True(h.Shown("BasePracticePanel/TwoUIPanel"));
        Assert.False(h.Shown("BasePracticePanel/ThreeUIPanel"));
        h.Click("BasePracticePanel/BackHomeBtn");
        Assert.False(h.Shown("BasePracticePanel"));
        Assert.True(h.Shown("HomePanel"));
        h.Click("HomePanel/PracticeBtn");
        Assert.True(h.Shown(Levels + "1/Selected"));
    }

    /// <summary>
    /// With the .json renamed, the play tap must give the missing-file popup. After it is moved
    /// back, the panel opens with the song's name, a score sprite 120 wide, the mp3 clip and a bpm
    /// of 90 from the config.
    /// </summary>
    [Fact]
    public void A_downloaded_song_turns_to_play_and_plays_from_its_local_files()
    {
        Host h = Browse();
        h.Click("BasePracticePanel/TwoUIPanel/TwoLevelDirBox/2");
        Assert.False(h.Shown(Row + "InsertBtn"));
        h.Click(Row + "DownLoadBtn");
        Assert.True(h.Shown("Loading"));
        Assert.NotEqual(0, h.scene.Find("Loading/Image").transform.localEulerAngles.z);
        h.RunUntil(() => !h.Shown("Loading"));
        string song = Path.Combine(Application.persistentDataPath, "0", "1", "104");
        Assert.True(File.Exists(song + ".png") && File.Exists(song + ".mp3") && File.Exists(song + ".json"));
        Assert.True(h.Shown(Row + "InsertBtn"));
        Assert.False(h.scene.Find(Row + "DownLoadBtn").GetComponent<Button>().enabled);

        File.Move(song + ".json", song + ".bak");
        h.Click(Row + "InsertBtn");
        Assert.StartsWith("本地文件丢失！", h.Text("PopupCommonality/Text"));
        Assert.False(h.Shown("PracticePanel"));
        File.Move(song + ".bak", song + ".json");

        h.Click(Row + "InsertBtn");
        h.RunUntil(() => !h.Shown("Loading"));
        Assert.False(h.Shown("BasePracticePanel"));
        PracticePanel panel = h.scene.Find("PracticePanel").GetComponent<PracticePanel>();
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Equal("两只老虎", panel.TxtMusicName.text);
        Assert.Equal(120, panel.ScoreImg.sprite.rect.width);
        Assert.Equal("104.mp3", panel.MusicAudio.clip.name);
        Assert.Equal("90", panel.config["bpm"]);
    }
}
