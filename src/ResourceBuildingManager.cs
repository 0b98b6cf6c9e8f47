/*
 * Keeps a client-side cache of resource buildings keyed by map position, built from the map data
 * manager's resource points and table data. It also tracks which building is upgrading.
 * ReGetResourceBuildingData rebuilds the cache and the upgrade queue from scratch, and most
 * getters call it first, so they always read current map data. ReSetResourceBuildingData refreshes
 * a single building after the server reports a change. ResLevelUpTimeTask runs when an upgrade
 * timer expires and asks the server to complete the upgrade only if the building has not already
 * moved to a new level.
 */
using System.Collections.Generic;
using NetProto;
using Common.Base;

/// <summary>
/// One resource building at a map position. Fields from the table describe the current level, cost
/// and time fields describe the next upgrade, and the manager fills levelTM, productSpeed,
/// production and name.
/// </summary>
public class ResourceBuildingData
{
    public int pos;
    public int dataID;
    public string name;
    public string remarks;
    public string represent;
    public int type;
    /// <summary>
    /// Levels run up to 20; InitByID uses that value to decide whether a next-level row exists.
    /// </summary>
    public int level; // max=20
    public int requiretime;
    public int[] upgradecosttype;
    public int[] upgradecostnumber;
    public string icon;
    public int producetype;
    public int production;
    public int storelimitation;
    public int[] resourcemanagerlvl;
    public int diamondcost;

    /// <summary>
    /// Upgrade start time scaled by TimeTask.TIME_CONVERT; 0 means no upgrade is running.
    /// </summary>
    public ulong levelTM;
    public ulong timestamps;
    public bool IsMaxLevel;

    public uint productSpeed;
    public ResourceBuildingData()
    {
    }
    /// <summary>
    /// Reads the table row dataID for current-level values, and the next row for upgrade time and
    /// costs. Each level is assumed to be the following row id: at level 5 with dataID 1005,
    /// requiretime and costs come from row 1006. At level 20 they come from the same row. If the
    /// table is missing, only pos and dataID are set.
    /// </summary>
    public void InitByID(int pos, int dataid)
    {
        this.pos = pos;
        dataID = dataid;
        TableInfo _BuildingTable = Singleton<TableDataManager>.GetInstance().resourseBuildingTable;
        if (_BuildingTable != null)
        {
            name = _BuildingTable.GetString(dataID, "name");
            remarks = _BuildingTable.GetString(dataID, "remarks");
            represent = _BuildingTable.GetString(dataID, "represent");
            type = _BuildingTable.GetInt(dataID, "type");
            level = _BuildingTable.GetInt(dataID, "level");

            int upleveldataid = 0;
            if (level < 20)
            {
                upleveldataid = dataID + 1;
                IsMaxLevel = false;
            }
            else
            {
                IsMaxLevel = true;
                upleveldataid = dataID;
            }
            requiretime = _BuildingTable.GetInt(upleveldataid, "requiretime");
            upgradecosttype = _BuildingTable.GetIntArray(upleveldataid, "upgradecosttype");
            upgradecostnumber = _BuildingTable.GetIntArray(upleveldataid, "upgradecostnumber");
            // icon, producetype, storage limit and manager levels come from the current row, not
            // the upgrade row.
            icon = _BuildingTable.GetString(dataID, "icon");
            producetype = _BuildingTable.GetInt(dataID, "producetype");
            storelimitation = _BuildingTable.GetInt(dataID, "storelimitation");
            resourcemanagerlvl = _BuildingTable.GetIntArray(dataID, "resourcemanagerlvl");
            diamondcost = _BuildingTable.GetInt(upleveldataid, "diamondcost");
        }
    }
}

/// <summary>
/// Shared cache of resource buildings plus a queue of buildings whose upgrade is still running.
/// </summary>
public class ResourceBuildingManager : Singleton<ResourceBuildingManager>
{
    /// <summary>
    /// Keyed by map position; entries are created, refreshed and removed by
    /// ReGetResourceBuildingData.
    /// </summary>
    private Dictionary<int, ResourceBuildingData> mResourceBuildingDic;
    private List<int> IDList;

