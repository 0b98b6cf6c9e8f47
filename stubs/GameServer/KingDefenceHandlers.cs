// Stand-in for the game server's king defence on the map: a defence started at a difficulty (the guard table's row of
// that grade) once its cool-down (shareconfig 100109 s) has passed or been cleared for diamonds (100110 a started
// hour), its waves (each fight offers the guarditem table's magic again), the magic bought with the tokens the client
// counts, and its end: a won defence takes its defense row's gains (money up to its bound, and items), and the cool-
// down starts.
using System;
using System.Collections.Generic;
using NetProto;

public static class KingDefenceHandlers
{
    /// <summary>The waves of a defence, as the client counts them.</summary>
    const uint kWaves = 15;

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11405, package => Load(s));
        GateHandlers.Answer(handlers, 11406, package => Start(s, package.GetProtoData<msg_c2g_kingdefence_start>()));
        GateHandlers.Answer(handlers, 11418, package => Clear(s));
        GateHandlers.Answer(handlers, 11407, package => Fight(s));
        GateHandlers.Answer(handlers, 11419, package => BuyMagic(s, package.GetProtoData<msg_c2g_kingdefence_buy_magic>()));
        GateHandlers.Answer(handlers, 11408, package => Result(s, package.GetProtoData<msg_c2g_kingdefence_result>()));
    }

    /// <summary>A defence under way comes back with its wave, its magic and the tokens and skill power kept.</summary>
    static msg_g2c_kingdefence_load Load(PlayerState s)
    {
        msg_g2c_kingdefence_load reply = new msg_g2c_kingdefence_load();
        reply.is_open = true;
        reply.is_started = s.KingDefGuard != 0;
        reply.cd_tm = s.KingDefCdFrom;
        reply.level_id = s.KingDefWave;
        reply.diff_id = reply.is_started ? (uint)GameData.Table("guard").GetInt((int)s.KingDefGuard, "grade") : 0;
        reply.defenc_id = s.KingDefGuard;
        reply.skill_point = s.KingDefSkillPoints;
        reply.magic_coin = s.KingDefTokens;
        reply.magic_id.AddRange(s.KingDefBought);
        reply.magic_info.AddRange(s.KingDefMagic);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    static long CoolDownLeft(PlayerState s)
    {
        return s.KingDefCdFrom == 0 ? 0 : Math.Max(0, GameData.Config(100109) - ((long)(PlayerState.Now() / 1000) - s.KingDefCdFrom));
    }

    /// <summary>Refused during the cool-down, while a defence is under way, or for a difficulty with no guard row.</summary>
    static msg_g2c_kingdefence_start Start(PlayerState s, msg_c2g_kingdefence_start request)
    {
        msg_g2c_kingdefence_start reply = new msg_g2c_kingdefence_start();
        TableInfo guard = GameData.Table("guard");
        int row = guard.GetIDList().Find(id => guard.GetInt(id, "grade") == request.diff_lv);
        reply.result = CoolDownLeft(s) > 0 ? msg_g2c_kingdefence_start.status.in_cool_down
            : s.KingDefGuard != 0 ? msg_g2c_kingdefence_start.status.has_started
            : row == 0 ? msg_g2c_kingdefence_start.status.invalid_deff_lv : msg_g2c_kingdefence_start.status.succeed;
        if (reply.result == msg_g2c_kingdefence_start.status.succeed)
        {
            s.KingDefGuard = (uint)row;
            s.KingDefWave = 1;
            s.KingDefTokens = (uint)GameData.Config(100111);
            s.KingDefSkillPoints = 0;
            s.KingDefBought.Clear();
            reply.defenc_id = s.KingDefGuard;
            reply.magic_ids.AddRange(OfferMagic(s));
        }
        Server.Log("king defence at difficulty {0}: {1}", request.diff_lv, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The guarditem table's magic, none of it bought yet.</summary>
    static List<uint> OfferMagic(PlayerState s)
    {
        s.KingDefMagic = GameData.Table("guarditem").GetIDList().ConvertAll(id => new msg_magicr { magic_id = (uint)id });
        return s.KingDefMagic.ConvertAll(m => m.magic_id);
    }

    /// <summary>The cool-down's end for 100110 diamonds each hour begun.</summary>
    static msg_g2c_kingdefence_clear Clear(PlayerState s)
    {
        msg_g2c_kingdefence_clear reply = new msg_g2c_kingdefence_clear();
        long price = GameData.Config(100110) * (long)Math.Ceiling(CoolDownLeft(s) / 3600d);
        reply.result = msg_g2c_kingdefence_clear.status.money_unenough;
        if (s.Pay(PlayerState.kDiamond, price))
        {
            s.KingDefCdFrom = 0;
            reply.result = msg_g2c_kingdefence_clear.status.succeed;
        }
        Server.Log("king defence cool-down cleared for {0} diamonds: {1}", price, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The next wave, refused with no defence under way or after the last one.</summary>
    static msg_g2c_kingdefence_fight Fight(PlayerState s)
    {
        msg_g2c_kingdefence_fight reply = new msg_g2c_kingdefence_fight();
        reply.result = s.KingDefGuard == 0 ? msg_g2c_kingdefence_fight.status.no_start
            : s.KingDefWave >= kWaves ? msg_g2c_kingdefence_fight.status.max_levels : msg_g2c_kingdefence_fight.status.succeed;
        if (reply.result == msg_g2c_kingdefence_fight.status.succeed)
        {
            s.KingDefWave++;
            reply.defenc_id = s.KingDefGuard;
            reply.magic_ids.AddRange(OfferMagic(s));
        }
        Server.Log("king defence wave {0}: {1}", s.KingDefWave, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The magic at the offer's place (999 only keeps the tokens and skill power the client counts), once a
    /// wave.</summary>
    static msg_g2c_kingdefence_buy_magic BuyMagic(PlayerState s, msg_c2g_kingdefence_buy_magic request)
    {
        msg_g2c_kingdefence_buy_magic reply = new msg_g2c_kingdefence_buy_magic();
        msg_magicr magic = request.buy_idx < s.KingDefMagic.Count ? s.KingDefMagic[(int)request.buy_idx] : null;
        reply.result = s.KingDefGuard == 0 || (request.buy_idx != 999 && (magic == null || magic.is_buy))
            ? msg_g2c_kingdefence_buy_magic.status.no_existed : msg_g2c_kingdefence_buy_magic.status.succeed;
        if (reply.result == msg_g2c_kingdefence_buy_magic.status.succeed)
        {
            if (magic != null)
            {
                magic.is_buy = true;
                s.KingDefBought.Add(new msg_magicb { magic_id = magic.magic_id, level_id = s.KingDefWave });
            }
            s.KingDefTokens = request.magic_coin;
            s.KingDefSkillPoints = request.skill_point;
        }
        Server.Log("king defence magic {0}: {1}", request.buy_idx, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The defence's end, refused with none under way.</summary>
    static msg_g2c_kingdefence_result Result(PlayerState s, msg_c2g_kingdefence_result request)
    {
        msg_g2c_kingdefence_result reply = new msg_g2c_kingdefence_result();
        reply.result = s.KingDefGuard == 0 ? msg_g2c_kingdefence_result.status.no_challenge : msg_g2c_kingdefence_result.status.succeed;
        if (reply.result == msg_g2c_kingdefence_result.status.succeed)
        {
            if (request.is_win)
                DefenceHandlers.TakeReward(s, GameData.Table("guard").GetInt((int)s.KingDefGuard, "defenseid"), new List<msg_RewardRes>(), reply.item);
            s.KingDefGuard = 0;
            s.KingDefWave = 0;
            s.KingDefCdFrom = (uint)(PlayerState.Now() / 1000);
            reply.cd_tm = s.KingDefCdFrom;
        }
        Server.Log("king defence ended, won {0}: {1}", request.is_win, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }
}
