using Common.Utils;

/// <summary>
/// Plain record of one building's table data, with no logic of its own.
/// </summary>
public class BuildingData
{
    /// <summary>
    /// type of a trap or totem row, on the MapBuildingType numbers (Flag is a pitfall, Snare a totem).
    /// </summary>
    public enum BUILDING_TYPE
    {
        PITFALL = (int)MapBuildingType.Flag,
        DEFENSE = (int)MapBuildingType.Snare,
    }

    public int id;
    public int dataId;
    public string name;
    public int level;
    public int type;
    public string model;
    public int UpgradeNeedTime;
    /// <summary>
    /// Placement type on the map.
    /// </summary>
    public MapBuildingCreateableType CreateableType;
    public int[] UpgradeCostType;
    public int[] upgradecostnumber;
    public int diamondcost;
    public int life;
    public int defense;
    public int attack;
    public int attacktime;
    public string represent; //描述
    public string icon;
    public int[] uiModelFactors;

}
