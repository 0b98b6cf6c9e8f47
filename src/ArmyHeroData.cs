/*
 * Holds one hero unit's table settings and runtime state. InitById fills it from the heroes table:
 * the level comes from digits of the data id, and most columns are read from the level-1 row.
 * Triggered talents are grouped by trigger type in a private dictionary, and each added talent
 * immediately preloads its sound, effect, skill and summon assets into the ResourcePreCacheManager
 * pools as inactive instances. Soldier capacity is the command value divided by the soldier's
 * NeedCommander, and setting the current count broadcasts SOLDIER_NUMBER_CHANGE.
 * CheckIfUpGradeEnable combines level, talent level and grade against caps from the tables and
 * ArmyHeroManager.
 */
using UnityEngine;
using Common.Base;
using Common.Utils;
using System.Collections.Generic;

[System.Serializable]
public class ArmyHeroData : HeroData
{
    /// <summary>
    /// Row id of the level-1 entry for this hero, computed in InitById as the data id rounded down
    /// to the hundred plus 1; e.g. 10010105 gives 10010101. All static column lookups use this id
    /// rather than heroID.
    /// </summary>
    private int fisrtLevelHeroID; //真实的兵种ID
    public bool ifInDefence;//是否防守
    public bool ifInBattle;//是否出战
    public string remark;//兵种描述
    public int sampleid;//样例兵ID
    public int grade;//英雄品质 5钻6木7银8铜

    public int type;//1骑兵2步兵3弓兵4团队治疗5无下限6医疗机7底牌_兵8火枪兵9奶牛10城门11焊机12底盘13轮子14发动文 15忍者



    public int command;//指挥官值
    /// <summary>
    /// Set in InitById to the table's soliderid plus (level - 1), so each hero level maps to the
    /// next soldier id; GetTotalSoldierNumber looks this id up in SoldiersManager.
    /// </summary>
    public int soliderid; //后7位表示该类型英雄下可造的小兵
    public int soliderCarryCeiling;

    public int upgradecostGoldNumber;//升级需要的金币数量
    public int[] upgradecostItemsTypes;//升级需要的道具种类
    public int[] upgradecostItemsNumber;//升级需要的道具的数量

    public int recruitmentcost;//招募需要分解币种类 (EFCoinType)
    public int recruitmentcostnumber;//招募需要分解币的数量 

    public int upgradecostheronum; //升级所需数量
    public int upgradecostheroid;  //升级所需兵种

    public int upLevelCostExp;     //兵种升级需要的经验
    public int requirebaselvl;     //兵营升级到某级后解锁可升级满级该兵种的能力

    public int selectivetype;

    public int[] lvlquality;

    public int[] positiveTalent;//天赋 personality
    /// <summary>
    /// CheckIfUpGradeEnable compares this against the talent table's maxlv for talentID; guide
    /// heroes are set straight to that cap.
    /// </summary>
    public int talentCurrentLv;//天赋等级，0为没开启 表内从1开始
    /// <summary>
    /// Overwritten by InitById from the two characters at index 6 of the data id's decimal text, so
    /// data ids need at least eight digits.
    /// </summary>
    public int level = 1;//英雄等级

    public int currentPower; //当前带兵数
    public int recovertm; //冷却时间
    public ulong trainingtime;  //开始冷却的时间
    private int commandid;//指挥官值id
    public int GoOutOrder;

    public string Stroy;
    public string Access;//获取途径

    public int SoulReturn;//退回魂珠数量
    public int skillstoneid;    //提升技能所需碎片id
    public int skillstonenum;   //提升技能所需碎片数量
    public int maxlv;
    public string headIcon_rect;  //英雄头像
    public string headIcon_square; //英雄头像方形
    public string fullIcon;  //英雄全身图
    public int unlockPhoto; //解锁头像id

