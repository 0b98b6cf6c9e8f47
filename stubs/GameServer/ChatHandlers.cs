// Stand-in for the game server's world chat: the lines said in the world, the player's own among them.
using System;
using System.Collections.Generic;
using NetProto;

public static class ChatHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 12000, package => Send(s, package.GetProtoData<msg_c2g_chat_world_send>()));
        // The lines answer under the reply id the chat panel listens on (22001).
        handlers[12001] = (conn, package) => conn.Send(22001, Load(s));
    }

    /// <summary>The lines the client hasn't been sent yet, oldest first (the client puts each newer one on top).</summary>
    private static msg_g2c_chat_world_request Load(PlayerState s)
    {
        msg_g2c_chat_world_request reply = new msg_g2c_chat_world_request();
        reply.result = msg_chat_result.msg_chat_result_ok;
        reply.data.AddRange(s.WorldChat.GetRange(s.WorldChatSent, s.WorldChat.Count - s.WorldChatSent));
        s.WorldChatSent = s.WorldChat.Count;
        return reply;
    }

    /// <summary>An empty line is refused.</summary>
    private static msg_g2c_chat_world_send Send(PlayerState s, msg_c2g_chat_world_send request)
    {
        msg_g2c_chat_world_send reply = new msg_g2c_chat_world_send();
        reply.result = string.IsNullOrEmpty(request.msg) ? msg_chat_result.msg_chat_result_failed : msg_chat_result.msg_chat_result_ok;
        if (reply.result == msg_chat_result.msg_chat_result_ok)
        {
            PlayerState.Friend self = new PlayerState.Friend();
            self.Guid = s.Guid;
            self.Name = s.Name;
            self.PhotoId = s.PhotoId;
            self.Level = s.Level;
            s.Say(self, request.msg);
        }
        Server.Log("world chat line: {0}", reply.result);
        return reply;
    }
}