    private List<ResourceBuildingData> upLevelQueue = new List<ResourceBuildingData>();
    /// <summary>
    /// Both checks below also require the queue to be empty, so at most one building is ever queued
    /// even if this limit is raised.
    /// </summary>
    public int upLevelQueueNumLimit = 1;
    public ResourceBuildingManager()
    {
        mResourceBuildingDic = new Dictionary<int, ResourceBuildingData>();
    }
    /// <summary>
    /// Rebuilds from map data before returning, so each call sees current map state but pays for a
    /// full rebuild.
    /// </summary>
    public Dictionary<int, ResourceBuildingData> GetBuildings()
    {
        ReGetResourceBuildingData();
        return mResourceBuildingDic;
    }
    public List<ResourceBuildingData> GetResourceUpLevelQueue()
    {
        ReGetResourceBuildingData();
        return upLevelQueue;
    }

    /// <summary>
    /// Looks up the cache only, without a rebuild; returns null for unknown positions.
    /// </summary>
    public ResourceBuildingData GetResourceBuildingDataByPos(int Ppos)
    {
        ResourceBuildingData _rsData = null;
        if (mResourceBuildingDic.ContainsKey(Ppos))
        {
            return mResourceBuildingDic[Ppos];
        }
        return _rsData;
    }

    /// <summary>
    /// Clears the upgrade queue and walks every map resource point. Resource-owned points are
    /// created or refreshed in the cache; other points are removed from it.
    /// </summary>
    public void ReGetResourceBuildingData()
    {
        upLevelQueue.Clear();
        ulong nowts = Singleton<ServerTimer>.GetInstance().GetServerTime();
        foreach (KeyValuePair<int, ResPointStruct> pair in MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints)
        {
            if (pair.Value == null) continue;
            else
            {
                if (pair.Value.Info.own_type == (int)OWNER_TYPE.RESOURCES)
                {
                    ResourceBuildingData _rbdata = null;
                    if (mResourceBuildingDic.ContainsKey(pair.Value.Info.pos))
                    {
                        _rbdata = mResourceBuildingDic[pair.Value.Info.pos];
                    }
                    else
                    {
                        _rbdata = new ResourceBuildingData();
                        mResourceBuildingDic.Add(pair.Value.Info.pos, _rbdata);
                    }
                    // InitByID sets name from the building table; it is overwritten below with the
                    // resource point's name.
                    _rbdata.InitByID(pair.Value.Info.pos, (int)pair.Value.Info.dataid);
                    _rbdata.pos = pair.Value.Info.pos;
                    _rbdata.levelTM = pair.Value.Info.levelTM * TimeTask.TIME_CONVERT;
                    _rbdata.productSpeed = pair.Value.Info.speed;
                    _rbdata.production = (int)pair.Value.Info.production;
                    int _pos = pair.Value.Info.pos;
                    int _key;
                    // A position missing from the cache leaves _key at 0, and the name is then
                    // read from row 0.
                    MonoSingleton<MapDataManager>.GetInstance().GetResourcePointPosCache().TryGetValue(_pos, out _key);
                    _rbdata.name = Singleton<TableDataManager>.GetInstance().resourcepointTable.GetString(_key, "name");

                    // Queued only while the upgrade is still running. For example, levelTM 1000
                    // plus requiretime 300 gives 1300, which is later than now 1200, so the
                    // building is queued; at now 1400 it is not.
                    if (_rbdata.levelTM > 0)
                    {
                        if ((_rbdata.levelTM + (ulong)_rbdata.requiretime) > nowts)
                        {
                            if (upLevelQueue.Count < upLevelQueueNumLimit && upLevelQueue.Count == 0)
                            {
                                upLevelQueue.Add(_rbdata);
                            }
                            else
                            {
                                GLogger.LogErrInfo("lhy", "超过队列限制的在升级");
                            }
                        }
                    }
                }//资源
                else
                {
                    mResourceBuildingDic.Remove(pair.Value.Info.pos);
                }
            }
        }
    }
    /// <summary>
    /// End time of the first queued upgrade with a non-zero start, after a fresh rebuild, or 0 when
    /// nothing is upgrading.
    /// </summary>
    public ulong GetUplevelRsOverTime()
    {
        ulong _time = 0;
        ReGetResourceBuildingData();
        foreach (var iter in upLevelQueue)
        {
            if (iter.levelTM > 0)
            {
                _time = iter.levelTM + (ulong)iter.requiretime;
                break;
            }
        }
        return _time;
    }
    //仅在建造和升级之后重置对应建筑
    public void ReSetResourceBuildingData(NetProto.msg_ResPoint msg)
    {
        ulong nowts = Singleton<ServerTimer>.GetInstance().GetServerTime();
        if (mResourceBuildingDic.ContainsKey(msg.pos))
        {
            ResourceBuildingData _rbdata = mResourceBuildingDic[msg.pos];
            _rbdata.InitByID(msg.pos, (int)msg.dataid);
            int _key = MonoSingleton<MapDataManager>.GetInstance().GetResourcePointPosCache()[msg.pos];
            _rbdata.name = Singleton<TableDataManager>.GetInstance().resourcepointTable.GetString(_key, "name");
            _rbdata.levelTM = msg.levelTM * TimeTask.TIME_CONVERT;
            _rbdata.productSpeed = msg.speed;
            _rbdata.production = (int)msg.production;
            if (_rbdata.levelTM > 0)
            {
                if ((_rbdata.levelTM + (ulong)_rbdata.requiretime) > nowts)
                {
                    if (upLevelQueue.Count < upLevelQueueNumLimit && upLevelQueue.Count == 0)
                    {
                        upLevelQueue.Clear();
                        upLevelQueue.Add(_rbdata);
                    }
                    else
                    {
                        GLogger.LogErrInfo("lhy", "超过队列限制的在升级");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sums storage limits of cached buildings with the given product type, without rebuilding
    /// first.
    /// </summary>
    public int GetTotalStorelimit(int productType)
    {
        int num = 0;
        foreach (KeyValuePair<int, ResourceBuildingData> pair in mResourceBuildingDic)
        {
            if (productType == pair.Value.producetype)
            {
                num += pair.Value.storelimitation;
            }
        }
        return num;
    }
    public int GetTotalProduct(int productType)
    {
        int num = 0;
        foreach (KeyValuePair<int, ResourceBuildingData> pair in mResourceBuildingDic)
        {
            if (productType == pair.Value.producetype)
            {
                num += pair.Value.production;
            }
        }
        return num;
    }

    /// <summary>
    /// Speeds are summed as uint and cast to int on return.
    /// </summary>
    public int GetTotalProductSpeed(int productType)
    {
        uint num = 0;
        foreach (KeyValuePair<int, ResourceBuildingData> pair in mResourceBuildingDic)
        {
            if (productType == pair.Value.producetype)
            {
                num += pair.Value.productSpeed;
            }
        }
        return (int)num;
    }

    /// <summary>
    /// Replaces the stored info of an existing map resource point with the pushed message. Unknown
    /// positions are only logged, so later rebuilds will not see the new data.
    /// </summary>
    public void SendMapData(msg_ResPoint msg)
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints.ContainsKey(msg.pos))
        {
            MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints[msg.pos].Info = msg;
        }
        else
        {
            GLogger.LogErrInfo("lhy", "资源建筑位置不存在");
        }
    }
    public override void OnUninitSingleton()
    {
    }


}


/// <summary>
/// Timer task run when a resource building's upgrade time has elapsed.
/// </summary>
public class ResLevelUpTimeTask : TimeTask
{
    uint pos;
    /// <summary>
    /// Level when the timer was started; it lets Excute tell whether the upgrade has already been
    /// applied.
    /// </summary>
    int uplevelBeforeLevel;
    public ResLevelUpTimeTask(int taskDuration, ulong taskBeginTime, uint pos1, int lv) : base(taskDuration, taskBeginTime)
    {
        pos = pos1;
        uplevelBeforeLevel = lv;
    }

    /// <summary>
    /// The data is rebuilt first so the checks use the current map state. A completion request is
    /// sent only if the building still exists, still has an upgrade start time, and is still at the
    /// level it had when the timer began. If the server has already raised the level, nothing is
    /// sent.
    /// </summary>
    public override void Excute()
    {
        Singleton<ResourceBuildingManager>.GetInstance().ReGetResourceBuildingData();
        ResourceBuildingData _data = Singleton<ResourceBuildingManager>.GetInstance().GetResourceBuildingDataByPos((int)pos);
        if (_data != null && _data.levelTM != 0 && uplevelBeforeLevel == _data.level)
        {
            NetProto.msg_c2g_map_res_levelup_completed completedRes = new NetProto.msg_c2g_map_res_levelup_completed();
            completedRes.guid = Singleton<PlayerManager>.GetInstance().guid;
            completedRes.pos = (int)pos;
            NetController.Send<msg_c2g_map_res_levelup_completed>((int)C2G.MAP_RES_LEVELUP_COM, completedRes, true);
        }
    }
}
