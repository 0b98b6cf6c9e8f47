using System;
using UnityEngine;

/// <summary>
/// 地图上的一个建筑的数据：its table row (dataId, whose last two digits are the level), where it
/// stands on the building grid and the path grid, and its build / upgrade timers.
/// </summary>
[Serializable]
public class MapBuilding
{
    /// <summary>在地图上的唯一Id（服务端建筑Id）</summary>
    public int id;
    public int dataId;
    public MapBuildingType type;
    public MapBuildingCreateableType CreateableType;
    public string Name = string.Empty;
    public int LevelNum;
    /// <summary>占地格子数 on the building grid (floorspace) and on the path grid (floorspace1).</summary>
    public int BuildingGridSize = 1;
    public int PathGridSize = 1;
    public GridIndex GridPosIndexForPlace = new GridIndex(-1, -1);
    public GridIndex GridPosIndexForPath = new GridIndex(-1, -1);
    public Vector3 CenterPos;
    public string model = string.Empty;
    public string uimodel = string.Empty;
    public int[] uimodelfactor = new int[0];
    public string destroyModel = "-1";
    public string represent = string.Empty;
    /// <summary>升级后解锁的功能, lines separated by '|'.</summary>
    public string unlockfunction = string.Empty;
    /// <summary>摧毁后奖励的技能能量点数</summary>
    public int SkillPowerReward;
    public DamageData damage = new DamageData();
    public AttackableData attackable = new AttackableData();
    public TowerData tower = new TowerData();
    /// <summary>建造、升级开始的服务器时间 (ms); LevelUPTime 0 means idle.</summary>
    public ulong CreateTime;
    public ulong LevelUPTime;
    /// <summary>升级到下一级、建造所需时间 (ms)</summary>
    public int NeedTimeForLevelUP;
    public int NeedTimeForCreate;
    /// <summary>建造请求的流水号</summary>
    public int SerialNum;
    public int Heroslots;
    public int Heroamounts;
    protected int ismaxlevel;

    /// <summary>
    /// Fills the building from its row in the buildings table; with no such row only the ids are
    /// set.
    /// </summary>
    public virtual void InitById(int iBuildingId, int iDataId)
    {
        id = iBuildingId;
        dataId = iDataId;
        LevelNum = iDataId % 100;
        TableInfo info = TableDataManager.GetInstance().buildingsTable;
        if (info == null || !info.HasId(iDataId))
        {
            return;
        }
        Name = info.GetString(dataId, "name");
        type = (MapBuildingType)info.GetInt(dataId, "type");
        CreateableType = (MapBuildingCreateableType)info.GetInt(dataId, "buildtype");
        LevelNum = info.GetInt(dataId, "level");
        BuildingGridSize = info.GetInt(dataId, "floorspace");
        PathGridSize = info.GetInt(dataId, "floorspace1");
        model = info.GetString(dataId, "model");
        uimodel = info.GetString(dataId, "uimodel");
        uimodelfactor = info.GetIntArray(dataId, "uimodelfactor");
        destroyModel = info.GetString(dataId, "damagemodel");
        represent = info.GetString(dataId, "represent");
        unlockfunction = info.GetString(dataId, "unlockfunction");
        SkillPowerReward = info.GetInt(dataId, "destroypoint");
        damage.FightObjectTypeOfOwner = FightObjectType.NORMAL_BUILDING;
        damage.baseDamage = info.GetInt(dataId, "attack");
        damage.Type = info.GetInt(dataId, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
        damage.guard = info.GetInt(dataId, "defense");
        damage.magicalDamageDec = info.GetFloat(dataId, "magicresistance");
        attackable.hp = info.GetInt(dataId, "life");
        attackable.heightOffset = info.GetInt(dataId, "heightoffset");
        attackable.HealthHeight = info.GetInt(dataId, "healthheight");
        attackable.attackableRange = info.GetInt(dataId, "attackablerange");
        attackable.hitYOffset = info.GetInt(dataId, "hithight");
        attackable.scale = info.GetFloat(dataId, "scale");
        tower.range = info.GetInt(dataId, "attackrange");
        tower.minRange = info.GetInt(dataId, "minrange");
        tower.attackInterval = info.GetInt(dataId, "attacktime");
        NeedTimeForCreate = info.GetInt(dataId, "requiretime");
        // The upgrade takes the requiretime of the next level's row.
        NeedTimeForLevelUP = info.HasId(dataId + 1) ? info.GetInt(dataId + 1, "requiretime") : 0;
        int[] slots = info.GetIntArray(dataId, "heroslots");
        Heroslots = slots.Length > 0 ? slots[0] : 0;
        int[] amounts = info.GetIntArray(dataId, "heroamounts");
        Heroamounts = amounts.Length > 0 ? amounts[0] : 0;
    }

    /// <summary>
    /// 1 while a next level exists, 3 at the last level (no row for dataId + 1).
    /// </summary>
    public virtual int IsMaxLevel
    {
        get
        {
            ismaxlevel = TableDataManager.GetInstance().buildingsTable.HasId(dataId + 1) ? 1 : 3;
            return ismaxlevel;
        }
        set
        {
            ismaxlevel = value;
        }
    }
}
