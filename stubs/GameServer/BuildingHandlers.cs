// Stand-in for the game server's city: building, upgrading (timed, at once, sped up, completed, cancelled),
// removing an obstacle, moving a building and setting a barracks' defenders, each by the buildings table the client
// reads.
using System;
using System.Collections.Generic;
using NetProto;

public static class BuildingHandlers
{
    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, 10101, package => Create(s, package.GetProtoData<msg_c2g_create_build>()));
        GateHandlers.Answer(handlers, 10102, package => Destroy(s, package.GetProtoData<msg_c2g_destroy_build>()));
        GateHandlers.Answer(handlers, 10103, package => LevelUp(s, package.GetProtoData<msg_c2g_building_levelup>()));
        GateHandlers.Answer(handlers, 10104, package => Cancel(s, package.GetProtoData<msg_c2g_cancel_building_levelup>()));
        GateHandlers.Answer(handlers, 10105, package => SpeedUp(s, package.GetProtoData<msg_c2g_building_speed_levelup>()));
        GateHandlers.Answer(handlers, 10106, package => SetPos(s, package.GetProtoData<msg_c2g_set_pos>()));
        GateHandlers.Answer(handlers, 10108, package => Completed(s, package.GetProtoData<msg_c2g_building_levelup_completed>()));
        GateHandlers.Answer(handlers, 10109, package => SelectHeroes(s, package.GetProtoData<msg_c2g_building_select_hero>()));
    }

    private static TableInfo Buildings
    {
        get { return GameData.Table("buildings"); }
    }

    /// <summary>A new building stands under construction (its level-up time is its creation time) once the base's
    /// level, the count the common table allows, a free builder and its cost allow it.</summary>
    private static msg_g2c_create_build Create(PlayerState s, msg_c2g_create_build request)
    {
        msg_g2c_create_build reply = new msg_g2c_create_build();
        reply.guid = s.Guid;
        reply.serialNum = request.serialNum;
        int dataId = (int)request.dataid;
        int buildType = Buildings.HasId(dataId) ? Buildings.GetInt(dataId, "buildtype") : -1;
        if (buildType < 0 || BaseLevel(s) < Buildings.GetIntArray(dataId, "baselvl")[0])
            reply.result = msg_g2c_create_build.status.err_need_base_lev;
        else if (s.Buildings.FindAll(b => Buildings.GetInt(b.DataId, "buildtype") == buildType).Count >= GameData.Table("common").GetInt(BaseDataId(s), buildType.ToString()))
            reply.result = msg_g2c_create_build.status.err_num_limit;
        else if (!HasFreeBuilder(s) || !Pay(s, dataId))
            reply.result = msg_g2c_create_build.status.failed;
        else
        {
            PlayerState.Building building = s.AddBuilding(dataId, request.posx, request.posy);
            building.CreateTime = PlayerState.Now();
            building.LevelUpTime = building.CreateTime;
            reply.result = msg_g2c_create_build.status.success;
            reply.buildId = (uint)building.Id;
        }
        Server.Log("create building {0}: {1}", dataId, reply.result);
        reply.nextBuildId = s.NextBuildingId;
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Only an obstacle is removed: its move cost is paid (the shortfall in diamonds) and its gain taken.</summary>
    private static msg_g2c_destroy_build Destroy(PlayerState s, msg_c2g_destroy_build request)
    {
        msg_g2c_destroy_build reply = new msg_g2c_destroy_build();
        reply.guid = s.Guid;
        reply.buildId = request.buildId;
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        if (building == null || Buildings.GetInt(building.DataId, "type") != (int)MapBuildingType.Obstacle)
            reply.result = msg_g2c_destroy_build.status.err_not_find;
        else if (!PayColumns(s, Buildings, building.DataId, "movecosttype", "movecostamount"))
            reply.result = msg_g2c_destroy_build.status.failed;
        else
        {
            int[] types = Buildings.GetIntArray(building.DataId, "movegaintype");
            int[] amounts = Buildings.GetIntArray(building.DataId, "movegainamount");
            for (int i = 0; i < types.Length && types[i] >= 0; i++)
                s.Money[types[i]] += (uint)amounts[i];
            s.Buildings.Remove(building);
            reply.result = msg_g2c_destroy_build.status.success;
        }
        Server.Log("remove building {0}: {1}", request.buildId, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>
    /// With the base at the level that the next level's baselvl asks, a timed upgrade takes a free builder and the next
    /// level's cost (the shortfall in diamonds) and starts its timer; an upgrade at once costs the next level's diamonds
    /// and raises the level now.
    /// </summary>
    private static msg_g2c_building_levelup LevelUp(PlayerState s, msg_c2g_building_levelup request)
    {
        msg_g2c_building_levelup reply = new msg_g2c_building_levelup();
        reply.guid = s.Guid;
        reply.buildId = request.buildId;
        reply.is_immediately = request.is_immediately;
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        reply.result = msg_g2c_building_levelup.status.failed;
        if (building == null || !Buildings.HasId(building.DataId + 1))
            reply.result = msg_g2c_building_levelup.status.err_not_find;
        else if (BaseLevel(s) < Buildings.GetIntArray(building.DataId + 1, "baselvl")[0])
            reply.result = msg_g2c_building_levelup.status.err_need_base_lev;
        else if (building.LevelUpTime == 0 && request.is_immediately == 1)
        {
            if (s.Pay(PlayerState.kDiamond, Buildings.GetInt(building.DataId + 1, "diamondcost")))
            {
                building.DataId++;
                reply.result = msg_g2c_building_levelup.status.success;
            }
        }
        else if (building.LevelUpTime == 0 && HasFreeBuilder(s) && Pay(s, building.DataId + 1))
        {
            building.LevelUpTime = PlayerState.Now();
            reply.result = msg_g2c_building_levelup.status.success;
        }
        Server.Log("level up building {0} (at once: {1}): {2}", request.buildId, request.is_immediately, reply.result);
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>A stop gives back RestoreRate of what the construction or the upgrade cost; a stopped construction
    /// takes the building away.</summary>
    private static msg_g2c_cancel_building_levelup Cancel(PlayerState s, msg_c2g_cancel_building_levelup request)
    {
        msg_g2c_cancel_building_levelup reply = new msg_g2c_cancel_building_levelup();
        reply.buildId = request.buildId;
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        reply.result = msg_g2c_cancel_building_levelup.status.failed;
        if (building != null && building.LevelUpTime > 0)
        {
            bool constructing = building.LevelUpTime == building.CreateTime;
            int costRow = constructing ? building.DataId : building.DataId + 1;
            float rate = Common.Base.Singleton<GlobalConfig>.GetInstance().RestoreRate;
            int[] types = Buildings.GetIntArray(costRow, "upgradecosttype");
            int[] amounts = Buildings.GetIntArray(costRow, "upgradecostnumber");
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] >= 0)
                    s.Money[types[i]] += (uint)(amounts[i] * rate);
            }
            building.LevelUpTime = 0;
            if (constructing)
                s.Buildings.Remove(building);
            reply.result = msg_g2c_cancel_building_levelup.status.ok;
        }
        Server.Log("cancel building {0}: {1}", request.buildId, reply.result);
        reply.money.AddRange(s.Money);
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>Finishing now costs the diamonds that the time left stands for.</summary>
    private static msg_g2c_building_speed_levelup SpeedUp(PlayerState s, msg_c2g_building_speed_levelup request)
    {
        msg_g2c_building_speed_levelup reply = new msg_g2c_building_speed_levelup();
        reply.buildId = request.buildId;
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        reply.result = msg_g2c_building_speed_levelup.status.failed;
        if (building != null && building.LevelUpTime > 0)
        {
            long left = (long)building.LevelUpTime + RequireTime(building) - (long)PlayerState.Now();
            if (s.Pay(PlayerState.kDiamond, GameData.Diamonds("time", (left + 999) / 1000)))
            {
                Finish(building);
                reply.result = msg_g2c_building_speed_levelup.status.ok;
            }
        }
        Server.Log("speed up building {0}: {1}", request.buildId, reply.result);
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The client says the time is up; the server agrees when its own clock does too (a second's grace).</summary>
    private static msg_g2c_building_levelup_completed Completed(PlayerState s, msg_c2g_building_levelup_completed request)
    {
        msg_g2c_building_levelup_completed reply = new msg_g2c_building_levelup_completed();
        reply.buildId = request.buildId;
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        reply.result = msg_g2c_building_levelup_completed.status.failed;
        if (building != null && building.LevelUpTime > 0 && (long)building.LevelUpTime + RequireTime(building) <= (long)PlayerState.Now() + 1000)
        {
            Finish(building);
            reply.result = msg_g2c_building_levelup_completed.status.ok;
        }
        Server.Log("building {0} level up completed: {1}", request.buildId, reply.result);
        reply.money.AddRange(s.Money);
        reply.money_bound.AddRange(s.MoneyBound);
        reply.user_level = s.Level;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    private static msg_g2c_set_pos SetPos(PlayerState s, msg_c2g_set_pos request)
    {
        PlayerState.Building building = s.FindBuilding((int)request.buildId);
        if (building != null)
        {
            building.PosX = request.posX;
            building.PosY = request.posY;
        }
        Server.Log("building {0} moved to {1},{2}", request.buildId, request.posX, request.posY);
        msg_g2c_set_pos reply = new msg_g2c_set_pos();
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    /// <summary>The heroes named defend the barracks, up to its level's hero slots; the others it had stand down.</summary>
    private static msg_g2c_building_select_hero SelectHeroes(PlayerState s, msg_c2g_building_select_hero request)
    {
        msg_g2c_building_select_hero reply = new msg_g2c_building_select_hero();
        PlayerState.Building barracks = s.FindBuilding((int)request.buildId);
        bool ok = barracks != null && Buildings.GetInt(barracks.DataId, "buildtype") == (int)MapBuildingCreateableType.BingYing
            && request.heroId.Count <= Buildings.GetIntArray(barracks.DataId, "heroslots")[0]
            && request.heroId.TrueForAll(id => s.Heroes.Exists(h => h.Id == id));
        if (ok)
        {
            foreach (PlayerState.Hero hero in s.Heroes)
            {
                if (request.heroId.Contains((uint)hero.Id))
                {
                    hero.DefenceBarrackId = barracks.Id;
                    hero.DefencePos = barracks.Id;
                }
                else if (hero.DefenceBarrackId == barracks.Id)
                {
                    hero.DefenceBarrackId = 100000;
                    hero.DefencePos = 100000;
                }
            }
        }
        reply.result = ok ? 0u : 1u;
        Server.Log("barracks {0} defended by {1} heroes: {2}", request.buildId, request.heroId.Count, reply.result);
        return reply;
    }

    /// <summary>A construction ends at its level; an upgrade ends one level up.</summary>
    private static void Finish(PlayerState.Building building)
    {
        if (building.LevelUpTime != building.CreateTime)
            building.DataId++;
        building.LevelUpTime = 0;
    }

    /// <summary>Milliseconds: a construction takes its own row's time, an upgrade the next level's.</summary>
    private static long RequireTime(PlayerState.Building building)
    {
        return Buildings.GetInt(building.LevelUpTime == building.CreateTime ? building.DataId : building.DataId + 1, "requiretime");
    }

    private static bool HasFreeBuilder(PlayerState s)
    {
        return s.Buildings.FindAll(b => b.LevelUpTime > 0).Count < Common.Base.Singleton<GlobalConfig>.GetInstance().WorkerCount;
    }

    private static int BaseDataId(PlayerState s)
    {
        return s.Buildings.Find(b => Buildings.GetInt(b.DataId, "type") == (int)MapBuildingType.Base).DataId;
    }

    private static int BaseLevel(PlayerState s)
    {
        return Buildings.GetInt(BaseDataId(s), "level");
    }

    private static bool Pay(PlayerState s, int dataId)
    {
        return PayColumns(s, Buildings, dataId, "upgradecosttype", "upgradecostnumber");
    }

    /// <summary>Pays a table row's cost.</summary>
    public static bool PayColumns(PlayerState s, TableInfo table, int dataId, string typeColumn, string amountColumn)
    {
        return PayShort(s, table.GetIntArray(dataId, typeColumn), table.GetIntArray(dataId, amountColumn));
    }

    /// <summary>Pays each amount of its money kind (none for a kind of -1): what the player lacks of a resource is paid
    /// in diamonds, as the client offers; nothing is paid when the diamonds don't reach.</summary>
    public static bool PayShort(PlayerState s, int[] types, int[] amounts)
    {
        int diamonds = 0;
        for (int i = 0; i < types.Length; i++)
        {
            if (types[i] >= 0 && s.Money[types[i]] < amounts[i])
                diamonds += GameData.Diamonds(GameData.DiamondColumn(types[i]), amounts[i] - s.Money[types[i]]);
        }
        if (diamonds > s.Money[PlayerState.kDiamond])
            return false;
        s.Money[PlayerState.kDiamond] -= (uint)diamonds;
        for (int i = 0; i < types.Length; i++)
        {
            if (types[i] >= 0)
                s.Money[types[i]] = s.Money[types[i]] > amounts[i] ? s.Money[types[i]] - (uint)amounts[i] : 0;
        }
        return true;
    }
}
