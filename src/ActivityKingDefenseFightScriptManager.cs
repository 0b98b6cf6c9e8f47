/*
 * Runs a wave-based defense battle in two map modes. DefenseFightDataInit loads one enemy script
 * into mCurEnemyData for the entered mode. Each frame, Update spawns every enemy whose appear time
 * has passed, but only while the battle runs and mState is Start. EnterNextLevel raises the level
 * counter. Past mMaxDefenseLevel it reports a win; otherwise it returns to Setup, grants tokens
 * and rebuilds heroes, traps and buildings for the next wave. Building and hero boost items are
 * built from magic ids into two lists, which AddBuildImpact and AddHeroImpact later turn into
 * impacts.
 */
using NetProto;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Common.Base;
using System.Text;


public class ActivityKingDefenseFightScriptManager : MonoSceneSingleton<ActivityKingDefenseFightScriptManager>
{

    /// <summary>
    /// Update spawns enemies only while this is Start; EnterNextLevel sets it back to Setup.
    /// </summary>
    public KingDefState mState;
    public bool isWin = false;

    /// <summary>
    /// Incremented by EnterNextLevel and clamped to mMaxDefenseLevel once it passes it; the maximum
    /// is 1 in intrusion mode and 15 in activity mode.
    /// </summary>
    public int mCurDefenseLevel = 0;
    int mMaxDefenseLevel = 0;
    int mCurHasCommanderReviveCount = 0;
    int mTokenNum = 0;

    public bool IsFristEnter = true;


    /// <summary>
    /// Holds one parsed script per level. DefenseFightDataInit enqueues one and dequeues it at
    /// once, so after init it is empty and IsAllLevelGenerateArmyEnd returns true.
    /// </summary>
    Queue<Queue<ScriptEnemyData>> mAllLevelEnemyQueue = new Queue<Queue<ScriptEnemyData>>();
    /// <summary>
    /// Enemies of the current wave in script order. Update takes them only from the front, so an
    /// entry with an earlier AppearTime waits behind any later-timed entry ahead of it.
    /// </summary>
    Queue<ScriptEnemyData> mCurEnemyData = null;

    private UIFight mUIFight = null;
    /// <summary>
    /// Tokens granted per level, read from the guard table's gettoken column in activity mode.
    /// EnterNextLevel adds it to mTokenNum.
    /// </summary>
    private int getTokenNum;
    //KingdefImpack
    List<GuardItem> mBuildingImpactData = new List<GuardItem>();
    List<GuardItem> mHeroImpactData = new List<GuardItem>();

    /// <summary>
    /// Three magic slots indexed 0..2, matching each item's nid and filled by either SetMagicAdds
    /// overload.
    /// </summary>
    private GuardItem[] mMagicAdds = new GuardItem[3];

    // Unity API //

    void Start()
    {
    }

    void Update()
    {
        if (MonoSingleton<MapDataManager>.GetInstance() == null)
        {
            return;
        }

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        if (MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted() == false)
        {
            return;
        }

        if (mState != KingDefState.Start)
        {
            return;
        }

        // Elapsed time is FightTimePerRound minus remaining time. With 180 per round and 150
        // remaining, elapsed is 30, so every head entry with AppearTime <= 30 spawns this frame
        // and the loop stops at the first later one.
        while (mCurEnemyData.Count > 0)
        {
            ScriptEnemyData data = mCurEnemyData.Peek();
            if (Singleton<GlobalConfig>.GetInstance().FightTimePerRound - MonoSceneSingleton<FightSceneController>.GetInstance().GetFightRemainTime() >= data.AppearTime)
            {
                data = mCurEnemyData.Dequeue();
                DefenseFightScriptManager.GenerateArmy(data);
            }
            else
            {
                break;
            }
        }
    }

    public int GetCurHasCommanderReviveCount()
    {
        return mCurHasCommanderReviveCount;
    }

