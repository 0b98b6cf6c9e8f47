/// <summary>
/// 积木城堡状态
/// </summary>
public enum SmallCastleState
{
    /// <summary>
    /// 没有
    /// </summary>
    NONE,
    /// <summary>
    /// 可以攻击玩家
    /// </summary>
    PVP,
    /// <summary>
    /// 可以打boss
    /// </summary>
    BOSS,
    /// <summary>
    /// 没有解锁
    /// </summary>
    UNLOCK,
    /// <summary>
    /// 锁住了
    /// </summary>
    LOCK
}
