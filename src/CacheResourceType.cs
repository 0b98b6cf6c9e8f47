/// <summary>
/// 缓存的资源类型 这里可能是预制体 比如音效、特效等
/// </summary>
public enum CacheResourceType
{
    NONE = -1,
    AUDIO_CLIP = 0,
    SKILL_GAMEOBJECT = 1,
    MATERIAL = 2,
    CIRCLE_USE = 3,
    /// <summary>
    /// 技能入场预特效
    /// </summary>
    SKILL_PRE_EFFECT = 4,
    /// <summary>
    /// 特效
    /// </summary>
    EFFECT,
}
