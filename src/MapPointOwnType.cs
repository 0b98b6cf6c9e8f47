/// <summary>
/// 地图节点归属类型
/// </summary>
public enum MapPointOwnType
{
    /// <summary>
    /// 活动
    /// </summary>
    Activity = 1,
    /// <summary>
    /// 野外(打PVE)
    /// </summary>
    Pve = 2,
    /// <summary>
    /// 玩家(打PVP)
    /// </summary>
    Pvp = 3,
    /// <summary>
    /// 自己
    /// </summary>
    Self = 4
}
