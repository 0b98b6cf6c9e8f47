// Stand-in for the game server's world map: a box picked up for its box-table diamonds.
using System.Collections.Generic;
using NetProto;

public static class MapHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10609, package => PickUp(s, package.GetProtoData<msg_c2g_map_pickup_diamond>()));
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
