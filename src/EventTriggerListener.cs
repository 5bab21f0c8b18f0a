using UnityEngine;

//UI 事件监听
public class EventTriggerListener
{
    public delegate void VoidDel(GameObject go);
}
