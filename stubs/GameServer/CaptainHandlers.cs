// Stand-in for the game server's commanders (captains): buying one, its recovery after a fall (by time, or sped up
// with its table's item) and the one that leads the squad, by the captain table the client reads.
using System;
using System.Collections.Generic;
using NetProto;

public static class CaptainHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10901, package => FightReady(s, package.GetProtoData<msg_c2g_captain_fight_ready>()));
        GateHandlers.Answer(handlers, 10902, package => RecoverComplete(s, package.GetProtoData<msg_c2g_captain_recover_complete>()));
        GateHandlers.Answer(handlers, (int)UdpCmd.msg_c2g_captain_recover_speed, package => RecoverSpeed(s, package.GetProtoData<msg_c2g_captain_recover_speed>()));
        GateHandlers.Answer(handlers, (int)UdpCmd.msg_c2g_captain_buy, package => Buy(s, package.GetProtoData<msg_c2g_captain_buy>()));
    }

    static TableInfo Captains
    {
        get { return GameData.Table("captain"); }
    }

    /// <summary>The player's captain of the same family (the id less its two level digits).</summary>
    static msg_Captain Find(PlayerState s, uint dataId)
    {
        return s.Captains.Find(c => c.dataid / 100 == dataId / 100);
    }

    /// <summary>Only a captain for sale, not yet the player's, for its diamonds.</summary>
    static msg_g2c_captain_buy Buy(PlayerState s, msg_c2g_captain_buy request)
    {
        msg_g2c_captain_buy reply = new msg_g2c_captain_buy();
        reply.dataid = request.dataid;
        int id = (int)request.dataid;
        reply.result = 1;
        if (Captains.HasId(id) && Find(s, request.dataid) == null && Captains.GetInt(id, "access") == (int)CaptainAccess.Purchase
            && s.Pay(PlayerState.kDiamond, Captains.GetIntArray(id, "accessindex")[0]))
        {
            msg_Captain captain = new msg_Captain();
            captain.dataid = request.dataid;
            captain.skill_step = 1;
            s.Captains.Add(captain);
            reply.result = 0;
        }
        Server.Log("buy captain {0}: {1}", request.dataid, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A fallen captain is up again once its recovery time has passed (a second's grace).</summary>
    static msg_g2c_captain_recover_complete RecoverComplete(PlayerState s, msg_c2g_captain_recover_complete request)
    {
        msg_g2c_captain_recover_complete reply = new msg_g2c_captain_recover_complete();
        reply.dataid = request.dataid;
        msg_Captain captain = Find(s, request.dataid);
        reply.result = 1;
        if (captain != null && captain.recover_tm > 0
            && captain.recover_tm + (ulong)Captains.GetInt((int)captain.dataid, "recovertime") <= PlayerState.Now() + 1000)
        {
            captain.recover_tm = 0;
            reply.result = 0;
        }
        Server.Log("captain {0} recovered by time: {1}", request.dataid, reply.result);
        return reply;
    }

    /// <summary>A fallen captain is up at once for its table's item.</summary>
    static msg_g2c_captain_recover_speed RecoverSpeed(PlayerState s, msg_c2g_captain_recover_speed request)
    {
        msg_g2c_captain_recover_speed reply = new msg_g2c_captain_recover_speed();
        reply.dataid = request.dataid;
        msg_Captain captain = Find(s, request.dataid);
        reply.result = msg_g2c_captain_recover_speed.status.failed;
        if (captain != null && captain.recover_tm > 0)
        {
            int item = Captains.GetInt((int)captain.dataid, "reborncostitemid");
            uint amount = (uint)Captains.GetInt((int)captain.dataid, "reborncostitemamount");
            if (s.Held(item) >= amount)
            {
                s.Items[item] -= amount;
                captain.recover_tm = 0;
                reply.result = msg_g2c_captain_recover_speed.status.success;
            }
        }
        Server.Log("captain {0} recovery sped up: {1}", request.dataid, reply.result);
        return reply;
    }

    /// <summary>A captain of the player's that stands leads; the others stand down.</summary>
    static msg_g2c_captain_fight_ready FightReady(PlayerState s, msg_c2g_captain_fight_ready request)
    {
        msg_g2c_captain_fight_ready reply = new msg_g2c_captain_fight_ready();
        reply.dataid = request.dataid;
        msg_Captain captain = Find(s, request.dataid);
        reply.result = captain == null || captain.recover_tm > 0 ? 1u : 0u;
        if (reply.result == 0)
        {
            foreach (msg_Captain other in s.Captains)
                other.state = other == captain ? 1u : 0u;
        }
        Server.Log("captain {0} leads: {1}", request.dataid, reply.result);
        return reply;
    }
}
