/*
 * Holds one item kind's table fields together with the player's count of it. InitById always
 * stores both ids, then copies every column from the items table only when that table is loaded
 * and has a row for itemID. Otherwise the strings and arrays stay null and the numbers stay zero.
 * The held count lives only in mCount, and every change passes through SetItemCount, which clamps
 * it at zero.
 */
using Common.Base;

/// <summary>
/// One kind of item: its row of the items table and how many the player holds.
/// </summary>
public class ItemData
{
    public int id;
    public int itemID;
    public string name;
    public string icon;
    public string iconnobackground;
    public int quality;
    public string remarks;
    public string access;
    /// <summary>0 cannot be used, 1 can be used, 2 can be composed.</summary>
    public int rightuse;
    /// <summary>Sale price; -1 cannot be sold.</summary>
    public int price;
    /// <summary>Base level needed to use the item.</summary>
    public int gradebelow;
    public ItemType type;
    public int[] consumer;
    public int[] consumernum;
    public int[] necessarypropsid;
    public int[] necessarypropnum;
    public int[] wupin;
    public int[] wupinamount;
    public bool isNesItem;

    /// <summary>
    /// Count the player holds. It is never negative, because every write goes through SetItemCount.
    /// </summary>
    private int mCount;

    public void InitById(int id, int itemID)
    {
        // Both ids are stored before the table check, so they are set even when the row lookup
        // fails and the other fields keep their defaults.
        this.id = id;
        this.itemID = itemID;
        TableInfo table = Singleton<TableDataManager>.GetInstance().itemsTable;
        if (table == null || !table.HasId(itemID))
        {
            return;
        }
        name = table.GetString(itemID, "name");
        icon = table.GetString(itemID, "icon");
        iconnobackground = table.GetString(itemID, "iconnobackground");
        quality = table.GetInt(itemID, "quality");
        remarks = table.GetString(itemID, "remarks");
        access = table.GetString(itemID, "access");
        rightuse = table.GetInt(itemID, "rightuse");
        price = table.GetInt(itemID, "price");
        gradebelow = table.GetInt(itemID, "gradebelow");
        // The table's int is cast to ItemType with no range check, so a number matching no enum
        // member is kept as it is.
        type = (ItemType)table.GetInt(itemID, "type");
        consumer = table.GetIntArray(itemID, "consumer");
        consumernum = table.GetIntArray(itemID, "consumernum");
        necessarypropsid = table.GetIntArray(itemID, "necessarypropsid");
        necessarypropnum = table.GetIntArray(itemID, "necessarypropnum");
        wupin = table.GetIntArray(itemID, "wupin");
        wupinamount = table.GetIntArray(itemID, "wupinamount");
    }

    public int GetItemCount()
    {
        return mCount;
    }

    public void SetItemCount(int count)
    {
        // Negative input is stored as 0, so SetItemCount(-3) leaves a count of 0.
        mCount = count < 0 ? 0 : count;
    }

    public void AddItemCount(int count)
    {
        // A negative count lowers the total, and the result is clamped as usual: holding 2 and
        // adding -5 leaves 0.
        SetItemCount(mCount + count);
    }

    public void ReduceItemCount(int count)
    {
        // Taking more than is held empties the count instead of going below zero: holding 3 and
        // reducing by 5 gives -2, which is stored as 0.
        SetItemCount(mCount - count);
    }
}
