/// <summary>
/// 夜王防守士兵箭头位置
/// </summary>
public struct KingDefenseSoldArrowPos
{
    /// <summary>
    /// A default value is position 0, 0 with angle 0.
    /// </summary>
    public int xPos;
    public int yPos;
    public int angle;
}
