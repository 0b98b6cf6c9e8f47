using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// The player's items by item id, as the login loads them and the replies add, use and sell them.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    private Dictionary<int, ItemData> mItems = new Dictionary<int, ItemData>();

    /// <summary>
    /// Takes the items of a reply: with add the counts are added (rewards), otherwise they are the
    /// new totals (the load). reason names the source of the change.
    /// </summary>
    public void SetItemsFormServer(List<msg_item> items, bool add = false, string reason = null)
    {
        if (items == null)
        {
            return;
        }
        for (int i = 0; i < items.Count; i++)
        {
            SetItem(items[i], add);
        }
        Messenger.Broadcast("RED_POINT_BAG_CHANGE");
    }

    public void SetItemFormServer(msg_item item, bool add = false, string reason = null)
    {
        if (item == null)
        {
            return;
        }
        SetItem(item, add);
        Messenger.Broadcast("RED_POINT_BAG_CHANGE");
    }

    private void SetItem(msg_item item, bool add)
    {
        ItemData data = GetSpecialItem(item.itemid);
        if (add)
        {
            data.AddItemCount((int)item.count);
        }
        else
        {
            data.SetItemCount((int)item.count);
        }
        data.isNesItem = item.isnew;
    }

    /// <summary>The data of an item kind; one the player lacks is kept with a count of 0.</summary>
    public ItemData GetSpecialItem(int itemID)
    {
        ItemData data;
        if (!mItems.TryGetValue(itemID, out data))
        {
            data = new ItemData();
            data.InitById(itemID, itemID);
            mItems[itemID] = data;
        }
        return data;
    }

    public int GetSpecialItemNumber(long itemID)
    {
        return GetSpecialItem((int)itemID).GetItemCount();
    }

    /// <summary>The items that the player holds.</summary>
    public List<ItemData> GetItemData()
    {
        List<ItemData> list = new List<ItemData>();
        foreach (ItemData data in mItems.Values)
        {
            if (data.GetItemCount() > 0)
            {
                list.Add(data);
            }
        }
        return list;
    }

    /// <summary>The held items that raise a skill (their skilldegree is above 0).</summary>
    public List<ItemData> GetAllUpSkillStone()
    {
        List<ItemData> list = new List<ItemData>();
        TableInfo table = Singleton<TableDataManager>.GetInstance().itemsTable;
        foreach (ItemData data in GetItemData())
        {
            if (table.HasId(data.itemID) && table.GetInt(data.itemID, "skilldegree") > 0)
            {
                list.Add(data);
            }
        }
        return list;
    }

    public ItemType GetItemType(int itemID)
    {
        return GetSpecialItem(itemID).type;
    }

    /// <summary>The player has seen the item: it is no longer marked new.</summary>
    public void SetToOld(int id)
    {
        ItemData data;
        if (mItems.TryGetValue(id, out data) && data.isNesItem)
        {
            data.isNesItem = false;
            Messenger.Broadcast("RED_POINT_BAG_CHANGE");
        }
    }
}