    public int GetMaxDefenseLevel()
    {
        return mMaxDefenseLevel;
    }
    public int GetCurDefenseLevel()
    {
        return mCurDefenseLevel;
        
    }

    public void SetDefenseLevel(int level)
    {
        mCurDefenseLevel = level;
    }
    /// <summary>
    /// 获取令牌数
    /// </summary>
    /// <returns></returns>
    public int GetToken()
    {
        return mTokenNum;
    }
    /// <summary>
    /// 消耗令牌数
    /// </summary>
    /// <param name="delnum"></param>
    public void DelGetToken(int delnum)
    {
        // Lowers the per-level grant rather than mTokenNum and floors it at 0, so 5 minus 8 gives
        // 0.
        getTokenNum -= delnum;
        getTokenNum = Mathf.Max(getTokenNum, 0);

    }
    public void SetToken(int tokennum)
    {
        mTokenNum = tokennum;
        // Every change made through SetToken raises this event so listeners can refresh the token
        // count.
        Messenger.Broadcast("KING_RESFRSH_TOKEN");
    }
    /// <summary>
    /// 设置建筑或英雄buff
    /// </summary>
    public void SetKingDefImpack(int type, GuardItem data)
    {
        // Type 1 goes to the building list and 2 to the hero list; any other type is dropped
        // without notice.
        switch (type)
        {
            case 1:
                mBuildingImpactData.Add(data);
                break;
            case 2:
                mHeroImpactData.Add(data);
                break;
        }
    }

    public void SetKingDefImpacks(List<NetProto.msg_magicb> magic_id)
    {
        for (int i = 0; i < magic_id.Count; i++)
        {
            // Each id builds a new GuardItem whose impacttarget picks the list. Duplicate ids add
            // duplicate entries, so their impacts are applied once per entry.
            GuardItem guardData = _GetGuardItem((int)magic_id[i].magic_id);
            SetKingDefImpack(guardData.impacttarget, guardData);
        }
    }

    public List<GuardItem> GetBuildImpact()
    {
        // Returns the live list, so changes made by callers carry into later AddBuildImpact calls.
        return mBuildingImpactData;
    }

    public List<GuardItem> GetHeroImpact()
    {
        return mHeroImpactData;
    }

    public void ClearKingImpact()
    {
        mBuildingImpactData.Clear();
        mHeroImpactData.Clear();
    }



