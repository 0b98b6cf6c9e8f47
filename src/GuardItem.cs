/*
 * Loads one guard item's fields from the guarditem table by row id. Init must be called before the
 * fields are read, and mIsFrist starts true on each new instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class GuardItem
{
    public int id;
    public string name;
    public string desc;
    public string Icon;
    public int impacttarget;
    public int[] impactId;
    public int round;
    public int cost;
    public int getpowernum;
    public int nid; // 动态表id
    /// <summary>
    /// Cleared once the item is bought, after which the shop button refuses further purchases of
    /// this instance.
    /// </summary>
    public bool mIsFrist = true;
    public void Init(int itemid)
    {
        TableInfo tableInfo = TableDataManager.GetInstance().guarditemTable;
        id = itemid;
        name = tableInfo.GetString(itemid, "name");
        desc = tableInfo.GetString(itemid, "desc");
        Icon = tableInfo.GetString(itemid, "icon");
        impacttarget = tableInfo.GetInt(itemid, "impacttarget");
        impactId = tableInfo.GetIntArray(itemid, "impact");
        round = tableInfo.GetInt(itemid, "impactnumber");
        cost = tableInfo.GetInt(itemid, "costtoken");
        getpowernum = tableInfo.GetInt(itemid, "getpowernum");
    }
}
