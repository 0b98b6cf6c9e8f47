// Stand-in for the game server's friends: looking players up, asking, answering and removing friends, sending power
// and chatting, among the new player's invented friends, asker and strangers. A friend answers a chat line at once,
// as a push.
using System;
using System.Collections.Generic;
using NetProto;

/// <summary>
/// Every handler answers from the server's one PlayerState. The two look-ups search s.Others() by
/// guid or by name and reply under 20005, while the other requests go through GateHandlers.Answer,
/// which replies under the request id plus 10000. A player moves between lists: asking adds a
/// stranger's guid to FriendsAsked, dealing takes an asker out of FriendRequests and, if agreed,
/// adds it to Friends, and deleting moves a friend back to Strangers. PowerSentTo keeps power to
/// one gift per friend across calls. Chat sends its result first; then, for a friend and a
/// non-empty line, it pushes a fixed greeting from that friend that carries the player's name.
/// </summary>
public static class FriendHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        // Both look-ups answer under the reply id the friend panel listens on (20005).
        handlers[10005] = (conn, package) => conn.Send(20005, LookUp(s, p => p.Guid == package.GetProtoData<msg_c2g_load_other_info_by_guid>().tar_guid));
        handlers[10006] = (conn, package) => conn.Send(20005, LookUp(s, p => p.Name == package.GetProtoData<msg_c2g_load_other_info_by_name>().name));
        GateHandlers.Answer(handlers, (int)MsgType.MSG_C2G_FRIEND_REQ_ADD, package => Ask(s, package.GetProtoData<msg_c2g_friend_req_add>()));
        GateHandlers.Answer(handlers, (int)MsgType.MSG_C2G_FRIEND_DEAL_REQ, package => Deal(s, package.GetProtoData<msg_c2g_friend_deal_req>()));
        GateHandlers.Answer(handlers, 12103, package => Delete(s, package.GetProtoData<msg_c2g_friend_delete>()));
        GateHandlers.Answer(handlers, (int)MsgType.MSG_C2G_FRIEND_SEND_POWER, package => SendPower(s, package.GetProtoData<msg_c2g_friend_send_power>()));
        GateHandlers.Answer(handlers, 12107, package => MayKnow(s));
        handlers[(int)MsgType.MSG_C2G_FRIEND_CHAT] = (conn, package) =>
        {
            msg_c2g_friend_chat request = package.GetProtoData<msg_c2g_friend_chat>();
            conn.Send((int)MsgType.MSG_G2C_FRIEND_CHAT, Chat(s, request));
            PlayerState.Friend friend = s.Friends.Find(f => f.Guid == request.tar_guid);
            if (friend != null && request.chat_msg.Length > 0)
                conn.Send((int)G2C.FRIEND_CHAT_PUSH, Answer(s, friend));
        };
    }

    private static msg_user_info ToInfo(PlayerState.Friend p)
    {
        msg_user_info info = new msg_user_info();
        info.guid = p.Guid;
        info.name = p.Name;
        info.photo_id = p.PhotoId;
        info.level = p.Level;
        info.partyname = string.Empty;
        info.cupnum = p.Cups;
        return info;
    }

    /// <summary>Any other player the server knows of: a friend, an asker or a stranger.</summary>
    private static msg_g2c_load_other_info LookUp(PlayerState s, Predicate<PlayerState.Friend> match)
    {
        msg_g2c_load_other_info reply = new msg_g2c_load_other_info();
        reply.guid = s.Guid;
        PlayerState.Friend found = s.Others().Find(match);
        reply.result = found == null ? msg_g2c_load_other_info.status.failed : msg_g2c_load_other_info.status.success;
        if (found != null)
            reply.user_data.Add(ToInfo(found));
        Server.Log("look up a player: {0}", reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The strangers the player hasn't asked yet.</summary>
    private static msg_g2c_friend_maybe MayKnow(PlayerState s)
    {
        msg_g2c_friend_maybe reply = new msg_g2c_friend_maybe();
        reply.guid = s.Guid;
        reply.result = msg_g2c_friend_maybe.status.succeed;
        foreach (PlayerState.Friend p in s.Strangers.FindAll(p => !s.FriendsAsked.Contains(p.Guid)))
            reply.user_info.Add(ToInfo(p));
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>A stranger is asked once; the answer is theirs to give.</summary>
    private static msg_g2c_friend_req_add Ask(PlayerState s, msg_c2g_friend_req_add request)
    {
        msg_g2c_friend_req_add reply = new msg_g2c_friend_req_add();
        reply.tar_guid = request.tar_guid;
        bool ok = s.Strangers.Exists(p => p.Guid == request.tar_guid) && !s.FriendsAsked.Contains(request.tar_guid);
        if (ok)
            s.FriendsAsked.Add(request.tar_guid);
        reply.result = ok ? 0u : 1u;
        Server.Log("ask {0} to be friends: {1}", request.tar_guid, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>An asker who is agreed to becomes a friend; one refused is forgotten.</summary>
    private static msg_g2c_friend_deal_req Deal(PlayerState s, msg_c2g_friend_deal_req request)
    {
        msg_g2c_friend_deal_req reply = new msg_g2c_friend_deal_req();
        reply.tar_guid = request.tar_guid;
        PlayerState.Friend asker = s.FriendRequests.Find(p => p.Guid == request.tar_guid);
        reply.result = asker == null ? 1u : 0u;
        if (asker != null)
        {
            s.FriendRequests.Remove(asker);
            if (request.is_agree)
                s.Friends.Add(asker);
        }
        Server.Log("answer {0}'s request (agree: {1}): {2}", request.tar_guid, request.is_agree, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_friend_delete Delete(PlayerState s, msg_c2g_friend_delete request)
    {
        msg_g2c_friend_delete reply = new msg_g2c_friend_delete();
        reply.tar_guid = request.tar_guid;
        PlayerState.Friend friend = s.Friends.Find(p => p.Guid == request.tar_guid);
        reply.result = friend == null ? 1u : 0u;
        if (friend != null)
        {
            s.Friends.Remove(friend);
            s.Strangers.Add(friend);
        }
        Server.Log("delete friend {0}: {1}", request.tar_guid, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>Power goes once to each friend named.</summary>
    private static msg_g2c_friend_send_power SendPower(PlayerState s, msg_c2g_friend_send_power request)
    {
        msg_g2c_friend_send_power reply = new msg_g2c_friend_send_power();
        foreach (ulong guid in request.tar_guid)
        {
            if (s.Friends.Exists(p => p.Guid == guid) && !s.PowerSentTo.Contains(guid))
            {
                s.PowerSentTo.Add(guid);
                reply.tar_guid.Add(guid);
            }
        }
        reply.result = reply.tar_guid.Count > 0 ? 0u : 1u;
        Server.Log("send power to {0} friends: {1}", reply.tar_guid.Count, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>A line goes to a friend only, and not empty.</summary>
    private static msg_g2c_friend_chat Chat(PlayerState s, msg_c2g_friend_chat request)
    {
        msg_g2c_friend_chat reply = new msg_g2c_friend_chat();
        reply.param = request.param;
        reply.result = s.Friends.Exists(p => p.Guid == request.tar_guid) && request.chat_msg.Length > 0 ? 0u : 1u;
        Server.Log("chat to {0}: {1}", request.tar_guid, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_friend_chat_push Answer(PlayerState s, PlayerState.Friend friend)
    {
        msg_g2c_friend_chat_push push = new msg_g2c_friend_chat_push();
        push.result = msg_g2c_friend_chat_push.status.err_no;
        msg_friend_chat line = new msg_friend_chat();
        line.guid = friend.Guid;
        line.chat_msg = "Well met, " + s.Name + "!";
        line.send_tm = PlayerState.Now() / 1000;
        push.chat_msg.Add(line);
        return push;
    }
}
