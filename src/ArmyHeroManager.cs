/*
 * Keeps the player's owned heroes keyed by instance id, the ids of heroes in battle, and a list of
 * level-1 heroes not yet owned. Server data fills it: UpdateHeroManger replaces everything from a
 * full snapshot, AddHero merges heroes in, and RemoveHeroById drops one, and each ends by
 * rebuilding the not-owned list from the heroes table. A guide mode swaps in table-defined heroes,
 * and CleanGuideFaleData restores real data by requesting a fresh snapshot. Other queries group
 * defenders by barrack, count upgradeable heroes and read building-table limits.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using System;
using Common.Utils;
using LitJson;

public class ArmyHeroManager : Singleton<ArmyHeroManager>
{
    /// <summary>
    /// Keyed by ArmyHeroData.id, the instance id, so several entries may share the same heroID.
    /// </summary>
    private Dictionary<int, ArmyHeroData> mHeroDic = new Dictionary<int, ArmyHeroData>();
    private int totalherosCount;
    /// <summary>
    /// CheckIfUpGradeEnable only passes grades strictly below this value.
    /// </summary>
    public readonly int maxHeroGrade = 6;//现有英雄最大品阶

    /// <summary>
    /// Instance ids of heroes in battle, kept alongside each hero's ifInBattle flag;
    /// SetCurBattleHeroIds updates both together.
    /// </summary>
    private List<int> mCurBattleHeros = new List<int>();
    /// <summary>
    /// Entries use level-1 data ids of the form base * 10000 + 1.
    /// </summary>
    public List<ArmyHeroData> mUnGetHeroList;//一级未获得英雄列表

    public bool ifGuideFaleData;

    public ArmyHeroManager()
    {
        mUnGetHeroList = new List<ArmyHeroData>();
        List<int> rawIDList = TableDataManager.GetInstance().heroesTable.GetIDList();
        List<int> rawIDListClean = new List<int>();
        for (int i = 0; i < rawIDList.Count; i++)
        {
            // Integer division by 10000 groups all rows of one hero, and each distinct base is
            // kept once in table order. Unlike UpdateUnGetHeros, ids of 90000000 and above are not
            // filtered here.
            if (!rawIDListClean.Contains(rawIDList[i] / 10000))
            {
                rawIDListClean.Add(rawIDList[i] / 10000);
            }
        }

        for (int m = 0; m < rawIDListClean.Count; m++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            // The list index m serves as the instance id; base 1001 gives data id 10010001.
            heroData.InitById(m, rawIDListClean[m] * 10000 + 1);
            mUnGetHeroList.Add(heroData);
        }
    }

    public int GetTotalHeroCount()
    {
        int curhallLevel = PlayerData.GetInstance().GetKnightsHallLevel();
        // A hall level of 0 is treated as 1. The cap is the first heroamounts element of buildings
        // row 60100 plus the level, e.g. row 60103 at level 3.
        if (curhallLevel == 0)
        {
            curhallLevel = 1;
        }
        return TableDataManager.GetInstance().buildingsTable.GetIntArray(60100 + curhallLevel, "heroamounts")[0];
    }

    public int CurHerosCount
    {
        get { return mHeroDic.Count; }
    }

    private void UpdateUnGetHeros()
    {
        List<int> rawIDList = TableDataManager.GetInstance().heroesTable.GetIDList();
        List<int> rawIDListClean = new List<int>();
        for (int i = 0; i < rawIDList.Count; i++)
        {
            // Rows with ids of 90000000 and above are left out of the not-owned list.
            if (!rawIDListClean.Contains(rawIDList[i] / 10000) && rawIDList[i] < 90000000)
            {
                rawIDListClean.Add(rawIDList[i] / 10000);
            }
        }
        // A new list instance replaces the old one, so references taken earlier keep the old
        // entries.
        mUnGetHeroList = new List<ArmyHeroData>();
        for (int m = 0; m < rawIDListClean.Count; m++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            heroData.InitById(m, rawIDListClean[m] * 10000 + 1);
            mUnGetHeroList.Add(heroData);
        }
        foreach (var item in mHeroDic.Values)
        {
            for (int i = 0; i < mUnGetHeroList.Count; i++)
            {
                // Any not-owned entry whose base id (heroID / 10000) matches an owned hero is
                // dropped.
                if (mUnGetHeroList[i].heroID / 10000 == item.heroID / 10000)
                {
                    mUnGetHeroList.Remove(mUnGetHeroList[i]);
                }
            }
        }
    }

    public void UpdateHeroManger(msg_g2c_get_all_heros allheros)
    {
        // This is a full snapshot: the dictionary and battle list are cleared first, so heroes
        // missing from the message are gone afterwards.
        mHeroDic.Clear();
        msg_g2c_get_all_heros info = allheros;
        totalherosCount = (int)info.total;

        mCurBattleHeros.Clear();
        for (int i = 0; i < info.fightingids.Count; i++)
        {
            mCurBattleHeros.Add((int)info.fightingids[i]);
        }

        for (int i = 0; i < info.herosArray.Count; i++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            heroData.InitById((int)info.herosArray[i].id, (int)info.herosArray[i].dataid);
            // The battle list was filled above, which is why the flag can be read from it here.
            heroData.ifInBattle = mCurBattleHeros.Contains((int)info.herosArray[i].id);
            // A state of 100000 marks a hero that is not defending; any other state is stored as
            // the barrack id, with pos as the position. Non-defenders get 100000 for both fields,
            // so GetDefenceHeroInfosByPos groups them under key 100000.
            if (info.herosArray[i].state != 100000)
            {
                heroData.ifInDefence = true;
                heroData.defenceBarrackId = info.herosArray[i].state;
                heroData.defencePos = info.herosArray[i].pos;
            }
            else
            {
                heroData.ifInDefence = false;
                heroData.defenceBarrackId = 100000;
                heroData.defencePos = 100000;
            }
            // Each loaded hero broadcasts SOLDIER_NUMBER_CHANGE through SetCurSoliderCount.
            heroData.SetCurSoliderCount((int)info.herosArray[i].soldiercount);
            heroData.GoOutOrder = (int)info.herosArray[i].seq;
            heroData.talentCurrentLv = (int)info.herosArray[i].skilllv;
            mHeroDic[heroData.id] = heroData;
        }
        UpdateUnGetHeros();
    }

    public void AddHero(List<msg_Heros> herosArray, string reason)
    {
        // Creates the dictionary if it is null, so heroes can be added before any snapshot.
        if (mHeroDic == null)
        {
            mHeroDic = new Dictionary<int, ArmyHeroData>();
        }
        for (int i = 0; i < herosArray.Count; i++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            heroData.InitById((int)herosArray[i].id, (int)herosArray[i].dataid);
            heroData.SetCurSoliderCount((int)herosArray[i].soldiercount);
            heroData.ifInBattle = mCurBattleHeros.Contains((int)herosArray[i].id);
            if (herosArray[i].state != 100000)
            {
                heroData.ifInDefence = true;
                heroData.defenceBarrackId = herosArray[i].state;
                heroData.defencePos = herosArray[i].pos;
            }
            else
            {
                heroData.ifInDefence = false;
                heroData.defenceBarrackId = 100000;
                heroData.defencePos = 100000;
            }
            heroData.talentCurrentLv = (int)herosArray[i].skilllv;
            // Each hero's unlockPhoto id is added to PlayerManager.UnLockPhotoIDs only once.
            if (!Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Contains(heroData.unlockPhoto))
            {
                Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Add(heroData.unlockPhoto);
            }
            // HEROES_GAIN is logged only for instance ids not already present; a hero sent again
            // is overwritten without logging.
            if (!mHeroDic.ContainsKey(heroData.id))
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param[FirebaseAnalytics.Param.DATA_ID] = heroData.heroID.ToString();
                param[FirebaseAnalytics.Param.QUALITY] = heroData.Quality.ToString();
                param[FirebaseAnalytics.Param.REASON] = reason;
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.HEROES_GAIN, JsonMapper.ToJson(param));
            }
            mHeroDic[heroData.id] = heroData;

            // Entries with the same base id are pruned here, and UpdateUnGetHeros rebuilds the
            // whole list again after the loop.
            for (int m = 0; m < mUnGetHeroList.Count; m++)
            {
                if (mUnGetHeroList[m].heroID / 10000 == heroData.heroID / 10000)
                {
                    mUnGetHeroList.Remove(mUnGetHeroList[m]);
                }
            }

        }

        UpdateUnGetHeros();
        // One red-point broadcast covers the whole batch.
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    public void RemoveHero(ArmyHeroData dataTemp, string reason = null)
    {
        RemoveHeroById(dataTemp.id, reason);
    }

    public void RemoveHeroById(int chooseCostHeroID, string reason = null)
    {
        // The id leaves the battle list even if no such hero is owned. HEROES_REPATRIATE is logged
        // only for a non-empty reason, and the reason itself is not sent in the payload.
        if (mCurBattleHeros.Contains(chooseCostHeroID))
        {
            mCurBattleHeros.Remove(chooseCostHeroID);
        }
        if (mHeroDic.ContainsKey(chooseCostHeroID))
        {
            if (!string.IsNullOrEmpty(reason))
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param[FirebaseAnalytics.Param.DATA_ID] = mHeroDic[chooseCostHeroID].heroID.ToString();
                param[FirebaseAnalytics.Param.QUALITY] = mHeroDic[chooseCostHeroID].Quality.ToString();
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.HEROES_REPATRIATE, JsonMapper.ToJson(param));
            }
            mHeroDic.Remove(chooseCostHeroID);
        }
        // The not-owned list is rebuilt after every removal, so the removed hero's base can show
        // up again as not owned.
        UpdateUnGetHeros();
    }

    /// <summary>
    /// 获取兵种列表
    /// </summary>
    /// <returns></returns>
    public List<ArmyHeroData> GetHeros()
    {
        // Returns a new list, so callers can reorder it without touching mHeroDic; GetHerosDic
        // instead returns the live dictionary.
        List<ArmyHeroData> dataList = new List<ArmyHeroData>();
        dataList.AddRange(mHeroDic.Values);

        return dataList;
    }


    public Dictionary<int, ArmyHeroData> GetHerosDic()
    {
        return mHeroDic;
    }

    public ArmyHeroData GetAHeroFromList(int ID)
    {
        ArmyHeroData heroGet = null;
        // Returns null when no hero has this instance id.
        if (mHeroDic.ContainsKey(ID))
        {
            heroGet = mHeroDic[ID];
        }
        return heroGet;
    }

    public Dictionary<long, List<int>> GetDefenceHeroInfosByPos()
    {
        // Every owned hero is grouped by defenceBarrackId, including non-defenders under 100000 or
        // -1.
        Dictionary<long, List<ArmyHeroData>> records = new Dictionary<long, List<ArmyHeroData>>();
        foreach (var item in mHeroDic.Values)
        {
            if (records.ContainsKey(item.defenceBarrackId))
            {
                records[item.defenceBarrackId].Add(item);
            }
            else
            {
                records[item.defenceBarrackId] = new List<ArmyHeroData>();
                records[item.defenceBarrackId].Add(item);
            }
        }
        Dictionary<long, List<int>> result = new Dictionary<long, List<int>>();
        foreach (var item in records.Keys)
        {
            // Each group is sorted with Util.AutoSort on GoOutOrder, passing false, and then
            // reduced to instance ids.
            List<ArmyHeroData> sortedList = Util.AutoSort(records[item],
                    new MemberInfoStringBool("GoOutOrder", false));
            for (int i = 0; i < sortedList.Count; i++)
            {
                if (result.ContainsKey(item))
                {
                    result[item].Add(sortedList[i].id);
                }
                else
                {
                    result[item] = new List<int>();
                    result[item].Add(sortedList[i].id);
                }
            }
        }
        return result;

    }

    public List<int> GetBarrackUnLockLevels()
    {
        List<int> result = new List<int>();
        int defHeroNum = 0;
        // Scans buildings rows 50101 to 50120 and records the level (ID % 100) each time the first
        // heroslots element exceeds the highest seen so far. Slots 1, 1, 2 at levels 1 to 3 give
        // [1, 3].
        for (int ID = 50101; ID <= 50120; ID++)
        {
            int barrackHeroNum = TableDataManager.GetInstance().buildingsTable.GetIntArray(ID, "heroslots")[0];
            if (barrackHeroNum > defHeroNum)
            {
                defHeroNum = barrackHeroNum;
                result.Add(ID % 100);
            }
        }

        return result;
    }

    public void SetCurBattleHeroIds(List<int> heroIds)
    {
        // The battle list becomes a copy of heroIds, even ids not owned. Every owned hero's flag
        // is cleared and then set only if its id is in heroIds.
        mCurBattleHeros = new List<int>();
        heroIds.ForEach(
            (int id) => { mCurBattleHeros.Add(id); }
        );
        foreach (var id in mHeroDic.Keys)
        {
            mHeroDic[id].ifInBattle = false;
            if (heroIds.Contains(id))
            {
                mHeroDic[id].ifInBattle = true;
            }
        }
    }

    public int GetCurBattleHeroCount()
    {
        return mCurBattleHeros.Count;
    }

    public List<int> GetCurBattleHeroIds()
    {
        // Returns a copy, so changes made by callers do not reach mCurBattleHeros.
        List<int> idList = new List<int>();
        mCurBattleHeros.ForEach(
              (int id) => { idList.Add(id); }
          );
        return idList;
    }

    public void SupplySoldiers(List<uint> heros)
    {
        for (int i = 0; i < heros.Count; i++)
        {
            // Ids that are not owned are skipped, and each owned one is refilled to its capacity,
            // which broadcasts per hero.
            if (mHeroDic.ContainsKey((int)heros[i]))
            {
                mHeroDic[(int)heros[i]].SetCurSoliderCount(mHeroDic[(int)heros[i]].GetTotalSoldierNumber());
            }
        }
    }

    public void SetGuideFaleData()
    {
        // Switches to tutorial data: real heroes are cleared, and CleanGuideFaleData later asks
        // the server to restore them.
        ifGuideFaleData = true;
        TableInfo faleTable = TableDataManager.GetInstance().userguidefaledata;
        List<int> idList = faleTable.GetIDList();
        mHeroDic.Clear();
        mCurBattleHeros.Clear();
        for (int i = 0; i < idList.Count; i++)
        {
            int type = faleTable.GetInt(idList[i], "type");
            // Only type 1 rows create heroes. The data id is dataid - 1 + level, so 10010101 at
            // level 5 gives 10010105, and the row index i becomes the instance id.
            if (type == 1)
            {
                ArmyHeroData heroData = new ArmyHeroData();
                int heroID = faleTable.GetInt(idList[i], "dataid");
                int armyDataID = heroID - 1 + faleTable.GetInt(idList[i], "level");
                heroData.InitById(i, armyDataID);
                // Guide heroes all go into battle with full soldiers and their talent at its cap.
                heroData.ifInBattle = true;
                heroData.SetCurSoliderCount(heroData.GetTotalSoldierNumber());
                heroData.talentCurrentLv = heroData.GetUpSkillLimit();
                mHeroDic[heroData.id] = heroData;
                mCurBattleHeros.Add(heroData.id);
            }
        }
        UpdateUnGetHeros();
    }

    public void CleanGuideFaleData()
    {
        ifGuideFaleData = false;
        // The handler for reply 20200 is registered before request 10200 is sent, so the reply
        // can't arrive unhandled.
        NetMsgQueue.AddHandler(20200, OnGGetHeros);
        msg_c2g_get_all_heros khmsg = new msg_c2g_get_all_heros();
        khmsg.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_get_all_heros>(10200, khmsg, true);
    }

    private void OnGGetHeros(object sender, EventArgs pk)
    {
        // The handler removes itself on the first reply, then replaces all data through
        // UpdateHeroManger.
        NetMsgQueue.RemoveHandler(20200, OnGGetHeros);
        var package = (pk as EventArgsNetPackage).package;
        var getHeroResponse = package.GetProtoData<msg_g2c_get_all_heros>();
        UpdateHeroManger(getHeroResponse);
    }

    public override void OnUninitSingleton()
    {

    }

    public List<ArmyHeroData> GetCanUpGradeByDataID(int needID)
    {
        List<ArmyHeroData> result = new List<ArmyHeroData>();
        foreach (var item in mHeroDic)
        {
            // Only heroes that are neither in battle nor defending, whose heroID equals needID
            // exactly, and that pass CheckIfUpGradeEnable are returned.
            if (!item.Value.ifInBattle)
            {
                if (!item.Value.ifInDefence)
                {
                    if (item.Value.heroID == needID)
                    {
                        if (item.Value.CheckIfUpGradeEnable())
                        {
                            result.Add(item.Value);
                        }
                    }
                }
            }
        }
        return result;
    }

    public int GetAllCanUpGradeCount()
    {
        int result = 0;
        // Same filter as GetCanUpGradeByDataID, but counts heroes of any data id.
        foreach (var item in mHeroDic)
        {
            if (!item.Value.ifInBattle)
            {
                if (!item.Value.ifInDefence)
                {
                    if (item.Value.CheckIfUpGradeEnable())
                    {
                        result++;
                    }
                }
            }
        }
        return result;

    }

    public bool GetIfHeroExpPoolFull()
    {
        // True once Hero_EXP reaches 70% of its maximum; with a maximum of 1000 it is true from
        // 700.
        return PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP) >=
            PlayerManager.GetInstance().GetMoneyMax(SourceType.Hero_EXP) * 0.7f;
    }



}
