/*
 * Keeps one ShopData per shop-table id, built when the singleton is first created, and applies
 * server goods to them. Both SetShopData overloads write into the ShopData keyed by
 * ShopCanvas.ClickType, so replies land on whichever shop is selected when they arrive. A goods_t
 * below 100 carries its amount in goods_v and keeps the slot's existing id. Other types carry the
 * id in goods_v and the amount in goods_n.
 */
using Common.Base;
using NetProto;
using System.Collections.Generic;

public class ShoppingMalManager : Singleton<ShoppingMalManager> {

    private Dictionary<int, ShopData> mShopDataDic;

    public ShoppingMalManager()
    {
        mShopDataDic = new Dictionary<int, ShopData>();
        TableInfo temptable = TableDataManager.GetInstance().shopTable;
        List<int> ids = temptable.GetIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            ShopData tempdata = new ShopData();
            tempdata.Init(ids[i]);
            mShopDataDic.Add(ids[i], tempdata);
        }
    }
    /// <summary>
    /// 设置商店数据
    /// </summary>
    /// <param name="msggoods">商品</param>
    public void SetShopData(List<msg_goods> msggoods)
    {
        // Writes goods by position: the i-th entry goes to slot i. OnlyID records each entry's
        // goods_id for later single updates.
        for (int i = 0; i < msggoods.Count; i++)
        {
            if (mShopDataDic.ContainsKey(ShopCanvas.ClickType))
            {
                mShopDataDic[ShopCanvas.ClickType].SaleGoodsType[i] = (int)msggoods[i].goods_t;
                if (msggoods[i].goods_t < 100)
                {
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsNum[i] = (int)msggoods[i].goods_v;
                }
                else
                {
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsID[i] = (int)msggoods[i].goods_v;
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsNum[i] = (int)msggoods[i].goods_n;
                }
                mShopDataDic[ShopCanvas.ClickType].SaleGoodsCosttype[i] = (int)msggoods[i].money_t;
                mShopDataDic[ShopCanvas.ClickType].SaleGoodsCostNum[i] = (int)msggoods[i].money_v;
                mShopDataDic[ShopCanvas.ClickType].OnlyID[i] = (int)msggoods[i].goods_id;
            }
        }
    }

    /// <summary>
    /// Updates every slot whose OnlyID equals the goods' goods_id. The slot's OnlyID stays
    /// unchanged, and nothing changes if no slot matches.
    /// </summary>
    public void SetShopData(msg_goods good)
    {
        if (mShopDataDic.ContainsKey(ShopCanvas.ClickType))
        {
            for (int i = 0; i < mShopDataDic[ShopCanvas.ClickType].SaleGoodsID.Length; i++)
            {
                if (mShopDataDic[ShopCanvas.ClickType].OnlyID[i] == (int)good.goods_id)
                {
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsType[i] = (int)good.goods_t;
                    if (good.goods_t < 100)
                    {
                        mShopDataDic[ShopCanvas.ClickType].SaleGoodsNum[i] = (int)good.goods_v;
                    }
                    else
                    {
                        mShopDataDic[ShopCanvas.ClickType].SaleGoodsID[i] = (int)good.goods_v;
                        mShopDataDic[ShopCanvas.ClickType].SaleGoodsNum[i] = (int)good.goods_n;
                    }
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsCosttype[i] = (int)good.money_t;
                    mShopDataDic[ShopCanvas.ClickType].SaleGoodsCostNum[i] = (int)good.money_v;
                }

            }
        }
    }

    /// <summary>
    /// 通过Type获取商店数据
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns></returns>
    public ShopData GetShopDataByType(int type)
    {
        if (mShopDataDic.ContainsKey(type))
        {
            return mShopDataDic[type];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取商店数据个数
    /// </summary>
    /// <returns></returns>
    public int GetShopDataCount()
    {
        return mShopDataDic.Count;
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers alter the cached shops.
    /// </summary>
    public Dictionary<int, ShopData> GetShopDataDic()
    {
        return mShopDataDic;
    }
}
