/// <summary>
/// 战斗结果
/// </summary>
public enum EFightResult
{
    /// <summary>
    /// 胜利
    /// </summary>
    Succese = 0,
    /// <summary>
    /// 失败
    /// </summary>
    Fail = 1,
    /// <summary>
    /// NONE is 10, so default(EFightResult) is Succese, not NONE.
    /// </summary>
    NONE = 10,
}
