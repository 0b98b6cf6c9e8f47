// Stand-in for the game server's shops: their goods, stocked from the shop table the client reads, bought with the
// game's money and restocked for the refresh price.
using System;
using System.Collections.Generic;
using NetProto;

public static class ShopHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11700, package => Load(s, package.GetProtoData<msg_c2g_shop_load_goods>()));
        GateHandlers.Answer(handlers, 11701, package => Buy(s, package.GetProtoData<msg_c2g_shop_buy_goods>()));
        GateHandlers.Answer(handlers, 11702, package => Refresh(s, package.GetProtoData<msg_c2g_shop_refresh_goods>()));
    }

    /// <summary>The shop's goods, stocked on first sight; null for a shop the table doesn't hold.</summary>
    private static List<msg_goods> Goods(PlayerState s, uint shopId)
    {
        TableInfo shops = GameData.Table("shop");
        if (!shops.HasId((int)shopId))
            return null;
        if (!s.Shops.ContainsKey(shopId))
            s.Shops[shopId] = Stock(shopId);
        return s.Shops[shopId];
    }

    /// <summary>The table's goods of the shop, each at its full count.</summary>
    private static List<msg_goods> Stock(uint shopId)
    {
        TableInfo shops = GameData.Table("shop");
        int id = (int)shopId;
        List<msg_goods> goods = new List<msg_goods>();
        int[] types = shops.GetIntArray(id, "salegoodstype");
        for (int i = 0; i < types.Length; i++)
        {
            msg_goods item = new msg_goods();
            item.goods_id = (uint)(i + 1);
            item.goods_t = (uint)types[i];
            item.goods_v = (uint)shops.GetIntArray(id, "salegoodsid")[i];
            item.goods_n = (uint)shops.GetIntArray(id, "salegoodsnum")[i];
            item.money_t = (uint)shops.GetIntArray(id, "salegoodscosttype")[i];
            item.money_v = (uint)shops.GetIntArray(id, "salegoodscostnum")[i];
            goods.Add(item);
        }
        return goods;
    }

    private static msg_g2c_shop_load_goods Load(PlayerState s, msg_c2g_shop_load_goods request)
    {
        msg_g2c_shop_load_goods reply = new msg_g2c_shop_load_goods();
        List<msg_goods> goods = Goods(s, request.shop_id);
        reply.result = goods == null ? RESULT.FAILED : RESULT.SUCCEED;
        if (goods != null)
            reply.goods.AddRange(goods);
        return reply;
    }

    /// <summary>goods_id is the goods' place in the shop's list: its count must hold the number asked, and its price
    /// for that number is paid in its money.</summary>
    private static msg_g2c_shop_buy_goods Buy(PlayerState s, msg_c2g_shop_buy_goods request)
    {
        msg_g2c_shop_buy_goods reply = new msg_g2c_shop_buy_goods();
        List<msg_goods> goods = Goods(s, request.shop_id);
        msg_goods item = goods != null && request.goods_id < goods.Count ? goods[(int)request.goods_id] : null;
        reply.result = RESULT.FAILED;
        if (item != null && request.goods_num > 0 && item.goods_n >= request.goods_num && item.goods_t == 102
            && s.Pay((int)item.money_t, item.money_v * request.goods_num))
        {
            item.goods_n -= request.goods_num;
            RewardHandlers.GiveItem(s, reply.item, (int)item.goods_v, (int)request.goods_num);
            reply.goods = item;
            reply.result = RESULT.SUCCEED;
        }
        Server.Log("shop {0} buys {1} of goods {2}: {3}", request.shop_id, request.goods_num, request.goods_id, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>The shop's goods come back to their full counts for the table's refresh price.</summary>
    private static msg_g2c_shop_refresh_goods Refresh(PlayerState s, msg_c2g_shop_refresh_goods request)
    {
        msg_g2c_shop_refresh_goods reply = new msg_g2c_shop_refresh_goods();
        TableInfo shops = GameData.Table("shop");
        int id = (int)request.shop_id;
        reply.result = RESULT.FAILED;
        if (Goods(s, request.shop_id) != null && shops.GetInt(id, "refreshcosttype") >= 0
            && s.Pay(shops.GetInt(id, "refreshcosttype"), shops.GetInt(id, "refreshcostnum")))
        {
            s.Shops[request.shop_id] = Stock(request.shop_id);
            reply.result = RESULT.SUCCEED;
        }
        Server.Log("shop {0} refreshed: {1}", request.shop_id, reply.result);
        reply.goods.AddRange(s.Shops.ContainsKey(request.shop_id) ? s.Shops[request.shop_id] : new List<msg_goods>());
        reply.money.AddRange(s.Money);
        return reply;
    }
}
