/// <summary>
/// 伤害类型，物理或者魔法
/// </summary>
public enum DamageType
{
    /// <summary>
    /// Values start at 1, so 0 is neither physical nor magic damage.
    /// </summary>
    Physical = 1,
    Magic = 2,
}
