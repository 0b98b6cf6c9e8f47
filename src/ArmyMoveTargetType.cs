/// <summary>
/// 部队移动目标的类型：NONE is a plain move (or no locked target), COMMANDER_SKILL a move to the
/// spot where the commander casts his skill.
/// </summary>
public enum ArmyMoveTargetType
{
    NONE = 0,
    COMMANDER_SKILL = 1,
}
