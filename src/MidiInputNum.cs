//Midi 输入的音符编号方式
public class MidiInputNum
{
    public static EMidiType type;
}

public enum EMidiType
{
    E14,
}
