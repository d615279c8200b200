using UnityEngine.UI;

namespace DigitalColoring
{
    /// <summary>
    /// 图集相册ScrollRect
    /// </summary>
    public class VHScrollRect : ScrollRect
    {
    }
}
