/// <summary>
/// 在世界中的物体类型
/// </summary>
public enum WorldObjectType
{
    /// <summary>
    /// None is 0 and so the default.
    /// </summary>
    None,
    /// <summary>
    /// 建筑物
    /// </summary>
    Building,
    /// <summary>
    /// 棋子
    /// </summary>
    Pawn,
    /// <summary>
    /// 静态物体
    /// </summary>
    StaticObject
}
