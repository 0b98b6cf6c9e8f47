// Stand-in for the game server's base defence (the invasion of the main city): the intrusion the city may face, ready
// once its intrusion table's time has passed since the last defence, and the reward of a won defence by its defense
// table's row (money up to its bound, and items).
using System.Collections.Generic;
using NetProto;

public static class DefenceHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11420, package => InvadeLoad(s));
        GateHandlers.Answer(handlers, 11421, package => InvadeResult(s));
    }

    static msg_g2c_invade_load InvadeLoad(PlayerState s)
    {
        msg_g2c_invade_load reply = new msg_g2c_invade_load();
        reply.defence_id = s.IntrusionId;
        reply.open_tm = s.IntrusionDefendedAt;
        return reply;
    }

    static bool IntrusionReady(PlayerState s)
    {
        long wait = GameData.Table("intrusion").GetInt((int)s.IntrusionId, "time");
        return (long)(PlayerState.Now() / 1000) - s.IntrusionDefendedAt >= wait;
    }

    /// <summary>A won defence, refused while the intrusion isn't ready; its time starts again.</summary>
    static msg_g2c_invade_result InvadeResult(PlayerState s)
    {
        msg_g2c_invade_result reply = new msg_g2c_invade_result();
        reply.result = msg_g2c_invade_result.status.failed;
        if (IntrusionReady(s))
        {
            TakeReward(s, GameData.Table("intrusion").GetInt((int)s.IntrusionId, "defenseid"), reply.reward_res, reply.item);
            s.IntrusionDefendedAt = (uint)(PlayerState.Now() / 1000);
            reply.result = msg_g2c_invade_result.status.OK;
        }
        Server.Log("the city's defence against intrusion {0}: {1}", s.IntrusionId, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>A won defence's reward by its defense table row: its gains, up to the moneys' bounds, and its items.</summary>
    public static void TakeReward(PlayerState s, int row, List<msg_RewardRes> gains, List<msg_item> gifts)
    {
        TableInfo defense = GameData.Table("defense");
        MapHandlers.TakeGains(s, defense, row, gains);
        int[] items = defense.GetIntArray(row, "itemtype");
        int[] counts = defense.GetIntArray(row, "itemamount");
        for (int i = 0; i < items.Length; i++)
            RewardHandlers.GiveItem(s, gifts, items[i], counts[i]);
    }
}
