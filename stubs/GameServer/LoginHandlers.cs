// Stand-in for the game's login server: the notice (1001 -> 1101) and the login (1000 -> 1100),
// which hands the client the gate's address and a random id for the gate's login check.
using System;
using System.Collections.Generic;
using NetProto;

public static class LoginHandlers
{
    private static Random mRandom = new Random();

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        handlers[1000] = (conn, package) => OnLogin(server, conn, package);
        handlers[1001] = (conn, package) => OnNotice(conn);
    }

    /// <summary>The login server has no notice: an empty one.</summary>
    private static void OnNotice(Connection conn)
    {
        conn.Send(1101, new msg_l2c_notice());
    }

    /// <summary>
    /// The run has one player, whatever uid logs in: the first login keeps its uid (a guest, who
    /// sends none, gets one made from the guid). Every login draws a new random id that the gate
    /// checks.
    /// </summary>
    private static void OnLogin(Server server, Connection conn, NetPackage package)
    {
        msg_c2l_login request = package.GetProtoData<msg_c2l_login>();
        PlayerState state = server.State;
        msg_l2c_login reply = new msg_l2c_login();
        if (state.Uid.Length == 0)
            state.Uid = string.IsNullOrEmpty(request.uid) ? "guest" + state.Guid : request.uid;
        state.LoginRandId = (uint)mRandom.Next(1, int.MaxValue);

        reply.status = msg_l2c_login.ret_status.success;
        reply.guid = state.Guid;
        reply.uid = state.Uid;
        reply.rand_id = state.LoginRandId;
        reply.ip = "127.0.0.1";
        reply.port = (uint)server.GatePort;
        Server.Log("login: uid {0} version {1} -> guid {2}, gate port {3}", state.Uid, request.version, state.Guid, server.GatePort);
        conn.Send(1100, reply);
    }
}
