/*
 * Shows the rewards from a compose-and-use server reply and applies that reply to local state when
 * the panel closes. InitGettingItems stores the reply and builds display records through GetData:
 * added items, heroes, treasures, traps and positive currency amounts. It creates one row prefab
 * per record under GettingSourcesRoot and updates money at once. Closing destroys the rows, then
 * _refreshItems applies item deltas and passes heroes, treasures and traps to their managers, and
 * a warehouse refresh is broadcast. The reply kept in tempMsg is the state shared between opening
 * and closing.
 */
using UnityEngine;
using NetProto;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 物品获得
/// </summary>
public class GetingItem : UIPanel
{
        private ItemData mItemData;
        public Transform GettingSourcesRoot;
        /// <summary>
        /// Set by InitGettingItems and read later by GetData and _refreshItems. _refreshItems
        /// returns at once while it is still null.
        /// </summary>
        private msg_g2c_items_compose_and_use tempMsg;
        public GameObject SureBtn;
        /// <summary>
        /// Rows created for the current reply. Remove destroys them and nulls the list, and
        /// InitGettingItems creates a new one.
        /// </summary>
        private List<UIItemGettingItem> mCacheList;

        void Start()
        {
                EventTriggerManager.SetClickHandler(SureBtn, ClosePanel);
        }
        protected override void  OnClosePanel()
        {
                // Rows go first, then stock is applied, and the broadcast comes last, so warehouse
                // listeners read counts that _refreshItems has already changed.
                Remove();
                _refreshItems();
                Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE", new ItemType[1]);
        }

        #region 初始化相关
        public void InitGettingItems(ItemData data, msg_g2c_items_compose_and_use msg)
        {
                mItemData = data;
                tempMsg = msg;
                // If the list survived an earlier call with no Remove in between, the new rows are
                // appended after the old ones.
                if (mCacheList == null) {
                        mCacheList = new List<UIItemGettingItem>();
                }
                // Record order is items, then heroes, treasures, traps and currencies, and rows
                // appear in that order.
                List<UIItemGettingItemVo> list = GetData();
                // The row prefab is loaded once per call, and every row is instantiated from it.
                var prefabTemp = Util.LoadResource<GameObject>("Prefab/Control/ItemsGetting").GetComponent<UIItemGettingItem>();
                for (int i = 0, count = list.Count; i < count; ++i) {
                        var itemTemp = GameObject.Instantiate<UIItemGettingItem>(prefabTemp);
                        itemTemp.Init(list[i]);
                        itemTemp.transform.SetParent(GettingSourcesRoot);
                        // The local transform is reset after parenting so each row sits at the
                        // parent's origin at unit scale.
                        itemTemp.transform.localPosition = Vector3.zero;
                        itemTemp.transform.localScale = Vector3.one;
                         mCacheList.Add(itemTemp);
                }
                // Money is applied as soon as the panel opens, while item, hero, treasure and trap
                // changes wait until it closes.
                Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, "不用了", 0); 
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        List<UIItemGettingItemVo> GetData() {
                // Each record takes its name and icon from the matching table by id. The icon
                // column value becomes a resource path; for example, icon value X gives
                // "Textures/Goods/X.png".
                List<UIItemGettingItemVo> listItems = new List<UIItemGettingItemVo>();
                if (tempMsg.add_item != null && tempMsg.add_item.Count > 0)
                {
                        int count = tempMsg.add_item.Count;
                        TableInfo itemTable = Singleton<TableDataManager>.GetInstance().itemsTable;
                        for (int i = 0; i < count; ++i) {                               
                                UIItemGettingItemVo vo = new UIItemGettingItemVo();   
                                int itemId = tempMsg.add_item[i].itemid;
                                vo.Name = itemTable.GetString(itemId, "name");
                                vo.Icon = string.Format("Textures/Goods/{0}.png", itemTable.GetString(itemId, "icon"));
                                vo.Quality = itemTable.GetInt(itemId, "quality");
                                vo.Num = tempMsg.add_item[i].count;
                                listItems.Add(vo);
                        }
                }
                if (tempMsg.hero !=null && tempMsg.hero.Count>0) {
                        int count = tempMsg.hero.Count;
                        TableInfo heroTable = Singleton<TableDataManager>.GetInstance().heroesTable;
                        for (int i = 0; i < count; ++i) {
                                UIItemGettingItemVo vo = new UIItemGettingItemVo();
                                // The message id is cast to int for the table lookup. Each hero is
                                // its own row with a count of 1.
                                int heroId=(int)tempMsg.hero[i].dataid;
                                vo.Name =heroTable.GetString(heroId, "name");
                                vo.Icon = string.Format("Textures/Herohead/{0}.png", heroTable.GetString(heroId, "portrait"));
                                vo.Quality = heroTable.GetInt(heroId, "grade");
                                vo.Num = 1;
                                listItems.Add(vo);
                        }
                }
                if (tempMsg.trea!=null && tempMsg.trea.Count > 0) {
                        int count = tempMsg.trea.Count;
                         TableInfo  treasureTable= Singleton<TableDataManager>.GetInstance().treasureTable;
                        for (int i = 0; i < count; ++i) {
                                UIItemGettingItemVo vo = new UIItemGettingItemVo();
                                int treaId = tempMsg.trea[i].treasureid;
                                vo.Name = treasureTable.GetString(treaId, "name");
                                vo.Icon = string.Format("Textures/Treasure/{0}.png",treasureTable.GetString(treaId, "icon"));
                                // Treasure quality comes from the message's qt field, not from the
                                // table.
                                vo.Quality =tempMsg.trea[i].qt;
                                vo.Num = 1;
                                listItems.Add(vo);
                        }
                }
                if (tempMsg.trap !=null && tempMsg.trap.Count > 0) {
                        int count = tempMsg.trap.Count;
                        TableInfo triggerTable= Singleton<TableDataManager>.GetInstance().triggerTable;
                        for (int i = 0; i < count; ++i ) {
                                UIItemGettingItemVo vo = new UIItemGettingItemVo();
                                int trapid = (int)tempMsg.trap[i].data_id;
                                vo.Name = triggerTable.GetString(trapid, "name");
                                vo.Icon = string.Format("Textures/Totemandtrap/{0}.png", triggerTable.GetString(trapid, "listpic"));
                                // Trap quality also comes from the message rather than the table.
                                vo.Quality = (int)tempMsg.trap[i].quality;
                                vo.Num = 1;
                                listItems.Add(vo);
                        }
                }
                // Only entries with res_num above 0 produce a row. Quality -1 marks the row as
                // currency, so the row view hides the frame and the count; for example, res_num
                // 500 shows "500" as the name and nothing as the count.
                if (tempMsg.add_money != null) {
                        int count = tempMsg.add_money.Count;
                        TableInfo moneyType= Singleton<TableDataManager>.GetInstance().resource;
                        PlayerManager playerManager = Singleton<PlayerManager>.GetInstance();
                        for (int i = 0; i < count; ++i) {
                                msg_RewardRes moneyMsg= tempMsg.add_money[i];
                                if (moneyMsg.res_num > 0) {
                                        UIItemGettingItemVo vo = new UIItemGettingItemVo();
                                        vo.Name = moneyMsg.res_num.ToString();
                                        vo.Icon = string.Format("UI/Textures/Currency/{0}.png", moneyType.GetString((int)moneyMsg.res_type, "icon"));
                                        vo.Quality = -1;
                                        vo.Num = moneyMsg.res_num;
                                        listItems.Add(vo);
                                }
                        }
                }
                return listItems;
        }

