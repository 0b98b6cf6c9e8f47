using System;
using UnityEngine;

/// <summary>
/// 士兵数据. A soldier line has one table row per level, laid out one after another from its
/// level-one row (LevelOneID), so level n is row LevelOneID + n - 1, as for heroes.
/// </summary>
[Serializable]
public class SoldierData : HeroData
{
    public int LevelOneID;
    public int level = 1;
    public string headIcon = string.Empty;
    /// <summary>指挥值：how much of a hero's command one soldier takes.</summary>
    public int NeedCommander = 1;
    /// <summary>训练花费，grows by costgrowth per level above 1.</summary>
    public int creatcost;
    public int costgrowth;
    /// <summary>升级所需时间 (ms) to the next level.</summary>
    public int upgradingtime;
    /// <summary>升级开始的服务器时间; 0 when not upgrading.</summary>
    public ulong upLevelStartTime;
    /// <summary>兵种未解锁.</summary>
    public bool IsUpLevellock;
    /// <summary>已升到当前允许的最高等级.</summary>
    public bool IsUpLevelToNowMax;

    public void InitById(int iId, int iLevelOneID, int iLevel)
    {
        id = iId;
        LevelOneID = iLevelOneID;
        level = iLevel;
        heroID = iLevelOneID + iLevel - 1;
        TableInfo table = TableDataManager.GetInstance().soldiersTable;
        if (table == null || !table.HasId(LevelOneID))
        {
            return;
        }
        name = table.GetString(LevelOneID, "name");
        headIcon = table.GetString(LevelOneID, "icon");
        Desc = table.GetString(LevelOneID, "remark");
        moveAI.MoveSpeed = table.GetInt(LevelOneID, "movespeed");
        attack.arange = table.GetInt(LevelOneID, "attackrange");
        attack.ainterval = table.GetInt(LevelOneID, "attacktime");
        attack.bIsAir = table.GetInt(LevelOneID, "airtroop") > 0;
        attack.bCanAttackAir = table.GetInt(LevelOneID, "airtarget") > 0;
        damage.Type = table.GetInt(LevelOneID, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
        damage.FightObjectTypeOfOwner = FightObjectType.HERO_SOLDIER;
        damage.baseDamage = (int)Util.GetCoefficientConversionResult(table, heroID, table.GetFloat(LevelOneID, "atka"), 0, "attack", "int");
        damage.guard = (int)Util.GetCoefficientConversionResult(table, heroID, table.GetFloat(LevelOneID, "defa"), 0, "defense", "int");
        damage.magicalDamageDec = (float)Util.GetCoefficientConversionResult(table, heroID, table.GetFloat(LevelOneID, "maga"), 0, "magicresistance", "float");
        attackable.hp = (int)Util.GetCoefficientConversionResult(table, heroID, table.GetFloat(LevelOneID, "lifea"), 0, "life", "int");
        NeedCommander = table.GetInt(LevelOneID, "needcommander");
        creatcost = table.GetInt(LevelOneID, "creatcost");
        costgrowth = table.GetInt(LevelOneID, "costgrowth");
        upgradingtime = table.GetInt(LevelOneID, "requiretime");
        modelID = table.GetInt(LevelOneID, "modelid");
        InitFromModelTable(modelID);
    }

    /// <summary>
    /// 升级加速所需钻石：the time still to run (the whole upgrade time when not started), priced
    /// per second by the diamond table.
    /// </summary>
    public int GetLevelUpSpeedUpNeedDiamondNumber()
    {
        ulong left = (ulong)upgradingtime;
        if (upLevelStartTime > 0)
        {
            ulong now = ServerTimer.GetInstance().GetServerTime();
            ulong passed = now > upLevelStartTime ? now - upLevelStartTime : 0;
            left = passed >= left ? 0 : left - passed;
        }
        int cost = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(left / 1000f), SourceType.Time);
        return cost <= 0 ? 0 : cost;
    }
}
