/*
 * Keeps the player's treasures in mTreasureInfoDic, with one entry per type, where the type is
 * dataId / 10000. GetTreasuresFormServer seeds every table type with a placeholder whose equipid
 * is 0 and then overwrites the entries for owned treasures. Later syncs go through
 * SetTreasureDataBy, which only replaces types already present. mTreasureList is a working list
 * that GetTreasures rebuilds. SetGuideFaleData swaps in guide data from a table, and
 * CleanGuideFaleData asks the server for the real data again.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using Common.Utils;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;
public class TreasureManager : Singleton<TreasureManager>
{
    /// <summary>
    /// GetTreasures returns this same object and clears it on every call, while RemoveATreasure
    /// replaces it with a new list.
    /// </summary>
    private List<TreasureData> mTreasureList = new List<TreasureData>();
    /// <summary>
    /// UIDs of the treasures in the current battle lineup.
    /// </summary>
    private List<int> battleTreasureUIDlist = new List<int>();
    public bool ifGuideFaleData = false;
    /// <summary>
    /// Example: dataId 10205 maps to type 1. The new data replaces whatever entry is there,
    /// placeholder or owned. Types missing from the dictionary are ignored, and reason is not read.
    /// </summary>
    public void SetTreasureDataBy(TreasureData data, string reason)
    {
        int type = data.dataId / 10000;
        if (mTreasureInfoDic.ContainsKey(type))
        {
            if (mTreasureInfoDic[type].equipid == 0)
            {
                mTreasureInfoDic[type] = data;
            }
            else
            {
                mTreasureInfoDic[type] = data;
            }
        }
    }
    /// <summary>
    /// Lists only owned entries (equipid not 0), in the dictionary's enumeration order.
    /// </summary>
    public List<TreasureData> GetTreasures()
    {
        mTreasureList.Clear();
        var dic = mTreasureInfoDic.GetEnumerator();
        while (dic.MoveNext())
        {
            if (dic.Current.Value.equipid != 0)
            {
                mTreasureList.Add(dic.Current.Value);
            }
        }
        return mTreasureList;
    }
    public Dictionary<int, TreasureData> GetTreasureDic()
    {
        return mTreasureInfoDic;
    }
    /// <summary>
    /// keyvalue 宝具的type和宝具数据
    /// </summary>
    Dictionary<int, TreasureData> mTreasureInfoDic = new Dictionary<int, TreasureData>();

    /// <summary>
    /// Resets all three collections, seeds one placeholder per type, applies the owned treasures
    /// and then lets SkillManager recompute skills from the result.
    /// </summary>
    public void GetTreasuresFormServer(msg_g2c_treasures_sync_info msg)
    {
        battleTreasureUIDlist.Clear();
        mTreasureList.Clear();
        mTreasureInfoDic.Clear();

        //初始化 宝具的基础信息
        List<int> IDlist = TableDataManager.GetInstance().treasureTable.GetIDList();
        for (int i = 0; i < IDlist.Count; i++)
        {
            if (!mTreasureInfoDic.ContainsKey(IDlist[i] / 10000))//添加的时候做优化 只添加最低等级
            {
                TreasureData temp = new TreasureData();
                temp.InitById(0, IDlist[i]);
                mTreasureInfoDic.Add(IDlist[i] / 10000, temp);
            }
        }
        //设置当前阵容的宝具id

        battleTreasureUIDlist = msg.equipids;
        // battleTreasureUIDlist now refers to msg.equipids itself, and each owned treasure is
        // marked in battle if its UID is listed there.
        for (int i = 0; i < msg.treasures.Count; i++)
        {
            TreasureData temp = new TreasureData();
            temp.InitById(msg.treasures[i].uniqueid, msg.treasures[i].treasureid);
            if (battleTreasureUIDlist.Contains(temp.equipid))
                temp.ifInBattle = 1;
            else
                temp.ifInBattle = 0;
            // The quality sent by the server overrides the one InitById took from the dataID
            // remainder.
            temp.quality = msg.treasures[i].qt;
            // If two treasures share a type, the later one in the message replaces the earlier
            // one.
            SetTreasureDataBy(temp, null);//更新数据
        }
        SkillManager.GetInstance().SettingSkills();
    }

    public List<int> GetBattleTreasureList()
    {
        return battleTreasureUIDlist;
    }
    /// <summary>
    /// Keeps the new list object and recomputes ifInBattle for every entry, placeholders included.
    /// </summary>
    public void SetBattleTreasureList(List<int> newList)
    {
        battleTreasureUIDlist = newList;
        var dic = mTreasureInfoDic.GetEnumerator();
        while (dic.MoveNext())
        {
            if (battleTreasureUIDlist.Contains(dic.Current.Value.equipid))
            {
                dic.Current.Value.ifInBattle = 1;
            }
            else
            {
                dic.Current.Value.ifInBattle = 0;
            }
        }
    }
    /// <summary>
    /// New entries keep ifInBattle at 0 until SetBattleTreasureList runs again.
    /// </summary>
    public void SetTreasuresFormServer(List<msg_treasure> treasures, string reason)
    {
        for (int i = 0; i < treasures.Count; i++)
        {
            TreasureData temp = new TreasureData();
            temp.InitById(treasures[i].uniqueid, treasures[i].treasureid);
            temp.quality = treasures[i].qt;
            SetTreasureDataBy(temp, reason);//更新数据
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    /// <summary>
    /// Takes the type as id / 10000, so 10205 looks up type 1.
    /// </summary>
    internal TreasureData GetATreasureFromListByUID(int id)
    {
        return GetATreasureFromListByUType(id / 10000);
    }
    /// <summary>
    /// Returns null both for unknown types and for placeholders whose equipid is 0.
    /// </summary>
    internal TreasureData GetATreasureFromListByUType(int type)
    {
        TreasureData target = null;
        if (mTreasureInfoDic.ContainsKey(type))
        {
            if (mTreasureInfoDic[type].equipid > 0)
            {
                target = mTreasureInfoDic[type];
            }
        }
        return target;
    }
    /// <summary>
    /// Works on mTreasureList, the list GetTreasures fills. If the UID is missing, nothing is
    /// changed.
    /// </summary>
    public void UpdateWhenATreasureChange(TreasureData tempTreasureData)
    {
        // GetTreasureIndexOfList returns 0 when there is no match, so the equipid comparison is
        // what prevents entry 0 from being overwritten. An empty list fails the Count test.
        int index = GetTreasureIndexOfList(tempTreasureData.equipid);
        if (index < mTreasureList.Count && mTreasureList[index].equipid == tempTreasureData.equipid)
            mTreasureList[index] = tempTreasureData;
    }
    /// <summary>
    /// Keeps every entry whose UID differs and drops all matches. Only a match after the first one
    /// is logged.
    /// </summary>
    public void RemoveATreasure(int treasureUID)
    {
        int indexInList = GetTreasureIndexOfList(treasureUID);
        List<TreasureData> tempList = new List<TreasureData>();
        List<int> tempIDList = new List<int>();
        for (int i = 0; i < mTreasureList.Count; i++)
        {
            if (mTreasureList[i].equipid != treasureUID)
            {
                tempList.Add(mTreasureList[i]);
            }
            else if (i != indexInList)
            {
                GLogger.LogErrInfo("QRM", "RemoveATreasure");
            }
        }
        mTreasureList = tempList;
    }
    /// <summary>
    /// Index of the first match, or 0 when none is found or the list is empty.
    /// </summary>
    private int GetTreasureIndexOfList(int teasureUID)
    {
        int index = 0;
        for (int i = 0; i < mTreasureList.Count; i++)
        {
            if (mTreasureList[i].equipid == teasureUID)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Rows of type 2 become treasures, with the row's position as equipid. The dictionary is not
    /// cleared, so only types already seeded take the guide data, and the battle list receives
    /// types (dataId / 10000) rather than UIDs.
    /// </summary>
    public void SetGuideFaleData()
    {
        ifGuideFaleData = true;
        TableInfo table = TableDataManager.GetInstance().userguidefaledata;
        List<int> IDlist = table.GetIDList();
        battleTreasureUIDlist.Clear();
        mTreasureList.Clear();
        for (int i = 0; i < IDlist.Count; i++)
        {
            int type = table.GetInt(IDlist[i], "type");
            if (type == 2)
            {
                TreasureData data = new TreasureData();
                int dataId = table.GetInt(IDlist[i], "dataid");
                data.InitById(i, dataId);
                SetTreasureDataBy(data, null);//更新数据
                battleTreasureUIDlist.Add(data.dataId / 10000);
            }
        }

        SkillManager.GetInstance().SettingSkills();
    }
    /// <summary>
    /// The handler is registered before the request is sent, and OnGGetTreasures removes it on the
    /// first reply, so it handles exactly one response.
    /// </summary>
    public void CleanGuideFaleData()
    {
        ifGuideFaleData = false;
        NetMsgQueue.AddHandler(20502, OnGGetTreasures);
        msg_c2g_treasures_request_info request = new msg_c2g_treasures_request_info();
        request.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_treasures_request_info>(10502, request, true);
    }
    #region
    //获得宝具
    private void OnGGetTreasures(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler(20502, OnGGetTreasures);
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_treasures_sync_info msg = package.GetProtoData<msg_g2c_treasures_sync_info>();
        GetTreasuresFormServer(msg);
    }
    #endregion
    public override void OnUninitSingleton()
    {
    }
}
