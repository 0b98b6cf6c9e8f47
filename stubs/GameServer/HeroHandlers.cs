// Stand-in for the game server's heroes: a hero's level-up paid from the hero experience pool by the uplevelid table
// the client reads (a hero's dataid ends in its grade's and its level's two digits each), and a hero sent away for its
// skill stones, the heroes that fight, their soldiers filled up for gold (heroes, commandid and soldiers tables) and
// the treasures they carry, a hero's soldiers trained at once, a hero's grade raised, and a hero's talent levelled up
// with a skill stone (talent and items tables).
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public static class HeroHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10203, package => LevelUp(s, package.GetProtoData<msg_c2g_hero_levelup>()));
        GateHandlers.Answer(handlers, 10202, package => Repatriate(s, package.GetProtoData<msg_c2g_hero_repatriate>()));
        GateHandlers.Answer(handlers, 10210, package => Fight(s, package.GetProtoData<msg_c2g_request_hero_fighting>()));
        GateHandlers.Answer(handlers, 10501, package => Carry(s, package.GetProtoData<msg_c2g_treasures_equip>()));
        GateHandlers.Answer(handlers, 10201, package => FillSoldiers(s));
        GateHandlers.Answer(handlers, 10207, package => Train(s, package.GetProtoData<msg_c2g_hero_training_speedup>()));
        GateHandlers.Answer(handlers, 10204, package => RaiseGrade(s, package.GetProtoData<msg_c2g_hero_gp>()));
        GateHandlers.Answer(handlers, 10206, package => SkillUp(s, package.GetProtoData<msg_c2g_hero_skill_levelup>()));
    }

    static readonly Random sRandom = new Random();

    /// <summary>
    /// A hero at his row's maxlv with his talent at its maxlv rises a grade at his level, for the next grade's row's
    /// upgradecostgold (the gold short in diamonds), its upgradecostitemamount of each upgradecostitemtype (-1 none) and
    /// its upgradecostheronum of the heroes the request offers, of its upgradecostheroid and neither fighting nor
    /// defending; the items and heroes taken go back in the reply.
    /// </summary>
    static msg_g2c_hero_gp RaiseGrade(PlayerState s, msg_c2g_hero_gp request)
    {
        msg_g2c_hero_gp reply = new msg_g2c_hero_gp();
        reply.guid = s.Guid;
        PlayerState.Hero hero = s.Heroes.Find(h => h.Id == request.heroid);
        TableInfo heroes = GameData.Table("heroes");
        int next = hero == null ? 0 : hero.FirstLevelRow + 100;
        if (hero == null)
            reply.result = msg_g2c_hero_gp.status.invalid_id;
        else if (!heroes.HasId(next) || hero.Level != heroes.GetInt(hero.FirstLevelRow, "maxlv")
            || hero.SkillLevel != GameData.Table("talent").GetInt(heroes.GetInt(hero.FirstLevelRow, "talent"), "maxlv"))
            reply.result = msg_g2c_hero_gp.status.can_not_upgrade;
        else
        {
            int wanted = heroes.GetInt(next, "upgradecostheronum");
            List<PlayerState.Hero> used = s.Heroes.FindAll(h => h != hero && request.useid.Contains((uint)h.Id)
                && h.DataId == heroes.GetInt(next, "upgradecostheroid") && !h.InBattle && h.DefenceBarrackId == 100000);
            int[] items = heroes.GetIntArray(next, "upgradecostitemtype");
            int[] amounts = heroes.GetIntArray(next, "upgradecostitemamount");
            int kinds = items[0] == -1 ? 0 : items.Length;
            if (used.Count < wanted)
                reply.result = msg_g2c_hero_gp.status.hero_unenough;
            else if (Enumerable.Range(0, kinds).Any(i => s.Held(items[i]) < amounts[i]))
                reply.result = msg_g2c_hero_gp.status.item_unenough;
            else if (!PayGold(s, heroes.GetInt(next, "upgradecostgold")))
                reply.result = msg_g2c_hero_gp.status.res_unenough;
            else
            {
                for (int i = 0; i < kinds; i++)
                {
                    s.Items[items[i]] -= (uint)amounts[i];
                    reply.del_item.Add(new msg_item { itemid = items[i], count = (uint)amounts[i] });
                }
                foreach (PlayerState.Hero eaten in used.GetRange(0, wanted))
                {
                    s.Heroes.Remove(eaten);
                    reply.del_id.Add((uint)eaten.Id);
                }
                hero.DataId += 100;
                reply.result = msg_g2c_hero_gp.status.success;
            }
        }
        Server.Log("hero {0}'s grade up: {1}", request.heroid, reply.result);
        if (hero != null)
            reply.hero = GateHandlers.ToMessage(hero);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>
    /// A hero's talent a level up, below the talent's maxlv, for its upgradecostnumber gold at the level (the gold short
    /// in diamonds) and one of the skill stones its itemsid lists. It takes when a roll falls under the stone's skilldegree over the level's
    /// (surely at 100%); the gold and the stone go either way.
    /// </summary>
    static msg_g2c_hero_skill_levelup SkillUp(PlayerState s, msg_c2g_hero_skill_levelup request)
    {
        msg_g2c_hero_skill_levelup reply = new msg_g2c_hero_skill_levelup();
        reply.guid = s.Guid;
        PlayerState.Hero hero = s.Heroes.Find(h => h.Id == request.heroid);
        TableInfo talents = GameData.Table("talent");
        int talent = hero == null ? 0 : GameData.Table("heroes").GetInt(hero.FirstLevelRow, "talent");
        int level = hero == null ? 0 : (int)hero.SkillLevel;
        if (hero == null)
            reply.result = msg_g2c_hero_skill_levelup.status.invalid_hero_id;
        else if (level >= talents.GetInt(talent, "maxlv"))
            reply.result = msg_g2c_hero_skill_levelup.status.sk_level_max;
        else if (Array.IndexOf(talents.GetIntArray(talent, "itemsid"), (int)request.itemid) < 0 || s.Held((int)request.itemid) == 0)
            reply.result = msg_g2c_hero_skill_levelup.status.item_unenough;
        else if (!PayGold(s, talents.GetIntArray(talent, "upgradecostnumber")[level]))
            reply.result = msg_g2c_hero_skill_levelup.status.res_unenough;
        else
        {
            s.Items[(int)request.itemid]--;
            double rate = (double)GameData.Table("items").GetInt((int)request.itemid, "skilldegree") / talents.GetIntArray(talent, "skilldegree")[level];
            reply.result = sRandom.NextDouble() < rate ? msg_g2c_hero_skill_levelup.status.success : msg_g2c_hero_skill_levelup.status.lvup_failed;
            if (reply.result == msg_g2c_hero_skill_levelup.status.success)
                hero.SkillLevel++;
            reply.items.Add(new msg_item { itemid = (int)request.itemid, count = s.Held((int)request.itemid) });
        }
        Server.Log("hero {0}'s talent up with item {1}: {2}", request.heroid, request.itemid, reply.result);
        if (hero != null)
            reply.hero = GateHandlers.ToMessage(hero);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The gold the hero's missing soldiers cost, and his soldiers' total.</summary>
    static long Missing(PlayerState.Hero hero, out uint total)
    {
        TableInfo heroes = GameData.Table("heroes");
        TableInfo soldiers = GameData.Table("soldiers");
        int level = hero.Level;
        int soldier = heroes.GetInt(hero.FirstLevelRow, "soliderid") + level - 1;
        total = (uint)(GameData.Table("commandid").GetInt(heroes.GetInt(hero.FirstLevelRow, "commandid"), "lvl" + level) / soldiers.GetInt(soldier, "needcommander"));
        return total <= hero.SoldierCount ? 0 : (total - hero.SoldierCount) * (soldiers.GetInt(soldier, "creatcost") + soldiers.GetInt(soldier, "costgrowth") * (level - 1));
    }

    /// <summary>Pays the gold, the part of it the player lacks in diamonds; nothing is paid when the diamonds are short
    /// too.</summary>
    static bool PayGold(PlayerState s, long cost)
    {
        return BuildingHandlers.PayShort(s, new int[] { PlayerState.kGold }, new int[] { (int)cost });
    }

    /// <summary>One hero's missing soldiers trained at once for their gold, the shortfall in diamonds.</summary>
    static msg_g2c_hero_training_speedup Train(PlayerState s, msg_c2g_hero_training_speedup request)
    {
        msg_g2c_hero_training_speedup reply = new msg_g2c_hero_training_speedup();
        reply.guid = s.Guid;
        reply.heroid = request.heroid;
        PlayerState.Hero hero = s.Heroes.Find(h => h.Id == request.heroid);
        uint total = 0;
        long cost = hero == null ? 0 : Missing(hero, out total);
        reply.result = hero == null ? msg_g2c_hero_training_speedup.status.invalid_id
            : cost == 0 ? msg_g2c_hero_training_speedup.status.failed
            : !PayGold(s, cost) ? msg_g2c_hero_training_speedup.status.res_unenough
            : msg_g2c_hero_training_speedup.status.success;
        if (reply.result == msg_g2c_hero_training_speedup.status.success)
            hero.SoldierCount = total;
        Server.Log("train hero {0}'s soldiers for {1} gold: {2}", request.heroid, cost, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>
    /// Each fighting hero's soldiers up to his command at his level (commandid lvl&lt;level&gt; over the soldier's
    /// needcommander), each missing one for its soldier's creatcost plus costgrowth a level above the first; a gold
    /// shortfall is paid in diamonds.
    /// </summary>
    static msg_g2c_heroes_soldier_all FillSoldiers(PlayerState s)
    {
        msg_g2c_heroes_soldier_all reply = new msg_g2c_heroes_soldier_all();
        reply.guid = s.Guid;
        long cost = 0;
        Dictionary<PlayerState.Hero, uint> totals = new Dictionary<PlayerState.Hero, uint>();
        foreach (PlayerState.Hero hero in s.Heroes.FindAll(h => h.InBattle))
        {
            uint total;
            long missing = Missing(hero, out total);
            if (missing > 0)
            {
                totals[hero] = total;
                cost += missing;
            }
        }
        reply.result = msg_g2c_heroes_soldier_all.status.failed;
        if (totals.Count > 0)
        {
            reply.result = msg_g2c_heroes_soldier_all.status.res_unenough;
            if (PayGold(s, cost))
            {
                foreach (KeyValuePair<PlayerState.Hero, uint> pair in totals)
                {
                    pair.Key.SoldierCount = pair.Value;
                    reply.heroid.Add((uint)pair.Key.Id);
                }
                reply.result = msg_g2c_heroes_soldier_all.status.success;
            }
        }
        Server.Log("fill the soldiers for {0} gold: {1}", cost, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The treasures sent, all of them the player's, are carried; the others stay behind.</summary>
    static msg_g2c_treasures_equip Carry(PlayerState s, msg_c2g_treasures_equip request)
    {
        msg_g2c_treasures_equip reply = new msg_g2c_treasures_equip();
        reply.result = msg_g2c_treasures_equip.status.failed;
        if (request.uniqueid.TrueForAll(id => s.Treasures.ContainsKey(id)))
        {
            s.EquippedTreasures.Clear();
            s.EquippedTreasures.AddRange(request.uniqueid);
            reply.result = msg_g2c_treasures_equip.status.success;
        }
        Server.Log("treasures carried {0}: {1}", string.Join(",", request.uniqueid), reply.result);
        return reply;
    }

    /// <summary>The heroes sent, all of them the player's, fight; the others stay behind.</summary>
    static msg_g2c_sync_hero_fighting Fight(PlayerState s, msg_c2g_request_hero_fighting request)
    {
        msg_g2c_sync_hero_fighting reply = new msg_g2c_sync_hero_fighting();
        reply.guid = s.Guid;
        reply.result = msg_g2c_sync_hero_fighting.status.failed;
        if (request.heroid.TrueForAll(id => s.Heroes.Exists(h => h.Id == id)))
        {
            foreach (PlayerState.Hero hero in s.Heroes)
                hero.InBattle = request.heroid.Contains(hero.Id);
            reply.result = msg_g2c_sync_hero_fighting.status.success;
        }
        Server.Log("heroes fighting {0}: {1}", string.Join(",", request.heroid), reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }

    /// <summary>Below its row's maxlv, the next level costs the uplevelid row's q&lt;grade&gt; experience, by the grade
    /// column of his row.</summary>
    static msg_g2c_hero_levelup LevelUp(PlayerState s, msg_c2g_hero_levelup request)
    {
        msg_g2c_hero_levelup reply = new msg_g2c_hero_levelup();
        reply.guid = s.Guid;
        PlayerState.Hero hero = s.Heroes.Find(h => h.Id == request.heroid);
        reply.result = hero == null ? msg_g2c_hero_levelup.status.invalid_id : msg_g2c_hero_levelup.status.failed;
        if (hero != null)
        {
            int level = hero.Level;
            int grade = GameData.Table("heroes").GetInt(hero.FirstLevelRow, "grade");
            int maxLevel = GameData.Table("heroes").GetInt(hero.FirstLevelRow, "maxlv");
            int cost = level < maxLevel ? GameData.Table("uplevelid").GetInt(level + 1, "q" + grade) : int.MaxValue;
            if (s.Pay((int)SourceType.Hero_EXP, cost))
            {
                hero.DataId++;
                reply.result = msg_g2c_hero_levelup.status.success;
            }
            reply.hero = GateHandlers.ToMessage(hero);
        }
        Server.Log("hero {0} level up: {1}", request.heroid, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A hero that neither fights nor defends leaves, and its table's skill stones stay.</summary>
    static msg_g2c_hero_repatriate Repatriate(PlayerState s, msg_c2g_hero_repatriate request)
    {
        msg_g2c_hero_repatriate reply = new msg_g2c_hero_repatriate();
        reply.guid = s.Guid;
        reply.heroid = request.heroid;
        PlayerState.Hero hero = s.Heroes.Find(h => h.Id == request.heroid);
        reply.result = msg_g2c_hero_repatriate.status.failed;
        if (hero != null && !hero.InBattle && hero.DefenceBarrackId == 100000)
        {
            s.Heroes.Remove(hero);
            TableInfo heroes = GameData.Table("heroes");
            RewardHandlers.GiveItem(s, reply.item, heroes.GetInt(hero.FirstLevelRow, "skillstoneid"), heroes.GetInt(hero.FirstLevelRow, "skillstonenum"));
            reply.result = msg_g2c_hero_repatriate.status.success;
        }
        Server.Log("hero {0} sent away: {1}", request.heroid, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }
}
