/// <summary>
/// 提示类型
/// </summary>
public enum MessageAlertType
{
    /// <summary>
    /// CENTRE is 0 and so the default.
    /// </summary>
    CENTRE = 0,
    BOTTOM = 1
};
