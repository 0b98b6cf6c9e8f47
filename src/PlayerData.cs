using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// The player's city as the login loads it and the replies change it: the normal buildings, the
/// traps and totems, the workers, the levels of the special buildings, the attack cooldown and the
/// cached mails.
/// </summary>
public class PlayerData : Singleton<PlayerData>
{
    /// <summary>Index of a numeric value in a reward list.</summary>
    public enum NumericType
    {
        scoreValue = (int)SourceType.INTEGRAL,
    }

    /// <summary>Index of an attribute in a player's money array.</summary>
    public enum AttType
    {
        TROPHY = (int)ConstProto.KeyType.KT_CUPS,
    }

    public Dictionary<uint, MailCanvasItemVo> MailCacheDic = new Dictionary<uint, MailCanvasItemVo>();

    private Dictionary<int, MapBuilding> mNormalBuildings = new Dictionary<int, MapBuilding>();
    private Dictionary<int, TrapAndStatueBase> mPitfalls = new Dictionary<int, TrapAndStatueBase>();
    private Dictionary<int, TrapAndStatueBase> mTotems = new Dictionary<int, TrapAndStatueBase>();
    /// <summary>Map positions of placed traps and totems from the building list, by id.</summary>
    private Dictionary<int, int[]> mPlacedPitfallTotemPos = new Dictionary<int, int[]>();

    /// <summary>The buildings of the running king-defense fight.</summary>
    private List<MapBuilding> mKingDefBuildings = new List<MapBuilding>();
    /// <summary>The player's own buildings while the king-defense copies stand in for them.</summary>
    private Dictionary<int, MapBuilding> mSavedNormalBuildings;

    private int mIdleWorkerCount;
    private int mNextBuildingID;
    private int mBaseBuildingDataID;
    private int mTieJiangPuBuildingID;
    private int mBachelorTowerID;
    private int mKnightsHallID;
    private int mRadarLevel;
    private int mDiggerLevel;
    private int mHomeHallLevel;

    /// <summary>Server time (ms) when the attack cooldown ends.</summary>
    private ulong mFightCDEndTime;

