// Stand-in for the game server's rewards: the monthly sign-in, the tasks (each pushed as it is done) with their liveness
// boxes and the seven days with their completion boxes, by the sign, task, activitybox, newtarget and newprogress tables
// the client reads.
using System;
using System.Collections.Generic;
using NetProto;

public static class RewardHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11601, package => Sign(s));
        GateHandlers.Answer(handlers, 11801, package => TaskReward(s, package.GetProtoData<msg_c2g_quest_reward>()));
        GateHandlers.Answer(handlers, 11802, package => LivenessBox(s, package.GetProtoData<msg_c2g_quest_reward_act>()));
        GateHandlers.Answer(handlers, 11811, package => SevenDayReward(s, package.GetProtoData<msg_c2g_new_task_reward>()));
        GateHandlers.Answer(handlers, 11812, package => CompletionBox(s, package.GetProtoData<msg_c2g_new_task_reward_act>()));
        GateHandlers.Answer(handlers, 10011, package => SaveDragon(s));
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

    /// <summary>
    /// A task not yet rewarded is done when the player's state meets it: a building task (guide 101 or 102) by the level
    /// of the player's highest building of its parameter's kind, a sign-in task by today's sign-in.
    /// </summary>
    public static void Progress(PlayerState s)
    {
        TableInfo tasks = GameData.Table("task");
        TableInfo buildings = GameData.Table("buildings");
        foreach (PlayerState.Task task in s.Tasks)
        {
            if (task.State == (uint)TaskState.DONE)
                continue;
            int id = (int)task.DataId;
            int target = tasks.GetIntArray(id, "parameter")[0];
            int guide = tasks.GetInt(id, "guide");
            if (guide == (int)TaskGuideType.Building || guide == (int)TaskGuideType.Building_Upgrade)
            {
                task.TotalStep = (uint)buildings.GetInt(target, "level");
                task.CurrStep = 0;
                foreach (PlayerState.Building b in s.Buildings.FindAll(b => b.DataId / 100 == target / 100))
                    task.CurrStep = Math.Max(task.CurrStep, (uint)buildings.GetInt(b.DataId, "level"));
            }
            else if (guide == (int)TaskGuideType.Registration)
            {
                task.TotalStep = 1;
                task.CurrStep = s.SignedOn == DateTime.Today ? 1u : 0u;
            }
            task.State = (uint)(task.CurrStep >= task.TotalStep ? TaskState.FINISHED : TaskState.UN_FINISHED);
        }
    }

    /// <summary>The tasks under way before a request is handled.</summary>
    public static List<PlayerState.Task> Unfinished(PlayerState s)
    {
        Progress(s);
        return s.Tasks.FindAll(t => t.State == (uint)TaskState.UN_FINISHED);
    }

    /// <summary>Each of the tasks that were under way and that the request made done (a building built or raised to
    /// its level, the day's sign-in) is pushed to the game (QUEST_COMPLETED, with the task).</summary>
    public static void PushDone(Connection conn, PlayerState s, List<PlayerState.Task> unfinished)
    {
        Progress(s);
        foreach (PlayerState.Task task in unfinished.FindAll(t => t.State == (uint)TaskState.FINISHED))
        {
            msg_g2c_quest_completed push = new msg_g2c_quest_completed();
            push.result = msg_g2c_quest_completed.status.err_no;
            push.completed = GateHandlers.ToMessages(new List<PlayerState.Task> { task })[0];
            conn.Send((int)G2C.QUEST_COMPLETED, push);
            Server.Log("task {0} done: pushed", task.DataId);
        }
    }

    /// <summary>A done task's reward; a task with a next one hands over to it.</summary>
    private static msg_g2c_quest_reward TaskReward(PlayerState s, msg_c2g_quest_reward request)
    {
        msg_g2c_quest_reward reply = new msg_g2c_quest_reward();
        reply.data_id = request.data_id;
        TableInfo tasks = GameData.Table("task");
        Progress(s);
        PlayerState.Task task = s.Tasks.Find(t => t.DataId == request.data_id);
        reply.result = 1;
        if (task != null && task.State == (uint)TaskState.FINISHED)
        {
            Give(s, tasks, (int)task.DataId, reply.reward_res, reply.reward_item);
            int next = tasks.GetInt((int)task.DataId, "post");
            task.State = (uint)TaskState.DONE;
            if (next > 0)
            {
                // The next task takes the done one's place, and Progress sets its state.
                task.DataId = (uint)next;
                task.State = (uint)TaskState.UN_FINISHED;
                Progress(s);
                reply.next = GateHandlers.ToMessages(new List<PlayerState.Task> { task })[0];
            }
            reply.result = 0;
        }
        Server.Log("task {0} reward: {1}", request.data_id, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>A liveness box gives its item once, when the player's liveness reaches it.</summary>
    private static msg_g2c_quest_reward_act LivenessBox(PlayerState s, msg_c2g_quest_reward_act request)
    {
        msg_g2c_quest_reward_act reply = new msg_g2c_quest_reward_act();
        reply.act_id = request.act_id;
        TableInfo boxes = GameData.Table("activitybox");
        reply.result = 1;
        if (boxes.HasId((int)request.act_id) && !s.TaskBoxesTaken.Contains(request.act_id)
            && s.Money[(int)SourceType.LIVENESS] >= boxes.GetInt((int)request.act_id, "liveness"))
        {
            List<msg_item> gift = new List<msg_item>();
            GiveItem(s, gift, boxes.GetInt((int)request.act_id, "itemid"), 1);
            reply.reward_item = gift[0];
            s.TaskBoxesTaken.Add(request.act_id);
            reply.result = 0;
        }
        Server.Log("liveness box {0}: {1}", request.act_id, reply.result);
        return reply;
    }

    /// <summary>A seven days' task is done once its day (counted from the player's first) has come: in the client's
    /// codes 1 under way, 2 its reward waiting, 3 taken.</summary>
    public static void SevenDayProgress(PlayerState s)
    {
        TableInfo table = GameData.Table("newtarget");
        foreach (PlayerState.Task task in s.SevenDayTasks)
        {
            if (task.State == 3)
                continue;
            task.State = table.GetInt((int)task.DataId, "days") <= s.DayNumber() ? 2u : 1u;
            task.CurrStep = task.State == 2 ? task.TotalStep : 0;
        }
    }

    /// <summary>The seven days' tasks done: their reward waiting or taken.</summary>
    public static int SevenDaysDone(PlayerState s)
    {
        return s.SevenDayTasks.FindAll(t => t.State != 1).Count;
    }

    private static msg_g2c_new_task_reward SevenDayReward(PlayerState s, msg_c2g_new_task_reward request)
    {
        msg_g2c_new_task_reward reply = new msg_g2c_new_task_reward();
        SevenDayProgress(s);
        PlayerState.Task task = s.SevenDayTasks.Find(t => t.DataId == request.data_id);
        reply.result = 1;
        if (task != null && task.State == 2)
        {
            Give(s, GameData.Table("newtarget"), (int)task.DataId, reply.reward_res, reply.reward_item);
            task.State = 3;
            reply.result = 0;
        }
        Server.Log("seven days' task {0} reward: {1}", request.data_id, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>A completion box gives its reward once, when the share of done seven days' tasks reaches it (its
    /// completeinformation is that share in hundredths of a percent).</summary>
    private static msg_g2c_new_task_reward_act CompletionBox(PlayerState s, msg_c2g_new_task_reward_act request)
    {
        msg_g2c_new_task_reward_act reply = new msg_g2c_new_task_reward_act();
        TableInfo boxes = GameData.Table("newprogress");
        SevenDayProgress(s);
        int done = SevenDaysDone(s) * 100 / GameData.Table("newtarget").GetIDList().Count;
        reply.result = 1;
        if (boxes.HasId((int)request.act_id) && !s.SevenDayBoxesTaken.Contains(request.act_id)
            && done >= boxes.GetInt((int)request.act_id, "completeinformation") / 100)
        {
            Give(s, boxes, (int)request.act_id, reply.reward_res, reply.reward_item);
            s.SevenDayBoxesTaken.Add(request.act_id);
            reply.result = 0;
        }
        Server.Log("seven days' box {0}: {1}", request.act_id, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>Gives a table row's rewards: its resourceid/resourcenum money and itemid/itemnum items.</summary>
    private static void Give(PlayerState s, TableInfo table, int id, List<msg_RewardRes> money, List<msg_item> items)
    {
        int[] types = table.GetIntArray(id, "resourceid");
        int[] amounts = table.GetIntArray(id, "resourcenum");
        for (int i = 0; i < types.Length; i++)
            GiveMoney(s, money, types[i], amounts[i]);
        int[] ids = table.GetIntArray(id, "itemid");
        int[] counts = table.GetIntArray(id, "itemnum");
        for (int i = 0; i < ids.Length; i++)
            GiveItem(s, items, ids[i], counts[i]);
    }

    /// <summary>Once, before its deadline (shareconfig 100139 seconds from its start): one of each of the seven pieces
    /// (shareconfig 100140) save the dragon, which joins the player's commanders.</summary>
    private static msg_g2c_get_deadline_reward SaveDragon(PlayerState s)
    {
        msg_g2c_get_deadline_reward reply = new msg_g2c_get_deadline_reward();
        int[] pieces = Array.ConvertAll(GameData.Table("shareconfig").GetString(100140, "value").Split('|'), int.Parse);
        ulong deadline = s.DeadlineStatus + (ulong)GameData.Config(100139);
        reply.result = msg_g2c_get_deadline_reward.status.failed;
        if (s.DeadlineStatus > 1 && PlayerState.Now() / 1000 <= deadline
            && Array.TrueForAll(pieces, id => s.Held(id) > 0))
        {
            foreach (int id in pieces)
            {
                s.Items[id]--;
                msg_item piece = new msg_item();
                piece.itemid = id;
                piece.count = 1;
                reply.del_item.Add(piece);
            }
            msg_Captain dragon = new msg_Captain();
            dragon.dataid = PlayerState.kSavedDragon;
            dragon.skill_step = 1;
            s.Captains.Add(dragon);
            reply.captain.Add(dragon);
            s.DeadlineStatus = 1;
            reply.result = msg_g2c_get_deadline_reward.status.succeed;
        }
        Server.Log("save the dragon: {0}", reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Gives count of the item (none for id 0) and lists the gift.</summary>
    public static void GiveItem(PlayerState s, List<msg_item> gifts, int id, int count)
    {
        if (id <= 0)
            return;
        s.Items[id] = s.Held(id) + (uint)count;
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
