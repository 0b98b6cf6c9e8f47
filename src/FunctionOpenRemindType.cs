/// <summary>
/// 功能开启提示
/// </summary>
public enum FunctionOpenRemindType
{
    /// <summary>
    /// 活动
    /// </summary>
    ACTIVITY,
    /// <summary>
    /// ACTIVITY is 0, so TAVERN is 1 and SevenDays 4.
    /// </summary>
    TAVERN,
    SHOP,
    FightCD,
    SevenDays,
}
