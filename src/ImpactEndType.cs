/// <summary>
/// NotClear is 0, so the default keeps the Impact.
/// </summary>
public enum ImpactEndType
{
    /// <summary>
    /// 不清除Impact
    /// </summary>
    NotClear,

    /// <summary>
    /// 清除Impact
    /// </summary>
    Clear
}
