/// <summary>
/// 主界面队列类型
/// </summary>
public enum MainQueueType
{
    /// <summary>
    /// 建筑队列里面的领取
    /// </summary>
    BUILDING_QUEUE,
    /// <summary>
    /// 训练营里面的领取
    /// </summary>
    INTERIOR_QUEUE,
    /// <summary>
    /// 铁匠铺里面的领取
    /// </summary>
    BLACKSMITH_SHOP_QUEUE,
    /// <summary>
    /// 没有
    /// </summary>
    NONE
}
