/// <summary>
/// 技能对象的类型
/// </summary>
public enum SkillTargetSide
{
    /// <summary>
    /// 自己
    /// </summary>
    Mine = 1,

    /// <summary>
    /// 敌方
    /// </summary>
    Enemy = 2,

    /// <summary>
    /// 全部
    /// </summary>
    All = 3,
}