    /// <summary>
    /// Update reads mCurEnemyData without a null check, so this must run before mState becomes
    /// Start.
    /// </summary>
    public void DefenseFightDataInit()
    {
        int activityDefenseFightID = MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();


        // Intrusion mode has a single level, takes its defense id from the intrusion table and
        // loads its script directly under DefenseFightScript/.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            mMaxDefenseLevel = 1;
            int defenseId = Singleton<TableDataManager>.GetInstance().intrusionTable.GetInt(activityDefenseFightID, "defenseid");


            int defenseScriptId = Singleton<TableDataManager>.GetInstance().defenseTable.GetInt(defenseId, "scriptid");
            StringBuilder ss = new StringBuilder("DefenseFightScript/");
            ss.Append(defenseScriptId.ToString());

            mAllLevelEnemyQueue.Enqueue(DefenseFightScriptManager.ParseDefenseFile(ss.ToString()));

            mCurEnemyData = mAllLevelEnemyQueue.Dequeue();

        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            // Activity mode runs 15 levels, loads scripts from the KingDefenseFightScript
            // subfolder and also reads the per-level token grant.
            mMaxDefenseLevel = 15;

            // The magic slots, with their purchase state, are filled only when the map data sets
            // ishalfKingDef.
            if (MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef == true)
            {
                SetMagicAdds(MonoSingleton<MapDataManager>.GetInstance().magic_info);
            }

            int defenseID = Singleton<TableDataManager>.GetInstance().guardTable.GetInt(activityDefenseFightID, "defenseid");

            getTokenNum = Singleton<TableDataManager>.GetInstance().guardTable.GetInt(activityDefenseFightID, "gettoken");

            int defenseScriptID = Singleton<TableDataManager>.GetInstance().defenseTable.GetInt(defenseID, "scriptid");

            StringBuilder ss = new StringBuilder("DefenseFightScript/KingDefenseFightScript/");

            ss.Append(defenseScriptID.ToString());

            mAllLevelEnemyQueue.Enqueue(DefenseFightScriptManager.ParseDefenseFile(ss.ToString()));

            mCurEnemyData = mAllLevelEnemyQueue.Dequeue();

        }
    }
    /// <summary>
    /// Copies the battle commander's hero id and skill step into a msg_Captain for MapDataManager,
    /// or passes null when no battle commander is set.
    /// </summary>
    public void SetCommanderInfo()
    {
        msg_Captain commandermsg = new msg_Captain();
        CommanderHeroData data = Singleton<CommanderHeroManager>.GetInstance().GetIsBattleCommander();
        if (data != null)
        {
            commandermsg.dataid = (uint)data.heroID;
            commandermsg.skill_step = (uint)data.curSkill;
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(commandermsg);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(null);
        }
    }


    /// <summary>
    /// Returns true once Update has spawned every enemy of the current wave.
    /// </summary>
    public bool IsCurLevelGenerateArmyEnd()
    {
        if (mCurEnemyData.Count == 0)
        {
            return true;
        }

        return false;
    }

    public bool IsAllLevelGenerateArmyEnd()
    {
        if (mAllLevelEnemyQueue.Count == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// With a max of 15, going from 15 to 16 clamps back to 15 and stops speed-up. It then reports
    /// a win in activity mode or the intrusion result otherwise, and the return skips all wave
    /// setup.
    /// </summary>
    public void EnterNextLevel()
    {
        mCurDefenseLevel++;

        if (mCurDefenseLevel > mMaxDefenseLevel)
        {
            mCurDefenseLevel = mMaxDefenseLevel;
            Messenger.Broadcast("STOP_FIGHT_SPEED_UP");
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
            {
                MonoSceneSingleton<FightManager>.GetInstance().NetKingDefenseResult(true);
            }
            else
            {

                MonoSceneSingleton<FightManager>.GetInstance().NerIntrusionResult(true);
            }

            return;
        }

        // 切换出兵机会
        mState = KingDefState.Setup;

        // Tokens accumulate: with 4 held and a grant of 3, the next wave starts with 7.
        int tempToken = GetToken();

        SetToken(tempToken + getTokenNum);

        // hero
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().ClearCommanderSkillTypeByKingDefense();
        // Defending heroes, talents, traps and caches are cleared before CreateCommanderData
        // rebuilds the commander, so the next wave starts without the previous wave's leftovers.
        MonoSceneSingleton<FightManager>.GetInstance().KingDefClearDefHero();

        MonoSceneSingleton<FightManager>.GetInstance().ClearSideTalentByKingDefense();

        MonoSceneSingleton<FightPitfallManager>.GetInstance().ClearPitfallBuildingByKingDefense();

        MonoSceneSingleton<ArmyFactory>.GetInstance().ClearCacheByKingdefense();

        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().ClearCacheResByKingDefsence();

        MonoSceneSingleton<FightManager>.GetInstance().CreateCommanderData();


        Messenger.Broadcast("KINGDEF_NWXT_WAVE");
        // building
        MonoSceneSingleton<FightManager>.GetInstance().CreateDefenseFightBuildingFormPlayerData();
        // Buildings are recreated from player data and then restored to full health for the new
        // wave.
        MonoSceneSingleton<BuildingManager>.GetInstance().SetAllBuildingFullHpByKingDefsen();
    }

    public void RevivalCommander()
    {
        // Does nothing when no revives remain; otherwise it spends one and greys out the revive
        // button.
        if (mCurHasCommanderReviveCount <= 0)
        {
            return;
        }

        mCurHasCommanderReviveCount--;

        mUIFight.RevivalCommander.interactable = false;
        mUIFight.RevivalCommander.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
    }

    public GuardItem[] GetMagicAdds()
    {
        return mMagicAdds;
    }

    public void SetMagicAdds(List<msg_magicr> magic_info)
    {
        // Reads indices 0..2 directly, so magic_info needs at least three entries. mIsFrist is the
        // inverse of is_buy, and nid records the slot.
        mMagicAdds[0] = _GetGuardItem((int)magic_info[0].magic_id);
        mMagicAdds[0].mIsFrist = !magic_info[0].is_buy;
        mMagicAdds[0].nid = 0;
        mMagicAdds[1] = _GetGuardItem((int)magic_info[1].magic_id);
        mMagicAdds[1].mIsFrist = !magic_info[1].is_buy;
        mMagicAdds[1].nid = 1;
        mMagicAdds[2] = _GetGuardItem((int)magic_info[2].magic_id);
        mMagicAdds[2].mIsFrist = !magic_info[2].is_buy;
        mMagicAdds[2].nid = 2;
    }

    /// <summary>
    /// Fills the same slots from raw ids; mIsFrist is not assigned here.
    /// </summary>
    public void SetMagicAdds(List<uint> magic_id)
    {
        mMagicAdds[0] = _GetGuardItem((int)magic_id[0]);
        mMagicAdds[0].nid = 0;
        mMagicAdds[1] = _GetGuardItem((int)magic_id[1]);
        mMagicAdds[1].nid = 1;
        mMagicAdds[2] = _GetGuardItem((int)magic_id[2]);
        mMagicAdds[2].nid = 2;
    }

    public GuardItem _GetGuardItem(int itemid)
    {
        // Builds a new instance on each call, so the slots and lists built by these calls never
        // share a GuardItem.
        GuardItem temp = new GuardItem();
        temp.Init(itemid);
        return temp;
    }

    /// <summary>
    /// Clears defending heroes, reloads the battle commander into map data and rebuilds commander
    /// data. It then has the UIFight panel, found by name, rebuild its hero container.
    /// </summary>
    public void UpDataCommanderInfo()
    {
        MonoSceneSingleton<FightManager>.GetInstance().KingDefClearDefHero();
        SetCommanderInfo();
        MonoSceneSingleton<FightManager>.GetInstance().CreateCommanderData();
        GameObject fightPanel = GameObject.Find("UIFight");
        UIFight panel = fightPanel.GetComponent<UIFight>();
        panel.KingDefInitHeroContainer();


    }


    /// <summary>
    /// BuildingImpact
    /// </summary>

    public void AddBuildImpact()
    {
        // Each impact id of each building item becomes its own ImpactData sent to BuildingManager,
        // so two items with two ids each make four buff calls.
        for (int i = 0; i < mBuildingImpactData.Count; i++)
        {
            for (int j = 0; j < mBuildingImpactData[i].impactId.Length; j++)
            {
                ImpactData data = new ImpactData();
                data.InitById(mBuildingImpactData[i].impactId[j], 1);
                MonoSceneSingleton<BuildingManager>.GetInstance().SetBuildingBuffByKingDef(data);
            }
        }
    }

    /// <summary>
    /// HeroImpact
    /// </summary>
    public void AddHeroImpact()
    {
        // Uses the same expansion as AddBuildImpact, but each impact goes to FightManager for
        // heroes.
        for (int i = 0; i < mHeroImpactData.Count; i++)
        {
            for (int j = 0; j < mHeroImpactData[i].impactId.Length; j++)
            {
                ImpactData data = new ImpactData();
                data.InitById(mHeroImpactData[i].impactId[j], 1);
                MonoSceneSingleton<FightManager>.GetInstance().SetKingDefImpact(data);
            }
        }
    }

}
