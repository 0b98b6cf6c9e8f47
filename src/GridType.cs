/// <summary>
/// 格子的类型
/// </summary>
public enum GridType
{
    /// <summary>
    /// Starts at 1, so 0 names no grid type.
    /// </summary>
    BuildingPlaceGrid = 1,
    PathGrid = 2,
}
