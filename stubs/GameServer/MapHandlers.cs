// Stand-in for the game server's world map: a cloud opened for its explore-table gold, whose first boss point then
// holds it, a rival's city or a boss spied on, a rival's point given another rival, a box picked up for its box-table
// diamonds, and the stock of the resource nodes in the castles the player holds (those of the open clouds whose bosses
// are beaten) collected into the money they produce (resourcebuilding producetype), up to the money's bound; a fight
// back of the log bought for diamonds; the attack cool-down cleared for diamonds; an attack on a rival's city or a
// boss, or a fight back on a raider, and its end.
using System;
using System.Collections.Generic;
using NetProto;

public static class MapHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10609, package => PickUp(s, package.GetProtoData<msg_c2g_map_pickup_diamond>()));
        GateHandlers.Answer(handlers, 10601, package => OpenCloud(s, package.GetProtoData<msg_c2g_map_open_cloud>()));
        GateHandlers.Answer(handlers, 10604, package => Detect(s, package.GetProtoData<msg_c2g_map_detect>()));
        GateHandlers.Answer(handlers, 10606, package => Attack(s, package.GetProtoData<msg_c2g_map_attack>()));
        GateHandlers.Answer(handlers, (int)EC2S.C2S_MAP_FIGHT_RESULT, package => FightResult(s, package.GetProtoData<msg_c2g_map_fight_result>()));
        GateHandlers.Answer(handlers, AreaNetMsg.MsgID.MSG_C2G_MAP_LOG_FIGHT_BACK, package => FightBack(s, package.GetProtoData<msg_c2g_map_log_fight_back>()));
        GateHandlers.Answer(handlers, (int)EC2S.C2S_MAP_LOG_FIGHT_BACK_RESULT, package => FightBackResult(s, package.GetProtoData<msg_c2g_map_log_fight_back_result>()));
        GateHandlers.Answer(handlers, 10605, package => DetectBoss(s, package.GetProtoData<msg_c2g_map_detect_pve>()));
        GateHandlers.Answer(handlers, 10618, package => ChangeRival(s, package.GetProtoData<msg_c2g_map_fight_change_pvp>()));
        GateHandlers.Answer(handlers, 10614, package => CollectAll(s));
        GateHandlers.Answer(handlers, 10616, package => CollectOne(s, package.GetProtoData<msg_c2g_map_res_collect>()));
        GateHandlers.Answer(handlers, (int)msg_c2g_msg_code.C2G_MAP_LOG_BUY_FIGHT_BACK_TIMES, package => BuyFightBack(s));
        GateHandlers.Answer(handlers, (int)c2g_packet_id.packet_c2g_clear_com_attack_cd_tm, package => ClearAttackCd(s));
    }

    /// <summary>The attack cool-down ends now for the diamonds its time left stands for.</summary>
    static msg_g2c_clear_com_attack_cd_tm ClearAttackCd(PlayerState s)
    {
        msg_g2c_clear_com_attack_cd_tm reply = new msg_g2c_clear_com_attack_cd_tm();
        long left = (long)s.AttackCdEnd - (long)PlayerState.Now();
        reply.result = msg_g2c_clear_com_attack_cd_tm.status.failed;
        if (left > 0)
        {
            reply.result = msg_g2c_clear_com_attack_cd_tm.status.money_unenough;
            if (s.Pay(PlayerState.kDiamond, GameData.Diamonds("time", (left + 999) / 1000)))
            {
                s.AttackCdEnd = 0;
                reply.result = msg_g2c_clear_com_attack_cd_tm.status.succeed;
            }
        }
        Server.Log("clear the attack cool-down: {0}", reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>One more fight back for shareconfig 100129's diamonds.</summary>
    static msg_g2c_map_log_buy_fight_back_times BuyFightBack(PlayerState s)
    {
        msg_g2c_map_log_buy_fight_back_times reply = new msg_g2c_map_log_buy_fight_back_times();
        reply.result = 1;
        if (s.Pay(PlayerState.kDiamond, GameData.Config(100129)))
        {
            s.FightBackRemain++;
            reply.result = 0;
        }
        Server.Log("buy a fight back: {0}", reply.result);
        reply.fight_back_remain_n = s.FightBackRemain;
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>The node's stock, as far as its money's bound leaves room, goes to the player.</summary>
    static uint Collect(PlayerState s, msg_ResPoint node)
    {
        ResourceHandlers.Settle(node);
        int type = GameData.Table("resourcebuilding").GetInt((int)node.dataid, "producetype");
        uint taken = (uint)Math.Min(node.production, Room(s, type));
        s.Money[type] += taken;
        node.production -= taken;
        return taken;
    }

    /// <summary>One held castle's stock; refused for another's castle, full when there is no room.</summary>
    static msg_g2c_map_res_collect CollectOne(PlayerState s, msg_c2g_map_res_collect request)
    {
        msg_g2c_map_res_collect reply = new msg_g2c_map_res_collect();
        reply.pos = request.pos;
        msg_ResPoint node = ResourceHandlers.Owned(s).Find(n => n.pos == request.pos);
        reply.result = msg_g2c_map_res_collect.status.fail;
        if (node != null && HoldsCastle(s, node.pos))
            reply.result = Collect(s, node) > 0 ? msg_g2c_map_res_collect.status.success : msg_g2c_map_res_collect.status.full;
        Server.Log("collect the castle at {0}: {1}", request.pos, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The castle at the position is the resource point of an open cloud none of whose boss points stands.</summary>
    static bool HoldsCastle(PlayerState s, int pos)
    {
        TableInfo explore = GameData.Table("explore");
        TableInfo points = GameData.Table("resourcepoint");
        return s.OpenedClouds.Exists(cloud =>
            Util.MakeMapPointPos(points.GetIntArray(explore.GetInt((int)cloud, "resourcepoint"), "location")) == pos
            && !s.BossPoints.Exists(b => Array.IndexOf(explore.GetIntArray((int)cloud, "bosspoint"), (int)b.dataid) >= 0));
    }

    /// <summary>Refused when no node holds anything that there is room for.</summary>
    static msg_g2c_map_res_collect_once CollectAll(PlayerState s)
    {
        msg_g2c_map_res_collect_once reply = new msg_g2c_map_res_collect_once();
        uint gained = 0;
        foreach (msg_ResPoint node in ResourceHandlers.Owned(s).FindAll(n => HoldsCastle(s, n.pos)))
            gained += Collect(s, node);
        reply.result = gained > 0 ? msg_g2c_map_res_collect_once.status.success : msg_g2c_map_res_collect_once.status.fail;
        Server.Log("collect the nodes' stock: {0} ({1})", reply.result, gained);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Spying on a rival's city on the map (the point's rival, named by the request's dataid) shows its
    /// buildings (a base and an arrow tower) and what a win takes.</summary>
    static msg_g2c_map_detect Detect(PlayerState s, msg_c2g_map_detect request)
    {
        msg_g2c_map_detect reply = new msg_g2c_map_detect();
        msg_PvpPoint point = s.PvpPoints.Find(p => p.pos == request.pos && p.enemy_info.guid == request.dataid);
        reply.result = point == null ? msg_g2c_map_detect.status.failed : msg_g2c_map_detect.status.map_detect_ok;
        if (point != null)
        {
            point.is_view++;
            reply.reward.AddRange(point.reward);
            reply.buildingInfo.AddRange(RankHandlers.City());
        }
        Server.Log("spy on the city at {0}: {1}", request.pos, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>An attack on a rival's city or a boss once the cool-down is over, for the character table's cost at
    /// the player's level: the rival's city (a boss's stands in its map file), and the fighting heroes with their
    /// soldiers and the leading commander that go.</summary>
    static msg_g2c_map_attack Attack(PlayerState s, msg_c2g_map_attack request)
    {
        msg_g2c_map_attack reply = new msg_g2c_map_attack();
        reply.pos = request.pos;
        msg_PvpPoint point = s.PvpPoints.Find(p => p.pos == request.pos);
        reply.result = msg_g2c_map_attack.status.failed;
        if ((point != null || Boss(s, request.pos) != null) && s.AttackCdEnd <= PlayerState.Now()
            && s.Pay(PlayerState.kGold, GameData.Table("character").GetInt(100000 + (int)s.Level, "cost")))
        {
            reply.result = msg_g2c_map_attack.status.map_attack_ok;
            if (point != null)
            {
                reply.reward.AddRange(point.reward);
                reply.buildingInfo.AddRange(RankHandlers.City());
            }
            foreach (msg_FightHeroes fighter in Army(s))
                reply.HeroInfo.Add(new msg_MapFightHeroes { hero_id = fighter.hero_id, hero_state = (uint)msg_MapFightHeroes.status.hero_alive, soldier_num = fighter.soldier_num });
            reply.CaptainInfo = Leader(s);
        }
        Server.Log("attack the city at {0}: {1}", request.pos, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The end of a fight on a rival's city or a boss: the heroes keep the soldiers that lived; a win takes
    /// what the rival's point offers and his city leaves the map, or takes the boss's map's gains (mapid gaintype,
    /// gainamount) and the boss leaves the map (its cloud's castle is the player's once no boss holds it). The
    /// cool-down the client counted starts.</summary>
    static msg_g2c_map_fight_result FightResult(PlayerState s, msg_c2g_map_fight_result request)
    {
        msg_g2c_map_fight_result reply = new msg_g2c_map_fight_result();
        reply.pos = request.pos;
        reply.battle_result = (msg_g2c_map_fight_result.battle_status)request.battle_result;
        msg_PvpPoint point = s.PvpPoints.Find(p => p.pos == request.pos);
        msg_BossPoint boss = Boss(s, request.pos);
        reply.result = point == null && boss == null ? msg_g2c_map_fight_result.status.failed : msg_g2c_map_fight_result.status.fight_map_end_ok1;
        if (reply.result == msg_g2c_map_fight_result.status.fight_map_end_ok1)
        {
            Survivors(s, request.hero, reply.hero);
            if (request.battle_result == msg_c2g_map_fight_result.battle_status.battle_win && point != null)
            {
                Take(s, point.reward, reply.reward_res);
                s.PvpPoints.Remove(point);
            }
            else if (request.battle_result == msg_c2g_map_fight_result.battle_status.battle_win)
            {
                TakeGains(s, GameData.Table("mapid"), GameData.Table("bosspoint").GetInt((int)boss.dataid, "chapterid"), reply.reward_res);
                s.BossPoints.Remove(boss);
            }
            s.AttackCdEnd = PlayerState.Now() + (ulong)request.cd_tm * 1000;
            reply.attack_cd_tm = request.cd_tm;
        }
        Server.Log("fight on the city at {0}: {1} {2}", request.pos, request.battle_result, reply.result);
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A fight back on a raider of the log, once a raid, while fight backs remain: his city, and the
    /// fighting heroes with their soldiers and the leading commander that go.</summary>
    static msg_g2c_map_log_fight_back FightBack(PlayerState s, msg_c2g_map_log_fight_back request)
    {
        msg_g2c_map_log_fight_back reply = new msg_g2c_map_log_fight_back();
        reply.log_id = request.log_id;
        msg_LogInfos log = s.MapLogs.Find(l => l.log_id == request.log_id && l.result == msg_LogInfos.status.main_raided);
        reply.result = log == null ? msg_g2c_map_log_fight_back.status.fail
            : log.is_fight_back > 0 ? msg_g2c_map_log_fight_back.status.have_fight
            : s.FightBackRemain == 0 ? msg_g2c_map_log_fight_back.status.no_times : msg_g2c_map_log_fight_back.status.success;
        if (reply.result == msg_g2c_map_log_fight_back.status.success)
        {
            s.FightBackRemain--;
            log.is_fight_back = 1;
            reply.buildingInfo.AddRange(RankHandlers.City());
            reply.HeroInfo.AddRange(Army(s));
            reply.CaptainInfo = Leader(s);
        }
        Server.Log("fight back on log {0}: {1}", request.log_id, reply.result);
        reply.fight_back_remain_n = s.FightBackRemain;
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The end of a fight back: the heroes keep the soldiers that lived, and a win takes back what the raid
    /// took.</summary>
    static msg_g2c_map_log_fight_back_result FightBackResult(PlayerState s, msg_c2g_map_log_fight_back_result request)
    {
        msg_g2c_map_log_fight_back_result reply = new msg_g2c_map_log_fight_back_result();
        reply.log_id = request.log_id;
        reply.battle_result = (msg_g2c_map_log_fight_back_result.battle_status)request.battle_result;
        msg_LogInfos log = s.MapLogs.Find(l => l.log_id == request.log_id && l.is_fight_back == 1);
        reply.result = log == null ? msg_g2c_map_log_fight_back_result.status.fail : msg_g2c_map_log_fight_back_result.status.success;
        if (log != null)
        {
            log.is_fight_back = 2;
            Survivors(s, request.hero, reply.hero);
            if (request.battle_result == msg_c2g_map_log_fight_back_result.battle_status.battle_success)
                Take(s, log.lost_money, reply.reward_res);
            s.AttackCdEnd = PlayerState.Now() + (ulong)request.cd_tm * 1000;
            reply.attack_cd_tm = request.cd_tm;
        }
        Server.Log("fight back on log {0} ended: {1} {2}", request.log_id, request.battle_result, reply.result);
        reply.fight_back_remain_n = s.FightBackRemain;
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The army that goes out to a fight: the fighting heroes that have soldiers, with them.</summary>
    public static List<msg_FightHeroes> Army(PlayerState s)
    {
        return s.Heroes.FindAll(h => h.InBattle && h.SoldierCount > 0).ConvertAll(h => new msg_FightHeroes { hero_id = (uint)h.Id, soldier_num = h.SoldierCount });
    }

    /// <summary>The leading commander.</summary>
    public static msg_Captain Leader(PlayerState s)
    {
        return s.Captains.Find(c => c.state == 1);
    }

    /// <summary>The boss that stands at the position (its bosspoint location).</summary>
    static msg_BossPoint Boss(PlayerState s, int pos)
    {
        return s.BossPoints.Find(b => Util.MakeMapPointPos(GameData.Table("bosspoint").GetIntArray((int)b.dataid, "location")) == pos);
    }

    /// <summary>Each hero that fought keeps the soldiers that lived.</summary>
    public static void Survivors(PlayerState s, List<msg_MapFightHeroes> fought, List<msg_MapHeroesFightResult> rest)
    {
        foreach (msg_MapFightHeroes fighter in fought)
        {
            PlayerState.Hero hero = s.Heroes.Find(h => h.Id == fighter.hero_id);
            if (hero == null)
                continue;
            hero.SoldierCount = fighter.soldier_num - Math.Min(fighter.die_soldier_num, fighter.soldier_num);
            rest.Add(new msg_MapHeroesFightResult { hero_id = fighter.hero_id, rest_soldier_num = hero.SoldierCount });
        }
    }

    /// <summary>How much more of the money its bound leaves room for.</summary>
    public static long Room(PlayerState s, int type)
    {
        return Math.Max(0, s.MoneyBound[type] - (long)s.Money[type]);
    }

    /// <summary>The stock, by money kind, as far as each money's bound leaves room.</summary>
    static void Take(PlayerState s, IList<uint> stock, List<msg_RewardRes> reward)
    {
        for (int type = 0; type < stock.Count; type++)
        {
            uint taken = (uint)Math.Min(stock[type], Room(s, type));
            if (taken == 0)
                continue;
            s.Money[type] += taken;
            reward.Add(new msg_RewardRes { res_type = (uint)type, res_num = taken });
        }
    }

    /// <summary>A table row's gains (its gaintype and gainamount columns), as far as each money's bound leaves room.</summary>
    public static void TakeGains(PlayerState s, TableInfo table, int row, List<msg_RewardRes> reward)
    {
        int[] types = table.GetIntArray(row, "gaintype"), amounts = table.GetIntArray(row, "gainamount");
        uint[] gains = new uint[s.Money.Count];
        for (int i = 0; i < types.Length && types[i] >= 0; i++)
            gains[types[i]] += (uint)amounts[i];
        Take(s, gains, reward);
    }

    /// <summary>Spying on a boss: it is seen once more, and the client shows its map.</summary>
    static msg_g2c_map_detect_pve DetectBoss(PlayerState s, msg_c2g_map_detect_pve request)
    {
        msg_g2c_map_detect_pve reply = new msg_g2c_map_detect_pve();
        reply.pos = request.pos;
        msg_BossPoint boss = Boss(s, request.pos);
        if (boss != null)
            boss.is_view++;
        Server.Log("spy on the boss at {0}: {1}", request.pos, boss != null);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Another rival for a rival's point: the next of the other players, not yet seen.</summary>
    static msg_g2c_map_fight_change_pvp ChangeRival(PlayerState s, msg_c2g_map_fight_change_pvp request)
    {
        msg_g2c_map_fight_change_pvp reply = new msg_g2c_map_fight_change_pvp();
        reply.pos = request.pos;
        msg_PvpPoint point = s.PvpPoints.Find(p => p.pos == request.pos);
        reply.result = point == null ? msg_g2c_map_fight_change_pvp.status.err_not_find : msg_g2c_map_fight_change_pvp.status.success;
        if (point != null)
        {
            int next = (s.Strangers.FindIndex(f => f.Guid == point.enemy_info.guid) + 1) % s.Strangers.Count;
            msg_PlayerInfo info = Info(s, s.Strangers[next]);
            point.enemy_info = info;
            point.is_view = 0;
            point.last_refresh_time = PlayerState.Now();
            reply.enemy_info = info;
        }
        Server.Log("another rival at {0}: {1}", request.pos, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Another player as the client shows a rival: his name, level, photo and cups.</summary>
    public static msg_PlayerInfo Info(PlayerState s, PlayerState.Friend other)
    {
        msg_PlayerInfo info = new msg_PlayerInfo { guid = other.Guid, name = other.Name, level = other.Level, photo = other.PhotoId };
        info.money.AddRange(new uint[s.Money.Count]);
        info.money[(int)ConstProto.KeyType.KT_CUPS] = other.Cups;
        return info;
    }

    /// <summary>A cloud of the explore table not yet open, for its gold.</summary>
    static msg_g2c_map_open_cloud OpenCloud(PlayerState s, msg_c2g_map_open_cloud request)
    {
        msg_g2c_map_open_cloud reply = new msg_g2c_map_open_cloud();
        TableInfo explore = GameData.Table("explore");
        reply.cloud_id = request.cloud_id;
        reply.result = RET.RET_FAILED;
        if (explore.HasId(request.cloud_id) && !s.OpenedClouds.Contains((uint)request.cloud_id)
            && s.Pay(PlayerState.kGold, explore.GetInt(request.cloud_id, "costresourceamount")))
        {
            s.OpenedClouds.Add((uint)request.cloud_id);
            msg_BossPoint boss = new msg_BossPoint();
            boss.dataid = (ulong)explore.GetIntArray(request.cloud_id, "bosspoint")[0];
            boss.is_view = 1;
            s.BossPoints.Add(boss);
            reply.BossPointArr.Add(boss);
            reply.result = RET.RET_SUCCESS;
        }
        Server.Log("open cloud {0}: {1}", request.cloud_id, reply.result);
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Only a box that lies on the map, once.</summary>
    static msg_g2c_map_pickup_diamond PickUp(PlayerState s, msg_c2g_map_pickup_diamond request)
    {
        msg_g2c_map_pickup_diamond reply = new msg_g2c_map_pickup_diamond();
        reply.pos = request.pos;
        msg_BoxPoint box = s.BoxPoints.Find(b => b.pos == request.pos);
        reply.result = msg_g2c_map_pickup_diamond.status.failed;
        if (box != null)
        {
            s.BoxPoints.Remove(box);
            s.Money[PlayerState.kDiamond] += (uint)GameData.Table("box").GetInt((int)box.dataid, "diamond");
            reply.result = msg_g2c_map_pickup_diamond.status.map_pickup_diamond_ok;
        }
        Server.Log("pick up the box at {0}: {1}", request.pos, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }
}
