/// <summary>
/// 获取对象的类型
/// </summary>
public enum GetObjType
{
    /// <summary>
    /// 资源
    /// </summary>
    Source,
    /// <summary>
    /// 物品
    /// </summary>
    Item,
    /// <summary>
    /// 英雄
    /// </summary>
    Hero,
    /// <summary>
    /// 队长
    /// </summary>
    Captain,
    /// <summary>
    /// 宝物
    /// </summary>
    Treasure,
    /// <summary>
    /// 触发器
    /// </summary>
    Trigger,
}
