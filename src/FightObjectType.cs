/// <summary>
/// 可以在战斗场景中被攻击的或者产生交互的游戏实体类型
/// </summary>
public enum FightObjectType
{
    /// <summary>
    /// NONE is 0 and so the default. HERO_SOLDIER is 3.
    /// </summary>
    NONE,
    /// <summary>
    ///  防御场景中的普通建筑
    /// </summary>
    NORMAL_BUILDING,
    /// <summary>
    /// 陷阱图腾
    /// </summary>
    PITFALL_TOTEM,
    /// <summary>
    /// 士兵
    /// </summary>
    HERO_SOLDIER,
}