    public PlayerData()
    {
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_clear_com_attack_cd_tm, OnClearFightCDResponse);
    }

    #region normal buildings
    public Dictionary<int, MapBuilding> GetNormalBuildingDatas()
    {
        return mNormalBuildings;
    }

    public void AddPlayertBuildingData(MapBuilding building)
    {
        mNormalBuildings[building.id] = building;
    }

    public void RemovePlayertBuildingData(int id)
    {
        mNormalBuildings.Remove(id);
    }

    /// <summary>
    /// Puts the player's own buildings back in place after a king-defense fight used its copies.
    /// </summary>
    public void InitPlayertBuildingData()
    {
        if (mSavedNormalBuildings != null)
        {
            mNormalBuildings = mSavedNormalBuildings;
            mSavedNormalBuildings = null;
        }
        mKingDefBuildings.Clear();
    }

    /// <summary>A new building is under construction: its create and level-up times are the same.</summary>
    public void InitNormalBuildingCreateTime(int id, ulong time)
    {
        MapBuilding building;
        if (mNormalBuildings.TryGetValue(id, out building))
        {
            building.CreateTime = time;
            building.LevelUPTime = time;
        }
    }

    public void SetNextBuildingID(int id)
    {
        mNextBuildingID = id;
    }

    public int GetNextBuildingID()
    {
        return mNextBuildingID;
    }

    /// <summary>True when a building of the type of dataId (its id without the level digits) exists.</summary>
    public bool HasBuildingType(int dataId)
    {
        return GetBuildingTypeCount(dataId) > 0;
    }

    public int GetBuildingTypeCount(int dataId)
    {
        return GetBuildingByDataId(dataId).Count;
    }

    /// <summary>The buildings of the type of dataId, at any level.</summary>
    public List<MapBuilding> GetBuildingByDataId(int dataId)
    {
        List<MapBuilding> list = new List<MapBuilding>();
        foreach (MapBuilding building in mNormalBuildings.Values)
        {
            if (building.dataId / 100 == dataId / 100)
            {
                list.Add(building);
            }
        }
        return list;
    }

    public List<MapBuilding> GetUpgradingBuilding()
    {
        List<MapBuilding> list = new List<MapBuilding>();
        foreach (MapBuilding building in mNormalBuildings.Values)
        {
            if (building.LevelUPTime > 0)
            {
                list.Add(building);
            }
        }
        return list;
    }

    /// <summary>True while the explorers' hall (the digger) is being built or upgraded.</summary>
    public bool DiggerIsLevelUP()
    {
        foreach (MapBuilding building in mNormalBuildings.Values)
        {
            if (building.CreateableType == MapBuildingCreateableType.TanXianXueHui && building.LevelUPTime > 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region special buildings
    public void SetBaseBuildingDataID(int dataId)
    {
        mBaseBuildingDataID = dataId;
    }

    public int GetBaseBuildingDataID()
    {
        return mBaseBuildingDataID;
    }

    public int GetBaseBuildingLevel()
    {
        return Util.GetBuildingLevel(mBaseBuildingDataID);
    }

    public void SetTieJiangPuBuildingID(int dataId)
    {
        mTieJiangPuBuildingID = dataId;
    }

    public int GetTieJiangPuBuildingID()
    {
        return mTieJiangPuBuildingID;
    }

    public int GetTieJiangPuBuildingLevel()
    {
        return Util.GetBuildingLevel(mTieJiangPuBuildingID);
    }

    public void SetBachelorTowerID(int dataId)
    {
        mBachelorTowerID = dataId;
    }

    public int GetBachelorTowerID()
    {
        return mBachelorTowerID;
    }

    public void SetKnightsHallID(int dataId)
    {
        mKnightsHallID = dataId;
    }

    public int GetKnightsHallID()
    {
        return mKnightsHallID;
    }

    public int GetKnightsHallLevel()
    {
        return Util.GetBuildingLevel(mKnightsHallID);
    }

    public void SetRadarLevel(int level)
    {
        mRadarLevel = level;
    }

    public int GetRadarLevel()
    {
        return mRadarLevel;
    }

    public void SetDiggerLevel(int level)
    {
        mDiggerLevel = level;
    }

    public int GetDiggerLevel()
    {
        return mDiggerLevel;
    }

    public void SetHomeHallLevel(int level)
    {
        mHomeHallLevel = level;
    }

    public int GetHomeHallLevel()
    {
        return mHomeHallLevel;
    }
    #endregion

    #region workers
    public void SetIdleWorkerCount(int count)
    {
        mIdleWorkerCount = count;
    }

    public void AddIdleWorkerCount()
    {
        mIdleWorkerCount++;
    }

    public void SubIdleWorkerCount()
    {
        mIdleWorkerCount--;
    }

    public bool HaveIdleWorker()
    {
        return mIdleWorkerCount > 0;
    }
    #endregion

    #region traps and totems
    /// <summary>
    /// Stores the traps and totems that a reply hands over (the load, or a reward named by reason).
    /// The id's highest digit tells a trap (1) from a totem (2).
    /// </summary>
    public void SetData(List<msg_TrapTotem> list, string reason = null)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            int type = Util.GetHighestBitOfPitfallOrTotemID((int)list[i].data_id);
            if (type == 1)
            {
                AddPitfallBuilding(new PitfallBuilding(), list[i]);
            }
            else if (type == 2)
            {
                AddTotemBuilding(new TotemBuilding(), list[i]);
            }
        }
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    /// <summary>Adds a trap; with data, the trap is first filled from the server's record.</summary>
    public void AddPitfallBuilding(PitfallBuilding building, msg_TrapTotem data)
    {
        FillTrapTotem(building, data);
        mPitfalls[building.id] = building;
    }

    public void AddTotemBuilding(TotemBuilding building, msg_TrapTotem data)
    {
        FillTrapTotem(building, data);
        mTotems[building.id] = building;
    }

    private void FillTrapTotem(TrapAndStatueBase building, msg_TrapTotem data)
    {
        if (data == null)
        {
            return;
        }
        // InitById reads the per-quality stats, so the quality goes in first.
        building.Quality = (int)data.quality;
        building.InitById((int)data.id, (int)data.data_id);
        building.IsSet = data.is_set != 0;
        building.LevelUPTime = data.lvup_tm;
        int[] pos;
        if (mPlacedPitfallTotemPos.TryGetValue(building.id, out pos))
        {
            building.GridPosIndexForPlace.XIndex = pos[0];
            building.GridPosIndexForPlace.ZIndex = pos[1];
        }
        else
        {
            building.GridPosIndexForPlace.XIndex = (int)data.pos_x;
            building.GridPosIndexForPlace.ZIndex = (int)data.pos_y;
        }
    }

    /// <summary>Position of a placed trap or totem, from the building list of the login.</summary>
    public void AddPlacedPitfallTotemPos(int id, int posX, int posY)
    {
        mPlacedPitfallTotemPos[id] = new int[] { posX, posY };
        TrapAndStatueBase building = GetTrapTotem(id);
        if (building != null)
        {
            building.GridPosIndexForPlace.XIndex = posX;
            building.GridPosIndexForPlace.ZIndex = posY;
        }
    }

    /// <summary>The server accepted a trap or totem placed on the map.</summary>
    public void InitPitfallOrTotemCreateTime(int id, int dataId, ulong time)
    {
        Dictionary<int, TrapAndStatueBase> dict = Util.GetHighestBitOfPitfallOrTotemID(dataId) == 2 ? mTotems : mPitfalls;
        TrapAndStatueBase building;
        if (dict.TryGetValue(id, out building))
        {
            building.IsSet = true;
            building.CreateTime = time;
        }
    }

    public Dictionary<int, TrapAndStatueBase> GetMyAllPitfall()
    {
        return mPitfalls;
    }

    public Dictionary<int, TrapAndStatueBase> GetMyAllTotem()
    {
        return mTotems;
    }

    public int GetAlreadyPlacedPitfallNum()
    {
        return CountPlaced(mPitfalls);
    }

    public int GetAlreadyPlacedTotemNum()
    {
        return CountPlaced(mTotems);
    }

    public List<TrapAndStatueBase> GetUpgradingPitfall()
    {
        return GetUpgrading(mPitfalls);
    }

    public List<TrapAndStatueBase> GetUpgradingTotem()
    {
        return GetUpgrading(mTotems);
    }

    /// <summary>The smithy's queue: every trap and totem being upgraded.</summary>
    public List<TrapAndStatueBase> GetQueueTrapAndTotem()
    {
        List<TrapAndStatueBase> list = GetUpgrading(mPitfalls);
        list.AddRange(GetUpgrading(mTotems));
        return list;
    }

    private TrapAndStatueBase GetTrapTotem(int id)
    {
        TrapAndStatueBase building;
        if (mPitfalls.TryGetValue(id, out building) || mTotems.TryGetValue(id, out building))
        {
            return building;
        }
        return null;
    }

    private static int CountPlaced(Dictionary<int, TrapAndStatueBase> dict)
    {
        int count = 0;
        foreach (TrapAndStatueBase building in dict.Values)
        {
            if (building.IsSet)
            {
                count++;
            }
        }
        return count;
    }

    private static List<TrapAndStatueBase> GetUpgrading(Dictionary<int, TrapAndStatueBase> dict)
    {
        List<TrapAndStatueBase> list = new List<TrapAndStatueBase>();
        foreach (TrapAndStatueBase building in dict.Values)
        {
            if (building.LevelUPTime > 0)
            {
                list.Add(building);
            }
        }
        return list;
    }
    #endregion

    #region king defense
    public void ClearKingDefBuildingData()
    {
        mKingDefBuildings.Clear();
    }

    public void AddKingDefBuildingData(MapBuilding building)
    {
        mKingDefBuildings.Add(building);
    }

    /// <summary>
    /// The fight's building copies take the place of the player's buildings, so that the next wave
    /// goes on with them; InitPlayertBuildingData puts the player's own back.
    /// </summary>
    public void CloneKingDefBuildingDatas()
    {
        if (mSavedNormalBuildings == null)
        {
            mSavedNormalBuildings = mNormalBuildings;
        }
        mNormalBuildings = new Dictionary<int, MapBuilding>();
        for (int i = 0; i < mKingDefBuildings.Count; i++)
        {
            if (mSavedNormalBuildings.ContainsKey(mKingDefBuildings[i].id))
            {
                mNormalBuildings[mKingDefBuildings[i].id] = mKingDefBuildings[i];
            }
        }
    }
    #endregion

    #region attack cooldown
    /// <summary>Seconds of attack cooldown left, from now.</summary>
    public void SetFightCDTime(int seconds)
    {
        mFightCDEndTime = Singleton<ServerTimer>.GetInstance().GetServerTime() + (ulong)Math.Max(seconds, 0) * 1000;
    }

    /// <summary>Seconds of attack cooldown left; 0 when the player may attack.</summary>
    public int GetCurFightCDTime()
    {
        ulong now = Singleton<ServerTimer>.GetInstance().GetServerTime();
        if (now >= mFightCDEndTime)
        {
            return 0;
        }
        return (int)((mFightCDEndTime - now + 999) / 1000);
    }

    /// <summary>Offers to clear the attack cooldown for diamonds.</summary>
    public void OnClearFightCDClick()
    {
        int need = GetClearFightCDDiamond();
        if (need <= 0)
        {
            return;
        }
        string content = string.Format(Lang.GetUIString(211308), need);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(content, OnClearFightCDCheck, SourceType.Diamond, need);
    }

    private int GetClearFightCDDiamond()
    {
        int seconds = GetCurFightCDTime();
        if (seconds <= 0)
        {
            return 0;
        }
        return Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(seconds, SourceType.Time);
    }

    private void OnClearFightCDCheck(bool ok)
    {
        if (!ok)
        {
            return;
        }
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < GetClearFightCDDiamond())
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103));
            return;
        }
        msg_c2g_clear_com_attack_cd_tm msg = new msg_c2g_clear_com_attack_cd_tm();
        msg.charguid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send((int)c2g_packet_id.packet_c2g_clear_com_attack_cd_tm, msg);
    }

    private void OnBuyDiamondCheck(bool ok)
    {
        if (ok)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    private void OnClearFightCDResponse(object sender, EventArgs pk)
    {
        msg_g2c_clear_com_attack_cd_tm msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_clear_com_attack_cd_tm>();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
        if (msg.result == msg_g2c_clear_com_attack_cd_tm.status.succeed)
        {
            mFightCDEndTime = 0;
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.clear_battle_cd, 0);
        }
        else if (msg.result == msg_g2c_clear_com_attack_cd_tm.status.money_unenough)
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103));
        }
    }
    #endregion

    #region mails
    public int GetUnReadMailCount()
    {
        int count = 0;
        foreach (MailCanvasItemVo mail in MailCacheDic.Values)
        {
            if (mail.Msg.status == 0)
            {
                count++;
            }
        }
        return count;
    }
    #endregion
}
