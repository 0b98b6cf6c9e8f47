/*
 * VIPManager reads every id of the VIP table once at construction and builds a VIPData for each,
 * keyed by that id and holding the row's level. Lookups go through this dictionary afterwards.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Utils;
using NetProto;
using UnityEngine;

public class VIPData
{
    public int id;
    public int dataId;
    public int level;
    public VIPData()
    {
    }
}
public class VIPManager:Singleton<VIPManager>
{
    Dictionary<int, VIPData> mVIPlist;


    public List<int> IDlist;
    public VIPManager()
    {
        mVIPlist = new Dictionary<int,VIPData>();
        // IDlist keeps the list returned by the table, and every id must be unique, because
        // Dictionary.Add throws on a repeated key.
        IDlist = TableDataManager.GetInstance().vipTable.GetIDList();
        for (int i = 0; i < IDlist.Count; i++)
        {
            VIPData temp = new VIPData();
            temp.dataId = IDlist[i];
            temp.level = TableDataManager.GetInstance().vipTable.GetInt(temp.dataId, "level");
            mVIPlist.Add(temp.dataId, temp);
        }
    }
    public Dictionary<int, VIPData> GetVIPs()
    {
        return mVIPlist;
    }
    /// <summary>
    /// Unknown ids return null.
    /// </summary>
    public VIPData GetVIP(int id)
    {
        if (mVIPlist.ContainsKey(id))
        {
            return mVIPlist[id];
        }
        return null;
    }
}
