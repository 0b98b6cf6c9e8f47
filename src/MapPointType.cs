/// <summary>
/// 地图节点类型
/// </summary>
public enum MapPointType
{
    /// <summary>
    /// 没有
    /// </summary>
    NONE,
    /// <summary>
    /// 宝箱
    /// </summary>
    Box,
    /// <summary>
    /// 探险
    /// </summary>
    Dig,
    /// <summary>
    /// 怪物
    /// </summary>
    Monster,
    /// <summary>
    /// 采集
    /// </summary>
    Resource,
    /// <summary>
    /// 掠夺
    /// </summary>
    Rob,
    /// <summary>
    /// BOSS
    /// </summary>
    Boss,
    /// <summary>
    /// 防御
    /// </summary>
    DEFENSE
}
