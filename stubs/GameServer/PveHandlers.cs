// Stand-in for the game server's PvE activity on the map: the levels the player may fight (pve table rows), their
// refresh, the fights left and those bought for diamonds, a fight that takes one of them, the army it sends (the
// fighting heroes with their soldiers and the leading commander), the fight's end (the heroes keep the soldiers that
// lived) and a won level's gains (its map's mapid gaintype and gainamount, up to the money's bounds).
using System;
using System.Collections.Generic;
using NetProto;

public static class PveHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11417, package => LoadBase(s));
        GateHandlers.Answer(handlers, 11415, package => Fight(s, package.GetProtoData<msg_c2g_pveact_fight>()));
        GateHandlers.Answer(handlers, 11500, package => ArmyOut(s));
        GateHandlers.Answer(handlers, 11501, package => FightEnd(s, package.GetProtoData<msg_c2g_attack_calc_result>()));
        GateHandlers.Answer(handlers, 11416, package => Result(s));
        GateHandlers.Answer(handlers, 11414, package => Refresh(s));
        GateHandlers.Answer(handlers, 11413, package => BuyFight(s));
    }

    static msg_g2c_pveact_load_base LoadBase(PlayerState s)
    {
        msg_g2c_pveact_load_base reply = new msg_g2c_pveact_load_base();
        reply.result = msg_g2c_pveact_load_base.status.success;
        reply.remain_times = s.PveFightsLeft;
        reply.buy_times = s.PveFightsBought;
        reply.level_ids.AddRange(s.PveLevels);
        return reply;
    }

    /// <summary>New levels for the diamonds shareconfig 100105 names: the pve table's other rows.</summary>
    static msg_g2c_pveact_refresh Refresh(PlayerState s)
    {
        msg_g2c_pveact_refresh reply = new msg_g2c_pveact_refresh();
        reply.result = 1;
        if (s.Pay(PlayerState.kDiamond, GameData.Config(100105)))
        {
            List<uint> levels = GameData.Table("pve").GetIDList().ConvertAll(id => (uint)id);
            s.PveLevels = levels.FindAll(id => !s.PveLevels.Contains(id));
            reply.result = 0;
        }
        Server.Log("PvE activity refresh: {0}", reply.result);
        reply.level_ids.AddRange(s.PveLevels);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>One more fight for shareconfig 100102's diamonds, each purchase of the day dearer by 100103 percent.</summary>
    static msg_g2c_pveact_buy_times BuyFight(PlayerState s)
    {
        msg_g2c_pveact_buy_times reply = new msg_g2c_pveact_buy_times();
        reply.result = 1;
        long price = (long)(Math.Pow(GameData.Config(100103) / 100d, s.PveFightsBought) * GameData.Config(100102));
        if (s.Pay(PlayerState.kDiamond, price))
        {
            s.PveFightsBought++;
            s.PveFightsLeft++;
            reply.result = 0;
        }
        Server.Log("PvE activity fight bought for {0} diamonds: {1}", price, reply.result);
        reply.buy_times = s.PveFightsBought;
        reply.remain_times = s.PveFightsLeft;
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>Refused with no fights left, or for a level the list doesn't hold.</summary>
    static msg_g2c_pveact_fight Fight(PlayerState s, msg_c2g_pveact_fight request)
    {
        msg_g2c_pveact_fight reply = new msg_g2c_pveact_fight();
        reply.result = msg_g2c_pveact_fight.status.failed;
        if (s.PveFightsLeft > 0 && s.PveLevels.Contains(request.level_id))
        {
            s.PveFightsLeft--;
            s.PveFought = request.level_id;
            reply.result = msg_g2c_pveact_fight.status.OK;
        }
        Server.Log("PvE activity fight on level {0}: {1}", request.level_id, reply.result);
        return reply;
    }

    static msg_g2c_attack_load_status ArmyOut(PlayerState s)
    {
        msg_g2c_attack_load_status reply = new msg_g2c_attack_load_status();
        reply.result = msg_g2c_attack_load_status.status.OK;
        reply.fight_heroes.AddRange(MapHandlers.Army(s));
        reply.fight_captain = MapHandlers.Leader(s);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    static msg_g2c_attack_calc_result FightEnd(PlayerState s, msg_c2g_attack_calc_result request)
    {
        msg_g2c_attack_calc_result reply = new msg_g2c_attack_calc_result();
        reply.result = msg_g2c_attack_calc_result.status.OK;
        MapHandlers.Survivors(s, request.hero, reply.heroes);
        reply.captain = MapHandlers.Leader(s);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The won level's gains; the level can't pay twice.</summary>
    static msg_g2c_pveact_result Result(PlayerState s)
    {
        msg_g2c_pveact_result reply = new msg_g2c_pveact_result();
        reply.result = msg_g2c_pveact_result.status.failed;
        if (s.PveFought != 0)
        {
            MapHandlers.TakeGains(s, GameData.Table("mapid"), GameData.Table("pve").GetInt((int)s.PveFought, "mapid"), reply.reward_res);
            s.PveFought = 0;
            reply.result = msg_g2c_pveact_result.status.OK;
        }
        Server.Log("PvE activity result: {0}", reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }
}
