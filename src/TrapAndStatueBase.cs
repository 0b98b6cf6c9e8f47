/*
 * Holds the table data of a trap or totem building and its combat stats. Ids are decoded by
 * decimal digits: the last two give Quality, the next two give the level, and dataId clears only
 * the last two, so each level is looked up under its own row. InitByDataId fills only display
 * fields, while InitById loads stats, damage, health, upgrade costs and six impact rows.
 * ImpactTarget reads those rows, so InitById must have found the row first. GreaterThan orders
 * instances, and IsMaxLevel reports the upgrade state.
 */
using System;
using System.Text;
using UnityEngine;
using Common.Base;

[Serializable]
public class TrapAndStatueBase : MapBuilding
{
    // 在地图上的唯一Id（只在战斗内部临时使用）

    /// <summary>
    /// 放置总圈子限制 角标产生
    /// </summary>
    public int OnlyId;
    /// <summary>
    /// 是否已经放置
    /// </summary>
    public bool IsSet;
    /// <summary>
    /// 品质
    /// </summary>
    public int Quality;
    /// <summary>
    /// 触发范围
    /// </summary>
    public int TriggerRange;
    /// <summary>
    /// 影响范围
    /// </summary>
    public int EffectRange;
    /// <summary>
    /// 影响目标类型
    /// </summary>
    public DefenseFunctionBuildingEffectTarget EffectTarget;
    /// <summary>
    /// 影响目标类型
    /// </summary>
    public DefenseFunctionBuildingEffectTargetType EffectTargetType;
    /// <summary>
    /// 是否可见
    /// </summary>
    public DefenseFunctionBuildingVisibleType VisibleType;
    /// <summary>
    /// 作用总时长
    /// </summary>
    public int[] Duration;
    /// <summary>
    /// 作用时长
    /// </summary>
    public int Interval;
    /// <summary>
    /// 召唤的兵ID 现在只有图腾
    /// </summary>
    public int[] SummonID;
    /// <summary>
    /// Buff id，长度-1就是0.
    /// </summary>
    public int[] Impacts;
    /// <summary>
    /// UI Icon
    /// </summary>
    public string Icon;
    /// <summary>
    /// 作用体现
    /// </summary>
    public string TriggerEffect;
    /// <summary>
    /// 作用目标ID,便于特效读取
    /// </summary>
    public int Airtrigger;
    /// <summary>
    /// 作用类型
    /// </summary>
    public int Airtarget;
    /// <summary>
    /// 空中效果
    /// </summary>
    public bool bEffectAir;
    /// <summary>
    /// 基础属性
    /// </summary>
    public int[] Life;
    /// <summary>
    /// Read from the gainplayerexp column by InitById.
    /// </summary>
    public int GainplayerExp;
    /// <summary>
    /// 进化资源
    /// </summary>
    public int[] Evolvecost;
    /// <summary>
    ///  殖民坑内图腾和坑的等级限制
    /// </summary>
    public int[] Funcbuildinglv;

    /// <summary>
    /// 升级消耗资源类型
    /// </summary>
    public int[] UpCostresourceType;
    /// <summary>
    /// 升级消耗资源数量
    /// </summary>
    public int [] UpCostresourceAmount;
    /// <summary>
    /// 玩家对图腾，陷阱操作类型
    /// </summary>
    public int[] Delgettype;
    /// <summary>
    /// 图腾，陷阱可出售资源数量
    /// </summary>
    public int [] Delgetnum;
    /// <summary>
    /// 升级钻石消耗
    /// </summary>
    public int UpDiamond;

    /// <summary>
    /// Six rows read from the impact1 to impact6 columns; each row is indexed by Quality.
    /// </summary>
    protected int[][] mImpacts;
    /// <summary>
    /// UI模型缩放比
    /// </summary>
    public int[] mUIModelScale;
    /// <summary>
    /// 描述
    /// </summary>
    public string Desc;
    /// <summary>
    /// ID最高位表示的类型
    /// </summary>
    public int DifferentType;

    public TrapAndStatueBase()
    {
    }

