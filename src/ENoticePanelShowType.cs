/// <summary>
/// 公告窗口类型
/// </summary>
public enum ENoticePanelShowType
{
    /// <summary>
    /// NONE is 0 and so the default panel type.
    /// </summary>
    NONE,
    /// <summary>
    /// 公告
    /// </summary>
    ANNOUNCEMENT,
    /// <summary>
    /// 服务器列表
    /// </summary>
    SERVER_LIST
}
