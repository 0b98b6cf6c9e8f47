/// <summary>
/// 技能目标类型
/// </summary>
public enum SkillTargetType
{
    /// <summary>
    /// 所有
    /// </summary>
    All = 1,
    /// <summary>
    /// 所有单位
    /// </summary>
    Unit = 2,

    /// <summary>
    /// 仅士兵
    /// </summary>
    Soldier = 3,

    /// <summary>
    /// 仅英雄
    /// </summary>
    Hero = 4,

    /// <summary>
    /// 仅建筑
    /// </summary>
    Building = 5,

    /// <summary>
    /// 怪物城和建筑
    /// </summary>
    AllBuildingAndPawn = 8,

    /// <summary>
    /// 怪物城
    /// </summary>
    AllBuilding = 9,
}
