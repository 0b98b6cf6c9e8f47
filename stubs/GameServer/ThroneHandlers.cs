// Stand-in for the game server's throne activity on the map: the player's group (he and the other players, by their
// scores), his power, a fight on the throne's holder (the group's best other player) that takes one power and sends
// the army (the fighting heroes with their soldiers and the leading commander) on his city, and the fight's end, whose
// win adds to the player's score.
using System.Collections.Generic;
using NetProto;

public static class ThroneHandlers
{
    /// <summary>The score a won fight adds.</summary>
    const uint kWinScore = 10;

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 12200, package => LoadBase(s));
        GateHandlers.Answer(handlers, 12203, package => Fight(s));
        GateHandlers.Answer(handlers, 12204, package => Result(s, package.GetProtoData<msg_c2g_throne_result>()));
    }

    static msg_g2c_throne_load_base LoadBase(PlayerState s)
    {
        msg_g2c_throne_load_base reply = new msg_g2c_throne_load_base();
        reply.result = msg_g2c_throne_load_base.status.r_success;
        reply.power = s.ThronePower;
        reply.mark = s.ThroneScores[s.Guid];
        reply.group_type = 1;
        reply.user_data.AddRange(Group(s));
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>Refused with no power left.</summary>
    static msg_g2c_throne_fight Fight(PlayerState s)
    {
        msg_g2c_throne_fight reply = new msg_g2c_throne_fight();
        reply.result = msg_g2c_throne_fight.status.money_unenough;
        if (s.ThronePower > 0)
        {
            s.ThronePower--;
            PlayerState.Friend holder = Holder(s);
            s.ThroneRival = holder.Guid;
            reply.result = msg_g2c_throne_fight.status.OK;
            reply.userinfo = MapHandlers.Info(s, holder);
            reply.buildingInfo.AddRange(RankHandlers.City());
            reply.fight_heroes.AddRange(MapHandlers.Army(s));
            reply.fight_captain = MapHandlers.Leader(s);
        }
        Server.Log("throne fight, {0} power left: {1}", s.ThronePower, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>Refused when no fight was taken; a win adds kWinScore to the player's score.</summary>
    static msg_g2c_throne_result Result(PlayerState s, msg_c2g_throne_result request)
    {
        msg_g2c_throne_result reply = new msg_g2c_throne_result();
        reply.result = s.ThroneRival == 0 ? msg_g2c_throne_result.status.no_fight : msg_g2c_throne_result.status.OK;
        if (s.ThroneRival != 0 && request.is_suc)
        {
            s.ThroneScores[s.Guid] += kWinScore;
            reply.add_score = kWinScore;
        }
        Server.Log("throne fight on {0} ended, won {1}: {2}", s.ThroneRival, request.is_suc, reply.result);
        s.ThroneRival = 0;
        reply.user_data.AddRange(Group(s));
        reply.money.AddRange(s.Money);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>The other player with the best score.</summary>
    static PlayerState.Friend Holder(PlayerState s)
    {
        PlayerState.Friend holder = null;
        foreach (PlayerState.Friend other in s.ThroneRivals)
        {
            if (holder == null || s.ThroneScores[other.Guid] > s.ThroneScores[holder.Guid])
                holder = other;
        }
        return holder;
    }

    static List<msg_throne_user> Group(PlayerState s)
    {
        List<msg_throne_user> group = new List<msg_throne_user>();
        group.Add(new msg_throne_user { guid = s.Guid, name = s.Name, lv = s.Level, photo = s.PhotoId, score = s.ThroneScores[s.Guid] });
        foreach (PlayerState.Friend other in s.ThroneRivals)
            group.Add(new msg_throne_user { guid = other.Guid, name = other.Name, lv = other.Level, photo = other.PhotoId, score = s.ThroneScores[other.Guid], cup = other.Cups });
        return group;
    }
}
