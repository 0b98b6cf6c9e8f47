/// <summary>
/// BtAll takes the default value 0, and the other kinds run from 1 to 6.
/// </summary>
public enum TreasureType
{
    BtAll,
    BtDamage = 1,
    BtControl = 2,
    /// <summary>
    /// 障碍物
    /// </summary>
    BtObstacler = 3,
    BtTreat = 4,
    BtAssist = 5,
    BtCall = 6
}
