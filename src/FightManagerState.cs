public enum FightManagerState
{
    /// <summary>
    /// READY is 0 and so the default. GAME_OVER is 7.
    /// </summary>
    READY,
    PLACE_ARMY,
    SELECT_ARMY,
    SELECT_SKILL,
    CAPTAIN_SKILL_DRAGING,
    CAPTAIN_SKILL_DROP,
    PRE_GAME_OVER,
    GAME_OVER
}
