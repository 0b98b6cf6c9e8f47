/*
 * Fills a commander hero's combat, display and progression values from its row in the captain
 * table. InitById takes an instance id and a table row id. It sets fields inherited from HeroData
 * (movement, damage, attack, search range, hit points) as well as this class's own fields. It then
 * calls InitFromModelTable with the model id read from the same row. The experience needed for the
 * next step is read from the following row, heroID + 1.
 */
using System;
using UnityEngine;
using Common.Base;
using Common.Utils;

[Serializable]
public class CommanderHeroData : HeroData
{
    public int SkillID;

    public int MinAttackRange;

    public int RecoverTime;

    public string Introduction;

    public string Background;

    public string GetWay;

    /// <summary>
    /// Raw access value and index list, stored as read from the table.
    /// </summary>
    public int access;
    public int[] accessindex;

    public int RebornCostItemID;

    public int RebornCostItemAmount;

    // 是否有此人物
    public bool ifHave;

    // 是否活着
    public bool ifAlive;

    // 是否出征
    public bool ifBattle;

    // 伤亡时间
    public long diedTime;

    public int curExp;

    public int curSkill;

    public int requiredexp;

    public int accumulateexp;

    public string headIcon;
    public string fullIcon; //武将全身像头图标
    public string backIcon;
    public string mailhead;//邮件头像

    public string chosecaptain;//选将

    public string fightIcon;

    /// <summary>
    /// id is the instance id and dataid is the captain table key; every later read uses heroID, so
    /// it is set first. For the damage type, only an attacktypes value equal to Physical gives
    /// physical damage, and any other value becomes Magic.
    /// </summary>
    public override void InitById(int id,int dataid)
    {
        this.id = id;
        this.heroID = dataid;

        name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "name");

        moveAI.MoveSpeed = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "movespeed");

        // 伤害类型
        damage.Type = (DamageType)(Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attacktypes") == (int)DamageType.Physical
                            ? DamageType.Physical : DamageType.Magic);

        // 攻击距离
        attack.arange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attackrange");

        // 攻击速度
        attack.ainterval = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attacktime");

        // The minattackrange column feeds both this search range and MinAttackRange below.
        searchEnemy.MinSearchRange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "minattackrange");

        modelID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "modelid");

        // 伤害值
        damage.baseDamage = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "attack");
        // 防护
        damage.guard = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "defense");

        damage.magicalDamageDec = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "magicresistance");
        // 生命值
        attackable.hp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "life");

        SkillID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "skill");


        // modelID must already be read above, because this call uses it as its key.
        InitFromModelTable(modelID);
        fullIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "captianphoto");
        backIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "bigphoto");
        headIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "portrait");
        fightIcon = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "fighthead");
        chosecaptain = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "chosecaptain");
        mailhead = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "mailhead");
        
        MinAttackRange = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "minattackrange");
        RecoverTime = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "recovertime");
        Introduction = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "introduction");
        Background = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "background");
        GetWay = Singleton<TableDataManager>.GetInstance().captainTable.GetString(heroID, "getway");

        access = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "access");
        accessindex = Singleton<TableDataManager>.GetInstance().captainTable.GetIntArray(heroID, "accessindex");

        RebornCostItemID = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "reborncostitemid");
        RebornCostItemAmount = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "reborncostitemamount");
        // Any positive airtroop or airtarget value counts as true; zero or negative counts as
        // false.
        attack.bIsAir = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "airtroop") > 0;
        attack.bCanAttackAir = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "airtarget") > 0;

        // When heroID % 100 is below 20, requiredexp comes from the next row. For 10105 the
        // remainder is 5, so row 10106 is read; for 10120 the remainder is 20, so requiredexp is
        // 0.
        if (heroID % 100 < 20)
        {
            requiredexp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID + 1, "requiredexp");
        }
        else
        {
            requiredexp = 0;
        }
        accumulateexp = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(heroID, "accumulateexp");
    }
}
