// Stand-in for the game servers' player store: the one player of the run, kept in memory and
// created as a new player's.
using System;
using System.Collections.Generic;

/// <summary>
/// Ids follow the client's id schemes: a building's dataId is [kind][2-digit type][2-digit level]
/// (10101 = the base at level 1), a hero's dataid is a 6-digit family plus a 2-digit level
/// (10010101), a captain's is its table base plus a 2-digit level (100101), a treasure's is its
/// table row plus a 2-digit quality (10101).
/// </summary>
public class PlayerState
{
    public class Building
    {
        public int Id;
        public int DataId;
        public int PosX;
        public int PosY;
        public ulong CreateTime;
        public ulong LevelUpTime;
    }

    public class Hero
    {
        public int Id;
        public int DataId;
        public uint SoldierCount;
        public uint SkillLevel;
        /// <summary>The barrack id the hero defends, or 100000 for none.</summary>
        public int DefenceBarrackId = 100000;
        public long DefencePos = 100000;
        public bool InBattle;
        public uint Seq;

        /// <summary>The hero's level: the last two digits of its dataid.</summary>
        public int Level
        {
            get { return DataId % 100; }
        }

        /// <summary>The heroes table's row of its first level at its grade, which holds its kind's columns.</summary>
        public int FirstLevelRow
        {
            get { return DataId / 100 * 100 + 1; }
        }
    }

    public class Friend
    {
        public ulong Guid;
        public string Name;
        public uint PhotoId;
        public uint Level;
        public uint Cups;
    }

    public class Task
    {
        public uint DataId;
        /// <summary>The client's TaskState: 1 done and its reward waiting, 2 under way, 3 reward taken.</summary>
        public uint State = 2;
        public uint CurrStep;
        public uint TotalStep;
    }

    /// <summary>Money is kept in the client's SourceType order: Diamond, Gold, Wood, Stone, Obsidian, ...</summary>
    public const int kDiamond = 0;
    public const int kGold = 1;
    /// <summary>Diamonds a later rename costs (the client shows shareconfig row 100053).</summary>
    public const int kRenameCost = 100;
    public const int kMaxNameLength = 16;

    /// <summary>The server's number above the player's serial number: the client's short guid
    /// (PlayerManager.GetShortGuid) reads more than 12 hex digits. A fresh server stand-in of the run has a new player,
    /// with the next serial number (the game keeps a player's marks on the device by his guid).</summary>
    public ulong Guid = (1UL << 48) | sNextSerial++;
    public const uint kSerial = 10001;
    static uint sNextSerial = kSerial;
    public string Uid = string.Empty;
    /// <summary>A new player's name holds '#', which makes the client show the name screen.</summary>
    public string Name;
    public uint Level = 1;
    public uint Exp;
    public uint PhotoId = 1;
    public uint VipLevel;
    public uint VipExp;
    public List<uint> Money = new List<uint>();
    public List<int> MoneyBound = new List<int>();
    public List<uint> PhotoIds = new List<uint>();
    public int NextBuildingId = 1;

    /// <summary>The gift codes the player has used.</summary>
    public List<string> GiftCodesUsed = new List<string>();

    /// <summary>The heartbeats and the reconnects the gate has answered.</summary>
    public int Heartbeats;
    public int Reconnects;

    /// <summary>The random id the last login handed out; the gate checks it.</summary>
    public uint LoginRandId;