    /// <summary>
    /// Per-stat coefficients read from the level-1 row (atka, defa, lifea, maga) and passed with
    /// the full heroID to Util.GetCoefficientConversionResult to compute this level's attack,
    /// defense, life and magic resistance.
    /// </summary>
    public HeroGrowthFactor growthFactors = new HeroGrowthFactor();
    /// <summary>
    /// Stays -1 until ArmyHeroManager sets it; that manager stores 100000 for heroes not defending,
    /// and GetDefenceHeroInfosByPos groups heroes by this value.
    /// </summary>
    public long defenceBarrackId = -1;
    public long defencePos = -1;

    /// <summary>
    /// Talents keyed by trigger type. AddTalentForTrigger appends to it, and GetTalentsForTrigger
    /// hands out this same dictionary, so callers see and can change the live lists.
    /// </summary>
    private Dictionary<TalentTriggerType, List<TalentData>> mTalentForTrigger = new Dictionary<TalentTriggerType, List<TalentData>>();

    /// <summary>
    /// 获取天赋
    /// </summary>
    /// <returns></returns>
    public Dictionary<TalentTriggerType, List<TalentData>> GetTalentsForTrigger()
    {
        return mTalentForTrigger;
    }

    /// <summary>
    /// 添加触发型天赋
    /// </summary>
    public void AddTalentForTrigger(TalentTriggerType type, int talent, int talentLevel, ArmyData ownerArmyData)
    {
        // Non-positive talent ids are ignored, so no TalentData is created and nothing is
        // preloaded.
        if (talent <= 0)
        {
            return;
        }

        // An existing key whose list is null gets a fresh list before the talent is appended; a
        // new key gets a one-element list. Adding the same talent twice appends a second entry
        // rather than merging.
        if (mTalentForTrigger.ContainsKey(type))
        {
            if (mTalentForTrigger[type] == null)
            {
                mTalentForTrigger[type] = new List<TalentData>();
            }
            TalentData talentData = new TalentData();
            talentData.InitTalentData(talent, talentLevel, ownerArmyData);
            mTalentForTrigger[type].Add(talentData);

            // Assets are preloaded as each talent is added, so prefab instantiation happens here
            // and not when the talent later triggers.
            PreCacheResource(talentData);
        }
        else
        {
            TalentData talentData = new TalentData();
            talentData.InitTalentData(talent, talentLevel, ownerArmyData);

            List<TalentData> talentDatas = new List<TalentData>();
            talentDatas.Add(talentData);
            mTalentForTrigger.Add(type, talentDatas);

            PreCacheResource(talentData);
        }
    }

    /// <summary>
    /// Reads the effects, sound and haloeffect columns for the given skill id. An effects or halo
    /// value that is empty or "-1" is skipped, while the sound name goes to AddAudioClipCache
    /// without a check.
    /// </summary>
    public static void PreCacheNormalSkillResource(int skillID)
    {
        string effectsStr = TableDataManager.GetInstance().skillsTable.GetString(skillID, "effects");
        string sound = TableDataManager.GetInstance().skillsTable.GetString(skillID, "sound");
        string halo = TableDataManager.GetInstance().skillsTable.GetString(skillID, "haloeffect");

        if (effectsStr.Length > 0 && effectsStr != "-1")
        {
            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddSkillGameObjectCache("Prefab/Skills/" + effectsStr);
        }

        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(sound);

        if (halo.Length > 0 && halo != "-1")
        {
            string path = "Prefab/Skills/halo/" + halo;
            // Loads the halo prefab once, then registers nine inactive clones under the same path
            // so the pool has nine instances ready.
            GameObject temp = Util.LoadResource<GameObject>(path);
            for (int i = 0; i < 9; i++)
            {
                GameObject obj = Object.Instantiate(temp) as GameObject;
                obj.SetActive(false);

                MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(path, obj);
            }
        }
    }

