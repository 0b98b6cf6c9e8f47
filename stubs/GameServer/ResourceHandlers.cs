// Stand-in for the game server's resource nodes: the nodes the player owns on the map and their level-ups (timed,
// at once, sped up, completed), by the resourcebuilding table the client reads.
using System;
using System.Collections.Generic;
using NetProto;

public static class ResourceHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, (int)MSGID.MSG_C2G_MAP_RES_LEVELUP, package => LevelUp(s, package.GetProtoData<msg_c2g_map_res_levelup>()));
        GateHandlers.Answer(handlers, (int)C2G.MAP_RES_LEVELUP_COM, package => Completed(s, package.GetProtoData<msg_c2g_map_res_levelup_completed>()));
        GateHandlers.Answer(handlers, (int)MSGID.MSG_C2G_MAP_RES_SPEED_LEVELUP, package => SpeedUp(s, package.GetProtoData<msg_c2g_map_res_speed_levelup>()));
    }

    private static TableInfo Nodes
    {
        get { return GameData.Table("resourcebuilding"); }
    }

    /// <summary>The player's resource nodes: on first use, the node of each resourcepoint row, at its row's building, each
    /// holding a first stock of 100 of its money.</summary>
    public static List<msg_ResPoint> Owned(PlayerState s)
    {
        if (s.ResPoints.Count == 0)
        {
            TableInfo points = GameData.Table("resourcepoint");
            foreach (int id in points.GetIDList())
            {
                msg_ResPoint node = new msg_ResPoint();
                node.pos = Util.MakeMapPointPos(points.GetIntArray(id, "location"));
                node.own_type = (int)OWNER_TYPE.RESOURCES;
                node.dataid = (ulong)points.GetInt(id, "resourcebuildingid");
                node.speed = (uint)Nodes.GetInt((int)node.dataid, "production");
                node.collect_tm = (uint)(PlayerState.Now() / 1000);
                node.production = 100;
                s.ResPoints.Add(node);
            }
        }
        return s.ResPoints;
    }

    /// <summary>
    /// One node levels up at a time, when the interior hall has the resourcemanagerlvl of the node's row (as the client
    /// checks it). A timed level-up pays the next level's cost (the shortfall in diamonds) and starts its clock; one at
    /// once pays the diamonds its time stands for and raises the level now.
    /// </summary>
    private static msg_g2c_map_res_levelup LevelUp(PlayerState s, msg_c2g_map_res_levelup request)
    {
        msg_g2c_map_res_levelup reply = new msg_g2c_map_res_levelup();
        reply.pos = request.pos;
        msg_ResPoint node = Owned(s).Find(n => n.pos == request.pos);
        reply.result = 1;
        if (node != null && Nodes.HasId((int)node.dataid + 1) && !Owned(s).Exists(n => n.levelTM > 0)
            && Nodes.GetIntArray((int)node.dataid, "resourcemanagerlvl")[0] <= HallLevel(s))
        {
            int next = (int)node.dataid + 1;
            if (request.is_immediately == msg_c2g_map_res_levelup.opt.immediately)
            {
                if (s.Pay(PlayerState.kDiamond, GameData.Diamonds("time", (Nodes.GetInt(next, "requiretime") + 999) / 1000)))
                {
                    Finish(node);
                    reply.result = 0;
                }
            }
            else if (BuildingHandlers.PayColumns(s, Nodes, next, "upgradecosttype", "upgradecostnumber"))
            {
                node.levelTM = (uint)(PlayerState.Now() / TimeTask.TIME_CONVERT);
                reply.levelTM = node.levelTM * TimeTask.TIME_CONVERT;
                reply.result = 0;
            }
        }
        Server.Log("level up resource node {0} (at once: {1}): {2}", request.pos, request.is_immediately, reply.result);
        reply.res_info = node;
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        return reply;
    }

    /// <summary>Finishing now costs the diamonds that the time left stands for.</summary>
    private static msg_g2c_map_res_speed_levelup SpeedUp(PlayerState s, msg_c2g_map_res_speed_levelup request)
    {
        msg_g2c_map_res_speed_levelup reply = new msg_g2c_map_res_speed_levelup();
        reply.guid = s.Guid;
        reply.pos = request.pos;
        msg_ResPoint node = Owned(s).Find(n => n.pos == request.pos);
        reply.result = node == null ? msg_g2c_map_res_speed_levelup.status.err_not_find : msg_g2c_map_res_speed_levelup.status.err_not_during_lev;
        if (node != null && node.levelTM > 0)
        {
            reply.result = msg_g2c_map_res_speed_levelup.status.err_cost_res;
            if (s.Pay(PlayerState.kDiamond, GameData.Diamonds("time", (LeftMs(node) + 999) / 1000)))
            {
                Finish(node);
                reply.result = msg_g2c_map_res_speed_levelup.status.success;
            }
        }
        Server.Log("speed up resource node {0}: {1}", request.pos, reply.result);
        reply.res_info = node;
        reply.server_timestamps = PlayerState.Now();
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        return reply;
    }

    /// <summary>The client says the time is up; the server agrees when its own clock does too (a second's grace).</summary>
    private static msg_g2c_map_res_levelup_completed Completed(PlayerState s, msg_c2g_map_res_levelup_completed request)
    {
        msg_g2c_map_res_levelup_completed reply = new msg_g2c_map_res_levelup_completed();
        reply.pos = (uint)request.pos;
        msg_ResPoint node = Owned(s).Find(n => n.pos == request.pos);
        reply.result = msg_g2c_map_res_levelup_completed.status.err_not_find;
        if (node != null && node.levelTM == 0)
            reply.result = msg_g2c_map_res_levelup_completed.status.err_not_during_lv;
        else if (node != null && LeftMs(node) > 1000)
            reply.result = msg_g2c_map_res_levelup_completed.status.err_not_reach;
        else if (node != null)
        {
            Finish(node);
            reply.result = msg_g2c_map_res_levelup_completed.status.success;
        }
        Server.Log("resource node {0} level up completed: {1}", request.pos, reply.result);
        reply.res_info = node;
        reply.server_timestamps = PlayerState.Now();
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        return reply;
    }

    private static long LeftMs(msg_ResPoint node)
    {
        return (long)(node.levelTM * TimeTask.TIME_CONVERT) + Nodes.GetInt((int)node.dataid + 1, "requiretime") - (long)PlayerState.Now();
    }

    /// <summary>The node stands one level up and produces at that level's rate.</summary>
    private static void Finish(msg_ResPoint node)
    {
        Settle(node);
        node.dataid++;
        node.levelTM = 0;
        node.speed = (uint)Nodes.GetInt((int)node.dataid, "production");
    }

    /// <summary>The node's stock grows by its speed (its produce an hour) since it was last settled.</summary>
    public static void Settle(msg_ResPoint node)
    {
        uint now = (uint)(PlayerState.Now() / 1000);
        node.production += (uint)((ulong)(now - node.collect_tm) * node.speed / 3600);
        node.collect_tm = now;
    }

    /// <summary>The interior hall's level (the client's home hall), 0 without one.</summary>
    private static int HallLevel(PlayerState s)
    {
        TableInfo buildings = GameData.Table("buildings");
        PlayerState.Building hall = s.Buildings.Find(b => buildings.GetInt(b.DataId, "buildtype") == (int)MapBuildingCreateableType.NeiZhengDaTing);
        return hall == null ? 0 : buildings.GetInt(hall.DataId, "level");
    }
}