    public List<Building> Buildings = new List<Building>();
    public List<Hero> Heroes = new List<Hero>();
    /// <summary>Item id to count.</summary>
    public SortedDictionary<int, uint> Items = new SortedDictionary<int, uint>();
    /// <summary>Treasure unique id to its dataId.</summary>
    public SortedDictionary<int, int> Treasures = new SortedDictionary<int, int>();
    public List<int> EquippedTreasures = new List<int>();
    public List<NetProto.msg_TrapTotem> TrapTotems = new List<NetProto.msg_TrapTotem>();
    public List<NetProto.msg_Captain> Captains = new List<NetProto.msg_Captain>();
    public List<Friend> Friends = new List<Friend>();
    /// <summary>The player's mails: status 0 unread, 1 read, 2 attachment taken.</summary>
    public List<NetProto.msg_mail> Mails = new List<NetProto.msg_mail>();
    public List<Friend> FriendRequests = new List<Friend>();
    /// <summary>Other players who are not the player's friends: the suggested ones, and those the player asked.</summary>
    public List<Friend> Strangers = new List<Friend>();
    public List<ulong> FriendsAsked = new List<ulong>();
    public List<ulong> PowerSentTo = new List<ulong>();
    /// <summary>The world chat's lines, oldest first, and how many of them the player's client has been sent.</summary>
    public List<NetProto.chat_msg> WorldChat = new List<NetProto.chat_msg>();
    public int WorldChatSent;
    public uint FriendPowerReceived;
    public List<Task> Tasks = new List<Task>();
    public List<uint> TaskBoxesTaken = new List<uint>();
    public List<Task> SevenDayTasks = new List<Task>();
    public List<uint> SevenDayBoxesTaken = new List<uint>();
    public ulong CreatedAt;
    /// <summary>The guide's finished chapters (GuideGroupEnum values), sent back at each login.</summary>
    public List<uint> GuideChapters = new List<uint>();
    /// <summary>The save-the-dragon reward: 1 once taken, else its deadline's start in seconds.</summary>
    public uint DeadlineStatus;
    /// <summary>The commander that the seven pieces save: the Gold Dragon.</summary>
    public const uint kSavedDragon = 100501;
    /// <summary>Each shop's goods on sale, by shop id, as the shop handlers stocked them.</summary>
    public Dictionary<uint, List<NetProto.msg_goods>> Shops = new Dictionary<uint, List<NetProto.msg_goods>>();
    /// <summary>The days signed in the month of the last sign-in, and its date.</summary>
    public int SignDays;
    public DateTime SignedOn;
    public uint TavernFreeTimes = 1;
    public ulong TavernFreeTime;
    public ulong TavernOneTime;
    public List<uint> OpenedClouds = new List<uint>();
    public List<NetProto.msg_ResPoint> ResPoints = new List<NetProto.msg_ResPoint>();
    public List<NetProto.msg_BoxPoint> BoxPoints = new List<NetProto.msg_BoxPoint>();
    public List<NetProto.msg_BossPoint> BossPoints = new List<NetProto.msg_BossPoint>();
    public List<NetProto.msg_PvpPoint> PvpPoints = new List<NetProto.msg_PvpPoint>();
    public List<NetProto.msg_LogInfos> MapLogs = new List<NetProto.msg_LogInfos>();
    public uint FightBackRemain = 3;
    /// <summary>The intrusion the city faces (an intrusion table id), and when it was last beaten off (s); 0 leaves it ready.</summary>
    public uint IntrusionId = 1;
    public uint IntrusionDefendedAt;
    /// <summary>The PvE activity's levels (pve table ids), the fights left and bought, and the level being fought (0 for none).</summary>
    public List<uint> PveLevels = new List<uint> { 1 };
    public uint PveFightsLeft = 3;
    public uint PveFightsBought;
    public uint PveFought;
    /// <summary>The throne activity: the power left for its fights, the other players of the player's group, the group's
    /// scores by player guid, and the other player whose city is being fought (0 for none).</summary>
    public uint ThronePower = 3;
    public List<Friend> ThroneRivals = new List<Friend>();
    public Dictionary<ulong, uint> ThroneScores = new Dictionary<ulong, uint>();
    public ulong ThroneRival;
    /// <summary>The king defence: its guard row and its wave (0 for none under way), the tokens and skill power the
    /// client last sent, the magic offered this wave and that bought, and when its last one ended (s; 0 for no
    /// cool-down).</summary>
    public uint KingDefGuard;
    public uint KingDefWave;
    public uint KingDefTokens;
    public uint KingDefSkillPoints;
    public List<NetProto.msg_magicr> KingDefMagic = new List<NetProto.msg_magicr>();
    public List<NetProto.msg_magicb> KingDefBought = new List<NetProto.msg_magicb>();
    public uint KingDefCdFrom;
    /// <summary>When the army may attack again (ms); once the guide is done, a new city's army musters for ten minutes
    /// first.</summary>
    public ulong AttackCdEnd;

