/// <summary>
/// 面板操作
/// </summary>
public enum PanelOperation
{
    /// <summary>
    /// OnOpen is 0 and so the default operation.
    /// </summary>
    OnOpen,
    OnClose,
    ToOpen,
    ToClose
}
