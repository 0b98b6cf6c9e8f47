/// <summary>
/// 需要展示依次可点的类型
/// </summary>
public enum ShowCanClickType
{
    /// <summary>
    /// None is 0, the default value; real types run from 1 to 8.
    /// </summary>
    None = 0,
    RsBuilding = 1,
    XueShiTa = 2,
    TieJiangPu = 3,
    Pub = 4,
    Shop = 5,
    Barracks = 6,
    HEART_TREE = 7,
    CARRIAGE = 8
}
