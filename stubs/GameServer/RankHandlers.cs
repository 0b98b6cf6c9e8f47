// Stand-in for the game server's rank: the player among the invented others by cups (the player's honour), ten a
// page, and another player's city to look at.
using System;
using System.Collections.Generic;
using NetProto;

public static class RankHandlers
{
    const int kPageSize = 10;

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, (int)eProtocol.MSG_ID_RANKING_SINGLE_C2G, package => Page(s, package.GetProtoData<msg_c2g_ranking_single>()));
        GateHandlers.Answer(handlers, (int)eProtocol.MSG_ID_CHECK_OTHER_BY_GUID_C2G, package => Check(s, package.GetProtoData<msg_c2g_check_other_by_guid>()));
    }

    /// <summary>Every player the server knows, the most cups first.</summary>
    private static List<msg_Ranking> Ranking(PlayerState s)
    {
        List<msg_Ranking> rows = new List<msg_Ranking>();
        rows.Add(Row(s.Guid, s.Name, s.Level, s.PhotoId, s.Money[(int)SourceType.HONOR]));
        foreach (PlayerState.Friend p in s.Others())
            rows.Add(Row(p.Guid, p.Name, p.Level, p.PhotoId, p.Cups));
        rows.Sort((a, b) => b.cups.CompareTo(a.cups));
        for (int i = 0; i < rows.Count; i++)
            rows[i].pos = (uint)i + 1;
        return rows;
    }

    private static msg_Ranking Row(ulong guid, string name, uint level, uint photo, uint cups)
    {
        msg_Ranking row = new msg_Ranking();
        row.guid = guid;
        row.player_name = name;
        row.level = level;
        row.photo_id = photo;
        row.cups = cups;
        row.family_name = string.Empty;
        return row;
    }

    private static msg_g2c_ranking_single Page(PlayerState s, msg_c2g_ranking_single request)
    {
        List<msg_Ranking> rows = Ranking(s);
        msg_g2c_ranking_single reply = new msg_g2c_ranking_single();
        int first = (int)request.page * kPageSize;
        if (first < rows.Count)
            reply.rank_array.AddRange(rows.GetRange(first, Math.Min(kPageSize, rows.Count - first)));
        reply.self_pos = rows.Find(r => r.guid == s.Guid).pos;
        return reply;
    }

    /// <summary>Another player's name, level and city: a base and an arrow tower.</summary>
    private static msg_g2c_check_other_by_guid Check(PlayerState s, msg_c2g_check_other_by_guid request)
    {
        msg_g2c_check_other_by_guid reply = new msg_g2c_check_other_by_guid();
        reply.guid = s.Guid;
        msg_Ranking other = Ranking(s).Find(r => r.guid == request.check_guid && r.guid != s.Guid);
        reply.result = other == null ? msg_g2c_check_other_by_guid.status.failed : msg_g2c_check_other_by_guid.status.succeed;
        if (other != null)
        {
            reply.check_player = new msg_PlayerInfo();
            reply.check_player.guid = other.guid;
            reply.check_player.name = other.player_name;
            reply.check_player.level = other.level;
            reply.check_player.photo = other.photo_id;
            // Only the cups (the honour money) of another player's money are told.
            reply.check_player.money.AddRange(new uint[s.Money.Count]);
            reply.check_player.money[(int)ConstProto.KeyType.KT_CUPS] = other.cups;
            reply.check_player_build.AddRange(City());
        }
        Server.Log("look at {0}'s city: {1}", request.check_guid, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Another player's city, as the stand-in shows every one: a base, an arrow tower and the area where an
    /// attacker's armies land (below the base, on the side nearest the camera).</summary>
    public static List<msg_PlayerBuildingInfo> City()
    {
        return new List<msg_PlayerBuildingInfo> { Building(1, 10101, 20, 20), Building(2, 20101, 26, 20), Building(3, 80101, 20, 12) };
    }

    private static msg_PlayerBuildingInfo Building(int id, uint dataId, int x, int y)
    {
        msg_PlayerBuildingInfo building = new msg_PlayerBuildingInfo();
        building.buildingId = id;
        building.dataId = dataId;
        building.posX = x;
        building.posY = y;
        return building;
    }
}