    public PlayerState()
    {
        CreatedAt = Now();
        Name = "Lord#" + kSerial;

        // The hero experience pool holds the guide's level-up of the knight (1000) and 300 more.
        uint[] money = { 500, 5000, 5000, 5000, 0, 1300, 0, 0, 0, 0, 0, 0, 0, 1000 };
        int[] bound = { int.MaxValue, 20000, 20000, 20000, 20000, 5000, int.MaxValue, int.MaxValue,
            int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue };
        Money.AddRange(money);
        MoneyBound.AddRange(bound);
        PhotoIds.Add(PhotoId);
        PhotoIds.Add(2);

        // The base, an arrow tower, a barrack, the smithy and the tavern, all built and idle, and a tree in the way; the
        // guide has the player build the hall and the interior hall.
        AddBuilding(10101, 20, 20);
        AddBuilding(20101, 26, 20);
        AddBuilding(50101, 14, 20);
        AddBuilding(60201, 20, 14);
        AddBuilding(60601, 14, 26);
        AddBuilding(90101, 30, 30);

        // None fights yet: the guide's squad chapter sends them.
        AddHero(10010101, 10, false);
        AddHero(10020101, 10, false);
        AddHero(10030101, 10, false);
        // A veteran knight at level 9, a talent's level short of its top, whom the guide's hero chapters raise a level, a
        // talent's level and a grade.
        AddHero(10020109, 12, false).SkillLevel = 2;

        Items[10001] = 5;
        Items[10002] = 3;
        Items[100021] = 7;
        // The skill stone of the guide's talent level-up.
        Items[100005] = 1;

        Treasures[1] = 10101;
        Treasures[2] = 20101;
        EquippedTreasures.Add(1);
        // A spike trap and a war totem in the smithy's store, to be placed in the city.
        foreach (uint[] trap in new uint[][] { new uint[] { 101, 10010100 }, new uint[] { 102, 20010100 } })
        {
            NetProto.msg_TrapTotem store = new NetProto.msg_TrapTotem();
            store.id = trap[0];
            store.data_id = trap[1];
            TrapTotems.Add(store);
        }

        // The Frost Dragon, whom the guide's squad chapter has lead; the Ember and Stone Dragons fell when the city was
        // founded and recover by their table's time (a dragon tear speeds one up).
        NetProto.msg_Captain captain = new NetProto.msg_Captain();
        captain.dataid = 100101;
        captain.skill_step = 1;
        Captains.Add(captain);
        foreach (uint fallen in new uint[] { 100301, 100401 })
        {
            captain = new NetProto.msg_Captain();
            captain.dataid = fallen;
            captain.skill_step = 1;
            captain.recover_tm = CreatedAt;
            Captains.Add(captain);
        }
        Items[100004] = 1;
        // The seven pieces that save the dragon, whose deadline starts with the city.
        for (int piece = 100011; piece <= 100017; piece++)
            Items[piece] = 1;
        DeadlineStatus = (uint)(CreatedAt / 1000);

        // Two mails with gifts (1000 gold and a gold chest; 500 wood) and a letter.
        AddMail("Council", "Welcome", "Welcome to the realm. Take these to build your city.", 1UL << 48 | 1000UL << 16, 102UL << 48 | 10002UL << 16 | 1);
        AddMail("Quartermaster", "Supplies", "Wood for the walls.", 2UL << 48 | 500UL << 16);
        AddMail("Aldric", "Greetings", "Good luck with your city, neighbour.");

        AddFriend(20001, "Aldric", 2, 3);
        AddFriend(20002, "Brena", 3, 5);
        FriendRequests.Add(Other(20003, "Corwin", 4, 2));
        Strangers.Add(Other(20004, "Dara", 2, 1));
        Strangers.Add(Other(20005, "Edric", 5, 8));
        // The throne's group: the player, Dara and Edric, who holds the throne.
        ThroneRivals.AddRange(Strangers);
        ThroneScores[Guid] = 0;
        ThroneScores[20004] = 30;
        ThroneScores[20005] = 50;
        Say(Strangers[0], "Anyone for a raid tonight?");
        Say(Strangers[1], "The gold mines by the river are rich.");
        Say(Friends[0], "Welcome to the new lords!");

        AddTask(Tasks, 1001, 1);
        AddTask(Tasks, 1101, 1);
        foreach (uint id in new uint[] { 2001, 2002, 2003, 2004, 2005, 2006 })
            AddTask(SevenDayTasks, id, 1);

        // The map: the first cloud is open; its boss (bosspoint 100001, the camp of the raiders that the guide's attack
        // beats) holds its big castle, a rival's city stands on its third point, and two boxes of diamonds lie by the
        // player's city.
        OpenedClouds.Add(1);
        // The third cloud's bosses are beaten: its castle is the player's lumber camp.
        OpenedClouds.Add(3);
        NetProto.msg_BossPoint boss = new NetProto.msg_BossPoint();
        boss.dataid = 100001;
        // Seen, as the bosses of an open cloud are.
        boss.is_view = 1;
        BossPoints.Add(boss);
        NetProto.msg_PvpPoint rival = new NetProto.msg_PvpPoint();
        // The location of bosspoint 102.
        rival.pos = Util.MakeMapPointPos(new int[] { 26, 40 });
        rival.enemy_info = new NetProto.msg_PlayerInfo();
        rival.enemy_info.guid = 20006;
        rival.enemy_info.name = "Fenn";
        rival.enemy_info.level = 3;
        rival.enemy_info.photo = 2;
        rival.enemy_info.money.AddRange(new uint[Money.Count]);
        rival.enemy_info.money[(int)NetProto.ConstProto.KeyType.KT_CUPS] = 12;
        // What a win over him takes, by money kind: gold, wood and stone (no obsidian).
        rival.reward.AddRange(new uint[] { 0, 300, 200, 100, 0 });
        PvpPoints.Add(rival);
        // The map's log: Edric raided the city an hour ago; Dara's raid two hours ago was beaten off.
        AddLog(NetProto.msg_LogInfos.status.main_raided, Strangers[1], 1);
        AddLog(NetProto.msg_LogInfos.status.main_defended, Strangers[0], 2);
        foreach (int[] at in new int[][] { new int[] { 14, 30 }, new int[] { 16, 34 } })
        {
            NetProto.msg_BoxPoint box = new NetProto.msg_BoxPoint();
            box.pos = Util.MakeMapPointPos(at);
            box.dataid = 1;
            BoxPoints.Add(box);
        }
    }

