/// <summary>
/// 技能类型
/// </summary>
public enum SkillKind
{
    /// <summary>
    /// Values 0, 6 and 101 are explicit. SummonSkill has the same number as
    /// TreasureMapType.BtSummon.
    /// </summary>
    NormalSkill = 0,
    SummonSkill = 6,
    CAPTAIN_SKILL = 101,
}
