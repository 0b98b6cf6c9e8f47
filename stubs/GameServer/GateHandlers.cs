// Stand-in for the game's gate (game) server: the login check, the loads the login screen asks for,
// naming a new player, the heartbeat and the reconnect, each answered from the run's PlayerState.
using System;
using System.Collections.Generic;
using NetProto;

public static class GateHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        handlers[10001] = (conn, package) => OnLoginCheck(s, conn, package);
        handlers[10000] = (conn, package) => OnHeartbeat(s, conn, package);
        handlers[10098] = (conn, package) => OnReconnect(s, conn, package);
        handlers[10003] = (conn, package) => OnChangeName(s, conn, package);
        handlers[10002] = (conn, package) => OnGetRole(s, conn, package);
        handlers[10100] = (conn, package) => OnGetBuildings(s, conn, package);
        handlers[10200] = (conn, package) => OnGetHeroes(s, conn, package);
        handlers[10402] = (conn, package) => OnGetItems(s, conn, package);
        handlers[10502] = (conn, package) => OnGetTreasures(s, conn, package);
        handlers[10600] = (conn, package) => OnMapLook(s, conn, package);
        handlers[10608] = (conn, package) => OnMapLog(s, conn, package);
        handlers[10700] = (conn, package) => OnGuideLoad(s, conn, package);
        handlers[10800] = (conn, package) => OnTrapTotemLoad(s, conn, package);
        handlers[10900] = (conn, package) => OnCaptainLoad(s, conn, package);
        handlers[11000] = (conn, package) => OnTavernBase(s, conn, package);
        handlers[11600] = (conn, package) => OnSignLoad(s, conn, package);
        handlers[11800] = (conn, package) => OnQuestLoad(s, conn, package);
        handlers[11810] = (conn, package) => OnSevenDayLoad(s, conn, package);
        handlers[12100] = (conn, package) => OnFriendLoad(s, conn, package);
        handlers[10012] = (conn, package) => OnDeadlineRewardLoad(s, conn, package);
    }

    /// <summary>Passes only the guid and random id that the last login handed out.</summary>
    private static void OnLoginCheck(PlayerState s, Connection conn, NetPackage package)
    {
        msg_c2g_login_check request = package.GetProtoData<msg_c2g_login_check>();
        msg_g2c_login_check reply = new msg_g2c_login_check();
        bool ok = request.guid == s.Guid && request.rand_id == s.LoginRandId && s.LoginRandId != 0;
        reply.result = ok ? msg_g2c_login_check.ret_status.success : msg_g2c_login_check.ret_status.failed;
        conn.Send(20001, reply);
    }

    private static void OnHeartbeat(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_heartbeat reply = new msg_g2c_heartbeat();
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20000, reply);
    }

    /// <summary>A reconnect of this run's player goes on; any other guid must log in anew.</summary>
    private static void OnReconnect(PlayerState s, Connection conn, NetPackage package)
    {
        msg_c2g_reconnect request = package.GetProtoData<msg_c2g_reconnect>();
        msg_g2c_reconnect reply = new msg_g2c_reconnect();
        reply.guid = request.guid;
        reply.cli = request.cli;
        reply.result = request.guid == s.Guid ? msg_g2c_reconnect.ret_status.succeed : msg_g2c_reconnect.ret_status.full_login;
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20098, reply);
    }

    /// <summary>
    /// Naming: an empty or too long name, or one holding '#' (the mark of a new player's name), is
    /// refused, as is a friend's name. The first name is free; a rename costs diamonds.
    /// </summary>
    private static void OnChangeName(PlayerState s, Connection conn, NetPackage package)
    {
        msg_c2g_change_name request = package.GetProtoData<msg_c2g_change_name>();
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
        conn.Send(20003, reply);
    }

    private static void OnGetRole(PlayerState s, Connection conn, NetPackage package)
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
        ulong now = PlayerState.Now();
        reply.attack_cd_tm = s.AttackCdTime > now ? (uint)((s.AttackCdTime - now) / 1000) : 0;
        conn.Send(20002, reply);
    }

    private static void OnGetBuildings(PlayerState s, Connection conn, NetPackage package)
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
        conn.Send(20100, reply);
    }

    private static void OnGetHeroes(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_get_all_heros reply = new msg_g2c_get_all_heros();
        reply.total = (uint)s.Heroes.Count;
        foreach (PlayerState.Hero h in s.Heroes)
        {
            if (h.InBattle)
                reply.fightingids.Add((uint)h.Id);
            msg_Heros hero = new msg_Heros();
            hero.id = (uint)h.Id;
            hero.dataid = (uint)h.DataId;
            hero.pos = h.DefencePos;
            hero.state = h.DefenceBarrackId;
            hero.soldiercount = h.SoldierCount;
            hero.skilllv = h.SkillLevel;
            hero.seq = h.Seq;
            reply.herosArray.Add(hero);
        }
        conn.Send(20200, reply);
    }

    private static void OnGetItems(PlayerState s, Connection conn, NetPackage package)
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
        conn.Send(20402, reply);
    }

    private static void OnGetTreasures(PlayerState s, Connection conn, NetPackage package)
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
        conn.Send(20502, reply);
    }

    private static void OnMapLook(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_map_look_over reply = new msg_g2c_map_look_over();
        reply.BoxPointArr.AddRange(s.BoxPoints);
        reply.ResPointArr.AddRange(s.ResPoints);
        reply.cloudArr.AddRange(s.OpenedClouds);
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20600, reply);
    }

    private static void OnMapLog(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_map_log reply = new msg_g2c_map_log();
        reply.logArr.AddRange(s.MapLogs);
        reply.fight_back_remain_n = s.FightBackRemain;
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20608, reply);
    }

    private static void OnGuideLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_guide_load reply = new msg_g2c_guide_load();
        reply.result = 0;
        reply.chapter.AddRange(s.GuideChapters);
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20700, reply);
    }

    private static void OnTrapTotemLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_trap_totem_load reply = new msg_g2c_trap_totem_load();
        reply.trap_totem_arr.AddRange(s.TrapTotems);
        conn.Send(20800, reply);
    }

    private static void OnCaptainLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_captain_load reply = new msg_g2c_captain_load();
        reply.result = 0;
        reply.captain_array.AddRange(s.Captains);
        reply.server_timestamps = PlayerState.Now();
        conn.Send(20900, reply);
    }

    private static void OnTavernBase(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_tavern_base reply = new msg_g2c_tavern_base();
        reply.result = msg_result.result_success;
        reply.explore_free_times = s.TavernFreeTimes;
        reply.explore_free_tm = s.TavernFreeTime;
        reply.explore_one_tm = s.TavernOneTime;
        reply.server_timestampms = PlayerState.Now();
        conn.Send(21000, reply);
    }

    /// <summary>Signed days count within the month; today_flag says whether today is signed.</summary>
    private static void OnSignLoad(PlayerState s, Connection conn, NetPackage package)
    {
        DateTime now = DateTimeOffset.FromUnixTimeMilliseconds((long)PlayerState.Now()).UtcDateTime;
        DateTime last = DateTimeOffset.FromUnixTimeMilliseconds((long)s.LastSignTime).UtcDateTime;
        if (s.LastSignTime != 0 && (last.Year != now.Year || last.Month != now.Month))
            s.SignDays = 0;
        msg_g2c_sign_load reply = new msg_g2c_sign_load();
        reply.result = 0;
        reply.sign_day = s.SignDays;
        reply.today_flag = (s.LastSignTime != 0 && last.Date == now.Date) ? 1u : 0u;
        conn.Send(21600, reply);
    }

    private static void OnQuestLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_quest_load reply = new msg_g2c_quest_load();
        reply.result = 0;
        reply.quest_arr.AddRange(ToMessages(s.Tasks));
        reply.act_box_arr.AddRange(s.TaskBoxesTaken);
        reply.money.AddRange(s.Money);
        conn.Send(21800, reply);
    }

    /// <summary>The seven-day tasks run for the player's first seven days.</summary>
    private static void OnSevenDayLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_new_task_load reply = new msg_g2c_new_task_load();
        reply.result = 0;
        reply.new_task_arr.AddRange(ToMessages(s.SevenDayTasks));
        reply.done_n = (uint)s.SevenDayTasks.FindAll(t => t.State > 0).Count;
        reply.now_day_num = s.DayNumber();
        ulong end = s.CreatedAt + 7UL * 86400000UL;
        ulong now = PlayerState.Now();
        reply.remain_tm = end > now ? (uint)((end - now) / 1000) : 0;
        reply.box_arr.AddRange(s.SevenDayBoxesTaken);
        conn.Send(21810, reply);
    }

    private static void OnFriendLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_friend_load_info reply = new msg_g2c_friend_load_info();
        reply.result = 0;
        foreach (PlayerState.Friend f in s.Friends)
            reply.list.Add(ToMessage(f));
        foreach (PlayerState.Friend f in s.FriendRequests)
            reply.req.Add(ToMessage(f));
        reply.recv_times = s.FriendPowerReceived;
        reply.server_timestampms = PlayerState.Now();
        conn.Send(22100, reply);
    }

    private static void OnDeadlineRewardLoad(PlayerState s, Connection conn, NetPackage package)
    {
        msg_g2c_deadline_reward_load reply = new msg_g2c_deadline_reward_load();
        reply.guid = s.Guid;
        reply.server_timestamps = PlayerState.Now();
        reply.result = msg_g2c_deadline_reward_load.status.succeed;
        reply.deadline_status = s.DeadlineStatus;
        conn.Send(20012, reply);
    }

    private static List<msg_NewTask> ToMessages(List<PlayerState.Task> tasks)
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
