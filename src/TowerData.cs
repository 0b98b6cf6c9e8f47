using System;

/// <summary>
/// 防御塔数据：attack range and the dead zone inside it, and the time between shots (ms).
/// Buildings that do not shoot keep range 0.
/// </summary>
[Serializable]
public class TowerData
{
    public int range;
    public int minRange;
    public int attackInterval;
}
