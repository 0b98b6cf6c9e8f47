/// <summary>
/// 缓存的资源类型 这里可能是预制体 比如音效、特效等
/// </summary>
public enum CacheResourceType
{
    NONE = -1,
    AUDIO_CLIP = 0,
    SKILL_GAMEOBJECT = 1,
    MATERIAL = 2,
    /// <summary>
    /// SKILL_PRE_EFFECT is also 3, so it equals CIRCLE_USE, and EFFECT then follows as 4.
    /// </summary>
    CIRCLE_USE = 3,
    /// <summary>
    /// 技能入场预特效
    /// </summary>
    SKILL_PRE_EFFECT = 3,
    /// <summary>
    /// 特效
    /// </summary>
    EFFECT,
}
