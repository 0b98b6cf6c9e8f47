/// <summary>
/// 排序类型
/// </summary>
public enum ShortType
{
    /// <summary> 物品</summary>
    items,
    /// <summary> 资源</summary>
    resource,
}
