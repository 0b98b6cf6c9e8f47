/*
 * Runs the battle's player-triggered skills, from loading them out of the battle treasure list to
 * applying their effects. SettingSkills fills six slots with skill data built from the treasure
 * list and the skill tables. When a slot is used, AddSkill checks skill power and position, then
 * either queues a delayed area effect or schedules a summoned army. The summoned army is reused
 * from the army cache or created new, and is killed once its duration ends. The data classes read
 * their values from table rows. TalentData builds a summon skill for talents and pre-caches
 * eighteen armies for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Utils;
using System;
using Common.Base;


/// <summary>
/// 超级技能管理，包括军团召唤，火球等范围技术·
/// </summary>
public class SkillManager : Singleton<SkillManager>
{
    /// <summary>
    /// 当前选择并成功释放的技能编号
    /// </summary>
    private int m_CurrentSelectedSkillId = 0;

    private int kMaxSkillNumber = 6; //最大可放的技能个数是6个
    /// <summary>
    /// One entry per skill button; SettingSkills leaves a slot null when the treasure list has no
    /// entry for it or the treasure's kind produces no skill.
    /// </summary>
    private SkillTreasureData[] mSkillDatas = new SkillTreasureData[6];


    public SkillManager()
    {

    }

    /// <summary>
    /// Rebuilds every slot from the current battle treasure list, so it must run after that list is
    /// set and before GetSkills is read for the UI.
    /// </summary>
    public void SettingSkills()
    {
        for (int i = 0; i < mSkillDatas.Length; i++)
        {
            // Slots past the end of the treasure list are cleared below, so old skills from an
            // earlier battle do not stay.
            if (i < TreasureManager.GetInstance().GetBattleTreasureList().Count)
            {
                int dungeonTreasureID
                    = TreasureManager.GetInstance().GetBattleTreasureList()[i];
                TreasureData dungeonTreasureData =
                    TreasureManager.GetInstance().GetATreasureFromListByUType(dungeonTreasureID);
                // The treasure's own quality both picks the skill id out of its skillid array and
                // is passed on as the skill's quality.
                int skill = dungeonTreasureData.skillid[dungeonTreasureData.quality];
                mSkillDatas[i] = MakeSkillData(i, (SkillKind)dungeonTreasureData.type, skill, dungeonTreasureData.quality);
                // MakeSkillData returns null for CAPTAIN_SKILL, and those slots get no power
                // values.
                if (mSkillDatas[i] == null)
                    continue;
                // The row key drops the last two digits of dataId, so for example 1234 reads the
                // row 1200; every level of a treasure shares one base cost and one step cost.
                mSkillDatas[i].SkillNeedPowerBase = TableDataManager.GetInstance().treasureTable.GetInt(dungeonTreasureData.dataId / 100 * 100, "initpoint");
                mSkillDatas[i].SkillNeedPowerAdd = TableDataManager.GetInstance().treasureTable.GetInt(dungeonTreasureData.dataId / 100 * 100, "deltapoint");
            }
            else
            {
                mSkillDatas[i] = null;
            }
        }
    }

    /// <summary>
    /// 制作技能数据
    /// </summary>
    /// <param name="skillType"></param>
    /// <param name="skillID"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static SkillTreasureData MakeSkillData(int id, SkillKind skillType, int skillID, int quality)
    {
        // SummonSkill builds SkillSummonData, CAPTAIN_SKILL returns null, and every other kind
        // builds SkillNormalData. The id is the slot index that later keys the use count and the
        // UI power display.
        switch (skillType)
        {
            case SkillKind.SummonSkill:
                {
                    SkillSummonData skillSummon = new SkillSummonData();
                    skillSummon.InitById(id, skillID, quality);
                    return skillSummon;
                }
            case SkillKind.CAPTAIN_SKILL:
                break;
            default:
                {
                    SkillNormalData skillNormal = new SkillNormalData();
                    skillNormal.InitById(id, skillID, quality);
                    return skillNormal;
                }


        }

        return null;
    }

    public SkillTreasureData[] GetSkills()
    {
        return mSkillDatas;
    }

    /// <summary>
    /// 技能激活，制作技能
    /// </summary>
    /// <param name="vPos"></param>
    /// <param name="skillData"></param>
    public void AddSkill(Vector3 vPos, SkillTreasureData skillData, WhereForClick where = WhereForClick.LAND)
    {
        if (skillData == null)
            return;
        // The cost rises with each use of this slot. For example, base 10, step 5 and two earlier
        // uses give a cost of 10 + 2*5 = 20.
        int skillNeedPower = skillData.SkillNeedPowerBase + FightSkillPowerManager.GetInstance().GetSkillUseCount(skillData.Id) * skillData.SkillNeedPowerAdd;
        //判断技能COST是否足够
        if (FightSkillPowerManager.GetInstance().GetCurSkillPower() < skillNeedPower)
        {
            AlertMessage.GetInstance().ShowAlert(Lang.GetUIString(213701), MessageAlertType.CENTRE);
            return;
        }

        if (!skillData.Enable)
        {
            AlertMessage.GetInstance().ShowAlert(skillData.Name + Lang.GetUIString(213702), MessageAlertType.CENTRE);
            return;
        }

        switch (skillData.Kind)
        {
            case SkillKind.NormalSkill:
                {
                    SkillNormalData noramlData = skillData as SkillNormalData;


                    // Normal skills only need the point to lie on the building grid plane; summon
                    // skills use the stricter IsValidSummonPosition check.
                    if (!GridPlane.IsInBuildingGridPlane(vPos))
                    {
                        AlertMessage.GetInstance().ShowAlert(Lang.GetUIString(213703), MessageAlertType.CENTRE);
                        return;
                    }
                    noramlData.SkillSourceArmySide = FightManager.GetInstance().GetMyArmySide();
                    AddSkillNormal(vPos, noramlData);
                }
                break;
            case SkillKind.SummonSkill:
                {
                    SkillSummonData summonData = skillData as SkillSummonData;
                    if (!IsValidSummonPosition(vPos))
                    {
                        AlertMessage.GetInstance().ShowAlert(Lang.GetUIString(213703), MessageAlertType.CENTRE);
                        return;
                    }
                    ArmySide side = ArmySide.None;
                    // In the three defense map modes the summoned troops fight for the defender;
                    // in every other mode they join the attacker.
                    if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                    {
                        side = ArmySide.Defend;
                    }
                    else
                    {
                        side = ArmySide.Attack;
                    }
                    // The army id comes from FightManager for this slot, and DelayedBirthSoldiers
                    // uses it to look up a cached army before it creates a new one.
                    AddSkillSummon(vPos, summonData, side, FightManager.GetInstance().GetInitiativeSummonSkillArmyID(summonData.Id));
                }

                break;
        }

        // Power is only taken after the skill has been placed, then the use count goes up. The UI
        // is then given the next cost; with the numbers above, that is 10 + 3*5 = 25.
        FightSkillPowerManager.GetInstance().SubCurSkillPower(skillNeedPower);
        //技能使用记录计数器++
        FightSkillPowerManager.GetInstance().AddSkillUseCount(skillData.Id);
        //更新UI
        int nextSkillNeedPower = skillData.SkillNeedPowerBase + FightSkillPowerManager.GetInstance().GetSkillUseCount(skillData.Id) * skillData.SkillNeedPowerAdd;
        FightSkillPowerManager.GetInstance().SetUISkillPower(skillData.Id, nextSkillNeedPower);

        //抗击刷野等场景是没有那个开始按钮的，此处做下保险，自动计时
        if (!FightSceneController.GetInstance().BattleIsStarted())
        {
            FightSceneController.GetInstance().SetBattleStart();
        }
    }
    /// <summary>
    /// 判断是否为能够召唤部队摆放的位置
    /// </summary>
    private bool IsValidSummonPosition(Vector3 position)
    {
        // The clicked cell must lie at least two cells in from every edge of the path grid, so the
        // 5-cell square checked below stays inside the grid.
        GridIndex castleGrid = GridPlane.GetPathGridOriginIndex(position);
        if (castleGrid.XIndex < 2 ||
            castleGrid.ZIndex < 2 ||
            castleGrid.XIndex >= GridPlane.GetXGridCountForPath() - 2 ||
            castleGrid.ZIndex >= GridPlane.GetZGridCountForPath() - 2
            )
            return false;

        // Moving back two cells turns the clicked cell into the low corner of the 5x5 square. For
        // example, a click on (10,10) checks the square from (8,8), which has the clicked cell at
        // its center.
        castleGrid.XIndex -= 2;
        castleGrid.ZIndex -= 2;

        //检测范围内是否有建筑
        Dictionary<int, GameObject>.Enumerator iterNormalBuilding = BuildingManager.GetInstance().GetNormalBuildings().GetEnumerator();
        // The position is refused if the square overlaps any normal building, any pitfall or
        // totem, or any static object. Null entries in these dictionaries are skipped.
        while (iterNormalBuilding.MoveNext())
        {
            if (iterNormalBuilding.Current.Value == null)
                continue;

            MapBuilding BuildingInfo = iterNormalBuilding.Current.Value.GetComponent<Building>().GetBuildingData();

            if (AttachmentRender.IsOverlap(castleGrid, 5, BuildingInfo.GridPosIndexForPath, BuildingInfo.PathGridSize))
                return false;
        }

        Dictionary<int, GameObject>.Enumerator iterFPBuilding = BuildingManager.GetInstance().GetPitfallAndTotem().GetEnumerator();
        while (iterFPBuilding.MoveNext())
        {
            if (iterFPBuilding.Current.Value == null)
                continue;
            MapBuilding FPBuilding = iterFPBuilding.Current.Value.GetComponent<Building>().GetBuildingData();

            if (AttachmentRender.IsOverlap(castleGrid, 5, FPBuilding.GridPosIndexForPath, FPBuilding.PathGridSize))
                return false;
        }

        var staticIter = BuildingManager.GetInstance().GetStaticGameObjectsInfo().GetEnumerator();
        while (staticIter.MoveNext())
        {
            if (staticIter.Current.Value == null)
                continue;

            if (AttachmentRender.IsOverlap(castleGrid, 5, staticIter.Current.Value.GridPosIndexForPath, staticIter.Current.Value.PathGridSize))
                return false;
        }
        return true;
    }
    /// <summary>
    /// 外面的技能管理接口，里面的技能控制写在skill controller里面
    /// </summary>
    public void AddSkillNormal(Vector3 vPos, SkillNormalData data)
    {

        // Only casts marked as active are written to the command recorder. The time is seconds
        // since recording began, or 0 when no recording start time is set.
        if (data.IsInitiativeSkill)
        {
            float timeAppendToRecordBegin = 0.0f;
            if (FightManager.GetInstance().GetStartRecordVideoTime() > 0.0f)
            {
                timeAppendToRecordBegin = Time.time - FightManager.GetInstance().GetStartRecordVideoTime();
            }
            FightCommandRecorder.GetInstance().AddSkillCommand(timeAppendToRecordBegin, data.skillId, 0, data.mQuality, vPos);
        }

        //添加光环
        if (data.PreEffect != "-1")
        {
            string resPath = "Prefab/Skills/halo/" + data.PreEffect;
            // A pooled halo from the cache is reused and moved to the target point; if none is
            // free, the prefab is loaded and instantiated.
            GameObject halo = ResourcePreCacheManager.GetInstance().GetCanCircleUseResource(resPath);
            if (halo != null)
            {
                halo.SetActive(true);
                halo.transform.position = vPos;
                halo.transform.rotation = Quaternion.identity;
            }
            else
            {
                halo = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>(resPath), vPos, Quaternion.identity) as GameObject;
            }

            // The halo is handed back to the cache as a reusable resource after 10 seconds.
            ResourceRetrievePending pendingInfo = new ResourceRetrievePending();
            pendingInfo.BeginPendingTime = Time.time;
            pendingInfo.Duration = 10.0f;
            pendingInfo.Name = resPath;

            pendingInfo.ResourceType = CacheResourceType.CIRCLE_USE;
            pendingInfo.ResourceGameObject = halo;
            ResourcePreCacheManager.GetInstance().AddPendingRetrieveResource(pendingInfo);


            ParticleScale ps = halo.GetComponent<ParticleScale>();
            if (ps != null)
            {
                // The radius is an integer, so the scale uses integer division: radius 250 gives
                // 500/100 = 5, and radius 149 gives 298/100 = 2.
                ps.SetScale(data.radius * 2 / 100);
            }

        }

        // The damage itself runs later as a timed task, which starts from server time and waits
        // SkillEffectDelay before it spawns the skill prefab.
        NormalSkillTimeTask command = new NormalSkillTimeTask(data, ServerTimer.GetInstance().GetServerTime(), vPos);
        TimeTaskManager.GetInstance().AddCommand(command);

        // The slot is disabled once it is cast, so AddSkill refuses it until something sets Enable
        // again.
        data.Enable = false;
    }

    //召唤技能特殊处理
    public void AddSkillSummon(Vector3 vPos, SkillSummonData data, ArmySide summonArmySide, int armyID)
    {
        if (data.IsInitiativeSkill)
        {
            float timeAppendToRecordBegin = 0.0f;
            if (FightManager.GetInstance().GetStartRecordVideoTime() > 0.0f)
            {
                timeAppendToRecordBegin = Time.time - FightManager.GetInstance().GetStartRecordVideoTime();
            }
            //召唤部队的技能类型为6
            FightCommandRecorder.GetInstance().AddSkillCommand(timeAppendToRecordBegin, data.skillId, 6, 0, vPos);
        }

        //添加光环
        if (data.effects.Length > 0 && data.effects != "-1")
        {
            string resPath = "Prefab/Skills/" + data.effects;
            GameObject halo = ResourcePreCacheManager.GetInstance().GetCanCircleUseResource(resPath);
            if (halo != null)
            {
                halo.SetActive(true);
                halo.transform.position = vPos;
                halo.transform.rotation = Quaternion.identity;
            }
            else
            {
                halo = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Skills/" + data.effects), vPos, Quaternion.identity) as GameObject;
            }

            ResourceRetrievePending pendingInfo = new ResourceRetrievePending();
            pendingInfo.BeginPendingTime = Time.time;
            pendingInfo.Duration = 6.0f;
            pendingInfo.Name = resPath;

            pendingInfo.ResourceGameObject = halo;
            pendingInfo.ResourceType = CacheResourceType.CIRCLE_USE;
            ResourcePreCacheManager.GetInstance().AddPendingRetrieveResource(pendingInfo);
        }

        AudioPlayer.GetInstance().PlayAudio(ResourcePreCacheManager.GetInstance().GetAudioClipCache(data.sound));

        data.Enable = false;

        // calldelay is in milliseconds, so 1500 gives 1.5 seconds. DelayedBirthSoldiers reads the
        // four arguments by position, so their order here (data, position, side, army id) must
        // stay as it is.
        MonoUtil.GetInstance().DelayedExcuteFunction(DelayedBirthSoldiers, data.calldelay / 1000.0f, data, vPos, summonArmySide, armyID);
    }

    /// <summary>
    /// Builds an army with no hero and one soldier per deviation entry. Each soldier is placed at
    /// its deviation offset from the army's start position.
    /// </summary>
    public ArmyData MakeSummonArmyData(SkillSummonData summonData)
    {
        ArmyData _army = new ArmyData();
        _army.soldiers = new SoldierData[summonData.deviationAmount];
        _army.hero = null;
        for (int i = 0; i < summonData.deviationAmount; i++)
        {
            SoldierData solderData = new SoldierData();
            // The soldier id is split in two. For example, 30512 gives the type id 30501 and 12 as
            // the second value.
            solderData.InitById(i, summonData.soldierid / 100 * 100 + 1, summonData.soldierid % 100);
            solderData.offset = summonData.deviations[i];
            _army.soldiers[i] = solderData;
        }

        return _army;
    }


    /// <summary>
    /// Runs once the summon delay has passed. It stops without spawning when there is no
    /// ArmyFactory, or when a king defense mode is still in its Setup state.
    /// </summary>
    private void DelayedBirthSoldiers(params object[] parameters)
    {
        if(ArmyFactory.GetInstance() == null)
            return;
        
        if(MapDataManager.GetInstance().GetEnterMapModle() ==  EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() ==  EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if (ActivityKingDefenseFightScriptManager.GetInstance().mState == KingDefState.Setup)
                return;
        }
        
        SkillSummonData summonData = parameters[0] as SkillSummonData;

        ArmySide summonArmySide = (ArmySide)((int)parameters[2]);

        int armyID = (int)parameters[3];
		// An army with this side and id that is already in the factory cache is reused: it is
		// moved to the new point and its hero and soldiers are shown again.
		Army _armyObj = ArmyFactory.GetInstance().GetCacheArmy(summonArmySide, armyID);

        //数据和战斗控制器处理
        if(_armyObj == null)
        {
            //如果没有则生成 
            ArmyData _army = MakeSummonArmyData(summonData);
            _army.startPos = (Vector3)(parameters[1]);
            _army.mSide = (ArmySide)(int)parameters[2];
            // A new army gets a fresh id from FightManager. This id is not the armyID passed in,
            // so later casts with that id will not find this army in the cache.
            _army.id = FightManager.GetInstance().GenerateArmyID(_army.mSide);
            _armyObj = ArmyFactory.GetInstance().CreateArmy(_army, null);
            ArmyFactory.ArmyPositionSet(_armyObj, _armyObj.GetArmyData().startPos);
            ArmyFactory.CheckBattleTalentTrigger(_armyObj);
        }
        else
        {
            _armyObj.GetArmyData().startPos = (Vector3)(parameters[1]);
            ArmyFactory.ArmyPositionSet(_armyObj, _armyObj.GetArmyData().startPos);

            //激活各个单位的显示
            if(_armyObj.GetHero() != null)
                _armyObj.GetHero().SetActive(true);


            for(int j = 0; j < _armyObj.GetSoldiers().Count; j++)
            {
                if(_armyObj.GetSoldiers()[j] != null)
                    _armyObj.GetSoldiers()[j].SetActive(true);
            } 
        }

        //此处一定要重新加入，否则会出异常情况，因为该部队以前可能被销毁过
        if(_armyObj.GetHero() != null)
        {
            FightManager.GetInstance().AddPriorityPawnSearchEnemyInfos(
                _armyObj.GetHero().GetInstanceID(), 
                _armyObj.GetHeroFightObjectComponent().GetSearchEnemyControllerComponent());
            FightManager.GetInstance().AddPriorityPawnMoveControllerInfos(
                _armyObj.GetHero().GetInstanceID(), 
                _armyObj.GetHeroFightObjectComponent().GetMoveControllerComponent());
        }
        for(int j = 0; j < _armyObj.GetSoldiersFightObjectComponent().Count; j++)
        {
            if(_armyObj.GetSoldiersFightObjectComponent()[j] != null)
            { 
                FightManager.GetInstance().AddPriorityPawnSearchEnemyInfos(
                    _armyObj.GetSoldiersFightObjectComponent()[j].gameObject.GetInstanceID(), 
                    _armyObj.GetSoldiersFightObjectComponent()[j].GetSearchEnemyControllerComponent());
                FightManager.GetInstance().AddPriorityPawnMoveControllerInfos(
                    _armyObj.GetSoldiersFightObjectComponent()[j].gameObject.GetInstanceID(), 
                    _armyObj.GetSoldiersFightObjectComponent()[j].GetMoveControllerComponent());
            }
        }  

        FightManager.GetInstance().AddNewArmyBySkill(_armyObj);

        // durationTime is in milliseconds; once it has passed, DestroyArmy removes the army with a
        // killing attack.
        MonoUtil.GetInstance().DelayedExcuteFunction(DestroyArmy, summonData.durationTime / 1000.0f, _armyObj);
    }

    /// <summary>
    /// The soldier count is taken once before the loop. Each pass hits the list element at index 0
    /// with an attack of base damage 999999 and no attacker.
    /// </summary>
    public static void DestroyArmy(params object[] parameters)
    {
        Army army = parameters[0] as Army;
        List<GameObject> soldiers = army.GetSoldiers();
        int soldiersCount = soldiers.Count;
        for(int i = 0; i < soldiersCount; i++)
        { 
            if(soldiers[0] != null)
            {
                DamageData damage = new DamageData();
                damage.baseDamage = 999999; 
                if(soldiers[0] != null)
                    soldiers[0].GetComponent<Attackable>().Attack(damage, null);
            }
        }
    }

    /// <summary>
    /// Stores the chosen slot id so that other code can read it back with
    /// GetCurrentSelectedSkillId.
    /// </summary>
    public void SkillSelected(int SkillId)
    {
        m_CurrentSelectedSkillId = SkillId;
    }

    public int GetCurrentSelectedSkillId()
    {
        return m_CurrentSelectedSkillId;
    }

    public override void OnUninitSingleton()
    {
    }
}


/// <summary>
/// A time task that waits SkillEffectDelay from the given server time and then spawns the normal
/// skill's effect prefab at the cast point.
/// </summary>
public class NormalSkillTimeTask : TimeTask
{
    SkillNormalData mData = null;
    Vector3 mPosition = Vector3.zero;

    public NormalSkillTimeTask(SkillNormalData data, ulong taskBeginTime, Vector3 pos)
        : base(data.SkillEffectDelay, taskBeginTime)
    {
        mData = data;
        mPosition = pos;
    }

    public override void Excute()
    {
        // The prefab is taken from the skill cache when one is there, and loaded from resources
        // otherwise. Both paths use the Prefab/Skills folder plus the effect name.
        GameObject pfb = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetSkillGameObjectCache("Prefab/Skills/" + mData.effect);
        if (pfb == null)
            pfb = Util.LoadResource<GameObject>("Prefab/Skills/" + mData.effect);

        GameObject instance = UnityEngine.Object.Instantiate(pfb, mPosition, Quaternion.identity) as GameObject;
        // SkillController gets the whole data object and carries out the effect from it.
        instance.GetComponent<SkillController>().Init(mData);
    }
}

/// <summary>
/// Holds the skillsTable values for one normal area skill, together with the slot state that the
/// SkillTreasureData interface exposes.
/// </summary>
public class SkillNormalData : SkillBaseData, SkillTreasureData
{


    public SkillType type;
    public int radius;
    public SkillTargetSide targetSide;
    public SkillTargetType targetType;
    public ArmySide SkillSourceArmySide;
    public int duration;
    public int interval;
    /// <summary>
    /// 15 is only the default, kept when the amount column has no entry for the skill's quality.
    /// </summary>
    public int dropCount = 15; //掉落技能投掷物数量
    public int rangeSkillSmallRadius = 100;
    public string effectAudio;
    public int[] impacts = new int[10];
    public DamageData damage = new DamageData();
    public string effect;
    public string PreEffect;
    public int SkillEffectDelay;
    public string shakeId = string.Empty;
    public float effectDelayTime;

    public SkillKind skillKind;
    public int skillId;
    public int mQuality;
    public string skillRemarks;
    /// <summary>
    /// True for casts from the skill bar. When it is false, AddSkillNormal writes nothing to the
    /// command recorder.
    /// </summary>
    public bool IsInitiativeSkill = true;//标记是否为主动加入的技能，用于指令录制时判断

    private bool mEnable;
    private int mCD;
    private string mIcon;
    private string mName;

    private int mSkillNeedPowerBase;
    private int mSkillNeedPowerAdd;

    private int mId = -1;
    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    public bool Enable
    {
        get { return mEnable; }
        set { mEnable = value; }
    }

    public int CD
    {
        get { return mCD; }
        set { mCD = value; }
    }

    public string Icon
    {
        get { return mIcon; }
        set { mIcon = value; }
    }

    public string Name
    {
        get { return mName; }
        set { mName = value; }
    }
    public SkillKind Kind
    {
        get { return SkillKind.NormalSkill; }
    }

    public int SkillNeedPowerBase
    {
        get { return mSkillNeedPowerBase; }
        set { mSkillNeedPowerBase = value; }
    }

    public int SkillNeedPowerAdd
    {
        get { return mSkillNeedPowerAdd; }
        set { mSkillNeedPowerAdd = value; }
    }

    public string SkillDescribe
    {
        get { return skillRemarks; }
    }

    public int SkillLevel
    {
        get
        {
            // The last two digits of the skill id are taken as its level, so 10203 gives level 3.
            return skillId % 100;
        }
    }

    public int SkillQuality
    {
        get
        {
            return mQuality;
        }
    }


    public SkillNormalData()
    {

    }


    /// <summary>
    /// Fills the object from the skillsTable row for dataId. If the table is missing, nothing
    /// changes, and Id stays -1.
    /// </summary>
    public void InitById(int selectedId, int dataId, int quality)
    {
        TableInfo skillTable = TableDataManager.GetInstance().skillsTable;

        if (skillTable != null)
        {
            mId = selectedId;
            skillId = dataId;
            skillKind = SkillKind.NormalSkill;
            skillRemarks = skillTable.GetString(skillId, "remarks");
            mName = skillTable.GetString(skillId, "skillname");
            type = (SkillType)skillTable.GetInt(skillId, "skilltype");
            radius = skillTable.GetInt(skillId, "releaserange");
            targetSide = (SkillTargetSide)skillTable.GetInt(skillId, "selective");
            targetType = (SkillTargetType)skillTable.GetInt(skillId, "selectivetype");
            mCD = skillTable.GetInt(skillId, "cd");
            int[] durationArray = skillTable.GetIntArray(skillId, "duration");
            mQuality = quality;
            // The per-quality columns (duration, damage, amount and impact1 to impact10) are each
            // indexed by quality. When an array is too short for it, the field keeps its earlier
            // value: duration 0, damage unchanged, dropCount 15, impact 0.
            if (quality < durationArray.Length)
                duration = durationArray[quality];
            interval = skillTable.GetInt(skillId, "frequency");
            mIcon = skillTable.GetString(skillId, "icon");
            effect = skillTable.GetString(skillId, "effects");
            PreEffect = skillTable.GetString(skillId, "haloeffect");
            SkillEffectDelay = skillTable.GetInt(skillId, "skilleffectdelay");
            int[] dam = skillTable.GetIntArray(skillId, "damage");
            if (quality < dam.Length)
                damage.baseDamage = dam[quality];

            effectAudio = skillTable.GetString(skillId, "sound");
            damage.Type = (DamageType)skillTable.GetInt(skillId, "damagetype");
            int[] amounts = skillTable.GetIntArray(skillId, "amount");
            if (quality < amounts.Length)
                dropCount = amounts[quality];
            rangeSkillSmallRadius = skillTable.GetInt(skillId, "randomradius");
            // The table gives milliseconds and the next line turns them into seconds, so 500
            // becomes 0.5.
            effectDelayTime = skillTable.GetInt(skillId, "damagedelay");
            effectDelayTime = effectDelayTime / 1000;
            shakeId = skillTable.GetString(skillId, "shakeid");

            int[] impactIds = null;
            for (int i = 0; i < 10; i++)
            {
                // The impact columns are named impact1 to impact10 and fill impacts[0] to
                // impacts[9].
                impactIds = skillTable.GetIntArray(skillId, "impact" + (i + 1).ToString());
                if (quality < impactIds.Length)
                {
                    impacts[i] = impactIds[quality];
                }
            }
        }
    }

    public int GetLevel()
    {
        return skillId % 100;
    }
}

/// <summary>
/// Holds the summonSkillTable values for one summon skill: which soldier, how many, where each
/// stands, the call delay and how long the army lasts.
/// </summary>
public class SkillSummonData : SkillBaseData, SkillTreasureData
{
    public string effects;
    public string sound;
    public int soldierid;
    public string soldierModelName;
    public Vector3[] deviations;
    public int deviationAmount;
    public int durationTime;
    public int calldelay;
    public SkillKind skillKind;
    public int skillId;
    public string skillRemarks;
    public bool IsInitiativeSkill = true;//标记是否为主动加入的技能，用于指令录制时判断

    private bool mEnable;
    private int mCD;
    private string mIcon;
    private string mName;
    private int mSkillNeedPowerBase;
    private int mSkillNeedPowerAdd;
    private int mQuality;

    private int mId = -1;
    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    public bool Enable
    {
        get { return mEnable; }
        set { mEnable = value; }
    }

    public int CD
    {
        get { return mCD; }
        set { mCD = value; }
    }

    public string Icon
    {
        get { return mIcon; }
        set { mIcon = value; }
    }

    public string Name
    {
        get { return mName; }
        set { mName = value; }
    }

    public SkillKind Kind
    {
        get { return SkillKind.SummonSkill; }
    }

    public int SkillNeedPowerBase
    {
        get { return mSkillNeedPowerBase; }
        set { mSkillNeedPowerBase = value; }
    }

    public int SkillNeedPowerAdd
    {
        get { return mSkillNeedPowerAdd; }
        set { mSkillNeedPowerAdd = value; }
    }

    public string SkillDescribe
    {
        get { return skillRemarks; }
    }

    public int SkillLevel
    {
        get
        {
            return skillId % 100;
        }
    }

    public int SkillQuality
    {
        get { return mQuality; }
    }


    public SkillSummonData()
    {


    }

    /// <summary>
    /// Fills the object from the summonSkillTable row for dataId. If the table is missing, only
    /// skillKind is set.
    /// </summary>
    public void InitById(int selectedId, int dataId, int quality)
    {
        skillKind = SkillKind.SummonSkill;
        TableInfo skillTable = TableDataManager.GetInstance().summonSkillTable;


        if (skillTable != null)
        {
            mId = selectedId;
            skillId = dataId;
            mQuality = quality;
            mName = skillTable.GetString(skillId, "skillname");
            skillRemarks = skillTable.GetString(skillId, "remarks");
            mCD = skillTable.GetInt(skillId, "cd");
            effects = skillTable.GetString(skillId, "effects");
            sound = skillTable.GetString(skillId, "sound");
            mIcon = skillTable.GetString(skillId, "icon");
            // The soldier id is picked from the soldierid array by quality, while every other
            // column here is the same for all qualities.
            soldierid = skillTable.GetIntArray(skillId, "soldierid")[quality];

            calldelay = skillTable.GetInt(skillId, "calldelay");

            TableInfo soldierTable = TableDataManager.GetInstance().soldiersTable;
            deviationAmount = skillTable.GetInt(skillId, "amount");


            // Offsets come from the columns 1deviation, 2deviation and so on, one per soldier up
            // to amount. The first two numbers of each become x and z, and y is 0.
            deviations = new Vector3[deviationAmount];
            for (int i = 0; i < deviationAmount; i++)
            {
                Vector3 pos = Vector3.one;
                string deviationKey = (i + 1).ToString() + "deviation";
                int[] intS = skillTable.GetIntArray(skillId, deviationKey);
                pos.x = intS[0];
                pos.y = 0;
                pos.z = intS[1];
                deviations[i] = pos;

            }
            // Stored in milliseconds and divided by 1000 when the army's removal is scheduled.
            durationTime = skillTable.GetInt(skillId, "duration");

        }
    }

}


/// <summary>
/// 技能目标 建筑 士兵
/// </summary>
public class SkillTarget
{
    public List<GameObject> targets = new List<GameObject>(256);
    public List<GameObject> PawnTargets = new List<GameObject>(128);
    public List<GameObject> AllBuildingTargets = new List<GameObject>(32);
    public List<GameObject> TrapTargets = new List<GameObject>(32);

    /// <summary>
    /// Empties all four lists while keeping their capacities, so one target object can be reused
    /// between searches.
    /// </summary>
    public void ClearTarget()
    {
        targets.Clear();
        PawnTargets.Clear();
        AllBuildingTargets.Clear();
        TrapTargets.Clear();
    }
}


public class TalentData
{
    public int TalentID;
    public int TalentLevel;
    public TalentTriggerType TriggerType;
    public int[] TriggerParameter;
    public int TriggerInterval;
    public int TriggerSkillID;
    public TalentTriggerSkillPosType TriggerSkillPosType;
    public int TriggerSummonID;
    public SkillSummonData SummonData;			//召唤对象是部队
    /// <summary>
    /// Filled with 18 ids of pre-cached summon armies. It is only created for talents that have a
    /// summon in the Fight scene, so otherwise it stays null.
    /// </summary>
    public Queue<int> SumonArmyIDs;//部队20个以内可以循环使用 , 从中取出部队，使用后放入列表
    public string TriggerEffectName;
    public string TriggerSoundName;
    public int[] Impacts;
    public int[] TargetSelectType;
    internal string name;
    internal string[] remarks;
    internal string icon;
    public int[] upgradecostSourcesnumber;
    public int upgradecost;
    public int[] skilldegree;
    public int[] itemsid;

    public List<ImpactData> ImpactDatas = new List<ImpactData>();



    /// <summary>
    /// Reads the talent row. For a summon talent in a fight scene, it also builds the summon skill
    /// and caches its armies before the battle starts.
    /// </summary>
    public void InitTalentData(int talentid, int talentLevel, ArmyData heroOwnerArmyData = null)
    {
        TableInfo talentTable = TableDataManager.GetInstance().talentTable;
        TalentID = talentid;
        TalentLevel = talentLevel;

        // TalentLevel keeps the level passed in, but the local variable is set to 1 here. The
        // impacts below are therefore built at level 1.
        talentLevel = 1;
        TriggerType = (TalentTriggerType)talentTable.GetInt(talentid, "triggetype");
        TriggerParameter = talentTable.GetIntArray(talentid, "triggeparameter");
        TriggerInterval = talentTable.GetInt(talentid, "interval");
        TriggerSkillID = talentTable.GetInt(talentid, "triggeskill");
        TriggerSkillPosType = (TalentTriggerSkillPosType)talentTable.GetInt(talentid, "triggerposition");
        TriggerSummonID = talentTable.GetInt(talentid, "triggesummon");
        if (TriggerSummonID > 0 && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {			
			SumonArmyIDs = new  Queue<int>(18);
			//初始化召唤技能
			SummonData = SkillManager.MakeSkillData(0, SkillKind.SummonSkill, TriggerSummonID + TalentLevel - 1, 0) as SkillSummonData;
			SummonData.Enable = true;
			SummonData.IsInitiativeSkill = false; 

			ArmyData _army = SkillManager.GetInstance().MakeSummonArmyData(SummonData);
			_army.startPos = Vector3.zero;
			// With no owner army the side is None; otherwise it takes the owner's side.
			_army.mSide = heroOwnerArmyData == null ? ArmySide.None : heroOwnerArmyData.mSide;
			_army.id = FightManager.GetInstance().GenerateArmyID(_army.mSide); 

			MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(_army); 
			SumonArmyIDs.Enqueue(_army.id);
			// The first army and 17 deep copies, each with its own new id, give 18 cached armies,
			// matching the queue's initial capacity.
			for(int i=0; i < 17; ++i)
			{
				ArmyData _copy = Util.DeepCopy(_army) as ArmyData;
                _copy.id = FightManager.GetInstance().GenerateArmyID(_copy.mSide);
				MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(_copy);
				SumonArmyIDs.Enqueue(_copy.id);
			}
        }
        TriggerEffectName = talentTable.GetString(talentid, "triggereffect");
        TriggerSoundName = talentTable.GetString(talentid, "triggersound");
        TargetSelectType = talentTable.GetIntArray(talentid, "selective");
        Impacts = talentTable.GetIntArray(talentid, "impact");
        // Impact ids are read until the first negative value. Each is built as a passive impact.
        for (int i = 0; i < Impacts.Length; i++)
        {
            if (Impacts[i] < 0)
                break;
            ImpactData impactData = new ImpactData();
            impactData.IsPassiveImpact = true;
            impactData.InitById(Impacts[i], talentLevel);
            ImpactDatas.Add(impactData);
        }

        name = talentTable.GetString(talentid, "talentname");
        remarks = talentTable.GetStringArray(talentid, "remarks");
        icon = talentTable.GetString(talentid, "icon");
        upgradecostSourcesnumber = talentTable.GetIntArray(talentid, "upgradecostnumber");
        upgradecost = talentTable.GetInt(talentid, "upgradecost");
        skilldegree = talentTable.GetIntArray(talentid, "skilldegree");
        itemsid = talentTable.GetIntArray(talentid, "itemsid");
    }


}
