/*
 * Holds one shop's configuration, loaded from its shop-table row, plus the goods of each slot as
 * parallel arrays indexed by slot number. Init fills it from the table. ShoppingMalManager later
 * overwrites the slot arrays with server goods, and ShopCanvas reads them up to RefreshGoodsNum.
 */
using System.Text;
using Common.Base;

public class ShopData 
{
    public int mID;
    public string ShopName;
    public int ShopCurrency;
    public int ShopType;
    public int[] ResfreshTime;

    public int RefreshCostType;
    public int RefreshCostNum;

    public int RefreshGoodsNum;

    public int[] SaleGoodsType;
    public int[] SaleGoodsID;
    public int[] SaleGoodsCosttype;
    public int[] SaleGoodsCostNum;
    public int[] SaleGoodsNum;

    public int[] OnlyID;

    public void Init(int id)
    {
        TableInfo table = TableDataManager.GetInstance().shopTable;
        this.mID = id;
        this.ShopName = table.GetString(id, "shopname");
        this.ShopCurrency = table.GetInt(id, "shopcurrency");
        this.ShopType =table.GetInt(id, "shoptype");
        this.ResfreshTime = table.GetIntArray(id, "refreshtime");
        this.RefreshGoodsNum = table.GetInt(id, "refreshgoodsnum");

        this.RefreshCostType = table.GetInt(id, "refreshcosttype");
        this.RefreshCostNum = table.GetInt(id, "refreshcostnum");


        this.SaleGoodsType = table.GetIntArray(id, "salegoodstype");
        this.SaleGoodsID = table.GetIntArray(id, "salegoodsid");
        this.SaleGoodsCosttype = table.GetIntArray(id, "salegoodscosttype");
        this.SaleGoodsCostNum = table.GetIntArray(id, "salegoodscostnum");
        this.SaleGoodsNum = table.GetIntArray(id, "salegoodsnum");

        // OnlyID starts at zero for every slot, with one entry per configured goods id. Only
        // server goods lists fill it.
        OnlyID = new int[SaleGoodsID.Length];
    }

}
