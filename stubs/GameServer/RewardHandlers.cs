// Stand-in for the game server's rewards: the monthly sign-in, by the sign table the client reads.
using System;
using System.Collections.Generic;
using NetProto;

public static class RewardHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11601, package => Sign(s));
    }

    /// <summary>The days signed this month (none yet in a new month).</summary>
    public static int SignDays(PlayerState s)
    {
        DateTime today = DateTime.Today;
        return s.SignedOn.Year == today.Year && s.SignedOn.Month == today.Month ? s.SignDays : 0;
    }

    /// <summary>Once a day: the next day of this month's sign rows gives its reward.</summary>
    private static msg_g2c_sign_result Sign(PlayerState s)
    {
        msg_g2c_sign_result reply = new msg_g2c_sign_result();
        TableInfo table = GameData.Table("sign");
        List<int> days = table.GetIDList().FindAll(id => table.GetInt(id, "month") == DateTime.Today.Month);
        int signed = SignDays(s);
        reply.result = 1;
        if (s.SignedOn != DateTime.Today && signed < days.Count)
        {
            int day = days[signed];
            GiveItem(s, reply.add_item, table.GetInt(day, "itemsid"), table.GetInt(day, "itemsamount"));
            GiveMoney(s, reply.add_money, table.GetInt(day, "resourceid"), table.GetInt(day, "resourceamount"));
            s.SignDays = signed + 1;
            s.SignedOn = DateTime.Today;
            reply.result = 0;
        }
        Server.Log("sign in (day {0}): {1}", SignDays(s), reply.result);
        reply.sign_day = (uint)SignDays(s);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>Gives count of the item (none for id 0) and lists the gift.</summary>
    public static void GiveItem(PlayerState s, List<msg_item> gifts, int id, int count)
    {
        if (id <= 0)
            return;
        uint had;
        s.Items.TryGetValue(id, out had);
        s.Items[id] = had + (uint)count;
        msg_item item = new msg_item();
        item.itemid = id;
        item.count = (uint)count;
        gifts.Add(item);
    }

    /// <summary>Gives count of a money kind (a SourceType; none for -1) and lists the gift.</summary>
    public static void GiveMoney(PlayerState s, List<msg_RewardRes> gifts, int type, int count)
    {
        if (type < 0)
            return;
        s.Money[type] += (uint)count;
        msg_RewardRes res = new msg_RewardRes();
        res.res_type = (uint)type;
        res.res_num = (uint)count;
        gifts.Add(res);
    }
}
