/*
 * Start registers Messenger listeners and a network handler, and OnDestroy removes them, so they
 * last as long as the object whether it is open or not. RefreshList rebuilds every row and picks
 * the item for the information page; mSelected keeps that item across refreshes. mUsing links a
 * use request in OnUse to its reply in OnUseResponse while the screen stays locked.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 仓库: the player's items by kind in WarehouseListItem rows. A row's tap shows the item's page
/// (WarehouseItemInformation), whose buttons open the sell and compose panels or use the item, whose
/// gains show on GetingItem.
/// </summary>
public class UIWarehouseList : UIPanel
{
    public GameObject ListContainer;
    public Button CloseBtn;
    public WarehouseItemInformation ItemInformation;
    public UISailingItemsCanvas SailingItemsCanvas;
    public DebrisComposePanel DebrisComposePanel;
    public GetingItem GetingItem;

    private List<WarehouseListItem> mRows = new List<WarehouseListItem>();
    private ItemData mSelected;
    private ItemData mUsing;

    void Start()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
        Messenger.AddListener<ItemType[]>("REFRESH_WAREHOUSE", OnRefresh);
        Messenger.AddListener<ItemData>("ON_BAG_ITEM_CLICK", OnItemClick);
        Messenger.AddListener<ItemData>("OPEN_SAILINGITEMS", OnOpenSale);
        Messenger.AddListener<ItemData>("OPEN_COMPOSE_ITEMS", OnOpenCompose);
        Messenger.AddListener<ItemData>("OPEN_USE_ITEMS", OnUse);
        NetMsgQueue.AddHandler(20401, OnUseResponse);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        Messenger.RemoveListener<ItemType[]>("REFRESH_WAREHOUSE", OnRefresh);
        Messenger.RemoveListener<ItemData>("ON_BAG_ITEM_CLICK", OnItemClick);
        Messenger.RemoveListener<ItemData>("OPEN_SAILINGITEMS", OnOpenSale);
        Messenger.RemoveListener<ItemData>("OPEN_COMPOSE_ITEMS", OnOpenCompose);
        Messenger.RemoveListener<ItemData>("OPEN_USE_ITEMS", OnUse);
        NetMsgQueue.RemoveHandler(20401, OnUseResponse);
    }

    protected override void OnOpenPanel()
    {
        // Cleared so that each opening starts the page on the first row.
        mSelected = null;
        RefreshList();
    }

    /// <summary>
    /// kinds is not used: any refresh rebuilds the whole list, and only while the panel is active.
    /// An inactive panel catches up on its next OnOpenPanel.
    /// </summary>
    void OnRefresh(ItemType[] kinds)
    {
        if (gameObject.activeSelf)
            RefreshList();
    }

    /// <summary>The held items ordered by kind, then id; the shown page stays on its item while it is held, else
    /// on the first row (or shows the bag empty).</summary>
    void RefreshList()
    {
        foreach (WarehouseListItem row in mRows)
            Destroy(row.gameObject);
        mRows.Clear();
        List<ItemData> items = Singleton<ItemManager>.GetInstance().GetItemData();
        // Orders by type, then by itemID: two items of one type with ids 5 and 2 come out as 2,
        // then 5.
        items.Sort((a, b) => a.type != b.type ? a.type.CompareTo(b.type) : a.itemID.CompareTo(b.itemID));
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/WarehouseListItem");
        foreach (ItemData data in items)
        {
            GameObject go = Instantiate(prefab);
            go.name = "WarehouseListItem" + data.itemID;
            go.transform.SetParent(ListContainer.transform, false);
            WarehouseListItem row = go.GetComponent<WarehouseListItem>();
            row.Init(data);
            mRows.Add(row);
        }
        // The selection is kept only while its item still has a count above 0. If it is used up or
        // was never set, it moves to the first row, or to null for an empty bag.
        if (mSelected == null || mSelected.GetItemCount() == 0)
            mSelected = items.Count > 0 ? items[0] : null;
        if (mSelected != null)
            OnItemClick(mSelected);
        else
        {
            // A blank ItemData typed GET_EMPTY lets the page draw its empty state.
            ItemData empty = new ItemData();
            empty.type = ItemType.GET_EMPTY;
            ItemInformation.InitItemData(empty);
        }
    }

    void OnItemClick(ItemData data)
    {
        mSelected = data;
        ItemInformation.InitItemData(data);
        Messenger.Broadcast<int>("ON_BAG_ITEM_CLICK_FOR_SURE", data.itemID);
    }

    void OnOpenSale(ItemData data)
    {
        SailingItemsCanvas.OpenPanel();
        SailingItemsCanvas.InitItemData(data);
    }

    void OnOpenCompose(ItemData data)
    {
        DebrisComposePanel.OpenPanel();
        DebrisComposePanel.InitItemData(data);
    }

    /// <summary>Uses one of the item; the reply's gains show on GetingItem.</summary>
    void OnUse(ItemData data)
    {
        // Remembered so the reply can be matched by item id and passed to GetingItem.
        mUsing = data;
        msg_c2g_items_compose_and_use msg = new msg_c2g_items_compose_and_use();
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.itemid = data.itemID;
        msg.count = 1;
        NetController.Send<msg_c2g_items_compose_and_use>(10401, msg, true);
        // The lock holds until a reply for this item arrives.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    void OnUseResponse(object sender, EventArgs pk)
    {
        msg_g2c_items_compose_and_use msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_items_compose_and_use>();
        // A reply that comes with no use pending, or for another item, returns here without
        // touching the lock.
        if (mUsing == null || msg.itemid != mUsing.itemID)
            return;
        // Unlocked before the result check, so a failed use frees the screen too.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        if (msg.result == msg_g2c_items_compose_and_use.status.success)
        {
            GetingItem.OpenPanel();
            GetingItem.InitGettingItems(mUsing, msg);
        }
        // Cleared so that a repeated reply for the same item is ignored.
        mUsing = null;
    }
}
