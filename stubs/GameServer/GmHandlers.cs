// Stand-in for the game server's GM commands: the plain ones that change the player's state.
using System;
using System.Collections.Generic;
using NetProto;

public static class GmHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, (int)MessageID.MSGID_GM_EXECUTE_C2G, package => Execute(s, package.GetProtoData<msg_c2g_execute_gm_cmd>()));
    }

    /// <summary>"addmoney &lt;SourceType number&gt; &lt;count&gt;" and "additem &lt;item id&gt; &lt;count&gt;"; anything else fails.</summary>
    static msg_g2c_execute_gm_cmd Execute(PlayerState s, msg_c2g_execute_gm_cmd request)
    {
        msg_g2c_execute_gm_cmd reply = new msg_g2c_execute_gm_cmd();
        reply.guid = s.Guid;
        reply.result = msg_g2c_execute_gm_cmd.status.fail;
        string[] words = (request.cmd ?? string.Empty).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int kind, count;
        if (words.Length == 3 && int.TryParse(words[1], out kind) && int.TryParse(words[2], out count) && count > 0)
        {
            if (words[0] == "addmoney" && kind >= 0 && kind < s.Money.Count)
            {
                s.Money[kind] += (uint)count;
                reply.result = msg_g2c_execute_gm_cmd.status.success;
            }
            else if (words[0] == "additem" && GameData.Table("items").HasId(kind))
            {
                RewardHandlers.GiveItem(s, new List<msg_item>(), kind, count);
                reply.result = msg_g2c_execute_gm_cmd.status.success;
            }
        }
        Server.Log("GM command \"{0}\": {1}", request.cmd, reply.result);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }
}
