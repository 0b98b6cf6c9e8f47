/// <summary>
/// 队长技能分类
/// </summary>
public enum CaptainSkillType
{
    /// <summary>
    /// NONE is 0 and so the default. The two skills are 1 and 2.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 冰龙吐息，持续性伤害
    /// </summary>
    BINGXUANFENG = 1,
    /// <summary>
    /// 冷冻技能，除区域
    /// </summary>
    BINGSHUANGTUXI = 2
}