    /// <summary>How many of the item the player holds.</summary>
    public uint Held(int itemId)
    {
        uint count;
        Items.TryGetValue(itemId, out count);
        return count;
    }

    /// <summary>Every other player the server knows of: the friends, the askers and the strangers.</summary>
    public List<Friend> Others()
    {
        List<Friend> all = new List<Friend>(Friends);
        all.AddRange(FriendRequests);
        all.AddRange(Strangers);
        return all;
    }

    /// <summary>Pays count of a money kind (a SourceType number); nothing is paid when it doesn't reach.</summary>
    public bool Pay(int type, long count)
    {
        if (Money[type] < count)
            return false;
        Money[type] -= (uint)count;
        return true;
    }

    /// <summary>Every chapter of the guide done, so the guide leaves the player be: the hall and the interior hall that
    /// it has the player build stand, the archer and the knight fight and the Frost Dragon leads, the veteran knight has
    /// his tenth level (paid from the experience pool) and his talent at its top (the skill stone spent), whose grade can
    /// rise, the guide's attack has beaten the raiders' camp, the cloud's next boss (bosspoint 101) holds its castle, and
    /// the army musters after the attack, for ten minutes.</summary>
    public void FinishGuide()
    {
        AddBuilding(60101, 20, 26);
        AddBuilding(60301, 26, 26);
        Heroes.FindAll(h => h.DataId == 10010101 || h.DataId == 10020101).ForEach(h => h.InBattle = true);
        Captains.Find(c => c.dataid == 100101).state = 1;
        Hero knight = Heroes.Find(h => h.DataId == 10020109);
        knight.DataId = 10020110;
        knight.SkillLevel = 3;
        Money[(int)SourceType.Hero_EXP] -= 1000;
        Items.Remove(100005);
        BossPoints.Find(b => b.dataid == 100001).dataid = 101;
        AttackCdEnd = Now() + 600000;
        foreach (GuideGroupEnum group in Enum.GetValues(typeof(GuideGroupEnum)))
        {
            if (group != GuideGroupEnum.None && !GuideChapters.Contains((uint)group))
                GuideChapters.Add((uint)group);
        }
    }

    /// <summary>The guide's first three chapters done: the guided defence, and the guided attack that beat the raiders'
    /// camp (bosspoint 100001), so the guide goes on from its fourth chapter in the city.</summary>
    public void FinishGuideAttack()
    {
        BossPoints.RemoveAll(b => b.dataid == 100001);
        GuideChapters.AddRange(new uint[] { (uint)GuideGroupEnum.BuildJianTa, (uint)GuideGroupEnum.ShowDefenceFight, (uint)GuideGroupEnum.ShowFight });
    }

