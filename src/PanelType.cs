namespace DigitalColoring
{
    /// <summary>
    /// UI面板类型
    /// </summary>
    public enum PanelType
    {
        SelectionPanel
    }
}
