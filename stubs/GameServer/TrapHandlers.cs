// Stand-in for the game server's traps and totems: placing one in the city and taking it back, its level-up by the
// trigger table's row (the cost, paid as the client offers it, and the time, or its diamonds at once), and its
// decomposition for the row's money by its quality, up to the money's bound.
using System;
using System.Collections.Generic;
using NetProto;

public static class TrapHandlers
{
    static TableInfo Triggers
    {
        get { return GameData.Table("trigger"); }
    }

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10801, package => LevelUp(s, package.GetProtoData<msg_c2g_trap_totem_level_up>()));
        GateHandlers.Answer(handlers, 10802, package => LevelUpDone(s, package.GetProtoData<msg_c2g_trap_totem_lvup_com>()));
        GateHandlers.Answer(handlers, 10803, package => SpeedUp(s, package.GetProtoData<msg_c2g_trap_totem_speed_levelup>()));
        GateHandlers.Answer(handlers, 10804, package => Set(s, package.GetProtoData<msg_c2g_trap_totem_set>()));
        GateHandlers.Answer(handlers, 10805, package => Recover(s, package.GetProtoData<msg_c2g_trap_totem_recover>()));
        GateHandlers.Answer(handlers, 10807, package => Decompose(s, package.GetProtoData<msg_c2g_trap_totem_decompose>()));
    }

    static msg_TrapTotem Find(PlayerState s, uint id)
    {
        return s.TrapTotems.Find(t => t.id == id);
    }

    /// <summary>A spike trap or war totem of the smithy's store goes onto the city's grid, or moves there.</summary>
    static msg_g2c_trap_totem_set Set(PlayerState s, msg_c2g_trap_totem_set request)
    {
        msg_g2c_trap_totem_set reply = new msg_g2c_trap_totem_set();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = (int)request.id;
        reply.result = 1;
        if (trap != null)
        {
            trap.is_set = 1;
            trap.pos_x = request.pos_x;
            trap.pos_y = request.pos_y;
            reply.result = 0;
        }
        Server.Log("set trap or totem {0} at {1},{2}: {3}", request.id, request.pos_x, request.pos_y, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    static msg_g2c_trap_totem_recover Recover(PlayerState s, msg_c2g_trap_totem_recover request)
    {
        msg_g2c_trap_totem_recover reply = new msg_g2c_trap_totem_recover();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = request.id;
        reply.result = msg_g2c_trap_totem_recover.status.failed;
        if (trap != null && trap.is_set != 0)
        {
            trap.is_set = 0;
            reply.result = msg_g2c_trap_totem_recover.status.ok;
        }
        Server.Log("recover trap or totem {0}: {1}", request.id, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Way 1 pays the row's cost and starts its time; way 2 pays its diamonds and raises the level at once.
    /// Refused at the last row, during a level-up, or short of the money.</summary>
    static msg_g2c_trap_totem_level_up LevelUp(PlayerState s, msg_c2g_trap_totem_level_up request)
    {
        msg_g2c_trap_totem_level_up reply = new msg_g2c_trap_totem_level_up();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = request.id;
        reply.result = 1;
        if (trap != null && trap.lvup_tm == 0 && Triggers.HasId((int)trap.data_id + 100))
        {
            int row = (int)trap.data_id;
            if (request.way == 2 && s.Pay(PlayerState.kDiamond, Triggers.GetInt(row, "updiamond")))
            {
                trap.data_id += 100;
                reply.result = 0;
            }
            else if (request.way == 1 && BuildingHandlers.PayColumns(s, Triggers, row, "upcostresourcetype", "upcostresourceamount"))
            {
                trap.lvup_tm = PlayerState.Now();
                reply.result = 0;
            }
        }
        Server.Log("level up trap or totem {0} by way {1}: {2}", request.id, request.way, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = trap != null && trap.lvup_tm != 0 ? trap.lvup_tm : PlayerState.Now();
        return reply;
    }

    /// <summary>The level rises once the row's time has passed since the level-up began.</summary>
    static msg_g2c_trap_totem_lvup_com LevelUpDone(PlayerState s, msg_c2g_trap_totem_lvup_com request)
    {
        msg_g2c_trap_totem_lvup_com reply = new msg_g2c_trap_totem_lvup_com();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = request.id;
        reply.result = msg_g2c_trap_totem_lvup_com.status.failed;
        if (trap != null && trap.lvup_tm != 0)
        {
            reply.result = msg_g2c_trap_totem_lvup_com.status.err_time_not_arrive;
            if (PlayerState.Now() >= trap.lvup_tm + (ulong)Triggers.GetInt((int)trap.data_id, "uptime"))
            {
                trap.data_id += 100;
                trap.lvup_tm = 0;
                reply.result = msg_g2c_trap_totem_lvup_com.status.err_no;
            }
        }
        Server.Log("trap or totem {0} level-up done: {1}", request.id, reply.result);
        reply.money.AddRange(s.Money);
        reply.user_level = s.Level;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Ends a running level-up for the row's diamonds.</summary>
    static msg_g2c_trap_totem_speed_levelup SpeedUp(PlayerState s, msg_c2g_trap_totem_speed_levelup request)
    {
        msg_g2c_trap_totem_speed_levelup reply = new msg_g2c_trap_totem_speed_levelup();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = request.id;
        reply.result = 1;
        if (trap != null && trap.lvup_tm != 0 && s.Pay(PlayerState.kDiamond, Triggers.GetInt((int)trap.data_id, "updiamond")))
        {
            trap.data_id += 100;
            trap.lvup_tm = 0;
            reply.result = 0;
        }
        Server.Log("speed up trap or totem {0}: {1}", request.id, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>One in the smithy's store (not in the city) gives the row's delgetnum of its delgettype money, by the
    /// quality (up to its bound), and the trap or totem is gone.</summary>
    static msg_g2c_trap_totem_decompose Decompose(PlayerState s, msg_c2g_trap_totem_decompose request)
    {
        msg_g2c_trap_totem_decompose reply = new msg_g2c_trap_totem_decompose();
        msg_TrapTotem trap = Find(s, request.id);
        reply.id = request.id;
        reply.result = 1;
        if (trap != null && trap.is_set == 0)
        {
            int row = (int)trap.data_id / 100 * 100;
            int type = Triggers.GetIntArray(row, "delgettype")[trap.quality];
            s.Money[type] += (uint)Math.Min(MapHandlers.Room(s, type), Triggers.GetIntArray(row, "delgetnum")[trap.quality]);
            s.TrapTotems.Remove(trap);
            reply.result = 0;
        }
        Server.Log("decompose trap or totem {0}: {1}", request.id, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }
}
