/*
 * Drives the shop screen. It asks the server for the goods of the selected shop, rebuilds the tab
 * list and the goods grid from the ShopData cached in ShoppingMalManager, and runs the quantity
 * picker and the purchase and refresh requests. The static ClickType holds the selected shop id
 * and is shared with ShoppingMalManager, which writes each server reply into the ShopData under
 * that id, so ClickType must be set before a request goes out. Load and buy replies always end in
 * Init, and a successful refresh reply does too; Init redraws the currency bar and reloads the
 * goods grid. Tab and goods selections arrive through Messenger listeners rather than direct
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using Common.Base;
using Common.Tools;
using Common;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopCanvas : UIPanel {

    public GameObject mPartitionGrid;
    public GameObject mListGrid;
    public GameObject mRefreshBtn;

    public GameObject mBuyPanel;
    public GameObject mBuyBtn;
    public GameObject mAddBtn;
    public GameObject mDelBtn;
    public GameObject mMaxBtn;
    public GameObject mCloseBuyBtn;

    public GameObject mCloseBtn;

    public AtlasImage mDimImg;
    public Text mDimNumText;
    public AtlasImage mIntegralImg;
    public Text mIntegralNumText;
    public AtlasImage mHonorImg;
    public Text mHonorNumText;
    public AtlasImage mSoulStoneImg;
    public Text mSoulStoneNumText;

    public Text ItemName;
    public Text mTotalText;
    public Text mItemBuyNumText;
    public Text mItemInfo;
    public Text mItemHaveNumText;
    public AtlasImage mItemImg;
    public AtlasImage mItemFreamImg;
    public AtlasImage mTotalCostTypeImg;

    public Text HaveResText;
    public Text RefTimeText;
    public GameObject mHaveLabel;
    public GameObject mRefBrn;

    /// <summary>
    /// Goods entry currently open in the buy panel. SetCurGoods sets it, and every buy-panel
    /// handler and SendBuyItem read it.
    /// </summary>
    private ShoppongMalItemData mCurShoppingMalItem;
    /// <summary>
    /// Quantity chosen in the buy panel. InitBuyPanel resets it to 1, and the add, delete and max
    /// buttons keep it between 0 and the entry's Num.
    /// </summary>
    private int mBuyNum = 1;

    /// <summary>
    /// Wood total for the current quantity, recomputed before each use in the wood-cost path.
    /// </summary>
    private int mNeedWood = 0;

    /// <summary>
    /// Id of the selected shop, starting at 1. It is static so ShoppingMalManager.SetShopData can
    /// read it to know which ShopData a server reply belongs to.
    /// </summary>
    public static int ClickType = 1;

    void Start()
    {
    }

    /// <summary>
    /// Registers the Messenger, network and click handlers. RemoveEventHandlers undoes each one, so
    /// any handler added here needs a matching removal there.
    /// </summary>
    protected override void AddEventHandlers()
    {
        Messenger.AddListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
        Messenger.AddListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);

        NetMsgQueue.AddHandler(21700, OnLoadShopData);
        NetMsgQueue.AddHandler(21701, OnBuyItem);
        NetMsgQueue.AddHandler(21702, OnRefreshGoods);
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, OnCloseBuyPanel);
        EventTriggerManager.SetClickHandler(mBuyBtn, OnClickBuyBtn);
        EventTriggerManager.SetClickHandler(mAddBtn, OnClickAddBtn);
        EventTriggerManager.SetClickHandler(mDelBtn, OnClickDelBtn);
        EventTriggerManager.SetClickHandler(mMaxBtn, OnClickMaxBtn);
        EventTriggerManager.SetClickHandler(mRefBrn, OnClickRefBtn);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
        Messenger.RemoveListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);

        NetMsgQueue.RemoveHandler(21700, OnLoadShopData);
        NetMsgQueue.RemoveHandler(21701, OnBuyItem);
        NetMsgQueue.RemoveHandler(21702, OnRefreshGoods);


        EventTriggerManager.SetClickHandler(mCloseBtn, null);

        EventTriggerManager.SetClickHandler(mCloseBuyBtn,null);
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mDelBtn, null);
        EventTriggerManager.SetClickHandler(mMaxBtn, null);
        EventTriggerManager.SetClickHandler(mRefBrn, null);
    }

    /// <summary>
    /// Requests fresh goods for the shop in ClickType and rebuilds the tab list at once from cached
    /// table data. The goods grid is filled later, when the load reply reaches OnLoadShopData.
    /// </summary>
    protected override void OnOpenPanel()
    {
        GetServerShopData();
        InifShopType();
    }

    private void OnCloseBuyPanel(GameObject go, PointerEventData eventData)
    {
        mBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Only shop 3 checks Wood before buying. Example: CostNum 200 and mBuyNum 3 need 600 wood;
    /// with 450 owned, the shortfall of 150 is converted to a diamond price and offered in a
    /// confirm box, and the buy panel stays open until that box is answered. Every other shop sends
    /// the order without a local check and closes the panel.
    /// </summary>
    private void OnClickBuyBtn(GameObject go, PointerEventData eventData)
    {
        if (ClickType == 3)
        {
            mNeedWood = mCurShoppingMalItem.CostNum * mBuyNum;
            if (mNeedWood > PlayerManager.GetInstance().GetMoney(SourceType.Wood))
            {
                int DiamondNum = DiamondManeger.GetInstance().GetNeedDiamondOneSource(mNeedWood - PlayerManager.GetInstance().GetMoney(SourceType.Wood), SourceType.Wood);
                string szTemp = string.Format(Lang.GetUIString(214104), DiamondNum);
                MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(szTemp, OnUseDiamondSupplyCheck, SourceType.Diamond, DiamondNum);
      
            }


            else
            {
                SendBuyItem();

                mBuyPanel.SetActive(false);
                
            }
        }

        else
        {

            SendBuyItem();

            mBuyPanel.SetActive(false);
        }
        
      
    }

    /// <summary>
    /// Confirm-box callback for paying the wood shortfall with diamonds. It recomputes the
    /// shortfall from the current wood. If diamonds are also short, it offers a diamond purchase
    /// instead of sending the order. The buy panel closes in both cases.
    /// </summary>
    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (Tempb == false)
        {
            return;
        }
        mNeedWood = mCurShoppingMalItem.CostNum * mBuyNum;
        int DiamondNum = DiamondManeger.GetInstance().GetNeedDiamondOneSource(mNeedWood - PlayerManager.GetInstance().GetMoney(SourceType.Wood), SourceType.Wood);

        if (DiamondNum > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(214104), string.Empty);
            mBuyPanel.SetActive(false);
        }
        else
        {

            SendBuyItem();

            mBuyPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the diamond store only when the player confirmed.
    /// </summary>
    void OnBuyDiamondCheck(bool b)
    {
        if (b == false)
        {
            return;
        }
        UIHellper.GoToBuyDiamond();
    }

    /// <summary>
    /// A RefreshCostType of -1 marks a shop without manual refresh. Init hides the button in that
    /// case, and this guard stops a click anyway. Otherwise the player must first confirm the
    /// diamond price.
    /// </summary>
    private void OnClickRefBtn(GameObject go, PointerEventData eventData)
    {
        ShopData temps = ShoppingMalManager.GetInstance().GetShopDataByType(ClickType);
        
        if (temps.RefreshCostType == -1)
        {
            return;
        }
     
        string szTemp = string.Format(Lang.GetUIString(217410), temps.RefreshCostNum);

        MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(szTemp, OnRefShop, SourceType.Diamond,temps.RefreshCostNum);

    }

    /// <summary>
    /// Sends the refresh only after confirmation, a nonzero RefreshCostNum and enough diamonds, so
    /// a shop whose RefreshCostNum is 0 sends nothing here. When diamonds are short, the player is
    /// offered the diamond store instead.
    /// </summary>
    public void OnRefShop(bool b)
    {
        if (b)
        {
            ShopData temps = ShoppingMalManager.GetInstance().GetShopDataByType(ClickType);
            if (temps.RefreshCostNum != 0)
            {
                if (temps.RefreshCostNum > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
                {
                    MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
                    return;
                }
                
                SendRefreshGoods();
            }
        }
    }

    /// <summary>
    /// Destroys the old tabs and instantiates one PartitionItem per ShopData in the manager's
    /// dictionary, in the dictionary's enumeration order. SetParent keeps the world transform by
    /// default, so local position and scale are reset afterwards.
    /// </summary>
    public void InifShopType()
    {
        ClearShopTypeList();
        Dictionary<int, ShopData> shopdatadic = ShoppingMalManager.GetInstance().GetShopDataDic();
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/PartitionItem");

        foreach (var item in shopdatadic)
        {
            PartitionItem tempitem = GameObject.Instantiate(temps).GetComponent<PartitionItem>();
            tempitem.Init(item.Value);
            tempitem.gameObject.transform.SetParent(mPartitionGrid.transform);
            tempitem.transform.localPosition = Vector3.zero;
            tempitem.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Redraws the shop for ClickType from cached data: the currency counts, the refresh button,
    /// the next-refresh text and then the goods grid.
    /// </summary>
    public void Init()
    {
        ClearList();

        ShopData thisshopdata = ShoppingMalManager.GetInstance().GetShopDataByType(ClickType);
        mDimNumText.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
        mIntegralNumText.text = PlayerManager.GetInstance().GetMoney(SourceType.Wood).ToString();
        mHonorNumText.text = PlayerManager.GetInstance().GetMoney(SourceType.HONOR).ToString();
        mSoulStoneNumText.text = PlayerManager.GetInstance().GetMoney(SourceType.SOUL_STONE).ToString();

        if (thisshopdata.RefreshCostType == -1)
        {
            RefTimeText.gameObject.SetActive(false);
            mRefBrn.SetActive(false);
        }
        else
        {
            RefTimeText.gameObject.SetActive(true);
            mRefBrn.SetActive(true);
            
            RefTimeText.text = GetNowTime();
        }
        // Cancels a grid load still running from an earlier Init. Without this, both coroutines
        // would keep adding items to the same freshly cleared grid.
        StopAllCoroutines();
        StartCoroutine(IELoadGoods(thisshopdata, Util.LoadResource<GameObject>("Prefab/Control/ShoppingMalItem")));
    }

    /// <summary>
    /// Builds one ShoppingMalItem per slot, up to RefreshGoodsNum, yielding once per slot so the
    /// grid fills over several frames. The slot's SaleGoodsType picks the table for name, quality,
    /// icon and text: 100 heroes, 101 treasures, 102 items, 103 triggers, 104 captains, and
    /// anything else the resource table. RefreshGoodsNum must not exceed the length of the parallel
    /// Sale arrays.
    /// </summary>
    IEnumerator IELoadGoods(ShopData shopdata, GameObject temps)
    {
        for (int i = 0; i < shopdata.RefreshGoodsNum; i++)
        {
            yield return new WaitForSeconds(0f);
            ShoppongMalItemData tempdata = new ShoppongMalItemData();
            if (shopdata.SaleGoodsType[i] == 100)
            {
                tempdata.Name = TableDataManager.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "name");
                tempdata.Quality = TableDataManager.GetInstance().heroesTable.GetInt(shopdata.SaleGoodsID[i], "grade");
                tempdata.IconPath = TableDataManager.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "portrait");
                tempdata.Represent = TableDataManager.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "represent");
                tempdata.AtlasName = "herorect";
                tempdata.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == 101)
            {
                // Types 101 and 103 pack the quality into the last two digits of the id. For
                // example, 30205 reads table row 30200 with quality 5.
                int tempquality = shopdata.SaleGoodsID[i] % 100;
                tempdata.Name = TableDataManager.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "name");
                tempdata.Quality = tempquality;
                tempdata.IconPath = TableDataManager.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "icon");
                // The remarks array is indexed by that quality, so it needs an entry for each
                // quality value that occurs.
                tempdata.Represent = TableDataManager.GetInstance().treasureTable.GetStringArray(shopdata.SaleGoodsID[i] / 100 * 100, "remarks")[tempquality];
                tempdata.AtlasName = "Teasure";
                tempdata.mTypeImgName = "type_artifact";
            }
            else if (shopdata.SaleGoodsType[i] == 102)
            {
                tempdata.Name = TableDataManager.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "name");
                tempdata.Quality = TableDataManager.GetInstance().itemsTable.GetInt(shopdata.SaleGoodsID[i], "quality");
                tempdata.IconPath = TableDataManager.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "icon");
                tempdata.Represent = TableDataManager.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                tempdata.AtlasName = "Goods";
                tempdata.mTypeImgName = "type_goods";
            }
            else if (shopdata.SaleGoodsType[i] == 103)
            {
                int tempquality = shopdata.SaleGoodsID[i] % 100;
                tempdata.Name = TableDataManager.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i]/100*100, "name");
                tempdata.Quality = tempquality;
                tempdata.IconPath = TableDataManager.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "listpic");
                tempdata.Represent =TableDataManager.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "represent");
                tempdata.AtlasName = "Totemandtrap";
                tempdata.mTypeImgName = "type_trap";
            }
            else if (shopdata.SaleGoodsType[i] == 104)
            {
                tempdata.Name = TableDataManager.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "name");
                tempdata.Quality = 0;
                tempdata.IconPath = TableDataManager.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "portrait");
                tempdata.Represent = TableDataManager.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                tempdata.AtlasName = "Squad";
                tempdata.mTypeImgName = "type_hero";
            }
            else
            {
                tempdata.Name = TableDataManager.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                // A resource entry shows its name as its description too.
                tempdata.Represent = TableDataManager.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                tempdata.Quality = 0;
                tempdata.IconPath = TableDataManager.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "icon_bg");
                tempdata.AtlasName = "Currency";
                tempdata.mTypeImgName = "type_resources";
            }
            tempdata.Num = shopdata.SaleGoodsNum[i];
            tempdata.CostNum = shopdata.SaleGoodsCostNum[i];
            // Id is the slot index, not a table id; SendBuyItem sends it as goods_id.
            tempdata.Id = i;
            tempdata.CostType = shopdata.SaleGoodsCosttype[i];
            // OnlyId holds the server goods_id written by the last list SetShopData.
            // ShoppingMalManager matches single-goods updates by it.
            tempdata.OnlyId = shopdata.OnlyID[i];
            
            ShoppingMalItem tempitem = GameObject.Instantiate(temps).GetComponent<ShoppingMalItem>();
            tempitem.Init(tempdata);
            tempitem.transform.SetParent(mListGrid.transform);
            tempitem.transform.localScale = Vector3.one;
            tempitem.transform.localPosition = Vector3.zero;
        }
        yield return null;
    }

    /// <summary>
    /// Fills the buy panel from mCurShoppingMalItem and resets the quantity to 1, so reopening an
    /// entry never keeps an older quantity. The total is CostNum times the quantity, e.g. 50 × 1 =
    /// 50. The cost icon comes from the resource table by CostType.
    /// </summary>
    public void InitBuyPanel()
    {
        mItemFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mCurShoppingMalItem.Quality);

        mItemImg.atlas = Util.LoadResource<Atlas>(string.Format("Atlas/{0}", mCurShoppingMalItem.AtlasName));
        mItemImg.spriteName = mCurShoppingMalItem.IconPath;
        ItemName.text = mCurShoppingMalItem.Name;
        mItemInfo.text = mCurShoppingMalItem.Represent;

        mBuyNum = 1;
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);

        mItemHaveNumText.text = string.Format(Lang.GetUIString(217302), mCurShoppingMalItem.Num);

        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();

        mTotalCostTypeImg.spriteName = _GetCostImgName(mCurShoppingMalItem.CostType);
    }

    /// <summary>
    /// Raises the quantity by one, up to the stock in Num, then refreshes the count and total. For
    /// example, CostNum 50 at quantity 3 shows 3/Num and 150.
    /// </summary>
    private void OnClickAddBtn(GameObject go, PointerEventData eventData)
    {
        if(mBuyNum < mCurShoppingMalItem.Num )
        {
            mBuyNum++;
        }
         
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }

    /// <summary>
    /// Lowers the quantity by one, stopping at 0, so a quantity and total of 0 can be shown and
    /// sent.
    /// </summary>
    private void OnClickDelBtn(GameObject go, PointerEventData eventData)
    {
        if(mBuyNum > 0)
        {
            mBuyNum--;
        } 
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }

    /// <summary>
    /// Jumps straight to the full stock; a quantity already at Num stays where it is.
    /// </summary>
    private void OnClickMaxBtn(GameObject go, PointerEventData eventData)
    {
        if (mBuyNum < mCurShoppingMalItem.Num)
        {
            mBuyNum = mCurShoppingMalItem.Num;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }

    /// <summary>
    /// Cost icon name, read from the resource-table row whose id is the cost type.
    /// </summary>
    private string _GetCostImgName(int type)
    {
        string imgname = TableDataManager.GetInstance().resource.GetString(type, "icon");
        return imgname;
    }

    /// <summary>
    /// Iterates from the last child down so the indices stay valid while children are destroyed.
    /// </summary>
    private void ClearList()
    {
        for (int i = mListGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mListGrid.transform.GetChild(i).gameObject);
        }
    }

    private void ClearShopTypeList()
    {
        for (int i = mPartitionGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mPartitionGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Tab selection. It stores the shop id before the request so that the reply is written into
    /// that shop's ShopData.
    /// </summary>
    public void SetCurItem(PartitionItem curitem)
    {
        ClickType = curitem.GetId();
        GetServerShopData();
    }

    /// <summary>
    /// Goods selection broadcast by a ShoppingMalItem; opens and fills the buy panel.
    /// </summary>
    public void SetCurGoods(ShoppongMalItemData goods)
    {
        mCurShoppingMalItem = goods;

        mBuyPanel.SetActive(true);

        InitBuyPanel();
    }

    /// <summary>
    /// Load request for the shop in ClickType, sent with the player's guid.
    /// </summary>
    private void GetServerShopData()
    {
        msg_c2g_shop_load_goods mds = new msg_c2g_shop_load_goods();
        mds.charguid = PlayerManager.GetInstance().guid;
        mds.shop_id = (uint)ClickType;
        NetController.Send(11700, mds, true);
    }

    /// <summary>
    /// On success, the reply's goods overwrite the cached ShopData for ClickType. Init runs on
    /// failure too, redrawing from whatever is cached.
    /// </summary>
    private void OnLoadShopData(object sender, EventArgs pk)
    {
        msg_g2c_shop_load_goods rev = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_load_goods>();
        if (rev.result == NetProto.RESULT.SUCCEED)
        {
            ShoppingMalManager.GetInstance().SetShopData(rev.goods);
        }

        Init();
    }

    /// <summary>
    /// The order carries the slot index and the chosen quantity; the quantity is sent even when it
    /// is 0.
    /// </summary>
    private void SendBuyItem()
    {
        msg_c2g_shop_buy_goods mds = new msg_c2g_shop_buy_goods();
        mds.charguid = PlayerManager.GetInstance().guid;
        mds.shop_id = (uint)ClickType;
        mds.goods_id = (uint)mCurShoppingMalItem.Id;
        mds.goods_num = (uint)mBuyNum;
        NetController.Send(11701, mds, true);
    }

    /// <summary>
    /// On success, the reply's goods, money, heroes, items, traps and treasures are written to
    /// their managers. The reward popup and Init run whatever the result, so the grid redraws and
    /// the popup shows what the reply contains.
    /// </summary>
    private void OnBuyItem(object sender, EventArgs pk)
    {
        msg_g2c_shop_buy_goods rev = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_buy_goods>();
        if (rev.result == NetProto.RESULT.SUCCEED)
        {
            ShoppingMalManager.GetInstance().SetShopData(rev.goods);
            PlayerManager.GetInstance().SetMoney(rev.money, FirebaseAnalytics.Param.shop_buy_goods, 0);
            ArmyHeroManager.GetInstance().AddHero(rev.hero, FirebaseAnalytics.Param.shop_buy_goods);
            ItemManager.GetInstance().SetItemsFormServer(rev.item, true, "商店购买");
            PlayerData.GetInstance().SetData(rev.trap, "商店购买");
            TreasureManager.GetInstance().SetTreasuresFormServer(rev.trea, "商店购买");
        }
        Queue<GetObj> tempobjs = UIHellper.GetDataQueue(rev.item, rev.hero, rev.trap, rev.trea);
        GeneralGetObjsCanvas.GetInstance().StartShow(tempobjs, null);
        Init();
    }

    /// <summary>
    /// Finds the next refresh hour: the first entry of shop 1's refreshtime list that is greater
    /// than the current hour, otherwise it wraps to the first entry. For example, {9, 12, 21} at
    /// 14:00 gives 21 and at 22:00 gives 9. The list always comes from shop row 1, whatever
    /// ClickType is, and an empty list returns an empty string.
    /// </summary>
    private string GetNowTime()
    {
        int times = DateTime.Now.Hour;
        int[] refreshtimes= TableDataManager.GetInstance().shopTable.GetIntArray(1, "refreshtime");
        for (int i = 0; i < refreshtimes.Length; i++)
        {
            if (times < refreshtimes[i])
            {
                return string.Format(Lang.GetUIString(17302),refreshtimes[i]);
            }
        }
        if (refreshtimes.Length > 0)
        {
            return string.Format(Lang.GetUIString(17302), refreshtimes[0]);
        }
        return string.Empty;
    }

    //刷新商品
    private void SendRefreshGoods()
    {
        msg_c2g_shop_refresh_goods mds = new msg_c2g_shop_refresh_goods();
        mds.charguid = PlayerManager.GetInstance().guid;
        mds.shop_id = (uint)ClickType;
        NetController.Send(11702, mds, true);
    }

    /// <summary>
    /// On success, updates the cached goods and money and redraws. A failed refresh changes nothing
    /// on screen.
    /// </summary>
    private void OnRefreshGoods(object sender, EventArgs pk)
    {
        msg_g2c_shop_refresh_goods rev = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_refresh_goods>();
        if (rev.result == NetProto.RESULT.SUCCEED)
        {
            ShoppingMalManager.GetInstance().SetShopData(rev.goods);
            PlayerManager.GetInstance().SetMoney(rev.money, FirebaseAnalytics.Param.shop_refresh_goods, 0);
            Init();
        }
    }
}

/// <summary>
/// Display and order data for one goods slot. IELoadGoods builds it, and it is passed to
/// ShoppingMalItem and the buy panel.
/// </summary>
public class ShoppongMalItemData
{
    public int Quality;
    public string Name;
    public string IconPath;
    public string Represent;
    public int CostNum;
    public int Num;
    public int CostType;
    public int Id;
    public int OnlyId;
    public string AtlasName;
    public string mTypeImgName;
}