    /// <summary>
    /// 预缓冲特效和音效
    /// </summary>
    private void PreCacheResource(TalentData data)
    {
        // 特效缓冲
        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(data.TriggerSoundName);
        // Trigger effects load from Prefab/Effects and get eight inactive pooled clones; an empty
        // or "-1" name skips loading.
        if (data.TriggerEffectName.Length > 0 && data.TriggerEffectName != "-1")
        {
            string path = "Prefab/Effects/" + data.TriggerEffectName;
            GameObject temp = Util.LoadResource<GameObject>(path);
            for (int i = 0; i < 8; i++)
            {
                GameObject obj = Object.Instantiate(temp) as GameObject;
                obj.SetActive(false);
                MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(path, obj);
            }
        }

        // 技能缓冲
        if (data.TriggerSkillID > 0)
        {
            // The preloaded skill is offset by talent level: TriggerSkillID 3000 at TalentLevel 3
            // preloads skill 3002.
            int preCacheSkillID = data.TriggerSkillID + data.TalentLevel - 1;

            PreCacheNormalSkillResource(preCacheSkillID);
        }

        // 召唤单位
        if (data.SummonData != null && data.SummonData.effects.Length > 0 && data.SummonData.effects != "-1")
        {
            // Summon effects load from Prefab/Skills rather than Prefab/Effects, again with eight
            // inactive pooled clones.
            string path = "Prefab/Skills/" + data.SummonData.effects;
            GameObject temp = Util.LoadResource<GameObject>(path);
            for (int i = 0; i < 8; i++)
            {
                GameObject obj = Object.Instantiate(temp) as GameObject;
                obj.SetActive(false);
                MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(path, obj);
            }
        }
    }

    public int GetfisrtLevelHeroID()
    {
        return fisrtLevelHeroID;
    }

    public override int GetTotalSoldierNumber()
    {
        // Capacity is command integer-divided by the soldier's NeedCommander, so a remainder is
        // dropped: command 100 with NeedCommander 3 gives 33.
        int needCommander = SoldiersManager.GetInstance().GetSoldier(soliderid).NeedCommander;
        return command / needCommander;
    }

    public override int GetCurSoldierCount()
    {
        return currentsoliderNumber;
    }

    public void SetCurSoliderCount(int count)
    {
        currentsoliderNumber = count;
        // The count is stored before the broadcast so listeners read the new value; the payload is
        // heroID, the data id, not the instance id.
        Messenger.Broadcast<object>("SOLDIER_NUMBER_CHANGE", heroID);
    }

    /// <summary>
    /// 检测英雄是否够条件升级
    /// </summary>
    /// <returns></returns>
    public bool CheckIfUpGradeEnable()
    {
        bool result = false;
        bool ifLevelEnable = false;
        ifLevelEnable = (this.level == this.maxlv);

        int TalentMaxLevel = TableDataManager.GetInstance().talentTable.GetInt(talentID, "maxlv");
        bool ifTalentEnable = false;
        ifTalentEnable = TalentMaxLevel == talentCurrentLv;

        bool ifGradeEnable = false;
        ifGradeEnable = (grade < ArmyHeroManager.GetInstance().maxHeroGrade);


        // Upgrade needs all three conditions: level equals maxlv, talent level equals the talent
        // cap, and grade is below ArmyHeroManager.maxHeroGrade. E.g. level 30 of 30, talent 5 of 5
        // and grade 5 give true; the same hero at grade 6 gives false.
        result = (!ifLevelEnable || !ifTalentEnable || !ifGradeEnable) ? false : true;
        return result;
    }

    /// <summary>
    ///  兵种升级至某级后开放英雄升级上限
    /// </summary>
    /// <returns></returns>
    public int GetUpLevelLimitLv()
    {
        return maxlv;
    }

    /// <summary>
    /// 天赋技能升级上限
    /// </summary>
    /// <returns></returns>
    public int GetUpSkillLimit()
    {
        // Reads the talent table on every call; SetGuideFaleData uses it to put guide heroes at
        // their talent cap.
        return TableDataManager.GetInstance().talentTable.GetInt(talentID, "maxlv");
    }

