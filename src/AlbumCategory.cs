namespace DigitalColoring
{
    /// <summary>
    /// 图集类型
    /// </summary>
    public enum AlbumCategory
    {
    }
}