        void _refreshItems()
        {
                // Nothing to apply if InitGettingItems never stored a reply.
                if (tempMsg == null)
                        return;
                // For each deleted entry, the local item's count drops by the message count and
                // its new-item flag is copied from the message.
                for (int i = 0; i < tempMsg.del_item.Count; i++)
                {
                        ItemData temp = Singleton<ItemManager>.GetInstance().GetSpecialItem(tempMsg.del_item[i].itemid);
                        temp.ReduceItemCount((int)tempMsg.del_item[i].count);
                        Singleton<ItemManager>.GetInstance().GetSpecialItem(tempMsg.del_item[i].itemid).isNesItem = tempMsg.del_item[i].isnew;
                }
                // For each added entry, the local count rises by the message count and the
                // new-item flag is copied the same way.
                for (int i = 0; i < tempMsg.add_item.Count; i++)
                {
                        Singleton<ItemManager>.GetInstance().GetSpecialItem(tempMsg.add_item[i].itemid).AddItemCount((int)tempMsg.add_item[i].count);
                        Singleton<ItemManager>.GetInstance().GetSpecialItem(tempMsg.add_item[i].itemid).isNesItem = tempMsg.add_item[i].isnew;
                }
                // Heroes, treasures and traps go to their own managers only when their lists are
                // non-empty.
                if (tempMsg.hero != null && tempMsg.hero.Count > 0) {
                        Singleton<ArmyHeroManager>.GetInstance().AddHero(tempMsg.hero, FirebaseAnalytics.Param.warehouse_refresh);
                }
                if (tempMsg.trea != null && tempMsg.trea.Count > 0) {
                        Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(tempMsg.trea, "仓库刷新");
                }
                if (tempMsg.trap != null && tempMsg.trap.Count > 0) {
                        Singleton<PlayerData>.GetInstance().SetData(tempMsg.trap, "仓库刷新");
                }

        }
        #endregion

        /// <summary>
        /// Destroys every cached row's GameObject and drops the list. It does nothing if the rows
        /// were already removed.
        /// </summary>
        void Remove()
        {
                if (mCacheList != null) {
                        // i holds the count captured before the loop, and j walks the indices.
                        for (int i = mCacheList.Count, j = 0; j < i; ++j) {
                                GameObject.Destroy(mCacheList[j].gameObject);
                        }
                        mCacheList.Clear();
                        mCacheList = null;
                }
        }
}
