using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 演奏界面：载入歌曲的乐谱、音乐和配置
/// </summary>
public class PracticePanel : MonoBehaviour
{
    public Text TxtMusicName;
    public Image ScoreImg;              //乐谱
    public AudioSource MusicAudio;      //音乐
    public Hashtable config;            //配置
    private MusicVO music;
    private int loadNum = 0;            //本批已载入的文件数，三个文件为一批
    private bool loadFail = false;

    public void Initialized(MusicVO mu, int playMode, int speed)
    {
        music = mu;
        TxtMusicName.text = mu.name;
    }

    public void LoadNowScore(string url, int type, bool save)
    {
        UIManage.Single.StartCoroutine(Load(url, type, save, (WWW www) =>
        {
            Texture2D tex = www.texture;
            ScoreImg.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        }));
    }

    public void LoadMusic(string url, int type, bool save)
    {
        UIManage.Single.StartCoroutine(Load(url, type, save, (WWW www) =>
        {
            MusicAudio.clip = www.GetAudioClip();
        }));
    }

    public void LoadConfig(string url, int type, bool save)
    {
        UIManage.Single.StartCoroutine(Load(url, type, save, (WWW www) =>
        {
            config = HttpMngr.ToObject(JsonMapper.ToObject(www.text)) as Hashtable;
        }));
    }

    /// <summary>
    /// 载入文件。type 1 为本地路径，2 为网络地址；save 时存为 persistentDataPath/难度/类型/歌曲ID.扩展名
    /// </summary>
    IEnumerator Load(string url, int type, bool save, Action<WWW> onLoad)
    {
        string path = Application.persistentDataPath + "/" + StaticData.onelevelIndex + "/" + StaticData.twolevelIndex + "/" + StaticData.MusicID + Path.GetExtension(url);
        using (WWW www = new WWW(type == 1 ? "file://" + url : url))
        {
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("载入失败：" + www.url + " " + www.error);
                loadFail = true;
            }
            else
            {
                if (save)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, www.bytes);
                }
                onLoad(www);
            }
        }
        loadNum++;
        if (loadNum < 3)
            yield break;
        //一批三个文件都已载入
        LoadingScript.inst.Hide();
        if (save && !loadFail)      //下载完成，该歌曲改为可演奏
        {
            BasePractice basePractice = UIManage.Single.basePracticePanel;
            ItemThreeLevel item = basePractice.ThreeLevelDirBox.transform.GetChild(basePractice.DownLoaditem + 1).GetComponent<ItemThreeLevel>();
            item.DownLoadBtn.enabled = false;
            item.DownLoadBtn.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1);
            item.InsertBtn.gameObject.SetActive(true);
        }
        loadNum = 0;
        loadFail = false;
    }
}