    public static ulong Now()
    {
        return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public bool IsNewName()
    {
        return Name.IndexOf('#') >= 0;
    }

    public Building FindBuilding(int id)
    {
        return Buildings.Find(b => b.Id == id);
    }

    public Building AddBuilding(int dataId, int posX, int posY)
    {
        Building building = new Building();
        building.Id = NextBuildingId++;
        building.DataId = dataId;
        building.PosX = posX;
        building.PosY = posY;
        building.CreateTime = CreatedAt;
        Buildings.Add(building);
        return building;
    }

    public Hero AddHero(int dataId, uint soldiers, bool inBattle)
    {
        Hero hero = new Hero();
        hero.Id = Heroes.Count == 0 ? 1 : Heroes[Heroes.Count - 1].Id + 1;
        hero.DataId = dataId;
        hero.SoldierCount = soldiers;
        hero.SkillLevel = 1;
        hero.InBattle = inBattle;
        hero.Seq = (uint)hero.Id;
        Heroes.Add(hero);
        return hero;
    }

    /// <summary>A mail with its attachments in the protocol's form: a money kind (SourceType) &lt;&lt; 48 | count &lt;&lt; 16,
    /// or a kind of 100 and more (102 an item) &lt;&lt; 48 | its id &lt;&lt; 16 | count.</summary>
    private void AddMail(string sender, string title, string text, params ulong[] attachments)
    {
        NetProto.msg_mail mail = new NetProto.msg_mail();
        mail.mailid = (uint)Mails.Count + 1;
        mail.type = attachments.Length > 0 ? 1u : 0u;
        mail.send_tm = Now() - (ulong)Mails.Count * 3600000UL;
        mail.sender = sender;
        mail.title = title;
        mail.context = "0#" + text;
        mail.attachments.AddRange(attachments);
        Mails.Add(mail);
    }

    private void AddFriend(ulong guid, string name, uint level, uint cups)
    {
        Friends.Add(Other(guid, name, level, cups));
    }

    /// <summary>A world chat line by another player; its time is the protocol's, seconds in the high 32 bits.</summary>
    public void Say(Friend speaker, string text)
    {
        NetProto.chat_msg line = new NetProto.chat_msg();
        line.guid = speaker.Guid;
        line.name = speaker.Name;
        line.photo = speaker.PhotoId;
        line.lv = speaker.Level;
        line.msg = text;
        line.send_tm = Now() / 1000 << 32;
        WorldChat.Add(line);
    }

    private static Friend Other(ulong guid, string name, uint level, uint cups)
    {
        Friend friend = new Friend();
        friend.Guid = guid;
        friend.Name = name;
        friend.PhotoId = 1;
        friend.Level = level;
        friend.Cups = cups;
        return friend;
    }

    private void AddLog(NetProto.msg_LogInfos.status result, Friend enemy, uint hoursAgo)
    {
        NetProto.msg_LogInfos log = new NetProto.msg_LogInfos();
        log.log_id = (uint)MapLogs.Count + 1;
        log.result = result;
        log.event_time = CreatedAt - hoursAgo * 3600000UL;
        log.is_new = 1;
        log.enemy_guid = enemy.Guid;
        log.enemy_name = enemy.Name;
        log.enemy_lev = enemy.Level;
        log.enemy_ph = enemy.PhotoId;
        log.enemy_cups = enemy.Cups;
        log.lost_money.AddRange(result == NetProto.msg_LogInfos.status.main_raided ? new uint[] { 0, 120, 80, 60, 0 } : new uint[5]);
        NetProto.msg_LogHero hero = new NetProto.msg_LogHero();
        hero.hero_id = 10020101;
        hero.soldier_die = 3;
        log.hero_arr.Add(hero);
        MapLogs.Add(log);
    }

    private static void AddTask(List<Task> list, uint dataId, uint totalStep)
    {
        Task task = new Task();
        task.DataId = dataId;
        task.TotalStep = totalStep;
        list.Add(task);
    }

    /// <summary>Days since the player was created, counting the first as day 1.</summary>
    public uint DayNumber()
    {
        return (uint)((Now() - CreatedAt) / 86400000UL) + 1;
    }
}
