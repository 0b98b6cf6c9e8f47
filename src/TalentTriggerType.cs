/// <summary>
/// 天赋触发类型
/// </summary>
public enum TalentTriggerType
{
    /// <summary>
    /// NONE is 0 while NO_TRIGGER is -1. ATTACK_COUNT restarts at 1, making DEAD 2 and
    /// HEALTH_PERCENT 4.
    /// </summary>
    NONE,
    /// <summary>
    /// 没有触发时机 -1
    /// </summary>
    NO_TRIGGER = -1,
    /// <summary>
    /// 出手次数
    /// </summary>
    ATTACK_COUNT = 1,
    /// <summary>
    /// 死亡时机
    /// </summary>
    DEAD,
    /// <summary>
    /// 战斗时机
    /// </summary>
    BATTLE,
    /// <summary>
    /// 血量
    /// </summary>
    HEALTH_PERCENT
}
