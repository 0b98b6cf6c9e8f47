// Stand-in for the game server's tavern: summons that draw heroes from the client's hero table, paid in prestige or
// diamonds by the shareconfig prices the client shows, with the free summons on their timers.
using System;
using System.Collections.Generic;
using NetProto;

public static class TavernHandlers
{
    static readonly Random sRandom = new Random();

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 11001, package => ExploreFree(s));
        GateHandlers.Answer(handlers, 11002, package => ExploreOne(s));
        GateHandlers.Answer(handlers, 11003, package => ExploreTen(s));
        GateHandlers.Answer(handlers, 11004, package => ExploreFreeTen(s));
    }

    static ulong Seconds()
    {
        return PlayerState.Now() / 1000;
    }

    /// <summary>count heroes drawn from the hero table, each at its family's first grade (the row whose grade digits,
    /// the id's hundreds, are 00), join the player's.</summary>
    static List<msg_Heros> Draw(PlayerState s, int count)
    {
        List<int> ids = GameData.Table("heroes").GetIDList().FindAll(id => id % 10000 / 100 == 0);
        List<msg_Heros> drawn = new List<msg_Heros>();
        for (int i = 0; i < count; i++)
            drawn.Add(GateHandlers.ToMessage(s.AddHero(ids[sRandom.Next(ids.Count)], 0, false)));
        return drawn;
    }

    /// <summary>The prestige summon: free while free times are left and its timer has run out (the timer then runs
    /// again), else its prestige price.</summary>
    static msg_g2c_tavern_explore_free ExploreFree(PlayerState s)
    {
        msg_g2c_tavern_explore_free reply = new msg_g2c_tavern_explore_free();
        bool free = s.TavernFreeTimes > 0 && Seconds() >= s.TavernFreeTime + (ulong)GameData.Config(100024);
        reply.result = msg_result.result_failed;
        if (free || s.Pay((int)SourceType.PRESTIGE, GameData.Config(100106)))
        {
            if (free)
            {
                s.TavernFreeTimes--;
                s.TavernFreeTime = Seconds();
            }
            reply.heroes.AddRange(Draw(s, 1));
            reply.result = msg_result.result_success;
        }
        Server.Log("tavern prestige summon (free: {0}): {1}", free, reply.result);
        reply.money.AddRange(s.Money);
        reply.explore_free_times = s.TavernFreeTimes;
        reply.explore_free_tm = s.TavernFreeTime;
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The diamond summon: free once its timer has run out (the timer then runs again), else its price.</summary>
    static msg_g2c_tavern_explore_one ExploreOne(PlayerState s)
    {
        msg_g2c_tavern_explore_one reply = new msg_g2c_tavern_explore_one();
        bool free = Seconds() >= s.TavernOneTime + (ulong)GameData.Config(100107);
        reply.result = msg_result.result_failed;
        if (free || s.Pay((int)SourceType.Diamond, GameData.Config(100026)))
        {
            if (free)
                s.TavernOneTime = Seconds();
            reply.heroes.AddRange(Draw(s, 1));
            reply.result = msg_result.result_success;
        }
        Server.Log("tavern diamond summon (free: {0}): {1}", free, reply.result);
        reply.money.AddRange(s.Money);
        reply.free_tm = s.TavernOneTime;
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    static msg_g2c_tavern_explore_ten ExploreTen(PlayerState s)
    {
        msg_g2c_tavern_explore_ten reply = new msg_g2c_tavern_explore_ten();
        reply.result = s.Pay((int)SourceType.Diamond, GameData.Config(100027)) ? msg_result.result_success : msg_result.result_failed;
        if (reply.result == msg_result.result_success)
            reply.heroes.AddRange(Draw(s, 10));
        Server.Log("tavern ten diamond summons: {0}", reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    static msg_g2c_tavern_explore_free_ten ExploreFreeTen(PlayerState s)
    {
        msg_g2c_tavern_explore_free_ten reply = new msg_g2c_tavern_explore_free_ten();
        reply.result = s.Pay((int)SourceType.PRESTIGE, GameData.Config(100108)) ? msg_result.result_success : msg_result.result_failed;
        if (reply.result == msg_result.result_success)
            reply.heroes.AddRange(Draw(s, 10));
        Server.Log("tavern ten prestige summons: {0}", reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }
}