    /// <summary>
    /// 实际等级
    /// </summary>
    public int Level
    {
        get
        {
            // The level digits of the data id, stored in LevelNum by both initialisers.
            return LevelNum;
        }
    }

    /// <summary>
    /// Example: 3020705 gives dataId 3020700, LevelNum 7 and Quality 5. Only the name, icon,
    /// description and DifferentType are read.
    /// </summary>
    public void InitByDataId(int idataId)
    {
        dataId = (idataId / 100) * 100;
        LevelNum = idataId %10000/100;
        Quality = (idataId) % 100;
        TableInfo info = Singleton<TableDataManager>.GetInstance().triggerTable;
        Icon = info.GetString(dataId, "listpic");
        Name = info.GetString(dataId, "name");
        Desc = info.GetString(dataId, "represent");
        DifferentType = Util.GetHighestBitOfPitfallOrTotemID(dataId);
    }
    /// <summary>
    /// 根据ID和数值进行初始化
    /// </summary>
    /// <param name="iDataId">IData identifier.</param>
    public override void InitById(int iBuildingId, int iDataId)
    {
        // InitById does not set Quality, so the Quality-indexed arrays below use whatever value
        // the instance already holds (0 by default).
        OnlyId = iBuildingId;
        id = iBuildingId;
        dataId = (iDataId / 100) * 100;
        DifferentType = Util.GetHighestBitOfPitfallOrTotemID(iDataId);
        LevelNum = iDataId %10000 / 100;
        TableInfo info = Singleton<TableDataManager>.GetInstance().triggerTable;
        // Presence and all reads use the truncated dataId; if it is absent every stat keeps its
        // previous value.
        if (info != null && info.HasId(dataId))
        {
            Name = info.GetString(dataId, "name");
            TriggerRange = info.GetInt(dataId, "triggerrange");
            EffectRange = info.GetInt(dataId, "range");
            EffectTarget = (DefenseFunctionBuildingEffectTarget)info.GetInt(dataId, "select");
            EffectTargetType = (DefenseFunctionBuildingEffectTargetType)info.GetInt(dataId, "selectivetype");
            VisibleType = (DefenseFunctionBuildingVisibleType)info.GetInt(dataId, "invisible");
            Duration = info.GetIntArray(dataId, "duration");
            SummonID = info.GetIntArray(dataId, "callid");
            Icon = info.GetString(dataId, "listpic");
            TriggerEffect = info.GetString(dataId, "triggereffect");
            Airtrigger = info.GetInt(dataId, "airtrigger");
            Airtarget = info.GetInt(dataId, "airtarget");
            // 攻击
            damage.FightObjectTypeOfOwner = FightObjectType.PITFALL_TOTEM;
            // The attack, defense and life columns are arrays indexed by Quality; a Quality past
            // their end throws IndexOutOfRangeException.
            damage.baseDamage = info.GetIntArray(dataId, "attack")[Quality];
            damage.Type = info.GetInt(dataId, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
            damage.guard = info.GetIntArray(dataId, "defense")[Quality];
            damage.magicalDamageDec = info.GetFloat(dataId, "magicresistance");
            // 生命
            Life = info.GetIntArray(dataId, "life");
            attackable.hp = Life[Quality];
            // 其他
            model = info.GetString(dataId, "model");
            uimodel = info.GetString(dataId, "uimodel");
            uimodelfactor = info.GetIntArray(dataId, "uimodelfactor");
            attackable.heightOffset = info.GetInt(dataId, "heightoffset");
            attackable.HealthHeight = info.GetInt(dataId, "healthheight");
            attackable.attackableRange = info.GetInt(dataId, "attackablerange");
            attackable.scale = info.GetFloat(dataId, "scale");
            BuildingGridSize = info.GetInt(dataId, "floorspace");
            PathGridSize = info.GetInt(dataId, "floorspace1");
            destroyModel = info.GetString(dataId, "damagemodel");
            Funcbuildinglv = info.GetIntArray(dataId, "funcbuildinglv");
            CreateableType = (MapBuildingCreateableType)info.GetInt(dataId, "buildtype");
            GainplayerExp = info.GetInt(dataId, "gainplayerexp");
            SkillPowerReward = info.GetInt(dataId, "destroypoint");
            attackable.hitYOffset = info.GetInt(dataId, "hithight");
            Desc = info.GetString(dataId, "represent");
            represent = info.GetString(dataId, "represent");
            Impacts = info.GetIntArray(dataId, "impact1");
            mUIModelScale = info.GetIntArray(dataId, "scaling");
            Evolvecost = info.GetIntArray(dataId, "evolvecost");
            Delgettype = info.GetIntArray(dataId, "delgettype");
            Delgetnum = info.GetIntArray(dataId, "delgetnum");
            UpCostresourceType = info.GetIntArray(dataId, "upcostresourcetype");
            UpCostresourceAmount = info.GetIntArray(dataId, "upcostresourceamount");
            UpDiamond = info.GetInt(dataId, "updiamond");
            NeedTimeForLevelUP = info.GetInt(dataId, "uptime");
            mImpacts = new int[6][];
            for (int i = 0; i < 6; ++i)
            {
                mImpacts[i] = info.GetIntArray(dataId, string.Format("impact{0}", i + 1));
            }
        }
    }

    /// <summary>
    /// 是否比指定对象更强
    /// </summary>
    /// <returns><c>true</c> if this instance is greater than the specified obj; otherwise, <c>false</c>.</returns>
    public bool GreaterThan(TrapAndStatueBase obj)
    {
        // Higher quality wins, then higher level, then the lower dataId, then the lower OnlyId.
        // Equal OnlyIds also return true, so x.GreaterThan(x) is true. Example: for two quality 3,
        // level 5 items with dataIds 3020500 and 3030500, the first is greater.
        if (Quality > obj.Quality)
        {
            return true;
        }
        else if (Quality == obj.Quality)
        {
            if (Level > obj.Level)
            {
                return true;
            }
            else if (Level < obj.Level)
            {
                return false;
            }
            else
            {
                if (dataId < obj.dataId)
                {
                    return true;
                }
                else if (dataId > obj.dataId)
                {
                    return false;
                }
                else
                {
                    if (OnlyId > obj.OnlyId)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            return false;
        }
    }

    public override int IsMaxLevel
    {
        get
        {
            // The level cap for each quality is the value in config row 100035 plus Quality, e.g.
            // 100037 for quality 2; a non-numeric value makes int.Parse throw.
            int iMaxLevel = int.Parse(Singleton<TableDataManager>.GetInstance().configTable.GetString(100035 + Quality, "value"));

            // dataId + 100 is the row of the next level. The result is 1 when that row exists and
            // LevelNum is below the cap, 2 when it exists but the cap is reached, and 3 when there
            // is no next level. It is stored before it is returned.
            if(Singleton<TableDataManager>.GetInstance().triggerTable.HasId(dataId  + 100))
            {
                if(LevelNum < iMaxLevel)
                {
                    IsMaxLevel = 1;
                }
                else
                {
                    IsMaxLevel = 2;
                }
            }
            else
            {
                ismaxlevel = 3;
            }
            return ismaxlevel;
        }

        set
        {
            ismaxlevel = value;
        }
    }
    public int[][] GetImpacts()
    {
        return mImpacts;
    }

    public void ImpactTarget(GameObject target)
    {
        // A target without an ImpactControllerManager receives no impacts.
        var impactCm = target.GetComponent<ImpactControllerManager>();
        if (impactCm != null)
        {
            // Row i holds one impact id per quality. The first row that is not exactly seven long
            // stops the loop, so the rows after it are skipped.
            for (int i = 0; i < mImpacts.Length; i++)
            {
                if (mImpacts[i].Length != 7)
                {
                    break;
                }
                //小于《=0 表示没有召唤兵增援技能
                if (mImpacts[i][Quality] <= 0)
                {
                    continue;
                }

                ImpactData data = new ImpactData();
                // Impacts are built with Level, the level digits of the data id.
                data.InitById(mImpacts[i][Quality], Level);
                impactCm.AddImpact(data);
            }
        }
    }
}
