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

    private string lockpicUrl;       //本地路径
    private string lockjsonUrl;
    private string lockmusicUlrmp3;
    private string lockmusicUlrwav;


    internal void Awake()
    {
        DownLoadBtn.onClick.AddListener(delegate ()       //点击进行下载文件
        {
            LoadingScript.inst.ShowGoj();
            // Records which song is downloading, so other code can tell which row to update.
            UIManage.Single.basePracticePanel.DownLoaditem = index;
            StaticData.ThreelevelName = MusicNameTxt.text;
            StaticData.MusicID = MusicID;
            // The same three loaders as playback, but with the remote URLs and mode 2.
            UIManage.Single.PracticePanel.practicePanel.LoadNowScore(DownLoadMusicPngUrl, 2, true);
            UIManage.Single.PracticePanel.practicePanel.LoadMusic(DownLoadMusicMp3Url, 2, true);
            UIManage.Single.PracticePanel.practicePanel.LoadConfig(DownLoadMusicJsonUrl, 2, true);
        });

        InsertBtn.onClick.AddListener(delegate ()               //点击接入演奏界面
        {
            StaticData.ThreelevelName = MusicNameTxt.text;
            StaticData.threelevelIndex = index.ToString();
            StaticData.MusicID = MusicID;
            // && binds tighter than ||. Files count as missing if both audio files are absent, or
            // the png is, or the json is. Either mp3 or wav is enough.
            if (!GlobalTool.FileIsExist(lockmusicUlrwav, 1) && !GlobalTool.FileIsExist(lockmusicUlrmp3, 1) ||
                !GlobalTool.FileIsExist(lockpicUrl, 1) || !GlobalTool.FileIsExist(lockjsonUrl, 1))            //判断本地文件是否存在 存在进入演奏界面
            {
                UIManage.Single.popupCommonality.ShowView("本地文件丢失！\n请点击下载来获取完整的文件!", null);
            }
            else
            {
                MidiInputNum.type = EMidiType.E14;
                MusicVO mu = new MusicVO();
                // id is the row position, not MusicID.
                mu.id = index.ToString();
                mu.name = StaticData.ThreelevelName;
                mu.progess = 0;
                mu.isMusic = true;
                mu.musicmuisc = true;
                LoadingScript.inst.ShowGoj();
                // Sets up the practice panel with this song before its local files are loaded into
                // it.
                UIManage.Single.PracticePanel.practicePanel.Initialized(mu,1,1);
                    UIManage.Single.PracticePanel.practicePanel.LoadNowScore(lockpicUrl, 1, false);
                    UIManage.Single.PracticePanel.practicePanel.LoadConfig(lockjsonUrl, 1, false);
                    // mp3 is used when present; wav only otherwise.
                    if (GlobalTool.FileIsExist(lockmusicUlrmp3, 1))
                    {
                        UIManage.Single.PracticePanel.practicePanel.LoadMusic(lockmusicUlrmp3, 1, false);
                    }
                    else
                    {
                        UIManage.Single.PracticePanel.practicePanel.LoadMusic(lockmusicUlrwav, 1, false);
                    }
                UIManage.Single.basePracticePanel.gameObject.SetActive(false);
                UIManage.Single.PracticePanel.ShowPanel();
                
            }
        });
    }


    public void Reset(int musicid,string name, int le, int num, string pngurl, string mp3url, string jsonurl)
    {
        MusicID = musicid;
        index = num;
        MusicNameTxt.text = name;
        // le must be a valid child index of MusicLevelObj, or this throws. Nothing here hides a
        // child set earlier.
        MusicLevelObj.transform.GetChild(le).gameObject.SetActive(true);
        DownLoadMusicPngUrl = pngurl;
        DownLoadMusicMp3Url = mp3url;
        DownLoadMusicJsonUrl = jsonurl;
        // Paths use the StaticData indexes current at Reset time. With onelevelIndex "2",
        // twolevelIndex "0" and MusicID 15, the png path is persistentDataPath/2/0/15.png.
        lockpicUrl = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".png"; ;
        lockjsonUrl = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".json"; ;
        lockmusicUlrmp3 = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".mp3"; ;
        lockmusicUlrwav = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + MusicID + ".wav"; ;

        // Same missing-file rule as InsertBtn. It decides whether Download or Play is offered.
        if (!GlobalTool.FileIsExist(lockmusicUlrwav, 1) && !GlobalTool.FileIsExist(lockmusicUlrmp3, 1) ||
            !GlobalTool.FileIsExist(lockpicUrl, 1) || !GlobalTool.FileIsExist(lockjsonUrl, 1))
        {
            DownLoadBtn.enabled = true;
            DownLoadBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);            //根据文件是否下载设置下载和演奏按钮状态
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
