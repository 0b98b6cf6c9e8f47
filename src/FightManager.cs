/*
 * Runs one battle scene: it builds the battlefield for the current entry mode, creates and places
 * the player's armies, applies hero talents, picks attack and skill targets, spreads enemy
 * searches and path refreshes over frames, and reports the outcome to the server. Attacking and
 * defending armies live in two dictionaries keyed by army id; mMyArmyDatas holds the player's army
 * data in index order, with the commander appended last when one attends. Start subscribes to
 * Messenger events and lays out the map, CreateArmys and CreateCommanderData reserve null slots,
 * and PlaceArmy and PlaceCommander fill those slots. GameOver packs the results and the recorded
 * command queue into a network message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
using NetProto;
using Common.Define;

/// <summary>
/// Scene singleton whose mState drives input handling: PLACE_ARMY sends touches to placement,
/// SELECT_SKILL to skill casting, CAPTAIN_SKILL_DRAGING and CAPTAIN_SKILL_DROP to commander skill
/// aiming, and GAME_OVER stops the per-frame search and path queues and makes GameOver run at most
/// once.
/// </summary>
public class FightManager : MonoSceneSingleton<FightManager>
{
    /// <summary>
    /// Attacking armies keyed by ArmyData.id. A null value is a reserved slot for an army whose
    /// data exists but that has not been placed yet (CreateArmys, CreateCommanderData), so every
    /// reader of this dictionary skips or checks for null values.
    /// </summary>
    private Dictionary<int, Army> mAttackArmys = new Dictionary<int, Army>();
    /// <summary>
    /// Defending armies, keyed and reserved the same way as mAttackArmys; the player's own armies
    /// go here in the defense and king-defense modes.
    /// </summary>
    private Dictionary<int, Army> mDefendArmys = new Dictionary<int, Army>();
    /// <summary>
    /// The player's armies in creation order; CreateArmys gives army i the id i, so indexes here
    /// usually match keys in GetMyArmys(). When a commander attends it is appended last, and many
    /// methods read index Count - 1 as the commander.
    /// </summary>
    private List<ArmyData> mMyArmyDatas = new List<ArmyData>();
    /// <summary>
    /// Battle state; read by Update, OnTouchLand and OnPlaceArmyArea to decide what input and
    /// per-frame work means, and by GameOver to avoid running twice.
    /// </summary>
    private FightManagerState mState;
    /// <summary>
    /// Index into mMyArmyDatas chosen by SelectArmy; OnPlaceArmyArea and the PLACE_ARMY branch of
    /// OnTouchLand act on this army.
    /// </summary>
    private int mCurrentArmyId;
    private UnityEngine.GameObject CurPlaceArmyArea;

    /// <summary>
    /// Stays -1 until SetStartRecordVideoTime runs; placement commands record a time of 0 while it
    /// is not positive, so placements before the battle starts all land at the start of the
    /// recording.
    /// </summary>
    private float mStartRecordVideoTime = -1;

    /// <summary>
    /// Per-hero result records built in GameOver; CalculateFightCDTime and ShowFinalResultPanel
    /// read them afterwards, so they must be filled before either runs.
    /// </summary>
    List<msg_MapFightHeroes> FightHeroList = new List<msg_MapFightHeroes>();

    private EFightResult FightResult;
    /// <summary>
    /// Button panel of the army currently selected; SelectArmy turns off the previous one's
    /// IsSelected animation when another panel is chosen.
    /// </summary>
    private FightArmyButtonAnimator mCurSelectedFightHeroAnimator;


    /// <summary>
    /// Talents of attacking armies grouped by select-type key; filled by AddArmyTalent and read by
    /// TalentApply when an army's units are created.
    /// </summary>
    private Dictionary<int, List<ArmyTalentData>> mAttackSideTalentCollect = new Dictionary<int, List<ArmyTalentData>>();
    private Dictionary<int, List<ArmyTalentData>> mDefenseSideTalentCollect = new Dictionary<int, List<ArmyTalentData>>();
    /// <summary>
    /// Read and then incremented by GetSummonSkillCount, so the first caller gets 0.
    /// </summary>
    private int mSummonSkillCount;

    /// <summary>
    /// Skill button animators by button index; the first animator registered for an index is kept
    /// and later ones are ignored.
    /// </summary>
    private Dictionary<int, Animator> mSkillButtonAnimators = new Dictionary<int, Animator>();
    private GridPlane mGridPlane;

    /// <summary>
    /// Command recording of the last finished fight; set by NetPVEGameOver, NetActivePvpResult,
    /// NetLogFightBackGameOver, NetPVPGameOver or SetPveVideoInfo, and returned by GetPveVideoInfo.
    /// </summary>
    private msg_FightVideoInfo pveVideo_Info;
    private Vector3 mCommanderDeadpos = Vector3.zero;

    /// <summary>
    /// Placement areas by id; Start clears it in fight scenes and AddPlaceArmyArea keeps the first
    /// area registered for an id.
    /// </summary>
    private Dictionary<int, PlaceArmyArea> mPlaceArmyAreaDictionary = new Dictionary<int, PlaceArmyArea>();

    /// <summary>
    /// GenerateArmyID increments before returning, so the first extra attacking army id handed out
    /// is 101.
    /// </summary>
    private int mAttackArmySeries = 100;		//用于为咯隆随从技能增加的部队的id编号，先从100开始
    private int mDefenseArmySeries = 100;


    // 为主动技能增加部队所存储储存该技能增加过的部队id信息，主要是召唤哥布林
    private Dictionary<int, Queue<int>> mSummonArmyIDForInitiativeSkill = new Dictionary<int, Queue<int>>();

    /// <summary>
    /// Pawns whose path must be refreshed first; entries are enqueued without any duplicate check
    /// and are drained before mPawnMoveControllerInfos each frame.
    /// </summary>
    private Queue<PawnMoveControllerInfo> mPriorityPawnMoveControllerInfos = new Queue<PawnMoveControllerInfo>(64);
    /// <summary>
    /// Pawns waiting for a path refresh; every entry's instance id is mirrored in
    /// mPawnInstanceIDForPathFind so the same pawn is queued at most once.
    /// </summary>
    private Queue<PawnMoveControllerInfo> mPawnMoveControllerInfos = new Queue<PawnMoveControllerInfo>(256);
    private List<int> mPawnInstanceIDForPathFind = new List<int>(256);	// 主要是为了防止同一个士兵短时间内被添加多次

    /// <summary>
    /// Pawns whose enemy search runs first; like the priority path queue it takes duplicates.
    /// </summary>
    private Queue<PawnSearchEnemyInfo> mPriorityPawnSearchEnemyInfos = new Queue<PawnSearchEnemyInfo>(64);
    /// <summary>
    /// Pawns waiting for an enemy search, mirrored in mPawnInstanceIDForSearchEnemy for duplicate
    /// checks.
    /// </summary>
    private Queue<PawnSearchEnemyInfo> mPawnSearchEnemyInfos = new Queue<PawnSearchEnemyInfo>(256);
    private List<int> mPawnInstanceIDForSearchEnemy = new List<int>(256); // 主要是为了防止同一个士兵短时间内被添加多次

    /// <summary>
    /// Three impacts that together freeze a unit during the tutorial pause; they are built in Start
    /// only when the guide group is ShowFight, so they stay null otherwise.
    /// </summary>
    private ImpactData mImpactData1ForUserGuidePause;
    private ImpactData mImpactData2ForUserGuidePause;
    private ImpactData mImpactData3ForUserGuidePause;
    /// <summary>
    /// Every ImpactController added to freeze a unit or building for the tutorial, kept so that an
    /// unpause can undo each one.
    /// </summary>
    private List<ImpactController> mImpactControllerCacheForUserGuidePause = new List<ImpactController>(256);

    /// <summary>
    /// Enemy armies parsed from the tutorial defense script in Start; the appearance coroutine
    /// dequeues them one by one.
    /// </summary>
    private Queue<ScriptEnemyData> mUserGuideEnemyArmyInfo = new Queue<ScriptEnemyData>();

    /// <summary>
    /// Effect object created inactive in Start for the tutorial, shown by
    /// ShowDragonAppearEffectForUserGuide and destroyed by DestroyDragonAppearEffect.
    /// </summary>
    private UnityEngine.GameObject mDragonAppearEffectForUserGuide;

    /// <summary>
    /// Placement area hit by the touch that began the current drag; CheckTracePlaceArmyArea sets it
    /// on touch begin and clears it on a matching touch end or when no finger is down.
    /// </summary>
    private PlaceArmyArea mCurTracedPlaceArmyArea;
	
	/// <summary>
	/// One SkillTarget reused by every GetAttackTarget call; callers all receive this same object,
	/// so its lists are overwritten by the next call and must not be kept across calls.
	/// </summary>
	SkillTarget mSkillTargetForOptimize = new SkillTarget ();

    /// <summary>
    /// Spawns one queued tutorial enemy army every 0.5 seconds until the queue is empty, then
    /// schedules OnAfterEnemyArmyAppear after the guide canvas's configured wait. With three queued
    /// armies they appear at 0.5, 1.0 and 1.5 seconds after the coroutine starts.
    /// </summary>
    IEnumerator IEAppearEnemyArmyForUserGuideFight()
    {
        while (mUserGuideEnemyArmyInfo.Count > 0)
        {
            yield return new UnityEngine.WaitForSeconds(0.5f);

            ScriptEnemyData army = mUserGuideEnemyArmyInfo.Dequeue();
            Army tempArmy = DefenseFightScriptManager.GenerateArmy(army);
        }
        // Invoke finds the method by its name string, so renaming OnAfterEnemyArmyAppear silently
        // stops this step.
        Invoke("OnAfterEnemyArmyAppear", GuideCanvasController.Instance.WaitTimeAfterEnemyArmyAppear);
        yield return null;
    }

    private void OnAfterEnemyArmyAppear()
    {
        // This broadcast reaches OnPauseForUserGuide, which Start subscribed to NOTIFY_PAUSE, so
        // every unit and building is frozen before the guide advances half a second later.
        Messenger.Broadcast<bool>(Common.Define.NotifyEvent.NOTIFY_PAUSE, true);
        Invoke("OnAfterEnemyArmyAppearAndPause", 0.5f);
    }

	void OnAfterEnemyArmyAppearAndPause()
	{
		// Advances the tutorial after the pause has had 0.5 seconds to settle.
		UserGuideManager.Instance.EnterNextStep ();
	}

    public void AppearEnemyArmyForUserGuideFight()
    {
        // Entry point for the tutorial; mUserGuideEnemyArmyInfo must already hold the parsed enemy
        // list from Start.
        StartCoroutine(IEAppearEnemyArmyForUserGuideFight());
    }

    /// <summary>
    /// 为主动技能添加部队Id
    /// </summary>
    /// <param name="skillID">技能的Id</param>
    /// <param name="armyID">部队的Id</param>
    public void AddInitiativeSummonSkillArmyID(int skillID, int armyID)
    {
        // Appends to the skill's FIFO, creating it on first use; the 7 passed below is only an
        // initial capacity, not a limit.
        if (mSummonArmyIDForInitiativeSkill.ContainsKey(skillID))
        {
            mSummonArmyIDForInitiativeSkill[skillID].Enqueue(armyID);
        }
        else
        {
            Queue<int> tempQueue = new Queue<int>(7);
            tempQueue.Enqueue(armyID);
            mSummonArmyIDForInitiativeSkill.Add(skillID, tempQueue);
        }
    }

    /// <summary>
    /// 取出当前主动技能增加部队Id
    /// </summary>
    /// <param name="skillID">技能的Id</param>
    /// <returns> 部队的Id </returns>
    public int GetInitiativeSummonSkillArmyID(int skillID)
    {
        // Returns -1 for a skill that has never summoned and for an exhausted queue, otherwise
        // dequeues the oldest id. After adding 5 then 8 for skill 3, calls return 5, then 8, then
        // -1.
        if (!mSummonArmyIDForInitiativeSkill.ContainsKey(skillID))
        {
            return -1;
        }
        if (mSummonArmyIDForInitiativeSkill[skillID].Count > 0)
        {
            return mSummonArmyIDForInitiativeSkill[skillID].Dequeue();
        }
        return -1;
    }

    /// <summary>
    /// 王国守卫清除召唤
    /// </summary>
    public void KingDefenseClearSummonArmy()
    {
        // Only the two king-defense modes drop the summon records; every other mode keeps them for
        // the whole scene.
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            mSummonArmyIDForInitiativeSkill.Clear();
        }
    }

    /// <summary>
    /// 为技能按钮添加动画器
    /// </summary>
    /// <param name="buttonIndex">按钮的位置</param>
    /// <param name="animator">该按钮的动画器</param>
    public void AddSkillButtonAnimator(int buttonIndex, Animator animator)
    {
        // The first animator registered for a button index wins; a second registration for the
        // same index is ignored.
        if (mSkillButtonAnimators.ContainsKey(buttonIndex))
        {
            return;
        }
        mSkillButtonAnimators.Add(buttonIndex, animator);
    }

    /// <summary>
    /// 停止其它技能按钮的动画
    /// </summary>
    /// <param name="excludeButtonIndex">不希望停止的技能按钮位置</param>
    public void StopSkillButtonsAnimation(int excludeButtonIndex)
    {
        // Sets IsSelected false on every registered animator except the excluded index; null
        // animators are skipped. SelectArmy passes -1 to stop every button.
        foreach (KeyValuePair<int, Animator> val in mSkillButtonAnimators)
        {
            if (val.Key == excludeButtonIndex || val.Value == null)
            {
                continue;
            }
            // Clearing the bool on the Animator drives the button back to its unselected animation
            // state.
            val.Value.SetBool("IsSelected", false);
        }
    }

    public EFightResult GetFightResult()
    {
        return FightResult;
    }

    /// <summary>
    /// 获取战斗中召唤技能的数量（累加）
    /// </summary>
    public int GetSummonSkillCount()
    {
        // Post-increment: successive calls return 0, 1, 2 and so on, and each call counts one more
        // summon.
        return mSummonSkillCount++;
    }

    /// <summary>
    /// 获取进攻方天赋数据容器
    /// </summary>
    public Dictionary<int, List<ArmyTalentData>> GetAttackSideTalentCollect()
    {
        // Returns the live dictionary, so changes a caller makes here are what TalentApply reads
        // later.
        return mAttackSideTalentCollect;
    }

    /// <summary>
    /// 获取防守方天赋数据容器
    /// </summary>
    public Dictionary<int, List<ArmyTalentData>> GetDefenseSideTalentCollect()
    {
        return mDefenseSideTalentCollect;
    }

    /// <summary>
    /// 添加部队天赋数据到列表
    /// </summary>
    /// <param name="selectType">选择类型</param>
    /// <param name="armyTalentData">部队天赋数据</param>
    private void AddArmyTalent(int selectType, ArmyTalentData armyTalentData)
    {
        // Files one talent entry under its select type in the collection for its owner's side;
        // entries with no owner, or whose owner is on neither Attack nor Defend, are dropped.
        if (armyTalentData.OwnerArmy == null)
        {
            return;
        }
        if (armyTalentData.OwnerArmy.mSide == ArmySide.Attack)
        {
            if (mAttackSideTalentCollect.ContainsKey(selectType))
            {
                mAttackSideTalentCollect[selectType].Add(armyTalentData);
            }
            else
            {
                List<ArmyTalentData> tempListTalentData = new List<ArmyTalentData>();
                tempListTalentData.Add(armyTalentData);
                mAttackSideTalentCollect.Add(selectType, tempListTalentData);
            }
        }
        else if (armyTalentData.OwnerArmy.mSide == ArmySide.Defend)
        {
            if (mDefenseSideTalentCollect.ContainsKey(selectType))
            {
                mDefenseSideTalentCollect[selectType].Add(armyTalentData);
            }
            else
            {
                List<ArmyTalentData> tempListTalentData = new List<ArmyTalentData>();
                tempListTalentData.Add(armyTalentData);
                mDefenseSideTalentCollect.Add(selectType, tempListTalentData);
            }
        }
    }

    /// <summary>
    /// 创建默认的天赋数据
    /// </summary>
    /// <param name="talentID">天赋ID</param>
    /// <param name="armyData">部队数据</param>
    private void MakeTalentData(int talentID, ArmyData armyData)
    {
        // Builds passive talent entries from two parallel table columns: impact ids and selective
        // keys. Each impact id at or above zero becomes a passive ImpactData filed under
        // selectiveArray[i]; the first negative id ends the list. For talent 1203 with impact
        // [501, 502, -1] and selective [1, 4, 0], two entries are filed, under keys 1 and 4, each
        // initialised with 1203 % 100 = 3. The selective column needs at least as many entries as
        // the impacts read.
        if (talentID <= 0)
        {
            return;
        }
        int[] impactArray = TableDataManager.Instance.talentTable.GetIntArray(talentID, "impact");
        int[] selectiveArray = TableDataManager.Instance.talentTable.GetIntArray(talentID, "selective");
        for (int i = 0; i < impactArray.Length; i++)
        {
            if (impactArray[i] < 0)
            {
                break;
            }
            // Declared without new and filled field by field, so ArmyTalentData is a value type;
            // every field must be assigned before it is passed, and each collection keeps its own
            // copy.
            ArmyTalentData tempTalentData;
            tempTalentData.OwnerArmy = armyData;
            tempTalentData.ImpactDataList = new List<ImpactData>();
            ImpactData tempData = new ImpactData();
            // Marked passive before InitById so the impact is set up as a talent effect rather
            // than a skill effect.
            tempData.IsPassiveImpact = true;
            tempData.InitById(impactArray[i], talentID % 100);
            tempTalentData.ImpactDataList.Add(tempData);
            AddArmyTalent(selectiveArray[i], tempTalentData);
        }
    }

    /// <summary>
    /// 创建部队天赋数据
    /// </summary>
    /// <param name="armyData">部队数据</param>
    public void MakeArmyTalentData(ArmyData armyData)
    {
        // Creates talent data for one army's hero; commander data and other heroes that are not
        // ArmyHeroData are skipped. A hero without a main talent (id at or below 0) gets no
        // positive talents either, because the method returns before the loop.
        if (null == armyData || null == armyData.hero)
        {
            return;
        }

        ArmyHeroData tempHeroData = armyData.hero as ArmyHeroData;

        if (null == tempHeroData)
        {
            return;
        }


        if (tempHeroData.talentID <= 0)
        {
            return;
        }

        // A talent with no trigger takes effect at once: its impacts are filed and its crit, dodge
        // and block settings are written to the hero. Any other trigger type is handed to the hero
        // to fire later.
        TalentTriggerType tempTriggerType = (TalentTriggerType)TableDataManager.Instance.talentTable.GetInt(tempHeroData.talentID, "triggetype");

        if (tempTriggerType == TalentTriggerType.NO_TRIGGER)
        {
            MakeTalentData(tempHeroData.talentID, armyData);
            InitHeroDamageFactor(armyData, tempHeroData.talentID);
        }
        else
        {
            tempHeroData.AddTalentForTrigger(tempTriggerType, tempHeroData.talentID, tempHeroData.talentCurrentLv, armyData);
        }

        for (int i = 0; i < tempHeroData.positiveTalent.Length; i++)
        {
            // lvlquality is read in parallel with positiveTalent; a positive talent unlocks once
            // the hero's grade reaches its threshold. With lvlquality [1, 3] and grade 2, only the
            // first positive talent is processed.
            if (tempHeroData.lvlquality[i] > tempHeroData.grade)
            {
                continue;
            }

            TalentTriggerType tempPositiveTriggerType = (TalentTriggerType)TableDataManager.Instance.talentTable.GetInt(tempHeroData.positiveTalent[i], "triggetype");

            if (tempPositiveTriggerType == TalentTriggerType.NO_TRIGGER)
            {
                MakeTalentData(tempHeroData.positiveTalent[i], armyData);
                InitHeroDamageFactor(armyData, tempHeroData.positiveTalent[i]);
            }
            else
            {
                tempHeroData.AddTalentForTrigger(tempPositiveTriggerType, tempHeroData.positiveTalent[i], tempHeroData.talentCurrentLv, armyData);
            }
        }

    }

    /// <summary>
    /// Writes the crit, dodge and block intervals from this talent's row straight over the hero's
    /// damage settings, so with several immediate talents the last one processed sets the
    /// intervals. Each factor is only read when its interval is positive, so a talent with a zero
    /// interval leaves the earlier factor in place.
    /// </summary>
    public void InitHeroDamageFactor(ArmyData armyData, int talentID)
    {
        if (talentID <= 0)
        {
            return;
        }
        // 暴击，很抱歉暴击包括暴击伤害和触发几率这两个属性
        armyData.hero.damage.criticalInterval = TableDataManager.Instance.talentTable.GetInt(talentID, "critinterval");
        if (armyData.hero.damage.criticalInterval > 0)
        {
            armyData.hero.damage.criticalFactor = TableDataManager.Instance.talentTable.GetFloat(talentID, "critrate");
            // A negative crit factor from the table is raised to 0.
            if (armyData.hero.damage.criticalFactor < 0f)
            {
                armyData.hero.damage.criticalFactor = 0f;
            }
        }
        // 闪避
        armyData.hero.damage.dodgeInterval = TableDataManager.Instance.talentTable.GetInt(talentID, "dodgeinterval");
        // 格挡，很抱歉格挡包括减免伤害和触发几率这两个属性
        armyData.hero.damage.blockInterval = TableDataManager.Instance.talentTable.GetInt(talentID, "blockinginterval");
        if (armyData.hero.damage.blockInterval > 0)
        {
            armyData.hero.damage.blockFactor = TableDataManager.Instance.talentTable.GetFloat(talentID, "reductioncoefficient");
            // The block factor is kept within 0 to 1, so a table value of 1.4 becomes 1 and -0.2
            // becomes 0.
            armyData.hero.damage.blockFactor = Mathf.Clamp(armyData.hero.damage.blockFactor, 0, 1);
        }
    }

    /// <summary>
    /// Maps a side to its talent collection; any value other than Attack or Defend gets null.
    /// </summary>
    private Dictionary<int, List<ArmyTalentData>> GetTalentCollectByArmySide(ArmySide side)
    {
        if (side == ArmySide.Attack)
        {
            return mAttackSideTalentCollect;
        }
        else if (side == ArmySide.Defend)
        {
            return mDefenseSideTalentCollect;
        }
        return null;
    }


    /// <summary>
    /// Applies talents to one newly created army's hero and soldiers. The first pass reads the
    /// army's own side collection: HERO, SOLDIER_BELONE_THIS_HERO and ARMY use only talents this
    /// army owns, while the ALL_*_MY_SIDE types use every talent owned by the same side. The second
    /// pass reads the opposing collection for the ALL_*_ENEMY_SIDE types.
    /// </summary>
    public void TalentApply(ArmyData armyData, UnityEngine.GameObject hero, List<UnityEngine.GameObject> soldiers)
    {
        Dictionary<int, List<ArmyTalentData>> tempTalentCollect = GetTalentCollectByArmySide(armyData.mSide);
        Dictionary<int, List<ArmyTalentData>>.Enumerator talentEnum = tempTalentCollect.GetEnumerator();
        while (talentEnum.MoveNext())
        {
            switch ((TalentSelectType)talentEnum.Current.Key)
            {
                case TalentSelectType.HERO:
                    // A null hero returns from the whole method, not just this case, so select
                    // types reached later in the dictionary and the enemy pass are not applied.
                    if (hero == null)
                    {
                        return;
                    }
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        // Owner check by reference: only talents created from this exact ArmyData
                        // reach the hero.
                        if (tempData.OwnerArmy != armyData)
                        {
                            continue;
                        }
                        ImpactApply(hero, talentEnum.Current.Value[i].ImpactDataList);
                    }
                    break;
                case TalentSelectType.SOLDIER_BELONE_THIS_HERO:
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        if (tempData.OwnerArmy != armyData)
                        {
                            continue;
                        }
                        // Every soldier of the army gets the full impact list of each owned
                        // talent.
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
                case TalentSelectType.ARMY:
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        if (tempData.OwnerArmy != armyData)
                        {
                            continue;
                        }
                        // ARMY talents go to the hero and every soldier; ImpactApply ignores a
                        // null hero.
                        ImpactApply(hero, talentEnum.Current.Value[i].ImpactDataList);
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
                case TalentSelectType.ALL_HERO_MY_SIDE:
                    if (hero == null)
                    {
                        return;
                    }
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        // Any talent owned by the same side applies here, so one hero's
                        // ALL_HERO_MY_SIDE talent reaches every hero of that side as it is
                        // created.
                        if (tempData.OwnerArmy.mSide != armyData.mSide)
                        {
                            continue;
                        }
                        ImpactApply(hero, talentEnum.Current.Value[i].ImpactDataList);
                    }
                    break;
                case TalentSelectType.ALL_SOLDIER_MY_SIDE:
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        if (tempData.OwnerArmy.mSide != armyData.mSide)
                        {
                            continue;
                        }
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
                case TalentSelectType.ALL_ARMY_MY_SIDE:
                    for (int i = 0; i < talentEnum.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum.Current.Value[i];
                        if (tempData.OwnerArmy.mSide != armyData.mSide)
                        {
                            continue;
                        }
                        ImpactApply(hero, talentEnum.Current.Value[i].ImpactDataList);
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
            }
        }
        // The opposing collection: an Attack army reads defending talents, and any other side
        // reads attacking ones.
        Dictionary<int, List<ArmyTalentData>> tempEnemySideTalentCollection;
        if (armyData.mSide == ArmySide.Attack)
        {
            tempEnemySideTalentCollection = GetTalentCollectByArmySide(ArmySide.Defend);
        }
        else
        {
            tempEnemySideTalentCollection = GetTalentCollectByArmySide(ArmySide.Attack);
        }
        Dictionary<int, List<ArmyTalentData>>.Enumerator talentEnum1 = tempEnemySideTalentCollection.GetEnumerator();
        while (talentEnum1.MoveNext())
        {
            switch ((TalentSelectType)talentEnum1.Current.Key)
            {
                case TalentSelectType.ALL_HERO_ENEMY_SIDE:
                    if (hero == null)
                    {
                        return;
                    }
                    for (int i = 0; i < talentEnum1.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum1.Current.Value[i];
                        // Talents owned by the army's own side are skipped, so only the enemy's
                        // ENEMY_SIDE talents land on this army.
                        if (tempData.OwnerArmy.mSide == armyData.mSide)
                        {
                            continue;
                        }
                        ImpactApply(hero, talentEnum1.Current.Value[i].ImpactDataList);
                    }
                    break;
                case TalentSelectType.ALL_SOLDIER_ENEMY_SIDE:
                    for (int i = 0; i < talentEnum1.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum1.Current.Value[i];
                        if (tempData.OwnerArmy.mSide == armyData.mSide)
                        {
                            continue;
                        }
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum1.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
                case TalentSelectType.ALL_ARMY_ENEMY_SIDE:
                    for (int i = 0; i < talentEnum1.Current.Value.Count; i++)
                    {
                        ArmyTalentData tempData = talentEnum1.Current.Value[i];
                        if (tempData.OwnerArmy.mSide == armyData.mSide)
                        {
                            continue;
                        }
                        ImpactApply(hero, talentEnum1.Current.Value[i].ImpactDataList);
                        for (int j = 0; j < soldiers.Count; j++)
                        {
                            ImpactApply(soldiers[j], talentEnum1.Current.Value[i].ImpactDataList);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Adds each impact of the list to the target's ImpactControllerManager; a null target or one
    /// without that component is skipped silently.
    /// </summary>
    private void ImpactApply(UnityEngine.GameObject target, List<ImpactData> impactList)
    {
        if (target == null)
        {
            return;
        }

        ImpactControllerManager impactControllerManager = target.GetComponent<ImpactControllerManager>();

        if (null == impactControllerManager)
        {
            return;
        }

        for (int i = 0; i < impactList.Count; i++)
        {
            impactControllerManager.AddImpact(impactList[i]);
        }
    }

    /// <summary>
    /// 给目标添加一个Impact， 一般是技能时使用。
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="data">单个Impact</param>
    public void ImpactApply(UnityEngine.GameObject target, ImpactData data)
    {
        // Single-impact form used for skills; the same null and missing-component rules apply.
        if (target == null)
        {
            return;
        }
        ImpactControllerManager impactControllerManager = target.GetComponent<ImpactControllerManager>();
        if (null == impactControllerManager)
        {
            return;
        }
        impactControllerManager.AddImpact(data);
    }

    public void SetFightResult(EFightResult TempResult)
    {
        FightResult = TempResult;
    }

    /// <summary>
    /// Uses the indexer, so an army with an id already present replaces the stored entry instead of
    /// throwing as Add does in CreateArmySpecifyGrid and AddAttackArmy.
    /// </summary>
    public void AddNewArmyBySkill(Army newArmy)
    {
        if (newArmy.GetSide() == ArmySide.Attack)
        {
            mAttackArmys[newArmy.GetArmyData().id] = newArmy;
        }
        else if (newArmy.GetSide() == ArmySide.Defend)
        {
            mDefendArmys[newArmy.GetArmyData().id] = newArmy;
        }
    }

    /// <summary>
    /// A scene object named GridPlane carrying a GridPlane component must exist, because the Find
    /// result is dereferenced directly.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        mGridPlane = GameObject.Find("GridPlane").GetComponent<GridPlane>();
        mState = FightManagerState.READY;
        mCurrentArmyId = 0;
    }

	/// <summary>
	/// 设置开始录像的时间，开始战斗时调用
	/// </summary>
	public void SetStartRecordVideoTime()
	{
		// Time.time at battle start; placement, move and end-of-fight code measure recorded
		// commands from this moment.
		mStartRecordVideoTime = UnityEngine.Time.time;
	}

    /// <summary>
    /// Appends the commander's army data after the hero armies and reserves its slot. Its id is the
    /// number of attending heroes, so with three heroes the ids are 0, 1, 2 and the commander gets
    /// 3. That matches its index in mMyArmyDatas only when CreateArmys ran first on the same list
    /// and found every hero. Calling it twice throws on the duplicate key.
    /// </summary>
    public void CreateCommanderData()
    {
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return;
        }

        ArmyData tempCaptainArmyData = new ArmyData();
        tempCaptainArmyData.isCommander = true;
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            tempCaptainArmyData.mSide = ArmySide.Defend;
            tempCaptainArmyData.id = MonoSingleton<MapDataManager>.Instance.GetAttendBattleHeroList().Count;
            mDefendArmys.Add(tempCaptainArmyData.id, null);
        }
        else
        {
            tempCaptainArmyData.mSide = ArmySide.Attack;
            tempCaptainArmyData.id = MonoSingleton<MapDataManager>.Instance.GetAttendBattleHeroList().Count;
            mAttackArmys.Add(tempCaptainArmyData.id, null);
        }
        uint tempCaptainDataID = MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo().dataid;
        // A deep copy, so battle changes to the commander do not touch the shared captain data.
        tempCaptainArmyData.hero = Util.DeepCopy<CommanderHeroData>(Singleton<CommanderHeroManager>.Instance.GetSpecialCaptainByDataId((int)tempCaptainDataID));
        tempCaptainArmyData.soldiers = new SoldierData[0];
        mMyArmyDatas.Add(tempCaptainArmyData);

        Army tempArmy = MonoSceneSingleton<ArmyFactory>.Instance.GenerateArmyForCache(tempCaptainArmyData);
        // 刷新主城的技能范围效果
        if (tempArmy != null && tempArmy.GetHero() != null)
        {
            CommanderSkillOperate tempCommanderSillOperate = tempArmy.GetHero().GetComponent<CommanderSkillOperate>();
            // Init has to run before GetCommanderSkillData is read; only a Road-type skill shows
            // its floor effect at creation.
            tempCommanderSillOperate.Init();

            if (tempCommanderSillOperate.GetCommanderSkillData().AreaType == CommanderAreaType.Road)
            {
                MonoSceneSingleton<CommanderSkillManager>.Instance.InitCommanderSkillFloorEffect();
            }
        }
    }

    /// <summary>
    /// 创建部队
    /// </summary>
    public void CreateArmys(List<int> heroIDs)
    {
        // Builds army data for each hero id and reserves its slot on the player's side. Army i
        // gets id i even when an earlier hero was missing, so ids can have gaps and may differ
        // from positions in mMyArmyDatas. Each army receives its attending soldier count as deep
        // copies of one template soldier. Talent data is built afterwards for every entry in
        // mMyArmyDatas.
        int tempHeroSoldierCount = 0;
        for (int i = 0; i < heroIDs.Count; i++)
        {
            ArmyHeroData tempHeroData = ArmyHeroManager.Instance.GetAHeroFromList(heroIDs[i]);
            if (tempHeroData == null)
            {
                continue;
            }
            ArmyData tempArmyData = new ArmyData();
            if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE
                || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                tempArmyData.mSide = ArmySide.Defend;
                tempArmyData.id = i;
                // Add throws if the id is already present, so CreateArmys must run only once per
                // battle unless the dictionaries are cleared, as KingDefClearDefHero does.
                mDefendArmys.Add(tempArmyData.id, null);
            }
            else
            {
                tempArmyData.mSide = ArmySide.Attack;
                tempArmyData.id = i;
                mAttackArmys.Add(tempArmyData.id, null);
            }
            // The hero is deep-copied so battle changes stay out of the roster kept by
            // ArmyHeroManager.
            tempArmyData.hero = Util.DeepCopy<ArmyHeroData>(tempHeroData);
            tempHeroSoldierCount = MonoSingleton<MapDataManager>.Instance.GetAttendBattleSoldiersCount(tempArmyData.hero.id);
            tempArmyData.soldiers = new SoldierData[tempHeroSoldierCount];
            SoldierData tempSoldierData = new SoldierData();
            // The first argument keeps the hundreds of soliderid and sets the last two digits to
            // 01, and the second is the last two digits: soliderid 2305 gives InitById(0, 2301,
            // 5).
            tempSoldierData.InitById(0, (tempArmyData.hero as ArmyHeroData).soliderid / 100 * 100 + 1, (tempArmyData.hero as ArmyHeroData).soliderid % 100);
            for (int j = 0; j < tempHeroSoldierCount; j++)
            {
                // Each soldier gets its own copy; storing the template itself would make every
                // slot share one object.
                tempArmyData.soldiers[j] = Util.DeepCopy <SoldierData>(tempSoldierData);
            }
            mMyArmyDatas.Add(tempArmyData);
            Army tempArmy = MonoSceneSingleton<ArmyFactory>.Instance.GenerateArmyForCache(tempArmyData);
        }

        // Talents are built after all armies exist, and the loop covers every entry present,
        // including any added before this call.
        for (int i = 0; i < mMyArmyDatas.Count; i++)
        {
            MakeArmyTalentData(mMyArmyDatas[i]);
        }
    }

    /// <summary>
    /// Runs the throttled enemy-search and path-refresh queues only while the battle is running and
    /// not over; placement-area tracing runs every frame and checks its own state.
    /// </summary>
    private void Update()
    {
        if (mState != FightManagerState.GAME_OVER && MonoSceneSingleton<FightSceneController>.Instance.BattleIsStarted())
        {
            ExecuteSearchEnemy();
            ExecutePathFind();
        }
        CheckTracePlaceArmyArea();
    }

    /// <summary>
    /// Runs only in fight scenes. It subscribes the event handlers, builds buildings or loads the
    /// map for the entry mode, sets up tutorial data, and finally announces that building creation
    /// has finished. OnSingletonDestroy removes the same handlers, so the two lists must be kept in
    /// step. PAWN_DEATH_BY_ATTACK has two handlers, OnGameObjectDeath and OnObjectDeath.
    /// </summary>
    void Start()
    {
        if (SceneConfig.Instance.GetSceneType() != SceneType.Fight)
        {
            return;
        }
        mPlaceArmyAreaDictionary.Clear();
        
        Messenger.AddListener<UnityEngine.GameObject>(EventName.BUILDING_DEATH_BY_ATTACK, OnGameObjectDeath);
        Messenger.AddListener<UnityEngine.GameObject>(EventName.PAWN_DEATH_BY_ATTACK, OnGameObjectDeath);
        Messenger.AddListener<bool>(NotifyEvent.NOTIFY_PAUSE, OnPauseForUserGuide);
        Messenger.AddListener<object, UnityEngine.Vector3>(Common.Define.EventName.TOUCH_LAND, OnTouchLand);
        Messenger.AddListener<PlaceArmyArea>(Common.Define.EventName.TOUCH_PLACE_ARMY_AREA, OnPlaceArmyArea);
        Messenger.AddListener(Common.Define.EventName.MAIN_BUILDING_DESTORY, OnMainBuildingDestroy);
        Messenger.AddListener<UnityEngine.GameObject>(Common.Define.EventName.PAWN_DEATH_BY_ATTACK, OnObjectDeath);                                             // 新加的士兵死亡调用
        Messenger.AddListener<UnityEngine.GameObject>(Common.Define.EventName.COMMANDER_DEATH_BY_ATTACK, OnCommanderDeath);

        // 清空录像指令
        Singleton<FightCommandRecorder>.Instance.ClearCommands();
        // Runs after the recorder has been emptied, so the new fight records from a clean queue.
        StartBeginDialog();
        switch (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle())
        {
            case EnterMapModle.ATTACK_PVE:
            case EnterMapModle.DETECT_PVE:
            case EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT:
            case EnterMapModle.ACTIVITY_DETECT_PVE:
            case EnterMapModle.ACTIVITY_EXPEDITION_ATTACK:
            case EnterMapModle.ACTIVITY_EXPEDITION_DETECT:
            case EnterMapModle.ACTIVITY_EXPLORE_HAR:
            case EnterMapModle.ACTIVITY_ATTACK_PVE:
                //地图加载
                mGridPlane.InitGridPlane();
                // PVE-style modes load terrain and buildings from a map file; the grid plane is
                // initialised first so loaded objects have a grid to sit on.
                MapReader.Instance.MapFileLoad(MonoSingleton<MapDataManager>.Instance.GetEnterMapID(), mGridPlane.gameObject);
                break;
            case EnterMapModle.ATTACK_PVP:
            case EnterMapModle.FIGHT_BACK_PVP:
            case EnterMapModle.DETECT_PVP:
            case EnterMapModle.ACTIVITY_ATTACK_PVP:
                // Building positions must be computed before the buildings are created, because
                // creation reads CenterPos and the path grid.
                InitTargetBuildingsPosForPVP();
                CreateBuildingsForPVP();
                break;
            case EnterMapModle.DEFENSE:
                // Own-base defense builds the player's buildings only when the map position is the
                // configured main base position; elsewhere nothing is created here.
                if (MonoSingleton<MapDataManager>.Instance.GetMapPosition() == GlobalConfig.Instance.MainBasePositionInMap)
                {
                    InitMyBuildingPosForFight();
                    CreateDefenseFightBuildingFormPlayerData();
                    DefenseFightScriptManager.Instance.DefenseFightScriptParse();
                }
                break;
			case EnterMapModle.FIGHT_VIDEO_REPLAY:
			case EnterMapModle.FIGHT_PVE_VIDEO_REPLAY:
                // Replays build the map either from the map file (PVE replay) or from the recorded
                // building list (PVP replay), then hide the fight UI and enemy canvas.
                mGridPlane.InitGridPlane();
                if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY)
                {
                    MapReader.Instance.MapFileLoad(MonoSingleton<MapDataManager>.Instance.GetEnterMapID(), mGridPlane.gameObject);
                }
                else
                {
                    InitTargetBuildingsPosForPVP();
                    CreateBuildingForVideoReplay();
                }
                GameObject tempObjUIFight = GameObject.Find("UIFight");
                if (tempObjUIFight != null)
                {
                    tempObjUIFight.SetActive(false);
                    //初始化部队
                    FightManager.Instance.CreateArmys(MonoSingleton<MapDataManager>.Instance.GetAttendBattleHeroList());
                    FightManager.Instance.CreateCommanderData();
                }

                GameObject tempObjEnemyCanves = GameObject.Find("EnemyCanvas");

                if (tempObjEnemyCanves != null)
                {
                    tempObjEnemyCanves.SetActive(false);
                }

                // Talents of heroes that were never placed in the recorded fight are rebuilt on a
                // fresh attacking ArmyData that owns no army. The owner-specific select types
                // therefore never match a real army, and only side-wide talent types take effect
                // in the replay.
                List<int> tempTalentList = MonoSingleton<FightCommandPlayer>.Instance.GetTalentList();
                ArmyData tempArmyData = new ArmyData();
                tempArmyData.mSide = ArmySide.Attack;
                for (var i = 0; i < tempTalentList.Count; ++i)
                {
                    MakeTalentData(tempTalentList[i], tempArmyData);
                }
                break;
            case EnterMapModle.User_GuideAttack:
                mGridPlane.InitGridPlane();
                MapReader.Instance.MapFileLoad(1000000, mGridPlane.gameObject);
                break;
            case EnterMapModle.DETECT_FROM_RANK:
                InitTargetBuildingsPosForRanking();
                CreateBuildingsForRanking();
                break;
            case EnterMapModle.ACTIVITY_KING_DEFENSE:
            case EnterMapModle.INTRUSION_KING_DEFENSE:
                InitMyBuildingPosForFight();
                CreateDefenseFightBuildingFormPlayerData();
                // Cleared after CreateDefenseFightBuildingFormPlayerData, which reads the
                // first-entry flag to decide whether to copy buildings and place traps.
                ActivityKingDefenseFightScriptManager.Instance.IsFristEnter = false;
                break;
        }

        // The ShowFight tutorial prepares the three pause impacts, the scripted enemy wave and the
        // effect object, which starts inactive.
        if (UserGuideManager.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowFight)
        {
            mImpactData1ForUserGuidePause = new ImpactData();
            mImpactData1ForUserGuidePause.InitById(90162101, 0);
            mImpactData2ForUserGuidePause = new ImpactData();
            mImpactData2ForUserGuidePause.InitById(90172201, 0);
            mImpactData3ForUserGuidePause = new ImpactData();
            mImpactData3ForUserGuidePause.InitById(90182301, 0);
            string tempScriptName = "DefenseFightScript/900001";
            mUserGuideEnemyArmyInfo = DefenseFightScriptManager.ParseDefenseFile(tempScriptName);
            mDragonAppearEffectForUserGuide = Instantiate(Util.LoadResource<UnityEngine.GameObject>("Prefab/Effects/" + GuideCanvasController.Instance.DragonAppearEffect), Vector3.zero, UnityEngine.Quaternion.identity) as GameObject;
            mDragonAppearEffectForUserGuide.SetActive(false);
        }
        // Broadcast only after every building path above has finished, so listeners see the
        // complete battlefield.
        Messenger.Broadcast(Common.Define.EventName.BUILDING_CREATE_END_FOR_FIGHT);
    }

    /// <summary>
    /// Drops the first cached pause controller attached to the dying object, so unpause does not
    /// touch it; the method returns after that first match.
    /// </summary>
    private void OnGameObjectDeath(UnityEngine.GameObject go)
    {
        for (int i = 0; i < mImpactControllerCacheForUserGuidePause.Count; i++)
        {
            if (mImpactControllerCacheForUserGuidePause[i] == null)
            {
                continue;
            }

            if (mImpactControllerCacheForUserGuidePause[i].gameObject == go)
            {
                mImpactControllerCacheForUserGuidePause.RemoveAt(i);
                return;
            }                
        }
    }

    /// <summary>
    /// Adds three new ImpactController components to every normal building, pitfall and totem, one
    /// for each pause impact, and records them for unpausing. Each call adds fresh components
    /// rather than reusing earlier ones.
    /// </summary>
    private void PauseAllBuilding(ImpactData data1, ImpactData data2, ImpactData data3)
    {
        foreach (KeyValuePair<int, UnityEngine.GameObject> kvp in BuildingManager.Instance.GetNormalBuildings())
        {
            if (kvp.Value == null)
            {
                continue;
            }
            ImpactController tImpactController1 = kvp.Value.AddComponent<ImpactController>();
            tImpactController1.Init(data1);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController1);

            ImpactController tImpactController2 = kvp.Value.AddComponent<ImpactController>();
            tImpactController2.Init(data2);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController2);

            ImpactController tImpactController3 = kvp.Value.AddComponent<ImpactController>();
            tImpactController3.Init(data3);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController3);
        }

        foreach (KeyValuePair<int, GameObject> kvp in BuildingManager.Instance.GetPitfallAndTotem())
        {
            if (kvp.Value == null)
            {
                continue;
            }

            ImpactController tImpactController1 = kvp.Value.AddComponent<ImpactController>();
            tImpactController1.Init(data1);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController1);

            ImpactController tImpactController2 = kvp.Value.AddComponent<ImpactController>();
            tImpactController2.Init(data2);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController2);

            ImpactController tImpactController3 = kvp.Value.AddComponent<ImpactController>();
            tImpactController3.Init(data3);
            mImpactControllerCacheForUserGuidePause.Add(tImpactController3);
        }
    }

    /// <summary>
    /// Adds one controller with the given impact to every hero and soldier of every placed army in
    /// the dictionary; reserved null slots and null soldiers are skipped.
    /// </summary>
    private void PauseAllPawn(Dictionary<int, Army> armys, ImpactData impact)
    {
        Dictionary<int, Army>.Enumerator enumAttack = armys.GetEnumerator();
        while (enumAttack.MoveNext())
        {
            if (enumAttack.Current.Value == null)
            {
                continue;
            }

            if (enumAttack.Current.Value.GetHero() != null)
            {
                ImpactController tImpactController = enumAttack.Current.Value.GetHero().AddComponent<ImpactController>();
                tImpactController.Init(impact);
                mImpactControllerCacheForUserGuidePause.Add(tImpactController);
            }

            for (int i = 0; i < enumAttack.Current.Value.GetSoldiers().Count; i++)
            {
                if (enumAttack.Current.Value.GetSoldiers()[i] == null)
                {
                    continue;
                }
                ImpactController pImpactController = enumAttack.Current.Value.GetSoldiers()[i].AddComponent<ImpactController>();
                pImpactController.Init(impact);
                mImpactControllerCacheForUserGuidePause.Add(pImpactController);
            }
        }
    }

    /// <summary>
    /// Pausing freezes both sides' units and all buildings with the three impacts. Unpausing calls
    /// UnImpactGameObject on each cached controller that still exists; Unity's null check makes
    /// destroyed components compare equal to null, so they are skipped. The cache keeps its entries
    /// after unpausing.
    /// </summary>
    private void OnPauseForUserGuide(bool bPause)
    {
        if (bPause)
        {
            PauseAllPawn(mAttackArmys, mImpactData1ForUserGuidePause);
            PauseAllPawn(mAttackArmys, mImpactData2ForUserGuidePause);
            PauseAllPawn(mAttackArmys, mImpactData3ForUserGuidePause);
            PauseAllPawn(mDefendArmys, mImpactData1ForUserGuidePause);
            PauseAllPawn(mDefendArmys, mImpactData2ForUserGuidePause);
            PauseAllPawn(mDefendArmys, mImpactData3ForUserGuidePause);
            PauseAllBuilding(mImpactData1ForUserGuidePause, mImpactData2ForUserGuidePause, mImpactData3ForUserGuidePause);            
        }
        else
        {
            for (int i = 0; i < mImpactControllerCacheForUserGuidePause.Count; i++)
            {
                if (mImpactControllerCacheForUserGuidePause[i] == null)
                {
                    continue;
                }

                if (mImpactControllerCacheForUserGuidePause[i].gameObject == null)
                {
                    continue;
                }

                mImpactControllerCacheForUserGuidePause[i].UnImpactGameObject();
            }
        }
    }
    

    /// <summary>
    /// 打开战斗开场对话框
    /// </summary>
    private void StartBeginDialog()
    {
        // Opens the pre-fight dialogue only on boss map points, and never in activity PVP; a table
        // entry whose first value is not positive means there is no dialogue.
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.Instance.GetCurFightMapPointType() == MapPointType.Boss)
        {
            int[] beginDialogs = TableDataManager.Instance.mapidTable.GetIntArray(MonoSingleton<MapDataManager>.Instance.GetEnterMapID(), "beforefightdialogue");
            if (beginDialogs.Length > 0 && beginDialogs[0] > 0)
            {
                MonoSceneSingleton<DialogController>.Instance.StartDialog(beginDialogs);
            }
        }
    }

    /// <summary> 初始化地图上建筑的位置索引信息、寻路信息 </summary>
    private void CreateBuildingsForPVP()
    {
        // Creates the target player's buildings, then pitfalls and totems;
        // InitTargetBuildingsPosForPVP must already have set their centre and path positions.
        List<MapBuilding> tBuildingList = MonoSingleton<MapDataManager>.Instance.GetTargetPlayerNormalBuildingList();
        for (int index = 0; index < tBuildingList.Count; index++)
        {
            MapBuilding tBuilding = tBuildingList[index];
            // A list element cannot be passed by ref, so a local copy of the reference is passed;
            // anything MapStrParse assigns to it is not written back into the list.
            CreateBuildingForFight(mGridPlane.gameObject, ref tBuilding, tBuildingList[index].id, tBuildingList[index].dataId,
                                    tBuildingList[index].GridPosIndexForPlace.XIndex, 
									tBuildingList[index].GridPosIndexForPlace.ZIndex);
        }

        List<MapBuilding> tPitfallAndTotem = MonoSingleton<MapDataManager>.Instance.GetTargetPlayerPitfallTotemList();
        for (int index = 0; index < tPitfallAndTotem.Count; index++)
        {
            MapBuilding tPitfallOrTotem = tPitfallAndTotem[index];
            CreateBuildingForFight(mGridPlane.gameObject, ref tPitfallOrTotem, tPitfallAndTotem[index].id, tPitfallAndTotem[index].dataId,
                                    tPitfallAndTotem[index].GridPosIndexForPlace.XIndex, 
									tPitfallAndTotem[index].GridPosIndexForPlace.ZIndex);
        }
    }

    /// <summary>
    /// 根据自己玩家的数据创造防守战建筑
    /// </summary>
    public void CreateDefenseFightBuildingFormPlayerData()
    {
        // Creates defense buildings from the player's own data. On the first king-defense entry
        // the stored king-defense buildings are cleared and deep copies are used, so battle damage
        // does not reach the player's data; later entries reuse the stored objects. Pitfalls and
        // totems are only created on a first entry, and only those marked IsSet.
        Dictionary<int, MapBuilding>.Enumerator tBuildingEnum = PlayerData.Instance.GetNormalBuildingDatas().GetEnumerator();

        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if (ActivityKingDefenseFightScriptManager.Instance.IsFristEnter)
            {
                Singleton<PlayerData>.Instance.ClearKingDefBuildingData();
            }
        }

        while (tBuildingEnum.MoveNext())
        {
            MapBuilding tTempBuilding = null;
            // The king-defense first-entry flag decides copying here even in the plain DEFENSE
            // mode.
            if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.Instance.IsFristEnter)
            {
                tTempBuilding = Util.DeepCopy<MapBuilding>(tBuildingEnum.Current.Value);
            }
            else
            {
                tTempBuilding = tBuildingEnum.Current.Value;
            }
            CreateDefenseFightBuilding(tTempBuilding,
                mGridPlane.gameObject,
                tBuildingEnum.Current.Value.id,
                tBuildingEnum.Current.Value.dataId,
                tBuildingEnum.Current.Value.GridPosIndexForPlace.XIndex,
                tBuildingEnum.Current.Value.GridPosIndexForPlace.ZIndex);
               
        }

        // Later king-defense entries stop here, without creating pitfalls or totems.
        if (!MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.Instance.IsFristEnter)
        {
            return;
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator tPitfallEnum = Singleton<PlayerData>.Instance.GetMyAllPitfall().GetEnumerator();
        while (tPitfallEnum.MoveNext())
        {
            if (!tPitfallEnum.Current.Value.IsSet)
            {
                continue;
            }
            CreateDefenseFightBuilding(Util.DeepCopy<TrapAndStatueBase>(tPitfallEnum.Current.Value),
                mGridPlane.gameObject,
                tPitfallEnum.Current.Value.id,
                tPitfallEnum.Current.Value.dataId,
                tPitfallEnum.Current.Value.GridPosIndexForPlace.XIndex,
                tPitfallEnum.Current.Value.GridPosIndexForPlace.ZIndex);
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator tTotemEnum = Singleton<PlayerData>.Instance.GetMyAllTotem().GetEnumerator();
        while (tTotemEnum.MoveNext())
        {
            if (!tTotemEnum.Current.Value.IsSet)
            {
                continue;
            }
            CreateDefenseFightBuilding(Util.DeepCopy<TrapAndStatueBase>(tTotemEnum.Current.Value),
                mGridPlane.gameObject,
                tTotemEnum.Current.Value.id,
                tTotemEnum.Current.Value.dataId,
                tTotemEnum.Current.Value.GridPosIndexForPlace.XIndex,
                tTotemEnum.Current.Value.GridPosIndexForPlace.ZIndex);
        }       
    }

    /// <summary> 初始化地图上建筑的位置索引信息、寻路信息 </summary>
    public void CreateBuildingForVideoReplay()
    {
        // Replay buildings come from the command player's recorded list;
        // InitTargetBuildingsPosForPVP prepares the same list beforehand.
        List<MapBuilding> tBuildingList = MonoSingleton<FightCommandPlayer>.Instance.GetBuildingInfo(); ;
        for (int index = 0; index < tBuildingList.Count; index++)
        {
            MapBuilding tBuilding = tBuildingList[index];
            CreateBuildingForFight(mGridPlane.gameObject, ref tBuilding, tBuildingList[index].id, tBuildingList[index].dataId,
                                    tBuildingList[index].GridPosIndexForPlace.XIndex,
                                    tBuildingList[index].GridPosIndexForPlace.ZIndex);
        }
    }

    /// <summary>
    /// 为战斗创造建筑
    /// </summary>
	public void CreateBuildingForFight (GameObject gridPanel, ref MapBuilding mapBuilding, 
	                                    int buildingFactor1, int buildingFactor2, 
	                                    int buildingFactor3, int buildingFactor4, int buildingFactor5 = 0,
	                                    bool isPitfallOrTotem = false)
	{
		// MapStrParse builds the object from the building data and factors. Obstacles and
		// unattackable pieces are stored as static objects and never become targets; everything
		// else with an object is registered as a target building.
		GameObject buildingObj = MapReader.MapStrParse (gridPanel, ref mapBuilding, buildingFactor1, buildingFactor2, buildingFactor3, buildingFactor4, buildingFactor5, isPitfallOrTotem);
		//地图上的障碍物不寻路
		if(mapBuilding.type == MapBuildingType.Unattackable || mapBuilding.type == MapBuildingType.Obstacle)
		{
			BuildingManager.Instance.AddStaticGameObjectInfo(mapBuilding, buildingObj);
		}
		//将目标存入BuildingManager
		else if (buildingObj != null)
		{
			BuildingManager.Instance.BuildingAdd (mapBuilding.id, buildingObj, mapBuilding.type);
		}

		// Flag-type buildings are pitfalls: they are handed to the pitfall manager. Outside king
		// defense, one without an Attackable loses its capsule collider. buildingObj is read
		// without a null check here, so a Flag building must produce an object.
		if (mapBuilding.type == MapBuildingType.Flag)
		{
			PitfallBuilding pitfallBuilding = mapBuilding as PitfallBuilding;
			MonoSceneSingleton<FightPitfallManager>.Instance.AddPitfallBuilding(pitfallBuilding);

			if(buildingObj.GetComponent<Attackable>() == null)
			{
				if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
					&& MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
				{
					GameObject.Destroy(buildingObj.GetComponent<CapsuleCollider>());
				}
			}
		}

		// During the ShowFight tutorial, a building picked by the ID helper's result is handed to
		// the guide as the skill target.
		if (UserGuideManager.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowFight)
		{
			if (Util.GetHighestThreeBitOfNormalBuildingID(mapBuilding.dataId) == 210)
			{
				UserGuideManager.Instance.SetBuildingForUseSkill(buildingObj);
			}
		}
	}

    /// <summary>
    /// 为防守战创造建筑
    /// </summary>
    private void CreateDefenseFightBuilding(MapBuilding building, UnityEngine.GameObject gridPanel, int buildingFactor1, int buildingFactor2, int buildingFactor3, int buildingFactor4)
    {
        // King-defense modes record each defense building before it is created, so the record
        // covers buildings whose creation later fails.
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
          MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            PlayerData.Instance.AddKingDefBuildingData(building);
        }
       
        CreateBuildingForFight(gridPanel, ref building, buildingFactor1, buildingFactor2, buildingFactor3, buildingFactor4);
    }

    public void setState(FightManagerState stateValue)
    {
        mState = stateValue;
    }

    public void SelectArmy(int id, FightArmyButtonAnimator selectedFightHeroPanel)
    {
        // A different, non-null panel turns off the previous panel's selection animation. An
        // unplaced army in range switches to PLACE_ARMY, and any selected skill is cancelled, so
        // touching the land places the army instead of casting.
        mCurrentArmyId = id;
        if (selectedFightHeroPanel != null && selectedFightHeroPanel != mCurSelectedFightHeroAnimator && mCurSelectedFightHeroAnimator != null)
        {
            mCurSelectedFightHeroAnimator.GetButtonAnimator().SetBool("IsSelected", false);
        }        
        mCurSelectedFightHeroAnimator = selectedFightHeroPanel;

        // An already placed army, or an id past the end, leaves the state unchanged.
        if(id < mMyArmyDatas.Count && !mMyArmyDatas[id].isHavePlaced)
        {
            setState(FightManagerState.PLACE_ARMY);
            Messenger.Broadcast(Common.Define.EventName.PRE_ARMY_PLACE);
        }
        //重置技能选择状态
        if (Common.Base.Singleton<SkillManager>.Instance.GetCurrentSelectedSkillId() > -1)
        {
            Common.Base.Singleton<SkillManager>.Instance.SkillSelected(-1);
            MonoSceneSingleton<FightManager>.Instance.StopSkillButtonsAnimation(-1);
        }
    }

    public void ArmyLockBuildingTarget(Army army, UnityEngine.GameObject building)
    {
        // Issues the attack first, then locks the target so target searches use only this building
        // (see CalculateAttackTargetsWhenLock).
        if(army == null)
        {
            return;
        }
        army.Attack(building);
        army.SetTargetLockState(true);
        army.SetTargetBuilding(building);
    }

    /// <summary>
    /// Targets for a source whose army has a locked target. A locked building beats a locked army
    /// and is the only target. Otherwise the locked army's living hero and soldiers are added if
    /// they are at least minRange away; there is no upper range here. A target army id of -1 or a
    /// missing or empty slot yields nothing.
    /// </summary>
    private void CalculateAttackTargetsWhenLock(UnityEngine.GameObject AttackSource, float minRange, ArmySide SourceSide, AttackTargets targets)
    {
        Vector3 sourcePosition = AttackSource.transform.position;
        Army sourceArmy = AttackSource.GetComponent<FightObject>().GetArmy();
        if (sourceArmy == null)
        {
            return;
        }
        UnityEngine.GameObject targetBuilding = sourceArmy.GetTargetBuilding();
        if (targetBuilding != null)
        {
            float distance = (targetBuilding.transform.position - sourcePosition).magnitude;
            // minRange is inclusive: with minRange 2, a building exactly 2 away is still added.
            if (distance >= minRange)
            {
                targets.AddBuilding(targetBuilding, distance);
            }
            return;
        }
        int targetArmyId = sourceArmy.GetTargetArmyID();
        if (targetArmyId == -1)
        {
            return;
        }
        Army armyToAttack = null;
        if (SourceSide == ArmySide.Attack)
        {
            if (!GetDefendArmys().ContainsKey(targetArmyId) || GetDefendArmys()[targetArmyId] == null)
            {
                return;
            }
            armyToAttack = GetDefendArmys()[targetArmyId];
        }
        else if (SourceSide == ArmySide.Defend)
        {
            if (!GetAttackArmys().ContainsKey(targetArmyId) || GetAttackArmys()[targetArmyId] == null)
            {
                return;
            }
            armyToAttack = GetAttackArmys()[targetArmyId];
        }
        UnityEngine.GameObject hero = armyToAttack.GetHero();
        if (hero != null)
        {
            float distance = (hero.transform.position - sourcePosition).magnitude;
            if (distance >= minRange)
            {
                Attackable tempAttackAble = hero.GetComponent<Attackable>();
                if (tempAttackAble.GetHp() > 0)
                {
                    targets.AddHero(hero, distance);
                }
            }
        }
        List<UnityEngine.GameObject> soldiers = armyToAttack.GetSoldiers();
        if (null == soldiers)
        {
            return;
        }
        for (int j = 0; j < soldiers.Count; j++)
        {
            if (soldiers[j] == null)
            {
                continue;
            }
            float distance = (soldiers[j].transform.position - sourcePosition).magnitude;
            if (distance >= minRange)
            {
                Attackable tempAttackAble = soldiers[j].GetComponent<Attackable>();
                if (tempAttackAble.GetHp() > 0)
                {
                    targets.AddSoldier(soldiers[j], distance);
                }
            }
        }
    }

    /// <summary>
    /// Targets for a building's attack: pawns of the opposing side strictly between minRange and
    /// range, plus enemy buildings when the source is on the attacking side. With range 10 and
    /// minRange 2, distances 2 and 10 are excluded and 5 is included, unlike the inclusive minRange
    /// used by pawn targeting.
    /// </summary>
    public void CalculateBuildingAttackTarget(UnityEngine.GameObject attackSource, float range, float minRange, ArmySide sourceSide, bool bCanAttackAir, AttackTargets target)
    {
        Vector3 sourcePosition = attackSource.transform.position;
        Dictionary<int, Army> armys = null;
        if (sourceSide == ArmySide.Defend)
        {
            armys = GetAttackArmys();
        }
        else if(sourceSide == ArmySide.Attack)
        {
            armys = GetDefendArmys();
            // Only attacking-side sources ask BuildingManager for buildings in range; a defending
            // building targets pawns only.
            BuildingManager.Instance.CalculateTargetBuildingsInRange(sourcePosition, range, target, minRange);
        }
        FightObject tFightObject = null;
        Dictionary<int, Army>.Enumerator kvp = armys.GetEnumerator();
        while (kvp.MoveNext())
        {
            if (kvp.Current.Value == null)
            {
                continue;
            }
            UnityEngine.GameObject hero = kvp.Current.Value.GetHero();
            if (hero != null)
            {
                Attackable tempAttackAble = hero.GetComponent<Attackable>();
                if (tempAttackAble != null && tempAttackAble.GetHp() > 0)
                {
                    float distance = (hero.transform.position - sourcePosition).magnitude;
                    if (distance < range && distance > minRange)
                    {
                        tFightObject = hero.GetComponent<FightObject>();
                        // && binds tighter than ||, so this reads bCanAttackAir || (!bCanAttackAir
                        // && !isAir): air units are targets only when the source can hit air.
                        if (bCanAttackAir || !bCanAttackAir && !tFightObject.GetAttackControllerComponent().GetAttackData().bIsAir)
                        {
                            target.AddHero(hero, distance);
                        }
                    }
                }
            }
            List<UnityEngine.GameObject> soldiers = kvp.Current.Value.GetSoldiers();
            if (null == soldiers)
            {
                continue;
            }
            for (int j = 0; j < soldiers.Count; j++)
            {
                if (soldiers[j] == null)
                {
                    continue;
                }
                Attackable tempAttackAble = soldiers[j].GetComponent<Attackable>();
                if (tempAttackAble != null && tempAttackAble.GetHp() > 0)
                {
                    float distance = (soldiers[j].transform.position - sourcePosition).magnitude;
                    if (distance < range && distance > minRange)
                    {
                        tFightObject = soldiers[j].GetComponent<FightObject>();
                        if (bCanAttackAir || !bCanAttackAir && !tFightObject.GetAttackControllerComponent().GetAttackData().bIsAir)
                        {
                            target.AddSoldier(soldiers[j], distance);
                        }                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Targets for a pawn. A locked target goes to CalculateAttackTargetsWhenLock. An attacking
    /// pawn with a target building considers only that building. Otherwise the pawn needs a target
    /// army id other than -1 whose army is alive, and its hero and soldiers at least minRange away
    /// are added, living ones only. Air units qualify only when the source's attack data can hit
    /// air.
    /// </summary>
    public void CalculateAttackTargets(UnityEngine.GameObject attackSource, float minRange, ArmySide sourceSide, AttackTargets targets)
    {
        Vector3 sourcePosition = attackSource.transform.position;
        FightObject tFightObject = attackSource.GetComponent<FightObject>();
        Army sourceArmy = tFightObject.GetArmy();
        if (sourceArmy == null)
        {
            return;
        }
        if (sourceArmy.IsTargetLockState())
        {
            CalculateAttackTargetsWhenLock(attackSource, minRange, sourceSide, targets);
            return;
        }
        // Only the attacking side uses a target building here; a defending pawn with one falls
        // through to army targeting.
        if (sourceSide == ArmySide.Attack && sourceArmy.GetTargetBuilding() != null)
        {
            UnityEngine.GameObject targetBuilding = sourceArmy.GetTargetBuilding();
            if (targetBuilding != null)
            {
                float distance = (targetBuilding.transform.position - sourcePosition).magnitude;
                if (distance >= minRange)
                {
                    targets.AddBuilding(targetBuilding, distance);
                }
            }
            return;
        }
        if (sourceArmy.GetTargetArmyID() == -1)
        {
            return;
        }

        Army armyToAttack = null;
        if (sourceSide == ArmySide.Attack && GetDefendArmys().ContainsKey(sourceArmy.GetTargetArmyID()))
        {
            armyToAttack = GetDefendArmys()[sourceArmy.GetTargetArmyID()];
        }
        else if (sourceSide == ArmySide.Defend && GetAttackArmys().ContainsKey(sourceArmy.GetTargetArmyID()))
        {
            armyToAttack = GetAttackArmys()[sourceArmy.GetTargetArmyID()];
        }
        // A missing or reserved slot, or an army no longer alive, gives no targets.
        if (null == armyToAttack || !armyToAttack.IsAlive())
        {
            return;
        }
        UnityEngine.GameObject hero = armyToAttack.GetHero();
        if (hero != null)
        {
            float distance = (hero.transform.position - sourcePosition).magnitude;
            if (distance >= minRange)
            {
                FightObject tHeroFightObject = hero.GetComponent<FightObject>();
                if (!tHeroFightObject.GetAttackControllerComponent().GetAttackData().bIsAir || (tHeroFightObject.GetAttackControllerComponent().GetAttackData().bIsAir && tFightObject.GetAttackControllerComponent().GetAttackData().bCanAttackAir))
                {
                    if (tHeroFightObject.GetAttackableComponent().GetHp() > 0)
                    {
                        targets.AddHero(hero, distance);
                    }
                }                
            }
        }
        FightObject tSoldierFightObject = null;
        List<UnityEngine.GameObject> soldiers = armyToAttack.GetSoldiers();
        if (null == soldiers)
        {
            return;
        }
        for (int j = 0; j < soldiers.Count; j++)
        {
            if (soldiers[j] == null)
            {
                continue;
            }
            float distance = (soldiers[j].transform.position - sourcePosition).magnitude;
            if (distance >= minRange)
            {
                tSoldierFightObject = soldiers[j].GetComponent<FightObject>();
                if (!tSoldierFightObject.GetAttackControllerComponent().GetAttackData().bIsAir || 
                    (tSoldierFightObject.GetAttackControllerComponent().GetAttackData().bIsAir && tFightObject.GetAttackControllerComponent().GetAttackData().bCanAttackAir))
                {
                    if (tSoldierFightObject.GetAttackableComponent().GetHp() > 0)
                    {
                        targets.AddSoldier(soldiers[j], distance);
                    }
                }
            }
        }
    }

	/* 为  AttackTargets GetAttackTarget(ArmySide targetSide, SkillTargetType type, Vector3 vPos, int range)
	 * 路径下半部分获取对象列表 */
	public SkillTarget GetAttackTarget(ArmySide targetSide, SkillTargetType type, Vector3 vPos, int range, bool bCanAttackAir = true)
	{
		// Collects skill targets around vPos for the chosen sides. Pawns count when their hit
		// point is within range, compared squared: range 5 takes distance squared below 25.
		// Buildings are added only for a Defend or Both target side, since that part sits in the
		// defend block, and they test footprint overlap. Pitfalls and totems join only for
		// AllBuilding types, with flags also in TrapTargets. Returns the shared
		// mSkillTargetForOptimize.
		FightObject tempFightObject  = null;
        // The shared result is cleared first, so the caller of the previous call loses its lists
        // at this point.
        mSkillTargetForOptimize.ClearTarget();
		if (targetSide == ArmySide.Attack || targetSide == ArmySide.Both)
        {
            Dictionary<int, Army>.Enumerator enm = GetAttackArmys().GetEnumerator();
            while (enm.MoveNext())
            {
                if(enm.Current.Value == null)
                {
                    continue;
                }
                if(type == SkillTargetType.Hero || 
                    type == SkillTargetType.Unit ||
                    type == SkillTargetType.All ||
                    type == SkillTargetType.AllBuildingAndPawn)
                {
                    if(enm.Current.Value.GetHero() != null)
                    {
						tempFightObject = enm.Current.Value.GetHero().GetComponent<FightObject>();
						
						// Distance is measured to a hit point raised by hitYOffset times the
						// unit's vertical scale: an offset of 2 on a unit scaled 1.5 lifts the
						// test point by 3.
						float tTempHeightAdd = tempFightObject.GetAttackableComponent().GetAttackableData().hitYOffset * enm.Current.Value.GetHero().transform.localScale.y;
						Vector3 tTempHeroPos = enm.Current.Value.GetHero().transform.position;
						tTempHeroPos.y += tTempHeightAdd;
						
                        // range * range is int arithmetic; comparing squared lengths avoids a
                        // square root for every unit.
                        if((tTempHeroPos - vPos).sqrMagnitude < range * range)
                        {
							if(bCanAttackAir || (!bCanAttackAir && !tempFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
	                            mSkillTargetForOptimize.targets.Add(enm.Current.Value.GetHero());
                                mSkillTargetForOptimize.PawnTargets.Add(enm.Current.Value.GetHero());
							}
                        }
                    }
                }
                // Hero and soldier filters are separate, so Hero alone skips soldiers and Soldier
                // alone skips heroes, while Unit, All and AllBuildingAndPawn take both.
                if (type == SkillTargetType.Soldier || 
                    type == SkillTargetType.Unit || 
                    type == SkillTargetType.All || 
                    type == SkillTargetType.AllBuildingAndPawn)
                {
                    List<UnityEngine.GameObject> soldiers = enm.Current.Value.GetSoldiers();
                    for (int j = 0; j < soldiers.Count; j++)
                    {
                        if (soldiers[j] == null)
                        {
                            continue;
                        }
						tempFightObject = soldiers[j].GetComponent<FightObject>();
						
						float tTempHeightAdd = tempFightObject.GetAttackableComponent().GetAttackableData().hitYOffset * soldiers[j].transform.localScale.y;
						Vector3 tTempSolidersPos = soldiers[j].transform.position;
						tTempSolidersPos.y += tTempHeightAdd;
						
                        if((tTempSolidersPos - vPos).sqrMagnitude < range * range)
                        {
							if(bCanAttackAir || (!bCanAttackAir && !tempFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
                                mSkillTargetForOptimize.targets.Add(soldiers[j]);
                                mSkillTargetForOptimize.PawnTargets.Add(soldiers[j]);
							}
                        }
                    }
                }
            }
        }
        if (targetSide == ArmySide.Defend || targetSide == ArmySide.Both)
        {
            Dictionary<int, Army>.Enumerator enm = GetDefendArmys().GetEnumerator();
            while (enm.MoveNext())
            {
                if(enm.Current.Value == null)
                {
                    continue;
                }
                if (type == SkillTargetType.Hero || 
                    type == SkillTargetType.Unit ||
                    type == SkillTargetType.All || 
                    type == SkillTargetType.AllBuildingAndPawn)
                {
                    if(enm.Current.Value.GetHero() != null)
                    {
						tempFightObject = enm.Current.Value.GetHero().GetComponent<FightObject>();
						
						float tTempHeightAdd = tempFightObject.GetAttackableComponent().GetAttackableData().hitYOffset * enm.Current.Value.GetHero().transform.localScale.y;
						Vector3 tTempHeroPos = enm.Current.Value.GetHero().transform.position;
						tTempHeroPos.y += tTempHeightAdd;
						
                        if((tTempHeroPos - vPos).sqrMagnitude < range * range)
                        {
							if(bCanAttackAir || (!bCanAttackAir && !tempFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
                                mSkillTargetForOptimize.targets.Add(enm.Current.Value.GetHero());
                                mSkillTargetForOptimize.PawnTargets.Add(enm.Current.Value.GetHero());
							}
                        }
                    }
                }
                if (type == SkillTargetType.Soldier ||
                    type == SkillTargetType.Unit ||
                    type == SkillTargetType.All || 
                    type == SkillTargetType.AllBuildingAndPawn)
                {
                    for(int i = 0; i < enm.Current.Value.GetSoldiers().Count; i++)
                    {
                        if(enm.Current.Value.GetSoldiers()[i] == null)
                        {
                            continue;
                        }
						tempFightObject = enm.Current.Value.GetSoldiers()[i].GetComponent<FightObject>();
						
						float tTempHeightAdd = tempFightObject.GetAttackableComponent().GetAttackableData().hitYOffset * enm.Current.Value.GetSoldiers()[i].transform.localScale.y;
						Vector3 tTempSolidersPos = enm.Current.Value.GetSoldiers()[i].transform.position;
						tTempSolidersPos.y += tTempHeightAdd;

                        if((tTempSolidersPos - vPos).sqrMagnitude < range * range)
						{
							if(bCanAttackAir || (!bCanAttackAir && !tempFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
                                mSkillTargetForOptimize.targets.Add(enm.Current.Value.GetSoldiers()[i]);
                                mSkillTargetForOptimize.PawnTargets.Add(enm.Current.Value.GetSoldiers()[i]);
							}
						}
                    }
                }
            }
            // Normal buildings are matched by overlap between the circle and the building's
            // footprint, so a large building counts even when its centre is outside the range; the
            // air filter does not apply to buildings.
            if(type == SkillTargetType.Building || 
                type == SkillTargetType.All || 
                type == SkillTargetType.AllBuildingAndPawn || 
                type == SkillTargetType.AllBuilding)
			{
                Dictionary<int, UnityEngine.GameObject>.Enumerator tEnmBuilding = BuildingManager.Instance.GetNormalBuildings().GetEnumerator();
                while (tEnmBuilding.MoveNext())
                {
                    if (tEnmBuilding.Current.Value == null)
                    {
                        continue;
                    }
                    if(Util.CircleAndBuildingIsOverlap(vPos, range,
                        tEnmBuilding.Current.Value.GetComponent<Building>().GetBuildingData()))
                    {
                        mSkillTargetForOptimize.targets.Add(tEnmBuilding.Current.Value);
                        mSkillTargetForOptimize.AllBuildingTargets.Add(tEnmBuilding.Current.Value);
                    }
                }
				
                if(type == SkillTargetType.AllBuildingAndPawn || type == SkillTargetType.AllBuilding)
                {
                    Dictionary<int, UnityEngine.GameObject>.Enumerator pEnmBuilding = BuildingManager.Instance.GetPitfallAndTotem().GetEnumerator();
                    while(pEnmBuilding.MoveNext())
                    {
                        if(pEnmBuilding.Current.Value == null)
                        {
                            continue;
                        }
						
						Building tTempBuilding = pEnmBuilding.Current.Value.GetComponent<Building>();
						
						// Pitfalls and totems without a Building component are skipped; normal
						// buildings are expected to carry one.
						if(tTempBuilding == null)
						{
							continue;
						}
						
                        if(Util.CircleAndBuildingIsOverlap(vPos, range, tTempBuilding.GetBuildingData()))
                        {
                            mSkillTargetForOptimize.targets.Add(pEnmBuilding.Current.Value);
                            mSkillTargetForOptimize.AllBuildingTargets.Add(pEnmBuilding.Current.Value);

							if (tTempBuilding.GetBuildingData().type == MapBuildingType.Flag)
							{
								mSkillTargetForOptimize.TrapTargets.Add(pEnmBuilding.Current.Value);
							}
                        }
                    }
                }
            }
        }
		
		return mSkillTargetForOptimize;;
	}

    /// <summary>
    /// 放置前军
    /// </summary>
    public void PlaceCommander(PlaceArmyArea area=null, Vector3 position=new Vector3())
    {
        // Places the commander, which must be the last entry of mMyArmyDatas. Without an area the
        // given position is used directly, as OnTouchLand does in defense modes; with an area, the
        // area computes the position. Only area placements are recorded, with soldier count 0 and
        // soldier id -1. The army replaces the reserved slot keyed by Count - 1, and the battle is
        // started.
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return;
        }
        ArmyData tempArmyData = mMyArmyDatas[mMyArmyDatas.Count - 1];
        if (tempArmyData.hero == null)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE 
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            tempArmyData.mSide = ArmySide.Defend;
        }
        else
        {
            tempArmyData.mSide = ArmySide.Attack;
        }
        if (area == null)
        {
            tempArmyData.startPos = position;
            tempArmyData.hero.offset = Vector3.zero;
        }
        else
        {
            area.CalculateArmyPos(tempArmyData);
            // CalculateArmyPos writes its result into hero.offset; it is moved into startPos and
            // offset is reset to zero so it does not shift the hero again once created.
            tempArmyData.startPos = tempArmyData.hero.offset;
            tempArmyData.hero.offset = Vector3.zero;
        }

        if (area != null)
        {
            // Recorded time is relative to battle start: a start of 12.0 and a current time of
            // 20.5 give 8.5; before SetStartRecordVideoTime, while the start is -1, the time is 0.
            Singleton<FightCommandRecorder>.Instance.AddPlaceCommand(mStartRecordVideoTime > 0 ? UnityEngine.Time.time - mStartRecordVideoTime : 0,
                area.GetAreaBuildingID(), tempArmyData.hero.heroID, 0, -1);
        }

        Army tempArmy = MonoSceneSingleton<ArmyFactory>.Instance.CreateArmy(tempArmyData, null);
        ArmyFactory.ArmyPositionSet(tempArmy, tempArmy.GetArmyData().startPos);
        ArmyFactory.CheckBattleTalentTrigger(tempArmy);
        // The slot key Count - 1 is assumed to be the commander's id, as CreateCommanderData sets
        // it when every hero was found.
        GetMyArmys()[mMyArmyDatas.Count - 1] = tempArmy;
        tempArmyData.isHavePlaced = true;

        setState(FightManagerState.READY);
        AudioPlayer.Instance.PlayAudio(tempArmy.GetPlaceAudio());
        MonoSceneSingleton<FightSceneController>.Instance.SetBattleStart();

        Messenger.Broadcast(Common.Define.EventName.ARMYPLACE);
        // Both events go out: ARMYPLACE as for any army, then COMMANDERPLACE for listeners that
        // care about the commander alone.
        Messenger.Broadcast(Common.Define.EventName.COMMANDERPLACE);
    }

    /// <summary>
    /// Places army id once: the battle starts if needed, and nothing happens when the slot is
    /// already filled. area is used by CalculateArmyPos before the later null check, so a non-null
    /// area is required. After creation the fight UI is updated, and during certain tutorial steps
    /// the new units are frozen like the rest. NOTIFY_PLACE_ARMY is broadcast in every case.
    /// </summary>
    public void PlaceArmy(int id, PlaceArmyArea area)
    {
        if (!MonoSceneSingleton<FightSceneController>.Instance.BattleIsStarted())
        {
            MonoSceneSingleton<FightSceneController>.Instance.SetBattleStart();
        }
        ArmyData tempArmyData = mMyArmyDatas[id];
        if (tempArmyData != null && GetMyArmys()[id] == null)
        {
            tempArmyData.isHavePlaced = true;
            area.CalculateArmyPos(tempArmyData);
            tempArmyData.startPos = tempArmyData.hero.offset;
            tempArmyData.hero.offset = Vector3.zero;

            if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                tempArmyData.mSide = ArmySide.Defend;
            }
            else
            {
                tempArmyData.mSide = ArmySide.Attack;
            }

            if (area != null)
            {
                // The first soldier's LevelOneID is recorded so a replay can rebuild the soldiers;
                // an army with no soldiers records 0.
                int tTempFirstSoldierLevelOneId = tempArmyData.soldiers.Length <= 0 ? 0 : tempArmyData.soldiers[0].LevelOneID;
                Singleton<FightCommandRecorder>.Instance.AddPlaceCommand(mStartRecordVideoTime > 0 ? UnityEngine.Time.time - mStartRecordVideoTime : 0, area.GetAreaBuildingID(),
                    tempArmyData.hero.heroID, tempArmyData.hero.GetCurSoldierCount(), tTempFirstSoldierLevelOneId);
            }

            Army tempArmy = MonoSceneSingleton<ArmyFactory>.Instance.CreateArmy(tempArmyData, null);
            ArmyFactory.ArmyPositionSet(tempArmy, tempArmy.GetArmyData().startPos);
            ArmyFactory.CheckBattleTalentTrigger(tempArmy);
            GetMyArmys()[id] = tempArmy;

            setState(FightManagerState.READY);
            AudioPlayer.Instance.PlayAudio(tempArmy.GetPlaceAudio());

            Messenger.Broadcast(Common.Define.EventName.ARMYPLACE);
            GameObject tempObjUIFight = GameObject.Find("UIFight");
            if (tempObjUIFight != null)
            {
                UIFight tempUIFight = tempObjUIFight.GetComponent<UIFight>();
                if (tempUIFight != null)
                {
                    tempUIFight.PlaceAArmyWhenBattle(tempArmyData);
                    tempUIFight.ArrangeHeroButtons(tempArmyData);
                    // The hero button area is hidden once every army data, commander included, has
                    // been placed.
                    bool isShowBuildingArrow = true;
                    for (int i = 0; i < mMyArmyDatas.Count; i++)
                    {
                        if (!mMyArmyDatas[i].isHavePlaced)
                        {
                            isShowBuildingArrow = false;
                            break;
                        }
                    }
                    if (isShowBuildingArrow)
                    {
                        tempUIFight.goArmyHeroButtonAreas.SetActive(false);
                    }
                }
            }
            // In these tutorial steps the battlefield is frozen, so the new hero and soldiers get
            // the same three pause impacts and are cached for unpausing.
            if (UserGuideManager.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowFight)
            {
                if (UserGuideManager.Instance.GetGuideStepInfo().Step == 31100
                     || UserGuideManager.Instance.GetGuideStepInfo().Step == 31200
                     || UserGuideManager.Instance.GetGuideStepInfo().Step == 31300
                     || UserGuideManager.Instance.GetGuideStepInfo().Step == 31400)
                {
                    if (tempArmy.GetHero() != null)
                    {
                        ImpactController tImpactController1 = tempArmy.GetHero().AddComponent<ImpactController>();
                        tImpactController1.Init(mImpactData1ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController1);

                        ImpactController tImpactController2 = tempArmy.GetHero().AddComponent<ImpactController>();
                        tImpactController2.Init(mImpactData2ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController2);

                        ImpactController tImpactController3 = tempArmy.GetHero().AddComponent<ImpactController>();
                        tImpactController3.Init(mImpactData3ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController3);
                    }

                    for (int i = 0; i < tempArmy.GetSoldiers().Count; i++)
                    {
                        if (tempArmy.GetSoldiers()[i] == null)
                        {
                            continue;
                        }

                        ImpactController tImpactController1 = tempArmy.GetSoldiers()[i].AddComponent<ImpactController>();
                        tImpactController1.Init(mImpactData1ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController1);

                        ImpactController tImpactController2 = tempArmy.GetSoldiers()[i].AddComponent<ImpactController>();
                        tImpactController2.Init(mImpactData2ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController2);

                        ImpactController tImpactController3 = tempArmy.GetSoldiers()[i].AddComponent<ImpactController>();
                        tImpactController3.Init(mImpactData3ForUserGuidePause);
                        mImpactControllerCacheForUserGuidePause.Add(tImpactController3);                        
                    }
                }
            }
        }
        // Broadcast even when the army was already placed and nothing changed.
        Messenger.Broadcast(Common.Define.EventName.NOTIFY_PLACE_ARMY);
    }

    public void MoveArmy(int id, Vector3 vPos, ArmyMoveTargetType armyMoveTargetType)
    {
        // The move is ignored for an id past the dictionary count, an empty slot, or an army
        // without a hero; a hero stunned or frozen by a pitfall also ignores it.
        if (id < GetMyArmys().Count && GetMyArmys()[id] != null && GetMyArmys()[id].GetHero() != null)
        {
            if (MonoSceneSingleton<FightPitfallManager>.Instance.IsUnderPitfallEffect((int)SkillEffect.Stun, GetMyArmys()[id].GetHero()) ||
               MonoSceneSingleton<FightPitfallManager>.Instance.IsUnderPitfallEffect((int)SkillEffect.Freeze, GetMyArmys()[id].GetHero()))
            {
                return;
            }

            // The move is issued before it is recorded, and the record keeps only the time and
            // destination.
            GetMyArmys()[id].MoveTo(vPos, armyMoveTargetType);

			//录制移动英雄指令
			Singleton<FightCommandRecorder>.Instance.AddMoveCommand(UnityEngine.Time.time - mStartRecordVideoTime, vPos);
        }
    }

   	//技能添加
	public void AddSkill(Vector3 vPos, WhereForClick where = WhereForClick.LAND)		//使用技能
    {
        // Casts the currently selected skill at vPos; the selected skill id is used directly to
        // index GetSkills, so a skill must be selected, and SelectArmy resets it to -1.
        Common.Base.Singleton<SkillManager>.Instance.AddSkill(vPos, Singleton<SkillManager>.Instance.GetSkills()[Singleton<SkillManager>.Instance.GetCurrentSelectedSkillId()],where);
        Messenger.Broadcast(Common.Define.EventName.NOTIFY_PLACE_SKILL);
    }

    /// <summary>
    /// Attack returns the attacking armies; every other side value returns the defending ones.
    /// </summary>
    public Dictionary<int, Army> GetArmysIncludeCaptainByArmySide(ArmySide side,ref int captainIndex)
    {
        if (side == ArmySide.Attack)
        {
            return GetAttackArmysIncludeCaptain(ref captainIndex);
        }
        return GetDefendArmysIncludeCaptain(ref captainIndex);
    }

    /// <summary>
    /// The player's armies: the defending dictionary in defense and king-defense modes, the
    /// attacking one otherwise.
    /// </summary>
    public Dictionary<int, Army> GetMyArmys()
    {
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE 
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            return GetDefendArmys();

        return GetAttackArmys();
    }

    /// <summary>
    /// Always returns the attacking armies. captainIndex is set to the current battle hero count
    /// only when a commander attends and the last army data is not on the defending side; otherwise
    /// it is left unchanged.
    /// </summary>
    public Dictionary<int, Army> GetAttackArmysIncludeCaptain(ref int captainIndex)
    {
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return mAttackArmys;
        }
        if (mMyArmyDatas[mMyArmyDatas.Count - 1].mSide == ArmySide.Defend)
        {
            return mAttackArmys;
        }
        captainIndex = ArmyHeroManager.Instance.GetCurBattleHeroCount();
        return mAttackArmys;
    }

    public Dictionary<int, Army> GetAttackArmys()
    {
        return mAttackArmys;
    }

    /// <summary>
    /// Mirror of GetAttackArmysIncludeCaptain for the defending side.
    /// </summary>
    public Dictionary<int, Army> GetDefendArmysIncludeCaptain(ref int captainIndex)
    {
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return mDefendArmys;
        }
        if (mMyArmyDatas[mMyArmyDatas.Count - 1].mSide == ArmySide.Attack)
        {
            return mDefendArmys;
        }
        captainIndex = ArmyHeroManager.Instance.GetCurBattleHeroCount();
        return mDefendArmys;
    }

    public Dictionary<int, Army> GetDefendArmys()
    {
        return mDefendArmys;
    }

    /// <summary>
    /// Ends the fight once: later calls return at once because the state is already GAME_OVER.
    /// Replays only tell the VideoReplay object to finish and send nothing. Other modes build the
    /// hero and commander results, then send the message for their mode and lock the screen. A
    /// failed intrusion returns before locking, since NerIntrusionResult unlocks the screen itself.
    /// Modes not listed send nothing but still lock.
    /// </summary>
    public void GameOver(EFightResult GameResult)
    {
        if (mState == FightManagerState.GAME_OVER)
        {
            return;
        }
        FightResult = GameResult;
        mState = FightManagerState.GAME_OVER;
        // GAMEOVER goes out before results are gathered, so listeners react while unit data is
        // still in place.
        Messenger.Broadcast(Common.Define.EventName.GAMEOVER);
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY)
        {
            GameObject tempGameObject = GameObject.Find("VideoReplay");
            if (tempGameObject == null)
            {
                return;
            }
            VideoReplay tempVideoReplay = tempGameObject.GetComponent<VideoReplay>();
            if (tempVideoReplay == null)
            {
                return;
            }
            tempVideoReplay.PlayEnd();
            return;
        }

        if (FightHeroList != null && FightHeroList.Count > 0)
        {
            FightHeroList.Clear();
        }
        // Filled before any send, because CalculateFightCDTime and ShowFinalResultPanel read
        // FightHeroList.
        FightHeroList = GetFightHeroes();
        msg_MapFightCaptainInfo tempCaptainInfo = GetFightCaptainInfoWhenFightEnd();

        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ATTACK_PVE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE)
        {
            NetPVEGameOver(FightHeroList, tempCaptainInfo);
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ATTACK_PVP)
        {
            NetPVPGameOver(FightHeroList, tempCaptainInfo);
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP)
        {
            NetLogFightBackGameOver(FightHeroList, tempCaptainInfo);
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE)
        {
            NetAttackResult(FightHeroList, tempCaptainInfo);
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            if (GameResult == EFightResult.Fail)
            {
                NetKingDefenseResult(false);
            }
            else
            {
                NetKingDefenseResult(true);
            }
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if (GameResult == EFightResult.Fail)
            {
                NerIntrusionResult(false);
                return;
            }
            else
            {
                NerIntrusionResult(true);
            }
        }
        else if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            //请求击败王座
            if (GameResult == EFightResult.Fail)
            {
                NetActivePvpResult(false);
            }
            else
            {
                NetActivePvpResult(true);
            }
        }
        Common.Base.Singleton<LockCanvasManager>.Instance.LockScreen(true);
    }

    public void ShowFinalResultPanel()
    {
        // Closes any open message box before showing the success or failure panel with the
        // collected hero results; any other result value shows nothing.
        MessageBoxManager.Instance.CloseMessageBox();
        GameObject gameObjectUIFight = GameObject.Find("UIFight");
        if (gameObjectUIFight != null)
        {
            if (FightResult == EFightResult.Succese)
            {
                gameObjectUIFight.GetComponent<UIFight>().ShowSuccessCanves(FightHeroList);
            }
            else if (FightResult == EFightResult.Fail)
            {
                gameObjectUIFight.GetComponent<UIFight>().ShowFailedCanves(FightHeroList);
            }
        }
    }

    public void NetPVEGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
        // Sends the PVE or defense result with hero and commander state and a cooldown. The battle
        // status is a plain cast of EFightResult, so the two enums' numeric values must line up.
        // The recorded commands are collected into pveVideo_Info on this object rather than
        // attached to the message.
        msg_c2g_map_fight_result tempNetMsg = new msg_c2g_map_fight_result();
        tempNetMsg.guid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.pos = MonoSingleton<MapDataManager>.Instance.GetMapPosition();
        tempNetMsg.battle_result = (msg_c2g_map_fight_result.battle_status)this.FightResult;
        tempNetMsg.captain = commander;
        for (int i = 0; i < fightHeroList.Count; ++i)
        {
            tempNetMsg.hero.Add(fightHeroList[i]);
        }
        // 收集发过的指令
        Queue<FightCommand> tempCmds = Common.Base.Singleton<FightCommandRecorder>.Instance.GetCommands();
        // Dequeuing empties the recorder, so only the first sender after a fight sees the
        // commands.
        pveVideo_Info = new msg_FightVideoInfo();
        while (tempCmds.Count > 0)
        {
            FightCommand tempFightCmd = tempCmds.Dequeue();
            switch (tempFightCmd.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    pveVideo_Info.FightBuildingDeathArr.Add((tempFightCmd as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    pveVideo_Info.FightArmyMoveArr.Add((tempFightCmd as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    pveVideo_Info.FightPawnDeathArr.Add((tempFightCmd as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    pveVideo_Info.FightArmyArr.Add((tempFightCmd as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    pveVideo_Info.FightUseSkillsArr.Add((tempFightCmd as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    pveVideo_Info.FightLockBuildingArr.Add((tempFightCmd as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    pveVideo_Info.FightLockHeroArr.Add((tempFightCmd as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    pveVideo_Info.FightLockSoldier.Add((tempFightCmd as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        //没有放置的部队存储天赋-录像用
        for (int i = 0; i < GetArmyDatas().Count; i++)
        {
            // Unplaced heroes' talents are stored with the video so a replay can rebuild their
            // side-wide effects, as the replay branch in Start does.
            if (GetArmyDatas()[i].isHavePlaced)
            {
                continue;
            }
            if (GetArmyDatas()[i].hero.talentID <= 0)
            {
                continue;
            }
            pveVideo_Info.talentList.Add(GetArmyDatas()[i].hero.talentID);
        }
        //计算CD时间
        tempNetMsg.cd_tm = (uint)CalculateFightCDTime();

        NetController.Send(((int)EC2S.C2S_MAP_FIGHT_RESULT), tempNetMsg, true);
    }

    public msg_FightVideoInfo GetPveVideoInfo()
    {
        return pveVideo_Info;
    }
    public void SetPveVideoInfo(msg_FightVideoInfo info)
    {
        this.pveVideo_Info = info;
    }
    private void NetActivePvpResult(bool iswin = false)
    {
        // Activity PVP result: only the win flag goes out; the recorded commands and unplaced
        // talents are still collected into pveVideo_Info, and no cooldown is computed.
        msg_c2g_throne_result tempNetMsg = new msg_c2g_throne_result();
        tempNetMsg.guid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.is_suc = iswin;
        // 收集发过的指令
        Queue<FightCommand> tempCmds = Common.Base.Singleton<FightCommandRecorder>.Instance.GetCommands();
        this.pveVideo_Info = new msg_FightVideoInfo();
        while (tempCmds.Count > 0)
        {
            FightCommand tempFightCmd = tempCmds.Dequeue();
            switch (tempFightCmd.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    this.pveVideo_Info.FightBuildingDeathArr.Add((tempFightCmd as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    this.pveVideo_Info.FightArmyMoveArr.Add((tempFightCmd as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    this.pveVideo_Info.FightPawnDeathArr.Add((tempFightCmd as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    this.pveVideo_Info.FightArmyArr.Add((tempFightCmd as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    this.pveVideo_Info.FightUseSkillsArr.Add((tempFightCmd as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    this.pveVideo_Info.FightLockBuildingArr.Add((tempFightCmd as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    this.pveVideo_Info.FightLockHeroArr.Add((tempFightCmd as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    this.pveVideo_Info.FightLockSoldier.Add((tempFightCmd as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        //没有放置的部队存储天赋-录像用
        for (int i = 0; i < GetArmyDatas().Count; i++)
        {
            if (GetArmyDatas()[i].isHavePlaced)
            {
                continue;
            }
            if (GetArmyDatas()[i].hero.talentID <= 0)
            {
                continue;
            }
            this.pveVideo_Info.talentList.Add(GetArmyDatas()[i].hero.talentID);
        }
        NetController.Send(((int)EC2S.C2S_ThRONE_REQUEST), tempNetMsg, true);
    }
    public void NetKingDefenseResult(bool iswin = true)
    {
        // Stores the outcome on the king-defense script manager as well as sending it, so the
        // manager's isWin is set regardless of what the server replies.
        msg_c2g_kingdefence_result tempNetMsg = new msg_c2g_kingdefence_result();
        tempNetMsg.charguid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.is_win = iswin;
        ActivityKingDefenseFightScriptManager.Instance.isWin = iswin;
        NetController.Send(((int)EC2S.C2S_KING_GUARD_RESULT), tempNetMsg, true);
    }

    public void NerIntrusionResult(bool iswin = true)
    {
        // A win is reported to the server; a loss sends nothing, unlocks the screen and broadcasts
        // SHOW_KING_SETELEMENT directly.
        if (iswin)
        {
            msg_c2g_invade_result tempNetMsg = new msg_c2g_invade_result();
            tempNetMsg.guid = Singleton<PlayerManager>.Instance.guid;
            ActivityKingDefenseFightScriptManager.Instance.isWin = iswin;
            NetController.Send(((int)EC2S.C2S_INVADE_RESULT), tempNetMsg, true);
        }
        else
        {
            Singleton<LockCanvasManager>.Instance.UnlockScreen();
            ActivityKingDefenseFightScriptManager.Instance.isWin = iswin;
            Messenger.Broadcast(EventName.SHOW_KING_SETELEMENT);
        }
    }

    public void NetAttackResult(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
        // Activity attack result: hero results, commander info and cooldown only, without a video.
        msg_c2g_attack_calc_result tempNetMsg = new msg_c2g_attack_calc_result();
        tempNetMsg.charguid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.captain = commander;
        for (int i = 0; i < fightHeroList.Count; ++i)
        {
            tempNetMsg.hero.Add(fightHeroList[i]);
        }
        //计算CD时间
        tempNetMsg.cd_tm = (uint)CalculateFightCDTime();

        NetController.Send(((int)EC2S.C2S_ATTACK_CALC_RESULT), tempNetMsg, true);
    }

    /// <summary>
    /// Cooldown after a fight. It is 0 for a main base at level 2 or below, with no knights hall,
    /// or outside the listed attack modes. Each hero adds its lost fraction (dead + 0.00005) /
    /// (total + 0.0001), plus x/1000 if the hero died. The sum is divided by 4 times the hall's
    /// first slot count and scaled to percent. With level 5, 2 slots, x 500, y 2000, z 10000:
    /// losses 10 of 20 and 20 of 20 plus death sum to 2.0, giving 25 percent; (5*2 + 10) * 25 / 100
    /// = 5.
    /// </summary>
    private int CalculateFightCDTime()
    {
        if (Singleton<PlayerData>.Instance.GetBaseBuildingLevel() <= 2 || Singleton<PlayerData>.Instance.GetKnightsHallID() <= 0)
            return 0;
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ATTACK_PVE
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ATTACK_PVP
            || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP)
        {
            //根据大本等级及英雄损失比例计算CD时间
            float percent = 0;
            for (int i = 0; i < FightHeroList.Count; i++)
            {
                int soldierNum = ArmyHeroManager.Instance.GetAHeroFromList((int)FightHeroList[i].hero_id).GetTotalSoldierNumber();
                // The small constants keep the division defined for a hero with no soldiers: 0
                // dead of 0 gives 0.00005 / 0.0001 = 0.5.
                percent += (FightHeroList[i].die_soldier_num + 0.00005f) / (soldierNum + 0.0001f) + GlobalConfig.Instance.FightCDParameter_x / 1000f * (FightHeroList[i].hero_state == (uint)msg_MapFightHeroes.status.hero_die ? 1 : 0);
            }
            percent = percent / (4 * TableDataManager.Instance.buildingsTable.GetIntArray(Singleton<PlayerData>.Instance.GetKnightsHallID(), "heroslots")[0]) * 100;
            float result = ((Singleton<PlayerData>.Instance.GetBaseBuildingLevel() * GlobalConfig.Instance.FightCDParameter_y / 1000f + GlobalConfig.Instance.FightCDParameter_z / 1000f) * percent / 100f);
            // The cast truncates toward zero, so 5.9 becomes 5.
            return (int)result;
        }
        return 0;
    }

    public void NetLogFightBackGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
        // Fight-back result: like PVP, but keyed by a log id taken from the map position; the
        // video is attached to the message and also kept as pveVideo_Info.
        msg_c2g_map_log_fight_back_result tempNetMsg = new msg_c2g_map_log_fight_back_result();
        tempNetMsg.guid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.log_id = (uint)MonoSingleton<MapDataManager>.Instance.GetMapPosition();
        tempNetMsg.battle_result = (msg_c2g_map_log_fight_back_result.battle_status)this.FightResult;
        tempNetMsg.captain = commander;
        for (int i = 0; i < fightHeroList.Count; ++i)
        {
            tempNetMsg.hero.Add(fightHeroList[i]);
        }
        // 收集发过的指令
        Queue<FightCommand> tempCmds = Common.Base.Singleton<FightCommandRecorder>.Instance.GetCommands();
        tempNetMsg.video = new msg_FightVideoInfo();
        while (tempCmds.Count > 0)
        {
            FightCommand tempFightCmd = tempCmds.Dequeue();
            switch (tempFightCmd.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    tempNetMsg.video.FightBuildingDeathArr.Add((tempFightCmd as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    tempNetMsg.video.FightArmyMoveArr.Add((tempFightCmd as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    tempNetMsg.video.FightPawnDeathArr.Add((tempFightCmd as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    tempNetMsg.video.FightArmyArr.Add((tempFightCmd as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    tempNetMsg.video.FightUseSkillsArr.Add((tempFightCmd as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    tempNetMsg.video.FightLockBuildingArr.Add((tempFightCmd as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    tempNetMsg.video.FightLockHeroArr.Add((tempFightCmd as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    tempNetMsg.video.FightLockSoldier.Add((tempFightCmd as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        //没有放置的部队存储天赋-录像用
        for (int i = 0; i < GetArmyDatas().Count; i++)
        {
            if (GetArmyDatas()[i].isHavePlaced)
            {
                continue;
            }
            if (GetArmyDatas()[i].hero.talentID <= 0)
            {
                continue;
            }
            tempNetMsg.video.talentList.Add(GetArmyDatas()[i].hero.talentID);
        }
        //计算CD时间
        tempNetMsg.cd_tm = (uint)CalculateFightCDTime();

        this.pveVideo_Info = tempNetMsg.video;
        NetController.Send(((int)EC2S.C2S_MAP_LOG_FIGHT_BACK_RESULT), tempNetMsg, true);
    }

    public void NetPVPGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
        // PVP result: same message type as PVE, with the recorded video attached and also kept
        // locally.
        msg_c2g_map_fight_result tempNetMsg = new msg_c2g_map_fight_result();
        tempNetMsg.guid = Singleton<PlayerManager>.Instance.guid;
        tempNetMsg.pos = MonoSingleton<MapDataManager>.Instance.GetMapPosition();
        tempNetMsg.battle_result = (msg_c2g_map_fight_result.battle_status)this.FightResult;
        tempNetMsg.captain = commander;
        for (int i = 0; i < fightHeroList.Count; ++i)
        {
            tempNetMsg.hero.Add(fightHeroList[i]);
        }
        // 收集发过的指令
        Queue<FightCommand> tempCmds = Common.Base.Singleton<FightCommandRecorder>.Instance.GetCommands();
        tempNetMsg.video = new msg_FightVideoInfo();
        while (tempCmds.Count > 0)
        {
            FightCommand tempFightCmd = tempCmds.Dequeue();
            switch (tempFightCmd.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    tempNetMsg.video.FightBuildingDeathArr.Add((tempFightCmd as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    tempNetMsg.video.FightArmyMoveArr.Add((tempFightCmd as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    tempNetMsg.video.FightPawnDeathArr.Add((tempFightCmd as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    tempNetMsg.video.FightArmyArr.Add((tempFightCmd as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    tempNetMsg.video.FightUseSkillsArr.Add((tempFightCmd as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    tempNetMsg.video.FightLockBuildingArr.Add((tempFightCmd as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    tempNetMsg.video.FightLockHeroArr.Add((tempFightCmd as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    tempNetMsg.video.FightLockSoldier.Add((tempFightCmd as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        //没有放置的部队存储天赋-录像用
        for (int i = 0; i < GetArmyDatas().Count; i++)
        {
            if (GetArmyDatas()[i].isHavePlaced)
            {
                continue;
            }
            if (GetArmyDatas()[i].hero.talentID <= 0)
            {
                continue;
            }
            tempNetMsg.video.talentList.Add(GetArmyDatas()[i].hero.talentID);
        }
        //计算CD时间
        tempNetMsg.cd_tm = (uint)CalculateFightCDTime();

        this.pveVideo_Info = tempNetMsg.video;
        NetController.Send(((int)EC2S.C2S_MAP_FIGHT_RESULT), tempNetMsg, true);
    }

	/// <summary>
	/// Result for one hero army. hero_id and soldier_num are read before the range checks below, so
	/// armyID must be a valid index. An army that was never placed, or whose slot is empty, is
	/// reported alive with no losses. Otherwise the dead count is data soldiers minus soldiers
	/// still alive, floored at 0: 20 soldiers with 7 alive gives 13.
	/// </summary>
	msg_MapFightHeroes GetFightEndHeroData(int armyID)
	{
		msg_MapFightHeroes tempHero = new msg_MapFightHeroes();
		tempHero.hero_id = (uint)this.mMyArmyDatas[armyID].hero.id;
		tempHero.soldier_num = (uint)MonoSingleton<MapDataManager>.Instance.GetAttendBattleSoldiersCount(this.mMyArmyDatas[armyID].hero.id);
		if (armyID < mMyArmyDatas.Count && mMyArmyDatas[armyID].soldiers.Length > 0)
		{
			tempHero.soldier_lev = (uint)mMyArmyDatas[armyID].soldiers[0].level;
		}
        if (mMyArmyDatas == null || GetMyArmys()==null ||armyID >= mMyArmyDatas.Count
			|| armyID >= GetMyArmys().Count
			|| mMyArmyDatas[armyID] == null
			|| GetMyArmys()[armyID] == null || !mMyArmyDatas[armyID].isHavePlaced)
		{
			//英雄没有放置
			tempHero.hero_state = (uint)msg_MapFightHeroes.status.hero_alive;
			tempHero.die_soldier_num = 0;
			return tempHero;
		}
        int soldierCount = mMyArmyDatas[armyID].soldiers.Length;
		int tmepSoldierCount = 0;
		for(int i = 0; i < GetMyArmys()[armyID].GetSoldiers().Count; i++)
		{
			if(GetMyArmys()[armyID].GetSoldiers()[i] != null && GetMyArmys()[armyID].GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
			{
				tmepSoldierCount++;
			}
		}
        // A hero whose object is gone counts as dead, as does one with hp at 0 or below.
        if (GetMyArmys()[armyID].GetHero() != null && GetMyArmys()[armyID].GetHero().GetComponent<Attackable>().GetHp() > 0)
        {
            tempHero.hero_state = (uint)msg_MapFightHeroes.status.hero_alive;
        }
        else
        {
            tempHero.hero_state = (uint)msg_MapFightHeroes.status.hero_die;
        }
        tempHero.die_soldier_num = (uint)(soldierCount - tmepSoldierCount <= 0 ? 0 : soldierCount - tmepSoldierCount);
		return tempHero;
	}
	
	/// <summary>
	/// Commander result, or null when no commander attends. An unplaced commander or an empty slot
	/// reports alive as 1; a placed one whose hero object is gone reports 0; otherwise hp above 0
	/// decides.
	/// </summary>
	msg_MapFightCaptainInfo GetFightCaptainInfoWhenFightEnd()
	{
		if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return null;
        }
		msg_MapFightCaptainInfo tempCaptainInfo = new msg_MapFightCaptainInfo();
		// The commander is the last army data; heroID is sent as the data id.
		tempCaptainInfo.dataid = (uint)mMyArmyDatas[mMyArmyDatas.Count - 1].hero.heroID;

        if (GetMyArmys() == null 
            || mMyArmyDatas.Count - 1 >= GetMyArmys().Count
            || GetMyArmys()[mMyArmyDatas.Count - 1] == null 
            || !mMyArmyDatas[mMyArmyDatas.Count - 1].isHavePlaced)
        {
            tempCaptainInfo.alive = 1;
        }
        else if(GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() != null)
        {
            Attackable attackable = GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().GetComponent<Attackable>();
            if (attackable.GetHp() > 0)
            {
                tempCaptainInfo.alive = 1;
            }
            else
            {
                tempCaptainInfo.alive = 0;
            }
        }
        else
        {
            tempCaptainInfo.alive = 0;
        }

		return tempCaptainInfo;
	}
	
	private List<msg_MapFightHeroes> GetFightHeroes()
	{
		List<msg_MapFightHeroes> tempFightHeroList = new List<msg_MapFightHeroes>();

        // Skips the last entry when a commander attends, since the commander is reported
        // separately.
        int arcount = MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null ? mMyArmyDatas.Count : mMyArmyDatas.Count - 1;
        for (int i = 0; i < arcount; i++)
		{
			if(mMyArmyDatas[i] == null)
			{
				continue;
			}

			tempFightHeroList.Add(GetFightEndHeroData(i));
		}

		return tempFightHeroList;
	}

    /// <summary>
    /// Live list, not a copy; indexes here are the army ids used elsewhere.
    /// </summary>
    public List<ArmyData> GetArmyDatas()
    {
        return mMyArmyDatas;
    }

	/// <summary>
	/// Decides the player's side for targeting and UI: defending in defense and king-defense modes
	/// and also while the defense tutorial group is unfinished, which GetMyArmys does not take into
	/// account.
	/// </summary>
	public ArmySide GetMyArmySide ()
	{
		if ((MonoSingleton<MapDataManager>.Instance.GetEnterMapModle () == EnterMapModle.DEFENSE) ||
			!Common.Base.Singleton<UserGuideManager>.Instance.GuideGroupIsCompleted (GuideGroupEnum.ShowDefenceFight) ||
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return ArmySide.Defend;
		}
		return ArmySide.Attack;
	}

    /// <summary>
    /// 生成部队，带固定的占地点
    /// </summary>
    public Army CreateArmySpecifyGrid (ArmyData TempArmyData,List<GridIndex> armyPosGrids)
    {
        // Creates an army on fixed grid cells and stores it with Add, so an id already present
        // throws; armies on neither side are created but not stored.
        Army tempArmy = MonoSceneSingleton<ArmyFactory>.Instance.CreateArmy(TempArmyData, armyPosGrids);
        ArmyFactory.CheckBattleTalentTrigger(tempArmy);
        if(TempArmyData.mSide == ArmySide.Attack)
        {
            mAttackArmys.Add(TempArmyData.id, tempArmy);
        }
        else if(TempArmyData.mSide == ArmySide.Defend)
        {
            mDefendArmys.Add(TempArmyData.id, tempArmy);
        }
        return tempArmy;
    }

    public bool IsPreGameOver()
    {
        // PRE_GAME_OVER is set when the main building falls, during the two seconds before
        // GameOver runs.
        return mState == FightManagerState.PRE_GAME_OVER;
    }

    public bool IsGameOver()
    {
        return mState == FightManagerState.GAME_OVER;
    }

    public FightManagerState GetFightManagerState()
    {
        return mState;
    }

    /// <summary>
    /// Uninitialises every placed army on both sides, then removes the handlers Start added; the
    /// removal list mirrors Start's and runs even when Start returned early outside a fight scene.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        GLogger.LogInformation(3, "devuser", "FightManager Uninitialized!");
        Dictionary<int, Army>.Enumerator enumAttack = mAttackArmys.GetEnumerator();
        while (enumAttack.MoveNext())
        {
            if (enumAttack.Current.Value == null)
            {
                continue;
            }
            enumAttack.Current.Value.Uninit();
        }
        Dictionary<int, Army>.Enumerator enumDefend = mDefendArmys.GetEnumerator();
        while (enumDefend.MoveNext())
        {
            if (enumDefend.Current.Value == null)
            {
                continue;
            }
            enumDefend.Current.Value.Uninit();
        }
        Messenger.RemoveListener<UnityEngine.GameObject>(EventName.BUILDING_DEATH_BY_ATTACK, OnGameObjectDeath);
        Messenger.RemoveListener<UnityEngine.GameObject>(EventName.PAWN_DEATH_BY_ATTACK, OnGameObjectDeath);
        Messenger.RemoveListener<bool>(NotifyEvent.NOTIFY_PAUSE, OnPauseForUserGuide);
        Messenger.RemoveListener<object, Vector3>(Common.Define.EventName.TOUCH_LAND, OnTouchLand);
        Messenger.RemoveListener<PlaceArmyArea>(Common.Define.EventName.TOUCH_PLACE_ARMY_AREA, OnPlaceArmyArea);
        Messenger.RemoveListener(Common.Define.EventName.MAIN_BUILDING_DESTORY, OnMainBuildingDestroy);
        Messenger.RemoveListener<UnityEngine.GameObject>(Common.Define.EventName.PAWN_DEATH_BY_ATTACK, OnObjectDeath);
        Messenger.RemoveListener<UnityEngine.GameObject>(Common.Define.EventName.COMMANDER_DEATH_BY_ATTACK, OnCommanderDeath);
    }

    /// <summary>
    /// The commander dying while its skill is being aimed or dropped hides the drop preview and
    /// arrow and returns to READY, so the next touch is not read as a skill drop.
    /// </summary>
    void OnCommanderDeath(UnityEngine.GameObject go)
    {
        if (mState == FightManagerState.CAPTAIN_SKILL_DRAGING || mState == FightManagerState.CAPTAIN_SKILL_DROP)
        {
            MonoSceneSingleton<CommanderSkillManager>.Instance.HidePreDropEffect();
            MonoSceneSingleton<CommanderSkillManager>.Instance.HideSkillArrow();
            setState(FightManagerState.READY);
        }
    }

    /// <summary>
    /// Decides what a pawn death means for the mode: defense and king defense check for victory, an
    /// unfinished defense tutorial checks its step, and any other mode schedules a loss when every
    /// player army is placed and dead.
    /// </summary>
    void OnObjectDeath(UnityEngine.GameObject sender)
    {
        if (sender == null)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE)
        {
            CheckMainBaseDefenseFightEndWhenObjectDeath(sender);
        }
        else if(MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            CheckActivityKingDefenseFightEndWhenObjectDeath(sender);
        }
        else if (!UserGuideManager.Instance.GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
        {
            UserGuideDefenseFightJudge();
        }
        else if (IsMyArmyAllDead())
        {
             // The 2-second delay gives death animations time to play; OnMyArmyAllDead checks the
             // state again in case the fight ended meanwhile.
             Invoke("OnMyArmyAllDead", 2f);	//2f是配合死亡动画的时长
        }
    }

    private void UserGuideDefenseFightJudge()
    {
        // In step 1, only the first non-null attacking army is examined: if any of its soldiers is
        // alive nothing happens, otherwise the next step is scheduled; the loop ends after that
        // army either way. In step 180, every attacking hero and soldier must be dead before the
        // step is scheduled, and two identical passes are made over the armies.
        if (Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowDefenceFight)
        {
            if (Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Step == 1)
            {
                Dictionary<int, Army>.Enumerator enumAttack = mAttackArmys.GetEnumerator();
                while (enumAttack.MoveNext())
                {
                    if (enumAttack.Current.Value == null)
                    {
                        continue;
                    }

                    for (int i = 0; i < enumAttack.Current.Value.GetSoldiers().Count; i++)
                    {
                        if (enumAttack.Current.Value.GetSoldiers()[i] != null)
                        {
                            if (enumAttack.Current.Value.GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
                            {
                                return;
                            }
                        }
                    }

                    Invoke("EnterNextStepForUserGuideDefenseFight", 1.5f);
                    return;
                }
            }
            else if (Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Step == 180)
            {
                Dictionary<int, Army>.Enumerator enumAttack = mAttackArmys.GetEnumerator();
                while (enumAttack.MoveNext())
                {
                    if (enumAttack.Current.Value == null)
                    {
                        continue;
                    }

                    if (enumAttack.Current.Value.GetHero() != null)
                    {
                        if (enumAttack.Current.Value.GetHero().GetComponent<Attackable>().GetHp() > 0)
                        {
                            return;
                        }
                    }

                    for (int i = 0; i < enumAttack.Current.Value.GetSoldiers().Count; i++)
                    {
                        if (enumAttack.Current.Value.GetSoldiers()[i] != null)
                        {
                            if (enumAttack.Current.Value.GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
                            {
                                return;
                            }
                        }
                    }
                }

                Dictionary<int, Army>.Enumerator enumAttackRecheck = mAttackArmys.GetEnumerator();
                while (enumAttackRecheck.MoveNext())
                {
                    if (enumAttackRecheck.Current.Value == null)
                    {
                        continue;
                    }

                    if (enumAttackRecheck.Current.Value.GetHero() != null)
                    {
                        if (enumAttackRecheck.Current.Value.GetHero().GetComponent<Attackable>().GetHp() > 0)
                        {
                            return;
                        }
                    }

                    for (int i = 0; i < enumAttackRecheck.Current.Value.GetSoldiers().Count; i++)
                    {
                        if (enumAttackRecheck.Current.Value.GetSoldiers()[i] != null)
                        {
                            if (enumAttackRecheck.Current.Value.GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
                            {
                                return;
                            }
                        }
                    }
                }

                //经过上面的验证过后才会走到下面的代码
                Invoke("EnterNextStepForUserGuideDefenseFight", 1.5f);
            }
        }

    }

    private void EnterNextStepForUserGuideDefenseFight()
    {
        // Advances the tutorial and pauses the battle in the same call.
        UserGuideManager.Instance.EnterNextStep();
        MonoSceneSingleton<FightSceneController>.Instance.SetBattlePause();
    }

    private void OnMyArmyAllDead()
    {
        // The state is checked again because another path may have ended the fight during the
        // 2-second delay.
        if (mState == FightManagerState.GAME_OVER)
        {
            return;
        }
        GameOver(EFightResult.Fail);
    }

    /// <summary>
    /// Any army data still unplaced, or any reserved null slot, means not all dead. Otherwise every
    /// stored army must report not alive. With every army placed and an empty dictionary, the
    /// result is true.
    /// </summary>
    private bool IsMyArmyAllDead()
    {
        for(int i = 0; i < mMyArmyDatas.Count; i++)
        {
            if (mMyArmyDatas[i] != null && !mMyArmyDatas[i].isHavePlaced)
            {
                return false;
            }
        }
        Dictionary<int, Army>.Enumerator tempAttackEnum = GetMyArmys().GetEnumerator();
        while (tempAttackEnum.MoveNext())
        {
            if (tempAttackEnum.Current.Value == null)
            {
                return false;
            }
            if (tempAttackEnum.Current.Value.IsAlive())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True as soon as any attacking hero or soldier with hp above 0 is found; empty slots and null
    /// soldiers are skipped.
    /// </summary>
    private bool HasAttackPawn()
    {
        Dictionary<int, Army> tempAttackers = GetAttackArmys();
        Dictionary<int, Army>.Enumerator tempAttackEnum = tempAttackers.GetEnumerator();

        while (tempAttackEnum.MoveNext())
        {
            if (tempAttackEnum.Current.Value == null)
            {
                continue;
            }

            if (tempAttackEnum.Current.Value.GetHero() != null)
            {
                if (tempAttackEnum.Current.Value.GetHero().GetComponent<Attackable>().GetHp() > 0)
                {
                    return true;
                }
            }

            for (int i = 0; i < tempAttackEnum.Current.Value.GetSoldiers().Count; i++)
            {
                if (tempAttackEnum.Current.Value.GetSoldiers()[i] == null)
                {
                    continue;
                }

                if (tempAttackEnum.Current.Value.GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Heals the commander to full hp. It needs more than two player armies, a filled slot 0, an
    /// attending commander, and a placed commander with a hero object; any missing condition leaves
    /// hp unchanged.
    /// </summary>
    private void RefreshCommanderHP()
    {
        if (GetMyArmys() == null)
        {
            return;
        }

        if (GetMyArmys().Count <= 2)
        {
            return;
        }

        if (GetMyArmys()[0] == null)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return;
        }

        if (GetMyArmys()[GetArmyDatas().Count - 1] == null)
        {
            return;
        }

        if (GetMyArmys()[GetArmyDatas().Count - 1].GetHero() == null)
        {
            return;
        }

        Attackable tAttackable = GetMyArmys()[GetArmyDatas().Count - 1].GetHero().GetComponent<Attackable>();
        tAttackable.SetHp(tAttackable.GetHpMax(), SetHpSource.NONE);
    }

    private void EnterNextDefenseLevelForActivityKing()
    {
        // The timer is reset and the battle paused before the level switch is announced and the
        // next level started, and the commander is healed last.
        MonoSceneSingleton<FightSceneController>.Instance.ResetTimeCount();
        MonoSceneSingleton<FightSceneController>.Instance.SetBattlePause();
        Messenger.Broadcast(Common.Define.EventName.ACTIVITY_KING_DEFENSE_LEVEL_SWITCH);
        MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.Instance.EnterNextLevel();
        RefreshCommanderHP();
    }

    private void CheckActivityKingDefenseFightEndWhenObjectDeath(object deathObject)
    {
        // King defense moves to its next level when an attacking pawn dies, no attacking hero or
        // soldier is left alive, and the current level has finished spawning; deaths of defenders
        // are ignored.
        UnityEngine.GameObject gameObj = deathObject as UnityEngine.GameObject;
        if (gameObj == null)
        {
            return;
        }
        FightObject fightObject = gameObj.GetComponent<FightObject>();
        if (fightObject == null)
        {
            return;
        }
        Army tempArmy = fightObject.GetArmy();
        if (tempArmy == null)
        {
            return;
        }
        if (tempArmy.GetArmyData().mSide != ArmySide.Attack)
        {
            return;
        }
        if (HasAttackPawn())
        {
            return;
        }
        if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.Instance.IsCurLevelGenerateArmyEnd())
        {
            EnterNextDefenseLevelForActivityKing();
        }
    }

    public void ClearSideTalentByKingDefense()
    {
        mAttackSideTalentCollect.Clear();
        mDefenseSideTalentCollect.Clear();
    }

    /// <summary>
    /// 是否是指挥官
    /// </summary>
    public bool IsCommander(object obj) 
    {
        // True only for a GameObject that is a Pawn-type world object with a FightObject whose
        // army data is flagged as commander.
        if (obj == null)
        {
            return false;
        }
        var wo = (obj as UnityEngine.GameObject).GetComponent<WorldObject>();
        if (wo == null)
        {
            return false;
        }
        if (wo.WOType != WorldObjectType.Pawn)
        {
            return false;
        }
        var fo = (obj as UnityEngine.GameObject).GetComponent<FightObject>();
        if (fo == null)
        {
            return false;
        }

        if (!fo.GetArmy().GetArmyData().isCommander)
        {
            return false;
        }
        return true;
    }


    private void CheckMainBaseDefenseFightEndWhenObjectDeath(object deathObject)
    {
        // Own-base defense is won when an attacking pawn dies, no attacker is left alive, and the
        // defense script has finished spawning armies.
        UnityEngine.GameObject gameObj = deathObject as UnityEngine.GameObject;
        if (gameObj == null)
        {
            return;
        }
        FightObject fightObject = gameObj.GetComponent<FightObject>();
        if (fightObject == null)
        {
            return;
        }
        Army tempArmy = fightObject.GetArmy();
        if (tempArmy == null)
        {
            return;
        }
        if (tempArmy.GetArmyData().mSide != ArmySide.Attack)
        {
            return;
        }
        if (HasAttackPawn())
        {
            return;
        }
        if (MonoSceneSingleton<DefenseFightScriptManager>.Instance.IsGenerateArmyEnd())
        {
            MonoSceneSingleton<FightManager>.Instance.GameOver(EFightResult.Succese);
        }
    }

    private void OnMainBuildingDestroy()
    {
        // PRE_GAME_OVER holds for two seconds; the closing dialogue opens at 1.9 seconds, just
        // before GameOver runs at 2.
        mState = FightManagerState.PRE_GAME_OVER;
        Invoke("OnGameOver", 2f);
        Invoke("ShowGameOverDialog", 1.9f);
    }

    private void ShowGameOverDialog()
    {
        // The closing dialogue is only for boss map points with a positive first table entry, the
        // same rule used for the opening dialogue.
        if (MonoSingleton<MapDataManager>.Instance.GetCurFightMapPointType() == MapPointType.Boss)
        {
            int[] afterDialogs = TableDataManager.Instance.mapidTable.GetIntArray(MonoSingleton<MapDataManager>.Instance.GetEnterMapID(), "afterfightdialogue");
            if (afterDialogs.Length > 0 && afterDialogs[0] > 0)
            {
                MonoSceneSingleton<DialogController>.Instance.StartDialog(afterDialogs);
            }
        }
    }

    private void OnGameOver()
    {
        // A destroyed main building means a loss in defense and king-defense modes and a win in
        // every other mode.
        if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE || 
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            GameOver(EFightResult.Fail);
        }
        else
        {
            GameOver(EFightResult.Succese);
        }
    }

	// 放置部队区域
    private void OnPlaceArmyArea(PlaceArmyArea args)
    {
        // Handles a tap on a placement area only in PLACE_ARMY. A commander is never placed
        // through an area in defense modes, where OnTouchLand places it at the touched point;
        // otherwise the commander or the selected army is placed in the area.
        if (mState != FightManagerState.PLACE_ARMY)
        {
            return;
        }
        if (mMyArmyDatas[mCurrentArmyId].isCommander)
        {
            if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE
                || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                return;
            }
        }

		if(mMyArmyDatas[mCurrentArmyId].isCommander)
		{
			PlaceCommander(args);
		}
		else
		{
			PlaceArmy(mCurrentArmyId, args);
		}
    }

	// 点击地面的时候的响应方法
    private void OnTouchLand(object sender, Vector3 args)
    {
        // Dispatches a land touch by state. SELECT_ARMY does nothing. SELECT_SKILL casts the
        // selected skill. PLACE_ARMY places a defending commander at the point.
        // CAPTAIN_SKILL_DRAGING updates the drop preview, and CAPTAIN_SKILL_DROP sends the
        // commander toward the drop point.
        if (mState == FightManagerState.SELECT_ARMY)
        {
        }
        else if (mState == FightManagerState.SELECT_SKILL)
        {
            if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                // In king defense, skills can only be cast while the defense script state is
                // Start.
                if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.Instance.mState != KingDefState.Start)
                {
                    return;
                }
            }

            // In this tutorial step the touch must land within 300 units of the guide's place
            // position, measured on the ground plane with both y values set to 0.
            if (Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowFight && Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Step == 30500)
            {
                Vector3 tTempPlacePos = Common.Base.Singleton<UserGuideManager>.Instance.GetPlacePosition(Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo());
                tTempPlacePos.y = 0;
                Vector3 tTempArgs = args;
                tTempArgs.y = 0;
                if ((tTempPlacePos - tTempArgs).magnitude > 300)
                {
                    return;
                }
            }

            AddSkill(args);
        }
        else if (mState == FightManagerState.PLACE_ARMY)
        {
            if (mMyArmyDatas[mCurrentArmyId].isCommander)
            {
                if (MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.DEFENSE
                    || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                    || MonoSingleton<MapDataManager>.Instance.GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    GridIndex tempGridIndex = GridPlane.GetBuildingGridOriginIndex(args);

					// The touch point must fall inside the building grid; a touch outside it is
					// ignored.
					if(tempGridIndex.XIndex < 0 || tempGridIndex.XIndex >= GridPlane.GetXGridCountForBuilding() ||
						tempGridIndex.ZIndex < 0 || tempGridIndex.ZIndex >= GridPlane.GetZGridCountForBuilding())
                    {
                        return;
                    }

                    PlaceCommander(null, args);
                }
            }
            else
                return;
        }
        else if (mState == FightManagerState.CAPTAIN_SKILL_DRAGING)
        {
            // Dragging preview: the drop point is clamped to the path plane along the line from
            // the commander. A drop closer than the commander's minimum range plus the skill
            // radius shows a red marker and no arrow; otherwise a white marker and an arrow from
            // the commander are shown.
            if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
            {
                return;
            }

            CommanderSkillData tempSkillData = MonoSceneSingleton<CommanderSkillManager>.Instance.CurSkillData;
            if (tempSkillData == null || !tempSkillData.Enable)
            {
                return;
            }

            if (mMyArmyDatas.Count <= 0 || GetMyArmys()[mMyArmyDatas.Count - 1] == null || GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() == null)
            {
                return;
            }

            args = LimitCommanderSkillPos(MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[MonoSceneSingleton<FightManager>.Instance.GetArmyDatas().Count - 1].GetHero().transform.position, args);

            int tempMinSkillRange = CommanderHeroManager.Instance.GetSpecialCaptainByDataId((int)MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo().dataid).MinAttackRange;
            int tempSkillRadius = tempSkillData.GetRadius();
            Vector3 tempCommanderPos = MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[MonoSceneSingleton<FightManager>.Instance.GetArmyDatas().Count - 1].GetHero().transform.position;
            Vector3 tempCommanderPosYZero = new Vector3(tempCommanderPos.x, 10, MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[MonoSceneSingleton<FightManager>.Instance.GetArmyDatas().Count - 1].GetHero().transform.position.z);

            Vector3 tempDropPosYZero = new Vector3(args.x, 0, args.z);
            float tempDropDistance = (tempCommanderPosYZero - tempDropPosYZero).magnitude;
            // With minimum range 200 and radius 100, a drop 250 away is too close and turns red;
            // one 350 away shows the arrow.
            if (tempDropDistance < tempMinSkillRange + tempSkillRadius)
            {
                MonoSceneSingleton<CommanderSkillManager>.Instance.SetSkillPreDropEffectColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
                MonoSceneSingleton<CommanderSkillManager>.Instance.HideSkillArrow();
            }
            else
            {
                MonoSceneSingleton<CommanderSkillManager>.Instance.SetSkillPreDropEffectColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
                MonoSceneSingleton<CommanderSkillManager>.Instance.SetCommanderSkillArrowInfo((tempCommanderPosYZero + tempDropPosYZero) / 2, tempDropDistance, tempDropPosYZero - tempCommanderPosYZero);
            }
            MonoSceneSingleton<CommanderSkillManager>.Instance.SetSkillPreDropEffectPos(args);
        }
        else if (mState == FightManagerState.CAPTAIN_SKILL_DROP)
        {
            if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
            {
                return;
            }

            // Only a placed commander can drop a skill; a drop too close is ignored, as in the
            // dragging preview.
            if (mMyArmyDatas[mMyArmyDatas.Count - 1].isHavePlaced)
            {
                Vector3 tempCaptainSkillDropPos = Vector3.zero;

                if (mMyArmyDatas.Count - 1 < MonoSceneSingleton<FightManager>.Instance.GetMyArmys().Count
                    && MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1] != null
                    && MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() != null)
                {
                    UnityEngine.GameObject captainObj = MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetHero();
                    int tempMinSkillRange = (captainObj.GetComponent<HeroController>().GetHeroData() as CommanderHeroData).MinAttackRange;
                    CommanderSkillData tempSkillData = MonoSceneSingleton<CommanderSkillManager>.Instance.CurSkillData;
                    if (tempSkillData == null)
                    {
                        return;
                    }

                    //限制技能投放位置
                    args = LimitCommanderSkillPos(captainObj.transform.position, args);

                    int tempSkillRadius = tempSkillData.GetRadius();
                    Vector3 tempCommanderPos = MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position;
                    Vector3 tempCommanderPosYZero = new Vector3(tempCommanderPos.x, 0, MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position.z);
                    Vector3 tempDropPosYZero = new Vector3(args.x, 0, args.z);
                    if ((tempCommanderPosYZero - tempDropPosYZero).magnitude < tempMinSkillRange + tempSkillRadius)
                    {
                        return;
                    }

                    float tempMoveDistance = 0f;
                    switch (tempSkillData.AreaType)
                    {
                        // A Road skill moves the commander the whole way to the drop point and
                        // plays the skill animation.
                        case CommanderAreaType.Road:
                            Vector3 tempCaptainToDropPos = args - MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition();
                            tempMoveDistance = tempCaptainToDropPos.magnitude;
                            AnimationController tempAniControl = captainObj.GetComponent<AnimationController>();
                            tempAniControl.SetState(AnimationState.skill);
                            break;
                        case CommanderAreaType.Circle:
                            Vector3 tempCaptainToDropPos1 = args - MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition();
                            // A Circle skill stops short so the circle's edge reaches the point:
                            // 500 away with minimum range 200 and radius 100 moves the commander
                            // 200.
                            tempMoveDistance = tempCaptainToDropPos1.magnitude - tempMinSkillRange - tempSkillRadius;
                            break;
                    }

                    MonoSceneSingleton<CommanderSkillManager>.Instance.ReadyForSkill(args, tempMoveDistance);
                    // The move target is the commander's position plus the normalised direction to
                    // the drop point times the distance worked out above.
                    tempCaptainSkillDropPos = MonoSceneSingleton<FightManager>.Instance.GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition() + (args - GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition()).normalized * tempMoveDistance;
                    MonoSceneSingleton<FightManager>.Instance.MoveArmy(mMyArmyDatas.Count - 1, tempCaptainSkillDropPos, ArmyMoveTargetType.COMMANDER_SKILL);

					// In this tutorial step the drop also unpauses the battle, hides the hand
					// hint, reopens land touches and the camera, and clears the white lists.
					if (Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Group == GuideGroupEnum.ShowFight && Common.Base.Singleton<UserGuideManager>.Instance.GetGuideStepInfo().Step == 31900)
					{ 
						Common.Base.Singleton<UserGuideManager> .Instance.SetGuideStepInfo( Common.Base.Singleton<UserGuideManager> .Instance.GetGuideStepInfo().Group,32000);
						Messenger.Broadcast<bool>(Common.Define.NotifyEvent.NOTIFY_PAUSE,false);
						Messenger.Broadcast(Common.Define.NotifyEvent.NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL);
						UserGuideWhiteList.IfCanTouchLand = true;
						Messenger.Broadcast <bool> (Common.Define.EventName.NOTIFY_CAMERA_TOGGLE_INGUIDE,true);
						EventTriggerManager.ClearWhiteList();
						UserGuideWhiteList.ClearWhiteList();
					}
                }
            }
        }
    }

    /// <summary>
    /// Clamps a skill drop point to the path plane rectangle by sliding it back along the line from
    /// the commander, keeping the direction. Each edge check uses the already adjusted point but
    /// interpolates along the original line. With the plane origin at (0, 0), commander (10, 10)
    /// and target (-10, 30) in x and z, x is set to 0 and z to 10 + 20 * (0 - 10) / (-20) = 20.
    /// </summary>
    public Vector3 LimitCommanderSkillPos(Vector3 commanderPos, Vector3 originalPos)
    {
        if (commanderPos == originalPos)
        {
            // A drop point equal to the commander's position is returned as is.
            return originalPos;
        }
        Vector3 tempResultPos = originalPos;
        if (tempResultPos.z < mGridPlane.GetPathPlaneOriginCoordinate().z)
        {
            tempResultPos.z = mGridPlane.GetPathPlaneOriginCoordinate().z;
            // The guard skips the interpolation when the line is parallel to this edge, which
            // would divide by zero.
            if (commanderPos.z != originalPos.z)
            {
                tempResultPos.x = commanderPos.x + (originalPos.x - commanderPos.x) * (tempResultPos.z - commanderPos.z) / (originalPos.z - commanderPos.z);
            }
        }
        if (tempResultPos.x < mGridPlane.GetPathPlaneOriginCoordinate().x)
        {
            tempResultPos.x = mGridPlane.GetPathPlaneOriginCoordinate().x;
            if (commanderPos.x != originalPos.x)
            {
                tempResultPos.z = commanderPos.z + (originalPos.z - commanderPos.z) * (tempResultPos.x - commanderPos.x) / (originalPos.x - commanderPos.x);
            }
        }
        // The far edge is the origin plus the path grid count times the path grid size.
        if (tempResultPos.z > mGridPlane.GetPathPlaneOriginCoordinate().z + GridPlane.GetZGridCountForPath() * GlobalConfig.Instance.GridSizeForPath)
        {
            tempResultPos.z = mGridPlane.GetPathPlaneOriginCoordinate().z + GridPlane.GetZGridCountForPath() * GlobalConfig.Instance.GridSizeForPath;
            if (commanderPos.z != originalPos.z)
            {
                tempResultPos.x = commanderPos.x + (originalPos.x - commanderPos.x) * (tempResultPos.z - commanderPos.z) / (originalPos.z - commanderPos.z);
            }
        }
        if (tempResultPos.x > mGridPlane.GetPathPlaneOriginCoordinate().x + GridPlane.GetXGridCountForPath() * GlobalConfig.Instance.GridSizeForPath)
        {
            tempResultPos.x = mGridPlane.GetPathPlaneOriginCoordinate().x + GridPlane.GetXGridCountForPath() * GlobalConfig.Instance.GridSizeForPath;
            if (commanderPos.x != originalPos.x)
            {
                tempResultPos.z = commanderPos.z + (originalPos.z - commanderPos.z) * (tempResultPos.x - commanderPos.x) / (originalPos.x - commanderPos.x);
            }
        }

        return tempResultPos;
    }

	#region 触摸英雄放置区域
	
	public float GetStartRecordVideoTime()
	{
		return mStartRecordVideoTime;
	}


    
    public void AddAttackArmy(Army army)
    {
        // Add throws if the id already exists; AddNewArmyBySkill overwrites instead.
        mAttackArmys.Add(army.GetArmyData().id, army);
    }

    private void CheckTracePlaceArmyArea()
    {
		// Placement tracing runs only while tutorial rules allow land touches and the state is
		// PLACE_ARMY.
		if(!UserGuideWhiteList.IfCanTouchLand)
			return;
		
        if (MonoSceneSingleton<FightManager>.Instance.GetFightManagerState() != FightManagerState.PLACE_ARMY)
            return;

        if (Util.IsOnTouchDevice())
        {
            // With no finger down, drag mode ends and any traced area is forgotten.
            if (Input.touchCount == 0)
            {
				Land.SetLandDraged(false);
                if (null != mCurTracedPlaceArmyArea) mCurTracedPlaceArmyArea = null;
                return;
            }

            for (int i=0; i<Input.touchCount; ++i)
            {
                // A new touch is ignored while another area is still being traced, and touches
                // over UI are skipped; the first touch that hits an area becomes the traced one.
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (mCurTracedPlaceArmyArea != null) return;
                    if (Util.IsPointerOverUIObject(new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y))) continue;
                    mCurTracedPlaceArmyArea = Util.PlaceArmyAreaTrace(Input.GetTouch(i).position, true);
                    if (mCurTracedPlaceArmyArea != null) break;
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    // The trace is released only when the finger lifts over the same area it
                    // started on.
                    if (mCurTracedPlaceArmyArea == null) return;
                    if (Util.IsPointerOverUIObject(new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y))) continue;
                    var rep = Util.PlaceArmyAreaTrace(Input.GetTouch(i).position, false);
                    if (rep != null && rep == mCurTracedPlaceArmyArea) mCurTracedPlaceArmyArea = null;
                }
            }
        }
        else
        {
            // With a mouse, begin and end traces are sent on button down and up, and nothing is
            // stored.
            if (Input.GetMouseButtonDown(0))
                Util.PlaceArmyAreaTrace(Input.mousePosition, true);
            else if (Input.GetMouseButtonUp(0))
                Util.PlaceArmyAreaTrace(Input.mousePosition, false);
        }
    }

	#endregion
	
	#region 放置英雄按钮动画

	public void StopCurSelectedFightHeroPanelAnim()
	{
		// Turns off the selected button's IsSelected animation; does nothing when no panel or
		// animator is set.
		if(mCurSelectedFightHeroAnimator == null)
		{
			return;
		}
        Animator animator = mCurSelectedFightHeroAnimator.GetButtonAnimator();
        if (animator != null)
        {
            animator.SetBool("IsSelected", false);
        }
	}
	
	#endregion

	#region 放置部队区域

    public void AddPlaceArmyArea(int id, PlaceArmyArea area)
    {
        // The first area registered under an id is kept; null areas are ignored.
        if (mPlaceArmyAreaDictionary.ContainsKey(id) || area == null)
        {
            return;
        }
        mPlaceArmyAreaDictionary.Add(id, area);
    }

    public Dictionary<int, PlaceArmyArea> GetPlaceArmyAreaDictionary()
    {
        return mPlaceArmyAreaDictionary;
    }

	#endregion

    /// <summary>
    /// 初始化我方建筑的位置索引信息、寻路信息
    /// </summary>
    public void InitMyBuildingPosForFight()
    {
        // Computes each of the player's buildings' centre from its placement grid and size, then
        // the lower-left path grid cell from that centre, so CenterPos must be set first. Pitfalls
        // and totems get the same treatment only when IsSet.
        Dictionary<int, MapBuilding>.Enumerator tEnum = PlayerData.Instance.GetNormalBuildingDatas().GetEnumerator();
        while (tEnum.MoveNext())
        {
            tEnum.Current.Value.CenterPos = Building.GetCenterPos(tEnum.Current.Value.GridPosIndexForPlace, tEnum.Current.Value.BuildingGridSize);
            tEnum.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(tEnum.Current.Value.PathGridSize, tEnum.Current.Value.CenterPos);
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator tPitfallEnum = PlayerData.Instance.GetMyAllPitfall().GetEnumerator();
        while (tPitfallEnum.MoveNext())
        {
            if (!tPitfallEnum.Current.Value.IsSet)
            {
                continue;
            }
            tPitfallEnum.Current.Value.CenterPos = Building.GetCenterPos(tPitfallEnum.Current.Value.GridPosIndexForPlace, tPitfallEnum.Current.Value.BuildingGridSize);
            tPitfallEnum.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(tPitfallEnum.Current.Value.PathGridSize, tPitfallEnum.Current.Value.CenterPos);
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator tTotemEnum = PlayerData.Instance.GetMyAllTotem().GetEnumerator();
        while (tTotemEnum.MoveNext())
        {
            if (!tTotemEnum.Current.Value.IsSet)
            {
                continue;
            }
            tTotemEnum.Current.Value.CenterPos = Building.GetCenterPos(tTotemEnum.Current.Value.GridPosIndexForPlace, tTotemEnum.Current.Value.BuildingGridSize);
            tTotemEnum.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(tTotemEnum.Current.Value.PathGridSize, tTotemEnum.Current.Value.CenterPos);
        }
    }

    /// <summary>
    /// 初始化目标建筑的位置索引信息、寻路信息
    /// </summary>
    private void InitTargetBuildingsPosForPVP()
    {
        // The PVP modes read the target player's buildings; any other caller, the PVP replay,
        // reads the recorded building list. Pitfalls and totems always come from the target
        // player's list.
        EnterMapModle tempEnterMap = MonoSingleton<MapDataManager>.Instance.GetEnterMapModle();
        List<MapBuilding> tempBuildings = null;
        if (tempEnterMap == EnterMapModle.ATTACK_PVP || tempEnterMap == EnterMapModle.FIGHT_BACK_PVP
            || tempEnterMap == EnterMapModle.DETECT_PVP || tempEnterMap == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            tempBuildings = MonoSingleton<MapDataManager>.Instance.GetTargetPlayerNormalBuildingList();
        }
        else
        {
            tempBuildings = MonoSingleton<FightCommandPlayer>.Instance.GetBuildingInfo();
        }
        for (int i = 0; i < tempBuildings.Count; i++)
        {
            tempBuildings[i].CenterPos = Building.GetCenterPos(tempBuildings[i].GridPosIndexForPlace, tempBuildings[i].BuildingGridSize);
            tempBuildings[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(tempBuildings[i].PathGridSize, tempBuildings[i].CenterPos);
        }

        List<MapBuilding> tempPitfallAndTotem = MonoSingleton<MapDataManager>.Instance.GetTargetPlayerPitfallTotemList();
        for (int i = 0; i < tempPitfallAndTotem.Count; i++)
        {
            tempPitfallAndTotem[i].CenterPos = Building.GetCenterPos(tempPitfallAndTotem[i].GridPosIndexForPlace, tempPitfallAndTotem[i].BuildingGridSize);
            tempPitfallAndTotem[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(tempPitfallAndTotem[i].PathGridSize, tempPitfallAndTotem[i].CenterPos);
        }
    }

    public bool CommanderIsPlaced()
    {
        // False without an attending commander; otherwise the last army data's placed flag
        // decides.
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return false;
        }
        int tempCaptainIndex = MonoSceneSingleton<FightManager>.Instance.GetArmyDatas().Count - 1;
        if (mMyArmyDatas[tempCaptainIndex].isHavePlaced)
        {
            return true;
        }
        return false;
    }

    public bool CommanderIsLive()
    {
        // Alive means the commander's slot holds an army whose hero object exists with hp above 0.
        if (MonoSingleton<MapDataManager>.Instance.GetAttendCommanderInfo() == null)
        {
            return false;
        }
        int tempCaptainIndex = mMyArmyDatas.Count - 1;
        if (GetMyArmys()[tempCaptainIndex] == null)
        {
            return false;
        }
        if (GetMyArmys()[tempCaptainIndex].GetHero() == null)
        {
            return false;
        }
        if (GetMyArmys()[tempCaptainIndex].GetHero().GetComponent<Attackable>().GetHp() <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 初始化目标建筑的位置索引信息、寻路信息
    /// </summary>
    private void InitTargetBuildingsPosForRanking()
    {
        // Ranking inspection uses the inspected player's building list; positions must be set
        // before CreateBuildingsForRanking builds them.
        List<MapBuilding> tempBuildings = MonoSingleton<MapDataManager>.Instance.GetRankingCheckPlayerBuilding();
        for (int i = 0; i < tempBuildings.Count; i++)
        {
            tempBuildings[i].CenterPos = Building.GetCenterPos(tempBuildings[i].GridPosIndexForPlace, tempBuildings[i].BuildingGridSize);
            tempBuildings[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(tempBuildings[i].PathGridSize, tempBuildings[i].CenterPos);
        }
    }

    private void CreateBuildingsForRanking()
    {
        List<MapBuilding> tBuildingList = MonoSingleton<MapDataManager>.Instance.GetRankingCheckPlayerBuilding();
        for (int index = 0; index < tBuildingList.Count; index++)
        {
            MapBuilding tBuilding = tBuildingList[index];
            CreateBuildingForFight(mGridPlane.gameObject, ref tBuilding, tBuildingList[index].id, tBuildingList[index].dataId,
                                    tBuildingList[index].GridPosIndexForPlace.XIndex,
                                    tBuildingList[index].GridPosIndexForPlace.ZIndex);
        }
    }

    public void SetCommanderDeadpos(Vector3 pos)
    {
        mCommanderDeadpos = pos;
    }

    public Vector3 GetCommanderDeadpos()
    {
        return mCommanderDeadpos;
    }

    /// <summary>
    /// 生成部队ID，主要目的是为了咯隆技能创造，可能会导致流程的问题
    /// 部队ID对应于英雄，未来可能会做不一样的修改
    /// </summary>
    public int GenerateArmyID(ArmySide side)
    {
        // Each side keeps its own counter, so both sides' first extra ids are 101, then 102; any
        // other side gets -1 and no counter changes.
        if (side == ArmySide.Attack)
        {
            mAttackArmySeries += 1;
            return mAttackArmySeries;
        }
        else if(side == ArmySide.Defend)
        {
            mDefenseArmySeries += 1;
            return mDefenseArmySeries;
        }
        return -1;
    }

    /// <summary>
    /// Priority entries are queued without a duplicate check; ExecutePathFind processes them before
    /// normal entries.
    /// </summary>
    public void AddPriorityPawnMoveControllerInfos(int instanceID, MoveController moveController)
    {
        PawnMoveControllerInfo tPawnMoveControllerInfo;
        tPawnMoveControllerInfo.PawnInstanceID = instanceID;
        tPawnMoveControllerInfo.MoveControllerComponent = moveController;
        mPriorityPawnMoveControllerInfos.Enqueue(tPawnMoveControllerInfo);
    }

    /// <summary>
    /// A pawn already queued, in either the normal or the priority queue, is not added again; both
    /// checks are linear scans.
    /// </summary>
    public void AddPawnMoveControllerInfo(int instanceID, MoveController moveController)
    {
        if (mPawnInstanceIDForPathFind.Contains(instanceID))
        {
            return;
        }
        Queue<PawnMoveControllerInfo>.Enumerator tEnum = mPriorityPawnMoveControllerInfos.GetEnumerator();
        while (tEnum.MoveNext())
        {
            if (tEnum.Current.PawnInstanceID == instanceID)
            {
                return;
            }
        }
        PawnMoveControllerInfo tPawnMoveControllerInfo;
        tPawnMoveControllerInfo.PawnInstanceID = instanceID;
        tPawnMoveControllerInfo.MoveControllerComponent = moveController;
        mPawnMoveControllerInfos.Enqueue(tPawnMoveControllerInfo);
        mPawnInstanceIDForPathFind.Add(instanceID);
    }

    public void AddPriorityPawnSearchEnemyInfos(int instanceID, SearchEnemyController searchEnemyController)
    {
        PawnSearchEnemyInfo tPawnSearchEnemyInfo;
        tPawnSearchEnemyInfo.PawnInstanceID = instanceID;
        tPawnSearchEnemyInfo.SearchEnemyControllerComponent = searchEnemyController;
        mPriorityPawnSearchEnemyInfos.Enqueue(tPawnSearchEnemyInfo);
    }

    /// <summary>
    /// Only the normal queue's id list is checked, so a pawn can also be waiting in the priority
    /// search queue.
    /// </summary>
    public void AddPawnSearchEnemyInfo(int instanceID, SearchEnemyController searchEnemyController)
    {
        if (mPawnInstanceIDForSearchEnemy.Contains(instanceID))
        {
            return;
        }
        PawnSearchEnemyInfo tPawnSearchEnemyInfo;
        tPawnSearchEnemyInfo.PawnInstanceID = instanceID;
        tPawnSearchEnemyInfo.SearchEnemyControllerComponent = searchEnemyController;
        mPawnSearchEnemyInfos.Enqueue(tPawnSearchEnemyInfo);
        mPawnInstanceIDForSearchEnemy.Add(instanceID);
    }

    private void ExecuteSearchEnemy()
    {
        // An empty normal queue also clears the duplicate-id list, and with both queues empty
        // there is nothing to do this frame.
        if (mPawnSearchEnemyInfos.Count == 0)
        {
            mPawnInstanceIDForSearchEnemy.Clear();

            if (mPriorityPawnSearchEnemyInfos.Count == 0)
            {
                return;
            }
        }
        // Per-frame budget: priority searches run first, then normal ones. Entries whose component
        // is gone are dropped without using the budget. With budget 5, 3 priority and 10 normal
        // entries, 3 plus 2 run and 8 wait for the next frame.
        int tempCount = Common.Base.Singleton<GlobalConfig>.Instance.MaxSearchEnemyCountPerFrame;

        while (mPriorityPawnSearchEnemyInfos.Count > 0 && tempCount > 0)
        {
            PawnSearchEnemyInfo tPawnSearchEnemyInfo = mPriorityPawnSearchEnemyInfos.Dequeue();
            if (tPawnSearchEnemyInfo.SearchEnemyControllerComponent == null || tPawnSearchEnemyInfo.SearchEnemyControllerComponent.gameObject == null)
            {
                continue;
            }
            tPawnSearchEnemyInfo.SearchEnemyControllerComponent.SearchEnemy();
            tempCount--;
        }

        while (mPawnSearchEnemyInfos.Count > 0 && tempCount > 0)
        {
            PawnSearchEnemyInfo tPawnSearchEnemyInfo = mPawnSearchEnemyInfos.Dequeue();
            // The id leaves the duplicate list as soon as it is dequeued, so the pawn can be
            // queued again.
            mPawnInstanceIDForSearchEnemy.Remove(tPawnSearchEnemyInfo.PawnInstanceID);
            if (tPawnSearchEnemyInfo.SearchEnemyControllerComponent == null || tPawnSearchEnemyInfo.SearchEnemyControllerComponent.gameObject == null)
            {
                continue;
            }
            tPawnSearchEnemyInfo.SearchEnemyControllerComponent.SearchEnemy();
            tempCount--;
        }
    }

    private void ExecutePathFind()
    {
        #region 优先处理优先队列中的位移组件
        if (mPawnMoveControllerInfos.Count == 0)
        {
            mPawnInstanceIDForPathFind.Clear();

            //在优先队列和普通队列里面相同的实例ID无法同时存在，因此优先队列和普通队列的数量之和为0的话，必然要返回
            if (mPriorityPawnMoveControllerInfos.Count == 0)
            {
                return;
            }
        }
		// The same budget scheme as ExecuteSearchEnemy, using the path-finding limit from
		// GlobalConfig.
		int tempCount = Common.Base.Singleton<GlobalConfig>.Instance.MaxPathFindCountPerFrame ;
        
		while (mPriorityPawnMoveControllerInfos.Count > 0 && tempCount > 0)
        {
            PawnMoveControllerInfo tPawnMoveControllerInfo = mPriorityPawnMoveControllerInfos.Dequeue();
            if (tPawnMoveControllerInfo.MoveControllerComponent == null || tPawnMoveControllerInfo.MoveControllerComponent.gameObject == null)
            {
                continue;
            }
            tPawnMoveControllerInfo.MoveControllerComponent.RefreshPath();
            tempCount--;
        }
        #endregion

        while (tempCount > 0 && mPawnMoveControllerInfos.Count > 0)
        {
            PawnMoveControllerInfo tPawnMoveControllerInfo = mPawnMoveControllerInfos.Dequeue();
            mPawnInstanceIDForPathFind.Remove(tPawnMoveControllerInfo.PawnInstanceID);
            if (tPawnMoveControllerInfo.MoveControllerComponent == null || tPawnMoveControllerInfo.MoveControllerComponent.gameObject == null)
            {
                continue;
            }
            tPawnMoveControllerInfo.MoveControllerComponent.RefreshPath();
            tempCount--;
        }        
    }

    public void KingDefClearDefHero()
    {
        Dictionary<int, Army>.Enumerator tEnum = mDefendArmys.GetEnumerator();
        // Search requests are dropped before the defenders are destroyed, so no queued search runs
        // for a removed pawn.
        mPawnSearchEnemyInfos.Clear();
        while (tEnum.MoveNext())
        {
            if (tEnum.Current.Value != null)
            {
                UnityEngine.GameObject hero = tEnum.Current.Value.GetHero();
                if (hero != null)
                {
                    AttackController tAttackController = hero.GetComponent<AttackController>();
                    if (null != tAttackController)
                    {
                        // Each defending hero's and soldier's circle bullets are cleared before
                        // the object is destroyed.
                        tAttackController.ClearBulletForCircleByKingDefense();
                    }

                    Destroy(hero);			
                }

                if (tEnum.Current.Value.GetSoldiersFightObjectComponent() != null)
                {
                    if (tEnum.Current.Value.GetSoldiersFightObjectComponent().Count > 0)
                    {
                        for (int i = 0; i < tEnum.Current.Value.GetSoldiersFightObjectComponent().Count; i++)
                        {
                            if (tEnum.Current.Value.GetSoldiersFightObjectComponent()[i] != null)
                            {
                                UnityEngine.GameObject temSoldier = tEnum.Current.Value.GetSoldiersFightObjectComponent()[i].gameObject;
                                if (null != temSoldier)
                                {
                                    AttackController pAttackController = temSoldier.GetComponent<AttackController>();
                                    if (null != pAttackController)
                                    {
                                        pAttackController.ClearBulletForCircleByKingDefense();
                                    }
                                }
                                Destroy(tEnum.Current.Value.GetSoldiersFightObjectComponent()[i].gameObject);
                            }
                        }
                    }
                }
            }
        }
        // Clearing mMyArmyDatas as well means any method that reads the commander at Count - 1 has
        // nothing until armies are created again.
        mDefendArmys.Clear();
        mMyArmyDatas.Clear();
    }

    public void SetKingDefImpact(ImpactData impact)
    {
        // Adds the impact to every stored defending hero; each such army must have a hero
        // FightObject carrying an ImpactControllerManager.
        Dictionary<int, Army>.Enumerator tEnum = mDefendArmys.GetEnumerator();
     
        while (tEnum.MoveNext())
        {
            if (tEnum.Current.Value != null)
            {
                tEnum.Current.Value.GetHeroFightObjectComponent().GetComponent<ImpactControllerManager>().AddImpact(impact); ;
            }
        }
    }

    public int GetMyArmyDatasIDByHeroId(int id)
    {
        // Returns the index of the first army data whose hero has this heroID, or -1 when none
        // does.
        for (int i = 0; i < mMyArmyDatas.Count; i++)
        {
            if (mMyArmyDatas[i].hero.heroID == id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 播放出现龙火焰特技
    /// </summary>
    public void ShowDragonAppearEffectForUserGuide()
    {
        // Shows the tutorial effect at the commander hero's position; the commander must be placed
        // and alive, since its hero is read directly, and the effect is destroyed after the guide
        // canvas's configured time.
        mDragonAppearEffectForUserGuide.transform.position = GetMyArmys()[mMyArmyDatas.Count-1].GetHero().transform.position;
        mDragonAppearEffectForUserGuide.SetActive(true);
		Invoke("DestroyDragonAppearEffect", Common.Base.MonoSingleton <GuideCanvasController> .Instance.DragonAppearEffectPersistTime);
    }

	void DestroyDragonAppearEffect()
	{
		// The field is cleared after destruction, so the effect can be shown only once per scene.
		GameObject.Destroy (mDragonAppearEffectForUserGuide);
		mDragonAppearEffectForUserGuide = null;
	}
}
