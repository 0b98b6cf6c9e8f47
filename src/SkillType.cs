/// <summary>
/// 技能类型
/// </summary>
public enum SkillType
{
    /// <summary>
    /// 一次性技能 瞬放
    /// </summary>
    Once = 1,
    /// <summary>
    /// 保持技能
    /// </summary>
    Standing = 2,
    /// <summary>
    /// 随机类型技能
    /// </summary>
    Rand = 3,
}
