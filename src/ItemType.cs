/// <summary>
/// 物品的类型
/// </summary>
public enum ItemType
{
    /// <summary>
    /// GET_TREASURE_FROM_PIECE is 2 through GET_RANDOM_BOX at 5. GET_EMPTY is explicitly 7, leaving
    /// 6 unnamed.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 物品
    /// </summary>
    GET_ITEM = 1,
    /// <summary>
    /// 直接获取为宝物
    /// </summary>
    GET_TREASURE_FROM_PIECE,
    /// <summary>
    /// 资源类型
    /// </summary>
    RESOURCE,
    /// <summary>
    /// 子物品碎片
    /// </summary>
    GET_ITEM_FROM_PIECE,
    /// <summary>
    /// 获取宝箱 开启随机物品
    /// </summary>
    GET_RANDOM_BOX,
    /// <summary>
    /// 获取到空类型 例如 通过宝箱随机获取到其他类容。
    /// </summary>
    GET_EMPTY = 7,
}
