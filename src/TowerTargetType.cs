/// <summary>
/// 攻城塔的目标类型
/// </summary>
public enum TowerTargetType
{
    /// <summary>
    /// Starts at 1, so 0 names no target type.
    /// </summary>
    Target = 1,
    Position = 2
}
