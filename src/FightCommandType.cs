/// <summary>
/// 这里记录了游戏中需要有录像或者同步功能的命令类型
/// </summary>
public enum FightCommandType
{
    /// <summary>
    /// Values run 0 to 8 implicitly, so inserting a member renumbers every later one.
    /// </summary>
    NONE,

    PLACE_ARMY,

    MOVE_ARMY,

    USE_SKILL,
    /// <summary>
    /// 防御建筑死亡
    /// </summary>
    BUILDING_DEATH,
    /// <summary>
    /// 台前棋子死亡
    /// </summary>
    PAWN_DEATH,

    LOCK_BUILDING_TARGET,

    LOCK_HERO_TARGET,

    LOCK_SOLDIER_TARGET
}
