/// <summary>
/// 无法摆放的区域
/// </summary>
public struct CannotPlaceArea
{
    /// <summary>
    /// Blocked area anchored at Index. Dimension is 0 in a default value.
    /// </summary>
    public GridIndex Index;
    public int Dimension;
}
