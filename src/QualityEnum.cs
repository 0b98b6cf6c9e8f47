/// <summary>
/// 物品品质
/// </summary>
public enum QualityEnum
{
    NONE = -1,
    WHITE_QUALITY,
    GREEN_QUALITY,
    BLUE_QUALITY,
    BLUE_PLUS_QUALITY,
    PURPLE_QUALITY,
    PURPLE_PLUS_QUALITY,
    GOLD_QUALITY,
    /// <summary>
    /// MAX is 7, one past GOLD_QUALITY and equal to the number of real qualities.
    /// </summary>
    MAX,
}