    public override void InitById(int Id, int iDataId)
    {
        // id is the instance id the caller passes in, and heroID keeps the full data id, which the
        // stat calculations below use for the current level.
        this.id = Id;
        this.heroID = iDataId;
        fisrtLevelHeroID = (iDataId / 100) * 100+1;
        TableInfo heroTable = TableDataManager.GetInstance().heroesTable;
        // If the heroes table is null, only id, heroID and fisrtLevelHeroID are set and every
        // other field keeps its previous value.
        if (heroTable != null)
        {
            // Takes two characters from index 6 of the data id: 10010105 yields "05", so level 5.
            this.level = int.Parse(iDataId.ToString().Substring(6,2));
            this.name = heroTable.GetString(fisrtLevelHeroID, "name");
            this.remark = heroTable.GetString(fisrtLevelHeroID, "remark");
            this.grade = heroTable.GetInt(fisrtLevelHeroID, "grade");
            this.type = heroTable.GetInt(fisrtLevelHeroID, "type");
            this.moveAI.MoveSpeed = heroTable.GetInt(fisrtLevelHeroID, "movespeed");
            // An attacktypes value of 1 means physical damage; every other value becomes magic.
            this.damage.Type = heroTable.GetInt(fisrtLevelHeroID, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
            this.selectivetype = heroTable.GetInt(fisrtLevelHeroID, "selectivetype");
            this.attack.arange = heroTable.GetInt(fisrtLevelHeroID, "attackrange");
            this.attack.ainterval = heroTable.GetInt(fisrtLevelHeroID, "attacktime");
            this.headIcon_rect = heroTable.GetString(fisrtLevelHeroID, "portrait");
            this.headIcon_square = heroTable.GetString(fisrtLevelHeroID, "fighthead");
            this.fullIcon = heroTable.GetString(fisrtLevelHeroID, "bigphoto");

            this.searchEnemy.MinSearchRange = 0;

            growthFactors.attackfactor = heroTable.GetFloat(fisrtLevelHeroID, "atka");
            this.damage.FightObjectTypeOfOwner = FightObjectType.HERO_SOLDIER;
            // Each stat is computed from the full heroID with the factor read from the level-1
            // row, so the level changes the result while the factor stays per hero.
            this.damage.baseDamage = (int)Util.GetCoefficientConversionResult(heroTable, heroID, growthFactors.attackfactor, 0, "attack", "int");

            growthFactors.defencefactor = heroTable.GetFloat(fisrtLevelHeroID, "defa");
            this.damage.guard = (int)Util.GetCoefficientConversionResult(heroTable, heroID, growthFactors.defencefactor, 0, "defense", "int");

            growthFactors.lifefactor = heroTable.GetFloat(fisrtLevelHeroID, "lifea");
            this.attackable.hp = (int)Util.GetCoefficientConversionResult(heroTable, heroID, growthFactors.lifefactor, 0, "life", "int");

            growthFactors.MagicDamageFactor = heroTable.GetFloat(fisrtLevelHeroID, "maga");
            this.damage.magicalDamageDec = (float)Util.GetCoefficientConversionResult(heroTable, heroID, growthFactors.MagicDamageFactor, 0, "magicresistance", "float");

            //加成
            int[] types = heroTable.GetIntArray(fisrtLevelHeroID, "refraintype");
            int[] values = heroTable.GetIntArray(fisrtLevelHeroID, "refrainvalue");
            // The bonus map is cleared and refilled. Reading stops at the first non-positive type,
            // and each value is divided by 1000, so 250 becomes 0.25.
            damage.AttackIncreaseParameter.Clear();
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] <= 0)
                {
                    break;
                }
                damage.AttackIncreaseParameter.Add(types[i], values[i] / 1000.0f);
            }

            //减成
            int[] decTypes = heroTable.GetIntArray(fisrtLevelHeroID, "byrefraintype");
            int[] decvalues = heroTable.GetIntArray(fisrtLevelHeroID, "byrefrainvalue");
            // The reduction map follows the same rule: it stops at the first non-positive type and
            // scales values by 1/1000.
            damage.AttackDecreaseParameter.Clear();
            for (int j = 0; j < decTypes.Length; j++)
            {
                if (decTypes[j] <= 0)
                {
                    break;
                }
                damage.AttackDecreaseParameter.Add(decTypes[j], decvalues[j] / 1000.0f);
            }

