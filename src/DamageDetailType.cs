public enum DamageDetailType
{
    /// <summary>
    /// NONE is 0, so unset details read as NONE. PITFALL is 5.
    /// </summary>
    NONE,
    // 士兵
    PAWN,
    // 攻城塔的目标，快速度炮塔
    TOWERTARGET,
    // 攻城塔，方的目标点炮塔
    TOWERPOSITION,
    SKILL,
    //陷阱
    PITFALL
}
