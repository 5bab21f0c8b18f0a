//无参回调
public delegate void VoidDelegate();

//整型数组回调，音符事件 {类型, 音符, 力度}
public delegate void IntArrayDelegate(int[] data);
