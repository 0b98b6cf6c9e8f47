/// <summary>
/// Target kinds for a building effect; 6 and 7 are skipped, so the last two equal SkillTargetType's
/// 8 and 9.
/// </summary>
public enum DefenseFunctionBuildingEffectTargetType
{
    NONE,
    ALL_GAME_OBJECT,
    ALL_GAME_OBJECT_EXCLUDE_BUILDING,
    ALL_SOLDIER,
    ALL_HERO,
    ALL_NORMAL_BUILDING,
    ALL_BUILDING_AND_PAWN = 8,
    All_BUILDING = 9,
}
