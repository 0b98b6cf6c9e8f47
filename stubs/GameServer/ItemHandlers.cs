// Stand-in for the game server's warehouse: an item sold for its items-table price in gold, and debris composed or an
// item used by the same table's rows (the pieces it takes, the money it costs and the items it gives).
using System;
using System.Collections.Generic;
using NetProto;

public static class ItemHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10400, package => Sale(s, package.GetProtoData<msg_c2g_items_sale>()));
        GateHandlers.Answer(handlers, 10401, package => ComposeAndUse(s, package.GetProtoData<msg_c2g_items_compose_and_use>()));
    }

    /// <summary>No more than the bag holds, and not an item priced -1.</summary>
    static msg_g2c_items_sale Sale(PlayerState s, msg_c2g_items_sale request)
    {
        msg_g2c_items_sale reply = new msg_g2c_items_sale();
        TableInfo items = GameData.Table("items");
        int id = request.item.itemid;
        reply.itemid = id;
        reply.result = msg_g2c_items_sale.status.failed;
        if (items.HasId(id) && items.GetInt(id, "price") >= 0 && request.item.count > 0 && request.item.count <= s.Held(id))
        {
            s.Items[id] -= request.item.count;
            s.Money[PlayerState.kGold] += (uint)(items.GetInt(id, "price") * request.item.count);
            reply.result = msg_g2c_items_sale.status.success;
        }
        Server.Log("sell {0} x{1}: {2}", id, request.item.count, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>count times: a composable item (rightuse 2) takes its necessarypropnum pieces, a used one itself;
    /// each consumer money is paid, the part of it the player lacks in diamonds; the wupin items are given.</summary>
    static msg_g2c_items_compose_and_use ComposeAndUse(PlayerState s, msg_c2g_items_compose_and_use request)
    {
        msg_g2c_items_compose_and_use reply = new msg_g2c_items_compose_and_use();
        TableInfo items = GameData.Table("items");
        int id = request.itemid;
        reply.itemid = id;
        reply.result = msg_g2c_items_compose_and_use.status.failed;
        if (request.count > 0 && items.HasId(id) && items.GetInt(id, "rightuse") > 0)
        {
            long taken = request.count * (items.GetInt(id, "rightuse") == 2 ? items.GetIntArray(id, "necessarypropnum")[0] : 1);
            int[] costs = Array.ConvertAll(items.GetIntArray(id, "consumernum"), cost => cost * request.count);
            if (taken <= s.Held(id) && BuildingHandlers.PayShort(s, items.GetIntArray(id, "consumer"), costs))
            {
                s.Items[id] -= (uint)taken;
                msg_item del = new msg_item();
                del.itemid = id;
                del.count = (uint)taken;
                reply.del_item.Add(del);
                int[] gives = items.GetIntArray(id, "wupin");
                int[] amounts = items.GetIntArray(id, "wupinamount");
                for (int i = 0; i < gives.Length; i++)
                    RewardHandlers.GiveItem(s, reply.add_item, gives[i], amounts[i] * request.count);
                reply.result = msg_g2c_items_compose_and_use.status.success;
            }
        }
        Server.Log("compose or use {0} x{1}: {2}", id, request.count, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }
}
