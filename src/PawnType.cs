public enum PawnType
{
    /// <summary>
    /// NONE is 0 and so the default.
    /// </summary>
    NONE,
    /// <summary> 英雄 </summary>
    HERO,
    /// <summary>普通棋子(怪物)</summary>
    SOLDIER,
    /// <summary> 司令官 </summary>
    COMMANDER
}
