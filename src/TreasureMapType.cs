/// <summary>
/// Treasure map categories are numbered 1 to 7; no member has the value 0.
/// </summary>
public enum TreasureMapType
{
    BtDamage = 1,
    BtControl = 2,
    BtObstacles = 3,
    BtTreat = 4,
    BtAssist = 5,
    BtSummon = 6,
    BtHeroMap = 7,

}
