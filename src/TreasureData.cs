/*
 * Holds one treasure's values, read from the treasure table by InitById. A dataID encodes the
 * table row in its hundreds and above and the quality in its last two digits, and the row 100
 * higher supplies the cost of the next upgrade. GreaterTreasure gives the ordering used to decide
 * which of two treasures ranks first.
 */
using System;
using Common.Base;

public class TreasureData
{
    /// <summary>
    /// Unique ID of the owned treasure; 0 marks a placeholder built only from table data.
    /// </summary>
    public int equipid;
    public int currHaveExp;
    public int upcosttype;
    public int upcostamount;
    public int quality;
    /// <summary>
    /// 1 when the treasure is in the battle list, 0 otherwise; TreasureManager sets it.
    /// </summary>
    public int ifInBattle;
    public int dataId;
    public string name;
    public string[] remarks;
    public int ifupgrade;
    public string icon;
    public int[] skillid;
    public int price;
    public int type;
    public int level;
    public string source;
    public int improvecostitemtype;
    public int[] improvecostitemamount;
    public int upcostresourceamountl;
    public int upcostitemtype;
    public int upcostitemamount;
    public string[] Upgradechange;
    public TreasureData()
    {
    }

    public void InitById(int id, int dataID)
    {//需要通过余数判断品质
        equipid = id;
        dataId = dataID;
        int temp = 0;
        // Example: dataID 10205 gives row 10200 and quality 5, and the upgrade costs come from row
        // 10300.
        temp = dataID / 100 * 100;
        quality = dataID % 100;
        TableInfo table = TableDataManager.GetInstance().treasureTable;

        // With no table, only equipid, dataId and quality are set, and the other fields keep their
        // defaults.
        if (table != null)
        {
            name = table.GetString(temp, "name");
            remarks = table.GetStringArray(temp, "remarks");
            ifupgrade = table.GetInt(temp, "ifupgrade");
            icon = table.GetString(temp, "icon");
            skillid = table.GetIntArray(temp, "skillid");
            price = table.GetInt(temp, "price");
            type = table.GetInt(temp, "type");
            level = table.GetInt(temp, "level");
            source = table.GetString(temp, "source");
            improvecostitemtype = table.GetInt(temp, "improvecostitemtype");
            improvecostitemamount = table.GetIntArray(temp, "improvecostitemamount");
            Upgradechange = table.GetStringArray(temp, "upgradechange");
            // When the next row is missing, the treasure is at its top level (the same test
            // IsMaxLevel uses) and all three upgrade costs are 0.
            if (table.HasId(temp + 100))
            {
                upcostresourceamountl = table.GetInt(temp + 100, "upcostresourceamount");
                upcostitemtype = table.GetInt(temp + 100, "upcostitemtype");
                upcostitemamount = table.GetInt(temp + 100, "upcostitemamount");
            }
            else
            {
                upcostresourceamountl = 0;
                upcostitemtype = 0;
                upcostitemamount = 0;
            }
        }
    }

    public bool GetTreasureState()
    {
        return TreasureManager.GetInstance().GetBattleTreasureList().Contains(equipid);
    }
    /// <summary>
    /// 当前宝具是否是改类型品质的最高级宝具
    /// </summary>
    public bool IsMaxLevel
    {
        get
        {
            return !TableDataManager.GetInstance().treasureTable.HasId((dataId / 100 * 100) + 100);
        }
    }
    /// <summary>
    /// Returns true when this treasure ranks at least as high as obj. An owned treasure beats a
    /// placeholder. Between two owned treasures, higher quality wins, then higher level, and equal
    /// level also returns true. Between two placeholders, only level counts.
    /// </summary>
    public bool GreaterTreasure(TreasureData obj)
    {
        if (this.equipid == 0 && obj.equipid == 0)
        {//都是空位置 允许替换 等级低的 dataid大
            if (this.level >= obj.level)//前面的等级大于等于后面的 后面的替换
            {
                return true;
            }
            else
                return false;
        }
        else if (this.equipid == 0 && obj.equipid != 0)
        {
            return false;
        }
        else if (this.equipid != 0 && obj.equipid == 0)
        {
            return true;
        }
        else if (this.equipid != 0 && obj.equipid != 0)
        {
            if (this.quality > obj.quality)
                return true;
            else if (this.quality == obj.quality)
            {
                if (this.level >= obj.level)//前面的等级大于等于后面的 后面的替换
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        return true;
    }
}
