// Stand-in for the game's gate (game) server: the login check, the loads the login screen asks for,
// naming a new player, the heartbeat and the reconnect, each answered from the run's PlayerState.
using System;
using System.Collections.Generic;
using NetProto;

/// <summary>
/// Register maps each request id to a function over the server's single PlayerState, and Answer
/// sends that function's result under the request id plus 10000, the same pairing the other handler
/// files reuse. The login check needs the guid and rand id to match a non-zero LoginRandId, and a
/// reconnect needs the guid and a non-zero LoginRandId. Most load handlers copy lists and fields
/// from PlayerState into the reply. The quest and seven-day loads first run RewardHandlers'
/// progress updates, so the tasks they send are current. ChangeName tests length, then '#', then
/// repeats, then diamonds, in that order. It charges kRenameCost only when the current name is no
/// longer a new player's name.
/// </summary>
public static class GateHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        Answer(handlers, 10001, package => LoginCheck(s, package.GetProtoData<msg_c2g_login_check>()));
        Answer(handlers, 10000, package => Heartbeat(s));
        Answer(handlers, 10098, package => Reconnect(s, package.GetProtoData<msg_c2g_reconnect>()));
        Answer(handlers, 10003, package => ChangeName(s, package.GetProtoData<msg_c2g_change_name>()));
        Answer(handlers, 10002, package => GetRole(s));
        Answer(handlers, 10100, package => GetBuildings(s));
        Answer(handlers, 10200, package => GetHeroes(s));
        Answer(handlers, 10402, package => GetItems(s));
        Answer(handlers, 10502, package => GetTreasures(s));
        Answer(handlers, 10600, package => MapLook(s));
        Answer(handlers, 10608, package => MapLog(s));
        Answer(handlers, 10700, package => GuideLoad(s));
        Answer(handlers, 10701, package => GuideChapterCompleted(s, package.GetProtoData<msg_c2g_guide_chapter_completed>()));
        Answer(handlers, 10800, package => TrapTotemLoad(s));
        Answer(handlers, 10900, package => CaptainLoad(s));
        Answer(handlers, 11000, package => TavernBase(s));
        Answer(handlers, 11600, package => SignLoad(s));
        Answer(handlers, 11800, package => QuestLoad(s));
        Answer(handlers, 11810, package => SevenDayLoad(s));
        Answer(handlers, 12100, package => FriendLoad(s));
        Answer(handlers, 10012, package => DeadlineRewardLoad(s));
    }

    /// <summary>Answers the request with the reply the function makes, under the reply id the game pairs with the
    /// request's (g2c_packet_id = c2g_packet_id + 10000).</summary>
    public static void Answer<T>(Dictionary<int, Server.Handler> handlers, int requestId, Func<NetPackage, T> reply)
    {
        handlers[requestId] = (conn, package) => conn.Send(requestId + 10000, reply(package));
    }

    /// <summary>Passes only the guid and random id that the last login handed out.</summary>
    private static msg_g2c_login_check LoginCheck(PlayerState s, msg_c2g_login_check request)
    {
        msg_g2c_login_check reply = new msg_g2c_login_check();
        bool ok = request.guid == s.Guid && request.rand_id == s.LoginRandId && s.LoginRandId != 0;
        reply.result = ok ? msg_g2c_login_check.ret_status.success : msg_g2c_login_check.ret_status.failed;
        return reply;
    }

    private static msg_g2c_heartbeat Heartbeat(PlayerState s)
    {
        s.Heartbeats++;
        msg_g2c_heartbeat reply = new msg_g2c_heartbeat();
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A reconnect of this run's player goes on while its login's session lasts; else it must log in anew.</summary>
    private static msg_g2c_reconnect Reconnect(PlayerState s, msg_c2g_reconnect request)
    {
        msg_g2c_reconnect reply = new msg_g2c_reconnect();
        reply.guid = request.guid;
        reply.cli = request.cli;
        reply.result = request.guid == s.Guid && s.LoginRandId != 0 ? msg_g2c_reconnect.ret_status.succeed : msg_g2c_reconnect.ret_status.full_login;
        if (reply.result == msg_g2c_reconnect.ret_status.succeed)
            s.Reconnects++;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>
    /// Naming: an empty or too long name, or one holding '#' (the mark of a new player's name), is
    /// refused, as is a friend's name. The first name is free; a rename costs diamonds.
    /// </summary>
    private static msg_g2c_change_name ChangeName(PlayerState s, msg_c2g_change_name request)
    {
        string name = request.name == null ? string.Empty : request.name.Trim();
        msg_g2c_change_name reply = new msg_g2c_change_name();
        reply.guid = s.Guid;
        reply.result = msg_g2c_change_name.status.success;
        if (name.Length == 0 || name.Length > PlayerState.kMaxNameLength)
            reply.result = msg_g2c_change_name.status.len_err;
        else if (name.IndexOf('#') >= 0)
            reply.result = msg_g2c_change_name.status.illegal;
        else if (s.Friends.Exists(f => f.Name == name) || name == s.Name)
            reply.result = msg_g2c_change_name.status.repeat;
        else if (!s.IsNewName() && s.Money[PlayerState.kDiamond] < PlayerState.kRenameCost)
            reply.result = msg_g2c_change_name.status.failed;

        if (reply.result == msg_g2c_change_name.status.success)
        {
            if (!s.IsNewName())
                s.Money[PlayerState.kDiamond] -= PlayerState.kRenameCost;
            s.Name = name;
        }
        Server.Log("change name to \"{0}\": {1}", name, reply.result);
        reply.name = s.Name;
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_get_role GetRole(PlayerState s)
    {
        msg_g2c_get_role reply = new msg_g2c_get_role();
        reply.guid = s.Guid;
        reply.server_timestamps = PlayerState.Now();
        reply.result = msg_g2c_get_role.status.success;
        reply.name = s.Name;
        reply.level = s.Level;
        reply.photo_id = s.PhotoId;
        reply.exp = s.Exp;
        reply.vipLevel = s.VipLevel;
        reply.vipExp = s.VipExp;
        reply.money.AddRange(s.Money);
        reply.nextBuildingId = s.NextBuildingId;
        reply.money_bound.AddRange(s.MoneyBound);
        reply.photo_ids.AddRange(s.PhotoIds);
        reply.attack_cd_tm = (uint)(Math.Max(0L, (long)s.AttackCdEnd - (long)PlayerState.Now()) / 1000);
        return reply;
    }

    private static msg_g2c_get_building_info GetBuildings(PlayerState s)
    {
        msg_g2c_get_building_info reply = new msg_g2c_get_building_info();
        reply.guid = s.Guid;
        reply.server_timestamps = PlayerState.Now();
        reply.result = msg_g2c_get_building_info.status.success;
        foreach (PlayerState.Building b in s.Buildings)
        {
            msg_BuildingInfo info = new msg_BuildingInfo();
            info.buildingId = b.Id;
            info.dataId = (uint)b.DataId;
            info.createTime = b.CreateTime;
            info.levelUpTime = b.LevelUpTime;
            info.posX = b.PosX;
            info.posY = b.PosY;
            reply.buildingArray.Add(info);
        }
        return reply;
    }

    private static msg_g2c_get_all_heros GetHeroes(PlayerState s)
    {
        msg_g2c_get_all_heros reply = new msg_g2c_get_all_heros();
        reply.total = (uint)s.Heroes.Count;
        foreach (PlayerState.Hero h in s.Heroes)
        {
            if (h.InBattle)
                reply.fightingids.Add((uint)h.Id);
            reply.herosArray.Add(ToMessage(h));
        }
        return reply;
    }

    public static msg_Heros ToMessage(PlayerState.Hero h)
    {
        msg_Heros hero = new msg_Heros();
        hero.id = (uint)h.Id;
        hero.dataid = (uint)h.DataId;
        hero.pos = h.DefencePos;
        hero.state = h.DefenceBarrackId;
        hero.soldiercount = h.SoldierCount;
        hero.skilllv = h.SkillLevel;
        hero.seq = h.Seq;
        return hero;
    }

    private static msg_g2c_items_sync_info GetItems(PlayerState s)
    {
        msg_g2c_items_sync_info reply = new msg_g2c_items_sync_info();
        reply.guid = s.Guid;
        reply.server_timestampms = PlayerState.Now();
        reply.result = msg_g2c_items_sync_info.status.success;
        foreach (KeyValuePair<int, uint> pair in s.Items)
        {
            msg_item item = new msg_item();
            item.itemid = pair.Key;
            item.count = pair.Value;
            reply.items.Add(item);
        }
        return reply;
    }

    private static msg_g2c_treasures_sync_info GetTreasures(PlayerState s)
    {
        msg_g2c_treasures_sync_info reply = new msg_g2c_treasures_sync_info();
        reply.equipids.AddRange(s.EquippedTreasures);
        foreach (KeyValuePair<int, int> pair in s.Treasures)
        {
            msg_treasure treasure = new msg_treasure();
            treasure.uniqueid = pair.Key;
            treasure.treasureid = pair.Value;
            treasure.qt = pair.Value % 100;
            reply.treasures.Add(treasure);
        }
        return reply;
    }

    private static msg_g2c_map_look_over MapLook(PlayerState s)
    {
        msg_g2c_map_look_over reply = new msg_g2c_map_look_over();
        reply.BoxPointArr.AddRange(s.BoxPoints);
        reply.BossPointArr.AddRange(s.BossPoints);
        reply.PvpPointArr.AddRange(s.PvpPoints);
        reply.ResPointArr.AddRange(ResourceHandlers.Owned(s));
        reply.cloudArr.AddRange(s.OpenedClouds);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_map_log MapLog(PlayerState s)
    {
        msg_g2c_map_log reply = new msg_g2c_map_log();
        reply.logArr.AddRange(s.MapLogs);
        reply.fight_back_remain_n = s.FightBackRemain;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_guide_load GuideLoad(PlayerState s)
    {
        msg_g2c_guide_load reply = new msg_g2c_guide_load();
        reply.result = 0;
        reply.chapter.AddRange(s.GuideChapters);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A finished chapter of the guide is kept, once, and comes back in the next guide load.</summary>
    private static msg_g2c_guide_chapter_completed GuideChapterCompleted(PlayerState s, msg_c2g_guide_chapter_completed request)
    {
        if (!s.GuideChapters.Contains(request.chapter))
            s.GuideChapters.Add(request.chapter);
        msg_g2c_guide_chapter_completed reply = new msg_g2c_guide_chapter_completed();
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_trap_totem_load TrapTotemLoad(PlayerState s)
    {
        msg_g2c_trap_totem_load reply = new msg_g2c_trap_totem_load();
        reply.trap_totem_arr.AddRange(s.TrapTotems);
        return reply;
    }

    private static msg_g2c_captain_load CaptainLoad(PlayerState s)
    {
        msg_g2c_captain_load reply = new msg_g2c_captain_load();
        reply.result = 0;
        reply.captain_array.AddRange(s.Captains);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_tavern_base TavernBase(PlayerState s)
    {
        msg_g2c_tavern_base reply = new msg_g2c_tavern_base();
        reply.result = msg_result.result_success;
        reply.explore_free_times = s.TavernFreeTimes;
        reply.explore_free_tm = s.TavernFreeTime;
        reply.explore_one_tm = s.TavernOneTime;
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_sign_load SignLoad(PlayerState s)
    {
        msg_g2c_sign_load reply = new msg_g2c_sign_load();
        reply.result = 0;
        reply.sign_day = (uint)RewardHandlers.SignDays(s);
        reply.today_flag = s.SignedOn == DateTime.Today ? 1u : 0u;
        return reply;
    }

    private static msg_g2c_quest_load QuestLoad(PlayerState s)
    {
        msg_g2c_quest_load reply = new msg_g2c_quest_load();
        reply.result = 0;
        RewardHandlers.Progress(s);
        reply.quest_arr.AddRange(ToMessages(s.Tasks));
        reply.act_box_arr.AddRange(s.TaskBoxesTaken);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>The seven-day tasks run for the player's first seven days.</summary>
    private static msg_g2c_new_task_load SevenDayLoad(PlayerState s)
    {
        msg_g2c_new_task_load reply = new msg_g2c_new_task_load();
        reply.result = 0;
        RewardHandlers.SevenDayProgress(s);
        reply.new_task_arr.AddRange(ToMessages(s.SevenDayTasks));
        reply.done_n = (uint)RewardHandlers.SevenDaysDone(s);
        reply.now_day_num = s.DayNumber();
        ulong end = s.CreatedAt + 7UL * 86400000UL;
        ulong now = PlayerState.Now();
        reply.remain_tm = end > now ? (uint)((end - now) / 1000) : 0;
        reply.box_arr.AddRange(s.SevenDayBoxesTaken);
        return reply;
    }

    private static msg_g2c_friend_load_info FriendLoad(PlayerState s)
    {
        msg_g2c_friend_load_info reply = new msg_g2c_friend_load_info();
        reply.result = 0;
        foreach (PlayerState.Friend f in s.Friends)
            reply.list.Add(ToMessage(f));
        foreach (PlayerState.Friend f in s.FriendRequests)
            reply.req.Add(ToMessage(f));
        reply.recv_times = s.FriendPowerReceived;
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_deadline_reward_load DeadlineRewardLoad(PlayerState s)
    {
        msg_g2c_deadline_reward_load reply = new msg_g2c_deadline_reward_load();
        reply.guid = s.Guid;
        reply.server_timestamps = PlayerState.Now();
        reply.result = msg_g2c_deadline_reward_load.status.succeed;
        reply.deadline_status = s.DeadlineStatus;
        return reply;
    }

    public static List<msg_NewTask> ToMessages(List<PlayerState.Task> tasks)
    {
        List<msg_NewTask> list = new List<msg_NewTask>();
        foreach (PlayerState.Task t in tasks)
        {
            msg_NewTask task = new msg_NewTask();
            task.data_id = t.DataId;
            task.state = t.State;
            task.curr_step = t.CurrStep;
            task.total_step = t.TotalStep;
            list.Add(task);
        }
        return list;
    }

    private static msg_friend_d ToMessage(PlayerState.Friend f)
    {
        msg_friend_d friend = new msg_friend_d();
        friend.guid = f.Guid;
        friend.name = f.Name;
        friend.photo_id = f.PhotoId;
        friend.user_lv = f.Level;
        friend.cup_num = f.Cups;
        friend.party_name = string.Empty;
        return friend;
    }
}