            this.positiveTalent = heroTable.GetIntArray(fisrtLevelHeroID, "special");
            this.talentID = heroTable.GetInt(fisrtLevelHeroID, "talent");
            this.lvlquality = heroTable.GetIntArray(fisrtLevelHeroID, "lvlquality");
            this.soliderid = heroTable.GetInt(fisrtLevelHeroID, "soliderid");
            // Level 1 uses the table's soldier id itself and level 5 uses that id plus 4.
            this.soliderid = this.soliderid + ( level - 1 );
            this.attack.bIsAir = heroTable.GetInt(fisrtLevelHeroID, "airtroop") > 0 ? true : false;
            this.attack.bCanAttackAir = heroTable.GetInt(fisrtLevelHeroID, "airtarget") > 0 ? true : false;

            int[] ints = heroTable.GetIntArray(fisrtLevelHeroID, "attackfirst");
            // Attack priorities are rebuilt from scratch and stop at the first non-positive entry,
            // so trailing zeros in the column are dropped.
            this.attack.AttackPriors.Clear();
            for (int i = 0; i < ints.Length; i++)
            {
                if (ints[i] <= 0)
                {
                    break;
                }
                this.attack.AttackPriors.Add(ints[i]);
            }

            this.attack.AttackPriorRange = heroTable.GetInt(fisrtLevelHeroID, "attackfirstrange");

            this.modelID = heroTable.GetInt(fisrtLevelHeroID, "modelid");
            // modelID has to be assigned first because InitFromModelTable receives it.
            InitFromModelTable(this.modelID);

            this.commandid = heroTable.GetInt(fisrtLevelHeroID, "commandid");
            // Command comes from column "lvl" plus the level of the command row, e.g. lvl5 at
            // level 5, and feeds GetTotalSoldierNumber.
            this.command = TableDataManager.GetInstance().commandTable.GetInt(commandid, "lvl" + level);

            // Only grades below 6 read next-grade upgrade costs from the row 100 higher; at higher
            // grades these fields keep their previous values.
            if (grade < 6)
            {
                //获取下一级（即突破到下一级星级）所需要的物品
                this.upgradecostGoldNumber = heroTable.GetInt(fisrtLevelHeroID + 100, "upgradecostgold");
                this.upgradecostItemsTypes = heroTable.GetIntArray(fisrtLevelHeroID + 100, "upgradecostitemtype");
                this.upgradecostItemsNumber = heroTable.GetIntArray(fisrtLevelHeroID + 100, "upgradecostitemamount");
                this.upgradecostheroid = heroTable.GetInt(fisrtLevelHeroID + 100, "upgradecostheroid");
                this.upgradecostheronum = heroTable.GetInt(fisrtLevelHeroID + 100, "upgradecostheronum");
            }

            // maxlv must be read before the experience check below, which compares the level
            // against it.
            this.maxlv = heroTable.GetInt(fisrtLevelHeroID, "maxlv");

            // The cost of the next level comes from uplevelid row level + 1, column "q" plus grade
            // (q5 for grade 5). At or above maxlv the cost is 0.
            if (level < maxlv)
            {
                this.upLevelCostExp = TableDataManager.GetInstance().uplevelid.GetInt(this.level + 1, string.Format("q{0}", this.grade));
            }
            else
            {
                this.upLevelCostExp = 0;
            }

            this.Stroy = heroTable.GetString(fisrtLevelHeroID, "story");
            this.Access = heroTable.GetString(fisrtLevelHeroID, "access");

            this.skillstoneid = heroTable.GetInt(fisrtLevelHeroID, "skillstoneid");
            this.skillstonenum = heroTable.GetInt(fisrtLevelHeroID, "skillstonenum");
            this.unlockPhoto = heroTable.GetInt(fisrtLevelHeroID, "userheadid");
        }
    }
}
