//歌曲数据
public class MusicVO
{
    public string id;           //歌曲序号
    public string name;         //歌曲名称
    public int progress;         //演奏进度
    public bool isMusic;        //是否为歌曲
    public bool musicmuisc;     //是否播放音乐
}
