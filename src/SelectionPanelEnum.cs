namespace DigitalColoring
{
    /// <summary>
    /// 选择面板类型
    /// </summary>
    public enum SelectionPanelEnum
    {
        Main,
        All
    }
}
