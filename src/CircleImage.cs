using UnityEngine.UI;

//圆形图片（头像）
public class CircleImage : Image
{
}
