/*
 * Drives one song row in the third menu panel. Reset stores the song's URLs and builds its local
 * picture, json, mp3 and wav paths from the current level and category indices. It then shows
 * either the download button or the play button, depending on which files exist. Download passes
 * the URLs to the shared practice panel, and play passes the local paths and opens that panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemThreeLevel : MonoBehaviour
{
    public int index;
    public int MusicID;
    public Text MusicNameTxt;
    public GameObject MusicLevelObj;
    public Button DownLoadBtn;            //下载按钮 根据本地文件是否已下载显示

    public Button InsertBtn;         //演奏按钮

    private string DownLoadMusicPngUrl;   //下载路径
    private string DownLoadMusicMp3Url;
    private string DownLoadMusicJsonUrl;

    private string localPicPath;       //本地路径
    private string localJsonPath;
    private string localMp3Path;
    private string localWavPath;


    internal void Awake()
    {
        DownLoadBtn.onClick.AddListener(delegate ()       //点击进行下载文件
        {
            // Shows the spinner and records this row's list position in BasePractice.DownLoaditem
            // and the song's name and id in StaticData. It then asks the practice panel to load
            // the picture, audio and config from their URLs, each with 2 and true.
            LoadingScript.inst.Show();
            UIManage.Single.basePracticePanel.DownLoaditem = index;
            StaticData.ThreelevelName = MusicNameTxt.text;
            StaticData.MusicID = MusicID;
            UIManage.Single.PracticePanel.practicePanel.LoadNowScore(DownLoadMusicPngUrl, 2, true);
            UIManage.Single.PracticePanel.practicePanel.LoadMusic(DownLoadMusicMp3Url, 2, true);
            UIManage.Single.PracticePanel.practicePanel.LoadConfig(DownLoadMusicJsonUrl, 2, true);
        });

        InsertBtn.onClick.AddListener(delegate ()               //点击接入演奏界面
        {
            StaticData.ThreelevelName = MusicNameTxt.text;
            StaticData.threelevelIndex = index.ToString();
            StaticData.MusicID = MusicID;
            // && binds tighter than ||, so files count as missing when neither wav nor mp3 exists,
            // or when the png or the json is absent. For example, mp3, png and json present with
            // no wav counts as complete.
            if (!GlobalTool.FileIsExist(localWavPath, 1) && !GlobalTool.FileIsExist(localMp3Path, 1) ||
                !GlobalTool.FileIsExist(localPicPath, 1) || !GlobalTool.FileIsExist(localJsonPath, 1))            //判断本地文件是否存在 存在进入演奏界面
            {
                UIManage.Single.popupCommonality.ShowView("本地文件丢失！\n请点击下载来获取完整的文件!", null);
            }
            else
            {
                MidiInputNum.type = EMidiType.E14;
                MusicVO music = new MusicVO();
                // The id given here is the row's list position, not MusicID.
                music.id = index.ToString();
                music.name = StaticData.ThreelevelName;
                music.progress = 0;
                music.isMusic = true;
                music.musicmuisc = true;
                LoadingScript.inst.Show();
                UIManage.Single.PracticePanel.practicePanel.Initialized(music,1,1);
                    UIManage.Single.PracticePanel.practicePanel.LoadNowScore(localPicPath, 1, false);
                    UIManage.Single.PracticePanel.practicePanel.LoadConfig(localJsonPath, 1, false);
                    // Local files load with 1 and false, and the mp3 is chosen when both audio
                    // files exist.
                    if (GlobalTool.FileIsExist(localMp3Path, 1))
                    {
                        UIManage.Single.PracticePanel.practicePanel.LoadMusic(localMp3Path, 1, false);
                    }
                    else
                    {
                        UIManage.Single.PracticePanel.practicePanel.LoadMusic(localWavPath, 1, false);
                    }
                UIManage.Single.basePracticePanel.gameObject.SetActive(false);
                UIManage.Single.PracticePanel.ShowPanel();
                
            }
        });
    }


    public void Reset(int musicid,string name, int level, int num, string pngurl, string mp3url, string jsonurl)
    {
        MusicID = musicid;
        index = num;
        MusicNameTxt.text = name;
        // level must be a valid child index of MusicLevelObj, or this throws. Nothing here hides a
        // child set earlier.
        MusicLevelObj.transform.GetChild(level).gameObject.SetActive(true);
        DownLoadMusicPngUrl = pngurl;
        DownLoadMusicMp3Url = mp3url;
        DownLoadMusicJsonUrl = jsonurl;
        // Paths use StaticData.onelevelIndex and twolevelIndex as they stand when Reset runs, e.g.
        // level 0, category 2 and id 15 give persistentDataPath/0/2/15.png.
        localPicPath = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".png";
        localJsonPath = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".json";
        localMp3Path = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".mp3";
        localWavPath = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".wav";

        // This is the same completeness test as on play. While any needed file is missing,
        // download is live and play is hidden; otherwise download is greyed out and play is shown.
        if (!GlobalTool.FileIsExist(localWavPath, 1) && !GlobalTool.FileIsExist(localMp3Path, 1) ||
            !GlobalTool.FileIsExist(localPicPath, 1) || !GlobalTool.FileIsExist(localJsonPath, 1))
        {
            DownLoadBtn.enabled = true;
            DownLoadBtn.GetComponent<Image>().color = Color.white;            //根据文件是否下载设置下载和演奏按钮状态
            InsertBtn.gameObject.SetActive(false);
        }
        else
        {
            DownLoadBtn.enabled = false;
            DownLoadBtn.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1);
            InsertBtn.gameObject.SetActive(true);
        }
    }

}
