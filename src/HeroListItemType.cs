/// <summary>
/// 英雄列表的Item类型
/// </summary>
public enum HeroListItemType
{
    /// <summary>
    /// Hero is 0 and so the default.
    /// </summary>
    Hero,
    Uplevel,
    Upgrade,
    Repatriate
}
