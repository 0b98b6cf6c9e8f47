/// <summary>
/// Chooses which side a building effect reaches; values run from NONE (0) to ALL (3).
/// </summary>
public enum DefenseFunctionBuildingEffectTarget
{
    NONE,
    ENEMY,
    MINE,
    ALL
}
