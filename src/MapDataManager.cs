/*
 * Holds the client-side state of the world map and of the fights started from it, as one
 * scene-spanning singleton. Start registers a handler per server opcode. Each handler decodes its
 * packet and updates the position-keyed point dictionaries in MapPointCollect, the reward lists,
 * the attending-hero counts or the commander records. It then usually unlocks the screen, loads a
 * scene or shows the result panel, and syncs the server clock. Request methods send client
 * messages and often lock the screen until the matching handler unlocks it. Callers must store the
 * map ID, position and mode with SetEnterMapInfo before a fight, because scene choice and later
 * handlers read them back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Common.Base;
using System.Collections.Generic;
using NetProto;
using Common;

/// <summary>
/// 地图功能的各种相关数据与内部逻辑处理模块
/// </summary>
public class MapDataManager : MonoSingleton<MapDataManager>
{
    /// <summary>
    /// Count of log pushes received since the last reset. OnNewLogPush increments it, and
    /// SetHasNewLogFlag and SetCurNewLogCount overwrite it while broadcasting "RED_LOG_CHANGE".
    /// IsHasNewLog and GetCurNewLogCount both return this same counter.
    /// </summary>
    private int mHasNewLog;
    /// <summary>
    /// Public, but also read and written through SetFightBackNum and GetFightBackNum, which do
    /// nothing else.
    /// </summary>
    public int fight_back_buy_n;
    /// <summary>
    /// Map table ID of the fight being entered. SetEnterMapInfo uses it to look up the scene name,
    /// and OnMapAttack passes it back unchanged when it recomputes the mode.
    /// </summary>
    private int mEnterMapID;
    /// <summary>
    /// Packed map position of the fight target. NetDoAttack, AdventureAttack, NetAdventureResult
    /// and OnMapDetectPVP send or match against it, and GetCurFightMapPointType classifies it. PVE
    /// activity fights store -1.
    /// </summary>
    private int MapPosition;
    /// <summary>
    /// Current fight mode. AttackCalculateResult picks which result request to send from it, and
    /// OnMapAttack picks whether to mark a PVE or a PVP point as viewed.
    /// </summary>
    private EnterMapModle mEnterMapModle;
    /// <summary>
    /// Scene to load for the next fight. SetEnterMapInfo resolves it from the mode and position.
    /// OnFightBackResponse and OnStarFightResponse set it directly without touching the map ID or
    /// position.
    /// </summary>
    private string mEnterSceneName;
    private int mDefenseFightID;
    private bool mPreviousSceneIsMain;
    /// <summary>
    /// Instance created by ShowSelfPoint. It stays null until then, which is why
    /// RefreshSelfPointEventIcon checks it first.
    /// </summary>
    private GameObject mSelfPoint;
    /// <summary>
    /// Commander data shown by the result panel. Three handlers null it before decoding, so a
    /// failed result leaves it null: AttackCalculateResult, OnFightResult and OnLogFightBackResult.
    /// It is then filled from the packet or built from the current battle commander.
    /// </summary>
    private msg_Captain mCaptain;
    /// <summary>
    /// Raw building list from the last PVP target. It is kept so GetVieoBuildingInforPVP can
    /// rebuild fresh MapBuilding objects later, and it stays null until
    /// SetTargetPlayerNormalBuildingInfoForPVP runs.
    /// </summary>
    private List<msg_PlayerBuildingInfo> buildingInfos;
    /// <summary>
    /// Commander going into the next fight. It is deep-copied from the packet so it does not share
    /// the packet object, or built by hand when the guide flag is set.
    /// </summary>
    private msg_Captain mAttendCommanderInfo;
    /// <summary>
    /// Amount credited by OnGetLogReward when the server confirms a log reward.
    /// SetLogDiamondRewardCount must store it before that request is answered, or the previous
    /// value is added.
    /// </summary>
    private int mLogDiamondRewardCount;
    private int CurNewLogCount;
    /// <summary>
    /// Opaque payload passed through OpenTheRankPanelDataList with no processing here.
    /// </summary>
    private object[] mOpenTheRankPanelDataList;
    /// <summary>
    /// PVE activity level ID. NetDoActivePveStartFight sends it as level_id, and OnPvefightResponse
    /// reads its "mapid" column from the pve table.
    /// </summary>
    private int mCurID;
    /// <summary>
    /// PVE activity index, sent as msg.index by NetDoActivePveStartFight.
    /// </summary>
    private int mCurOnlyId;
    private int mAdventurePosId;
    private int mAdventureMaopId;
    public ulong LastCollectTime;
    public bool isopen;
    public bool ishalfKingDef;
    public bool isfristwava;
    public int king_cd;
    public int level_id;
    public int skill_point;
    public int magic_coin;
    public List<msg_magicb> magic_id;
    public List<msg_magicr> magic_info;
    public List<uint> magic_uint_info;
    /// <summary>
    /// Map logs keyed by log_id. AddMapLog overwrites an entry with the same ID, so each ID appears
    /// once. Fight-back and fight-result handlers edit entries in place.
    /// </summary>
    private Dictionary<int, MapLogStruct> MapLogs = new Dictionary<int, MapLogStruct>();
    /// <summary>
    /// Central store of map points: one dictionary per point kind, keyed by packed map position.
    /// Boss points are keyed by a position computed from their dataid, not by a position from the
    /// message.
    /// </summary>
    private MapPoints MapPointCollect = new MapPoints();
    /// <summary>
    /// IDs of opened map clouds. InitMapPointInfo replaces this with the packet's own list object,
    /// and ShowBossPoint and IsPassedOfSpecifyBossPoint read it.
    /// </summary>
    private List<uint> OpenedClouds = new List<uint>();
    /// <summary>
    /// The five reward lists feed the result panel through getters that return the live lists.
    /// Every result handler clears all five before decoding, so a panel never shows rewards from an
    /// earlier fight.
    /// </summary>
    private List<msg_Heros> mObtainHeros = new List<msg_Heros>();
    private List<msg_RewardRes> mRewardResource = new List<msg_RewardRes>();
    private List<msg_item> mRewardItemList = new List<msg_item>();
    private List<msg_treasure> mRewardTreasureList = new List<msg_treasure>();
    private List<msg_TrapTotem> mRewardTrapTotemList = new List<msg_TrapTotem>();
    /// <summary>
    /// Per packed position, the server time from which a player-owned resource point's production
    /// is counted.
    /// </summary>
    private Dictionary<int, ulong> mResPointsLastSettlementTime = new Dictionary<int, ulong>();
    private List<MapBuilding> mTargetPlayerNormalBuildingList = new List<MapBuilding>();
    private List<MapBuilding> mTargetPlayerVieoBuildingList = new List<MapBuilding>();
    /// <summary>
    /// Barrack building ID mapped to its hero list. It is shared by the PVP target setup, the
    /// replay rebuild and the ranking view, and each of them clears it and refills it.
    /// </summary>
    private Dictionary<int, List<msg_CampHero>> mTargetPlayerBarrackInfo = new Dictionary<int, List<msg_CampHero>>();
    private List<MapBuilding> mTargetPlayerPitfallTotemList = new List<MapBuilding>();
    /// <summary>
    /// Hero ID mapped to the soldier count for the coming fight. Every filler clears it first and
    /// keeps the first value for a repeated ID. The guide path replaces it with full soldier
    /// totals.
    /// </summary>
    private Dictionary<int, int> mMyAttendBattleSoldiersCount = new Dictionary<int, int>();
    /// <summary>
    /// Skill entries built from the treasures taken into the fight. OnAttackLoadStatusResponse
    /// clears and rebuilds it, and the getter hands out the live list.
    /// </summary>
    private List<SkillTreasureData> mSkillTreasureDataList = new List<SkillTreasureData>();
    private List<MapBuilding> mRankingCheckPlayerBuildingInfo = new List<MapBuilding>();
    private msg_PlayerInfo mRankingCheckPlayerBaseInfo = new msg_PlayerInfo();
    public ActivityCanvas.ActivityView ActivityViewType = ActivityCanvas.ActivityView.NONE;
    /// <summary>
    /// Boss point ID mapped to its cloud ID and packed position. It is built once from the explore
    /// table after asset bundles finish, and the display, pass-check and fight-result code index
    /// into it.
    /// </summary>
    private Dictionary<int, BossPointPreCacheInfo> mBossPointPreCacheInfos = new Dictionary<int, BossPointPreCacheInfo>();
    /// <summary>
    /// Packed position mapped to the small-castle placeholder object shown for an unreached boss
    /// point. It is destroyed when a PVP point takes that position.
    /// </summary>
    private Dictionary<int, GameObject> mSmallCastle = new Dictionary<int, GameObject>();
    /// <summary>
    /// Packed position of a resource point mapped to its resource point table ID, the reverse of
    /// the table's "location" column.
    /// </summary>
    private Dictionary<int, int> mResourcePointPosCache = new Dictionary<int, int>();

    /// <summary>
    /// 返回服务器信息（暂时其他界面使用他的数据）
    /// </summary>
    public msg_LogInfos BackOtherInfo { get; set; }
    /// <summary>
    /// 返回玩家信息（假数据）
    /// </summary>
    public msg_PlayerInfo ActivePvpInfo { get; set; }
    /// <summary>
    /// The opcode handler registrations must mirror the removals in OnUninitSingleton, or handlers
    /// outlive the singleton. OnFightBackResponse is not registered here; it removes its own
    /// handler on its first call, so it has to be added again before every fight-back request.
    /// </summary>
    void Start()
    {
        //和服务器交互地图功能时的消息响应函数添加
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_RES_COLLECT, OnCollectResource);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_POINT_PUSH, OnAppearNewPoint);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_LOG_PUSH, OnNewLogPush);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_FIGHT_CHANGE_PVP, OnFightChangePVP);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_RES_SPEED_CHANGE, OnResPointProduceSpeedChange);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_PICKUP_DIAMOND, OnOpenBox);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_DIG, OnMapDig);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_ATTACK, OnMapAttack);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_FIGHT_RESULT, OnFightResult);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_LOG_FIGHT_BACK_RESULT, OnLogFightBackResult);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_ATTACK_CALC_RESULT, AttackCalculateResult);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_ADVENTURE_RESULT, OnAdventureResult);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_PVEACT_RESULT, OnPveActResult);//ps活动
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_DETECT_PVE, OnMapDetectPVE);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_DETECT_PVP, OnMapDetectPVP);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_GET_LOG_REWARD, OnGetLogReward);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_MAP_LOG_CHECK, OnLogCheckResponse);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_ATTACK_LOAD_STATUS, OnAttackLoadStatusResponse);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_KINGDEFENCE_RESULT, OnKingDefenseResult);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_INVADE_RESULT, OnIntrusionDefenseResult);
        // The opcode name says rank list, but OnRankSingleListResponse decodes the reply as an
        // adventure-fight message.
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_ADVENTURE_RANK_LIST, OnRankSingleListResponse);

        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_THRONE_FIGHT, OnStarFightResponse);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_THRONE_RESULT, OnActivePvpResultRespons);
        NetMsgQueue.AddHandler((int)opcodes.MSG_G2C_PVEACT_FIGHT, OnPvefightResponse);
    }

    void Update()
    {
    }

    /// <summary>
    /// The asset-bundle listener is added in the singleton awake hook rather than Start, so it is
    /// attached separately from the network handlers and removed with them in OnUninitSingleton.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Messenger.AddListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);
    }

    /// <summary>
    /// Each removal pairs with one registration in Start, so a handler added there needs its
    /// matching removal here.
    /// </summary>
    public override void OnUninitSingleton()
    {
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_RES_COLLECT, OnCollectResource);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_POINT_PUSH, OnAppearNewPoint);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_LOG_PUSH, OnNewLogPush);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_FIGHT_CHANGE_PVP, OnFightChangePVP);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_RES_SPEED_CHANGE, OnResPointProduceSpeedChange);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_PICKUP_DIAMOND, OnOpenBox);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_DIG, OnMapDig);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_ATTACK, OnMapAttack);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_PVEACT_RESULT, OnPveActResult);//ps活动
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_ATTACK_CALC_RESULT, AttackCalculateResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_ADVENTURE_RESULT, OnAdventureResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_FIGHT_RESULT, OnFightResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_LOG_FIGHT_BACK_RESULT, OnLogFightBackResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_DETECT_PVE, OnMapDetectPVE);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_DETECT_PVP, OnMapDetectPVP);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_GET_LOG_REWARD, OnGetLogReward);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_LOG_CHECK, OnLogCheckResponse);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_ATTACK_LOAD_STATUS, OnAttackLoadStatusResponse);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_KINGDEFENCE_RESULT, OnKingDefenseResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_INVADE_RESULT, OnIntrusionDefenseResult);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_ADVENTURE_RANK_LIST, OnRankSingleListResponse);

        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_THRONE_FIGHT, OnStarFightResponse);
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_THRONE_RESULT, OnActivePvpResultRespons);

        Messenger.RemoveListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);

        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_PVEACT_FIGHT, OnPvefightResponse);
    }

    /// <summary>
    /// 使用assetbundle制作的资源加载完毕的回调
    /// </summary>
    private void OnAssetLoadComplete()
    {
        // Both caches read static tables that are only usable once asset bundles have loaded, and
        // every boss point display path indexes mBossPointPreCacheInfos. Map display must
        // therefore run after this callback.
        InitBossPointCloudInfo();
        InitResourcePointPosCache();
    }

    //从地图云相关表格中获取并缓存比较多的应用数据
    private void InitResourcePointPosCache()
    {
        // Each resource row's "location" int array is packed into one position key. Dictionary.Add
        // throws ArgumentException if two rows pack to the same position or if this runs a second
        // time for an already filled cache.
        List<int> allResIdList = TableDataManager.GetInstance().resourcepointTable.GetIDList();
        for (int i = 0; i < allResIdList.Count; ++i)
        {
            mResourcePointPosCache.Add(Util.MakeMapPointPos(TableDataManager.GetInstance().resourcepointTable.GetIntArray(allResIdList[i], "location")), allResIdList[i]);
        }
    }
    /// <summary>
    /// Flattens every cloud's "bosspoint" list into one lookup from boss point ID to cloud and
    /// position. For example, cloud 7 listing [301, 302, -1] caches 301 and 302 with CloudID 7 and
    /// skips the -1.
    /// </summary>
    private void InitBossPointCloudInfo()
    {
        List<int> allCloudId = TableDataManager.GetInstance().exploreTable.GetIDList();
        for (int i = 0; i < allCloudId.Count; i++)
        {
            int[] bossPointArr = TableDataManager.GetInstance().exploreTable.GetIntArray(allCloudId[i], "bosspoint");
            for (int j = 0; j < bossPointArr.Length; j++)
            {
                // Negative entries pad the array and are skipped here, though HaveBossPointInCloud
                // and ShowBossPointInSpecifyCloud stop at the first one.
                if (bossPointArr[j] < 0)
                    continue;
                // If two clouds list the same boss ID, the first cloud in table order owns it. The
                // check also keeps Add from throwing.
                if (mBossPointPreCacheInfos.ContainsKey(bossPointArr[j]))
                    continue;
                BossPointPreCacheInfo info = new BossPointPreCacheInfo();
                info.CloudID = allCloudId[i];
                info.Position = Util.MakeBossPointPos(bossPointArr[j]);
                mBossPointPreCacheInfos.Add(bossPointArr[j], info);
            }
        }
    }
    /// <summary>
    /// On OK the screen is locked again and fight info is requested, so the lock holds until
    /// OnAttackLoadStatusResponse unlocks it and loads the fight scene. The clock is synced
    /// whatever the result.
    /// </summary>
    private void OnRankSingleListResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_adventure_fight msgAdventureResult = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_adventure_fight>();
        if (msgAdventureResult.result == msg_g2c_adventure_fight.status.OK)
        {
            LockCanvasManager.GetInstance().LockScreen(true);
            //活动界面，直接设置标志变量
            RequestPlayerFightInfo();
            this.ActivityViewType = ActivityCanvas.ActivityView.ADVENTURE;
        }
        ServerTimer.GetInstance().UpdateTime(msgAdventureResult.server_timestampms);
    }
    //检查有没有被玩家占领的资源点
    public bool IsHasResProducePoint()
    {
        // Returns true as soon as one player-owned resource point has building "type" 1 in the
        // resource building table. Points owned by anyone else are skipped before the table is
        // read.
        foreach(var pair in MapPointCollect.ResPoints)
        {
            if (pair.Value.Info.own_type != (uint)msg_ResPoint.owntype.player)//资源点不是玩家的
                continue;
            if (TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)pair.Value.Info.dataid, "type") == 1)
            {//找到有一个资源的资源建筑
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查指定地图id的地图点是否出现在了地图上
    /// </summary>
    /// <param name="mapID"></param>
    /// <returns></returns>
    public bool HasSpecifyMapID(int mapID)
    {
        // Compares each boss point's dataid, not its position, with mapID by a linear scan over
        // the live boss points.
        foreach(var pair in MapPointCollect.BossPoints)
        {
            if ((int)pair.Value.Info.dataid == mapID)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Reply to RequestPlayerFightInfo. On OK it rebuilds the attending heroes, commander and
    /// treasure skills, then loads GetEnterSceneName(). SetEnterMapInfo must therefore have run
    /// before the request, or the previous scene name is used.
    /// </summary>
    private void OnAttackLoadStatusResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_attack_load_status msgAttackLoadStatus = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_attack_load_status>();
        if (msgAttackLoadStatus.result == msg_g2c_attack_load_status.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgAttackLoadStatus.money,
                    FirebaseAnalytics.Param.attack_load);

            // Both are reset before filling, so a reply without a captain leaves the commander
            // null instead of keeping the last fight's commander.
            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;
            if (msgAttackLoadStatus.fight_captain != null)
            {//出征玩家的指挥官数据
                mAttendCommanderInfo = Util.DeepCopy<msg_Captain>(msgAttackLoadStatus.fight_captain);
            }

            for (int i = 0; i < msgAttackLoadStatus.fight_heroes.Count; i++)
            {
                // A hero ID listed twice keeps its first soldier count, and the skip also keeps
                // Add from throwing.
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msgAttackLoadStatus.fight_heroes[i].hero_id))
                    continue;
                mMyAttendBattleSoldiersCount.Add((int)msgAttackLoadStatus.fight_heroes[i].hero_id,
                    (int)msgAttackLoadStatus.fight_heroes[i].soldier_num);
            }

            mSkillTreasureDataList.Clear();
            for (int i = 0; i < msgAttackLoadStatus.fight_treasure.Count; i++)
            {
                SkillTreasureData data = null;
                // The treasure's skill is chosen by indexing its skillid array with the quality
                // value qt sent for that slot. The loop index i becomes the skill slot.
                TreasureData treasure = TreasureManager.GetInstance().GetATreasureFromListByUType(msgAttackLoadStatus.fight_treasure[i].uniqueid);
                int skillId = treasure.skillid[msgAttackLoadStatus.fight_treasure[i].qt];
                data = SkillManager.MakeSkillData(i, (SkillKind)treasure.type, skillId, msgAttackLoadStatus.fight_treasure[i].qt);
                // A null from MakeSkillData drops that treasure, so later entries shift down in
                // the list while keeping their original slot index.
                if (data == null)
                    continue;
                // Integer division rounds the data ID down to a multiple of 100, so every treasure
                // in a block of 100 shares the base row's power costs. For example, 12345 / 100 *
                // 100 reads row 12300.
                data.SkillNeedPowerBase = TableDataManager.GetInstance().treasureTable.GetInt(treasure.dataId / 100 * 100, "initpoint");
                data.SkillNeedPowerAdd = TableDataManager.GetInstance().treasureTable.GetInt(treasure.dataId / 100 * 100, "deltapoint");
                mSkillTreasureDataList.Add(data);
            }
            // The scene is loaded only after the hero, commander and skill data are in place,
            // since the fight scene reads them through the getters.
            SceneManager.GetInstance().LoadScene(GetEnterSceneName());
        }
        ServerTimer.GetInstance().UpdateTime(msgAttackLoadStatus.server_timestampms);
    }
    /// <summary>
    ///  发送获取出征战斗信息消息(骑兵冲锋用到英雄信息)
    /// </summary>
    public void RequestPlayerFightInfo()
    {
        // The reply arrives in OnAttackLoadStatusResponse. Callers lock the screen before calling,
        // and that handler unlocks it.
        msg_c2g_attack_load_status msgAttack = new msg_c2g_attack_load_status();
        msgAttack.charguid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_attack_load_status>((int)opcodes.MSG_C2G_ATTACK_LOAD_STATUS, msgAttack);
    }

    /// <summary>
    /// 获取本次战斗所有出战英雄的Id的列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetAttendBattleHeroList()
    {
        // Returns a copy of the keys, so callers can change the list without touching the counts.
        // Order follows dictionary enumeration.
        List<int> heroIDList = new List<int>(mMyAttendBattleSoldiersCount.Keys.Count);
        heroIDList.AddRange(mMyAttendBattleSoldiersCount.Keys);
        return heroIDList;
    }
    /// <summary>
    /// 获取指定的某个出战英雄的带兵数量
    /// </summary>
    /// <param name="heroID"></param>
    /// <returns></returns>
    public int GetAttendBattleSoldiersCount(int heroID)
    {
        // A hero not taking part reports 0 soldiers instead of throwing.
        if (!mMyAttendBattleSoldiersCount.ContainsKey(heroID))
            return 0;
        return mMyAttendBattleSoldiersCount[heroID];
    }

    /// <summary>
    /// Returns the live list, which the next load-status reply clears and rebuilds.
    /// </summary>
    public List<SkillTreasureData> GetSkillTreasureDataList()
    {
        return mSkillTreasureDataList;
    }

    public ulong GetResPointLastSettlementTime(int position)
    {
        // An unknown position falls back to the current server time, so elapsed production time
        // computed from it comes out as zero.
        if (mResPointsLastSettlementTime.ContainsKey(position))
            return mResPointsLastSettlementTime[position];
        return ServerTimer.GetInstance().GetServerTime();
    }

    public void SetResPointLastSettlementTime(int position, ulong time)
    {
        // Insert-or-replace, so the latest settlement time always wins.
        if (mResPointsLastSettlementTime.ContainsKey(position))
            mResPointsLastSettlementTime[position] = time;
        else
            mResPointsLastSettlementTime.Add(position, time);
    }

    public int GetMainBaseDefenseFightScript()
    {
        // Returns the dataid of the defense point at the main base position, or -1 when there is
        // no main base defense fight.
        foreach (var pair in MapPointCollect.DefensePoints)
        {
            if (pair.Value.Info.pos == GlobalConfig.GetInstance().MainBasePositionInMap)
            {
                return (int)pair.Value.Info.dataid;
            }
        }
        return -1;
    }
    /// <summary>
    /// These reward getters return the live lists. The next result handler clears them, so callers
    /// that need the data later must copy it.
    /// </summary>
    public List<msg_TrapTotem> GetRewardTrapTotemList()
    {
        return mRewardTrapTotemList;
    }
    public List<msg_treasure> GetRewardTreasureList()
    {
        return mRewardTreasureList;
    }

    public List<msg_Heros> GetObtainHeros()
    {
        return mObtainHeros;
    }
    public List<msg_RewardRes> GetRewardResource()
    {
        return mRewardResource;
    }
    public List<msg_item> GetRewardItemList()
    {
        return mRewardItemList;
    }
    public List<uint> GetOpenedClouds()
    {
        return OpenedClouds;
    }

    /// <summary>
    /// 获取进入的场景的名称
    /// </summary>
    /// <returns></returns>
    public string GetEnterSceneName()
    {
        return mEnterSceneName;
    }

    /// <summary>
    /// 获取防守战ID
    /// </summary>
    /// <returns></returns>
    public int GetDefenseFightID()
    {
        return mDefenseFightID;
    }

    /// <summary>
    /// Set only by the five-argument SetEnterMapInfo, where it defaults to false.
    /// </summary>
    public bool PreviousSceneIsMain()
    {
        return mPreviousSceneIsMain;
    }

    /// <summary>
    /// 获取本次战斗指挥官的信息
    /// </summary>
    /// <returns></returns>
    public msg_Captain GetCaptainInfo()
    {
        return mCaptain;
    }


    /// <summary>
    /// 设置将要进入的地图模式
    /// </summary>
    /// <param name="TempModle"></param>
    public void SetEnterMapInfo(EnterMapModle TempModle)
    {
        // Changes only the mode. The scene name, map ID and position keep their previous values,
        // unlike the five-argument overload.
        mEnterMapModle = TempModle;
    }
    /// <summary>
    /// Sent as msg.index by NetDoActivePveStartFight, so it must be set before that call.
    /// </summary>
    public void SetPveActiveOnlyId(int onlyid)
    {
        mCurOnlyId = onlyid;
    }
    /// <summary>
    /// Sent as level_id and used by OnPvefightResponse to read the "mapid" column of the pve table.
    /// </summary>
    public void SetPveActiveCurId(int curid)
    {
        mCurID = curid;
    }
    public int GetPveActiveOnlyId()
    {
        return mCurOnlyId;
    }
    public void SetAdventurePosId(int pos)
    {
        mAdventurePosId = pos;
    }
    public int GetAdventurePosId()
    {
        return mAdventurePosId;
    }
    public int GetPveActiveCurId()
    {
        return mCurID;
    }
    /// <summary>
    /// Stores everything a fight needs before the request goes out, then resolves the scene name.
    /// </summary>
    public void SetEnterMapInfo(int mapID, int TempPos, EnterMapModle TempModle, int defenseID = 0, bool previousSceneIsMain = false)
    {
        MapPosition = TempPos;
        mEnterMapID = mapID;
        SetEnterMapInfo(TempModle);
        mDefenseFightID = defenseID;
        mPreviousSceneIsMain = previousSceneIsMain;

        // The main base position, and every PVP, detect, king-defense and replay mode, use the
        // shared defense fight scene. Any other mode reads the "scene" column of mapID. For
        // example, ATTACK_PVE at an ordinary position loads the map table scene, while ATTACK_PVP
        // at the same position loads the defense scene whatever mapID is.
        if (TempPos == GlobalConfig.GetInstance().MainBasePositionInMap
            || TempModle == EnterMapModle.ATTACK_PVP
            || TempModle == EnterMapModle.FIGHT_BACK_PVP
            || TempModle == EnterMapModle.ACTIVITY_ATTACK_PVP
            || TempModle == EnterMapModle.DETECT_PVP
            || TempModle == EnterMapModle.DETECT_FROM_RANK
            || TempModle == EnterMapModle.ACTIVITY_KING_DEFENSE
            || TempModle == EnterMapModle.INTRUSION_KING_DEFENSE
            || TempModle == EnterMapModle.FIGHT_VIDEO_REPLAY)
        { //如果地图位置是主城防守区域，那么进入防守战场景
            mEnterSceneName = GlobalConfig.GetInstance().MainBaseDefenseFigntSceneName;
        }
        else
        {
            mEnterSceneName = TableDataManager.GetInstance().mapidTable.GetString(mapID, "scene");
        }
    }
    public int GetEnterMapID()
    {
        return mEnterMapID;
    }
    public int GetMapPosition()
    {
        return MapPosition;
    }
    public EnterMapModle GetEnterMapModle()
    {
        return mEnterMapModle;
    }

    /// <summary>
    ///新手引导-是新手引导,8461-10001(pvp)是新手引导接的战斗，初始化一下EnterMapModle
    /// </summary>
    public void SetmEnterMapModleForUserGuide()
    {
        // Sets only the mode for the guide fight. Position, map ID and scene name stay as they
        // were.
        mEnterMapModle = EnterMapModle.User_GuideAttack;
    }

    /// <summary>
    /// 获取地图消息列表
    /// </summary>
    /// <returns></returns>
    public List<MapLogStruct> GetMapLogs()
    {
        // Returns a new list of the values in dictionary enumeration order, so callers may sort or
        // change it freely.
        List<MapLogStruct> mapLogList = new List<MapLogStruct>();
        mapLogList.AddRange(MapLogs.Values);
        return mapLogList;
    }

    /// <summary>
    /// 从服务器端取得地图上的各种坐标点
    /// </summary>
    public void GetMapPointFromServer()
    {
        // No handler for the reply is registered in Start. InitMapPointInfo takes that reply type,
        // msg_g2c_map_look_over.
        msg_c2g_map_look_over msg = new msg_c2g_map_look_over();
        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_map_look_over>((int)opcodes.MSG_C2G_MAP_LOOK_OVER, msg);
    }

    /// <summary>
    /// 从服务器获得事件信息列表
    /// </summary>
    public void GetEventListFromServer()
    {
        // Sends only the player guid. No handler for the reply is registered in Start.
        msg_c2g_map_log msg = new msg_c2g_map_log();
        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_map_log>((int)opcodes.MSG_C2G_MAP_LOG, msg);
    }
    /// <summary>
    /// 获取敌人的陷阱/图腾列表
    /// </summary>
    /// <returns></returns>
    public List<MapBuilding> GetTargetPlayerPitfallTotemList()
    {
        return mTargetPlayerPitfallTotemList;
    }

    /// <summary>
    /// 获取目标玩家的建筑列表
    /// </summary>
    /// <returns></returns>
    public List<MapBuilding> GetTargetPlayerNormalBuildingList()
    {
        return mTargetPlayerNormalBuildingList;
    }

    /// <summary>
    /// 获取目标玩家兵营信息用于兵种转换
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, List<msg_CampHero>> GetTargetPlayerBarrackInfo()
    {
        return mTargetPlayerBarrackInfo;
    }

    /// <summary>
    /// 刷新资源点的速度信息
    /// </summary>
    /// <param name="position"></param>
    /// <param name="speed"></param>
    /// <param name="production"></param>
    /// <param name="enemyCount"></param>
    private void RefreshResPointProduceSpeed(int position, UInt32 speed, UInt32 production, UInt32 enemyCount)
    {
        // Unknown positions are ignored. The values are written into the stored Info object, so a
        // shown point that holds the same Info reads them on its next refresh.
        if (!MapPointCollect.ResPoints.ContainsKey(position))
            return;

        MapPointCollect.ResPoints[position].Info.speed = speed;
        MapPointCollect.ResPoints[position].Info.production = production;
        MapPointCollect.ResPoints[position].Info.near_enemy = enemyCount;
    }

    /// <summary>
    /// 指定位置坐标点PVP点刷新时间与敌方玩家信息
    /// </summary>
    /// <param name="position"></param>
    /// <param name="enemyInfo"></param>
    private void PVPPointChanged(int position, msg_PlayerInfo enemyInfo)
    {
        // Stamps the PVP point with the current server time, swaps in the new enemy and sets
        // is_view to 0 so it counts as unviewed again. If the point is already shown, its
        // component is asked to redraw.
        foreach (KeyValuePair<int, PvpPointStruct> mapPoint in MapPointCollect.PvpPoints)
        {
            if (position == mapPoint.Key)
            {
                PvpPointStruct pvpPoint = mapPoint.Value;
                pvpPoint.Info.last_refresh_time = ServerTimer.GetInstance().GetServerTime();
                pvpPoint.Info.enemy_info = enemyInfo;
                pvpPoint.Info.is_view = 0;
                Map_PVPPoint tempOwner = null;
                if (mapPoint.Value.PointGameObject != null)
                {
                    tempOwner = mapPoint.Value.PointGameObject.GetComponent<Map_PVPPoint>();
                    if (tempOwner != null)
                    {
                        tempOwner.ResetPointInfo();
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// 响应服务器地图上出现新的点的消息
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnAppearNewPoint(object Sender, EventArgs Pack)
    {
        // A push carries at most one point of each kind. Each point is stored first and drawn only
        // when the current scene is the map, since drawing needs the map's objects. The activity
        // point removal runs before the addition, so one push can replace an activity point at the
        // same location.
        msg_g2c_map_point_push msg = new msg_g2c_map_point_push();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_point_push>();
        if (msg.BoxPoint != null)
        {
            AddBoxPoint(msg.BoxPoint);
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Map)
                ShowBoxPoint(MapPointCollect.BoxPoints[msg.BoxPoint.pos]);//将箱子点添加到地图进行显示
        }

        if (msg.DelActPoint != null)
        {
            RemoveActPoint(msg.DelActPoint);
        }

        if (msg.ActPoint != null)
        {
            AddActPoint(msg.ActPoint);
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Map)
                ShowActPoint();//将活动点添加到地图进行显示
        }

        if (msg.PvpPoint != null)
        {
            AddPVPPoint(msg.PvpPoint);
            if (SceneConfig.GetInstance().GetSceneType() == SceneType.Map)
            {
                // The boss ID is found by reverse lookup of the position, and -1 means the PVP
                // point sits on no boss point. ShowPvpPoint also removes any small castle at that
                // spot.
                ShowPvpPoint(MapPointCollect.PvpPoints[msg.PvpPoint.pos], GetBossPointID(msg.PvpPoint.pos));
                if (mSmallCastle.ContainsKey(msg.PvpPoint.pos))
                {
                    GameObject.Destroy(mSmallCastle[msg.PvpPoint.pos]);
                }
                // Tells listeners to refresh resource displays, since a new PVP point can change
                // nearby enemy counts.
                Messenger.Broadcast("MAP_RES_SPEED_CHANGE");//刷新资源的表现
            }
        }

        if (msg.DefensePoint != null)
        {
            // Wrapped in a list because AddDefensePoint takes one. Defense points are stored but
            // not drawn here.
            List<msg_DefensePoint> list = new List<msg_DefensePoint>();
            list.Add(msg.DefensePoint);
            AddDefensePoint(list);
        }

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }

    /// <summary>
    /// 添加新的map log
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnNewLogPush(object Sender, EventArgs Pack)
    {
        // On OK the log is stored by its ID and the counter rises by one. No broadcast is sent
        // here, so "RED_LOG_CHANGE" listeners only react when a setter is called.
        msg_g2c_map_log_push msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log_push>();
        if (msg.result == msg_g2c_map_log_push.status.OK)
        {
            MapLogStruct struct_log = new MapLogStruct();
            struct_log.Time = msg.log.event_time;
            struct_log.MapLogInfo = msg.log;
            AddMapLog(struct_log);
            mHasNewLog++;
        }
    }

    /// <summary>
    /// Reverse lookup from packed position to boss point ID by linear scan. It returns -1 when no
    /// cached boss point sits there, and the first match in enumeration order when several do.
    /// </summary>
    private int GetBossPointID(int pos)
    {
        foreach (var pair in mBossPointPreCacheInfos)
        {
            if (pair.Value.Position == pos)
                return pair.Key;
        }
        return -1;
    }

    /// <summary>
    /// 刷新局部某个位置的PVP点状态
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnFightChangePVP(object Sender, EventArgs Pack)
    {
        // Reply to NetDoChange. The screen is unlocked whatever the result because NetDoChange
        // locked it.
        msg_g2c_map_fight_change_pvp msg = new msg_g2c_map_fight_change_pvp();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_fight_change_pvp>();
        if (msg.result == msg_g2c_map_fight_change_pvp.status.ok)
        {
            PVPPointChanged(msg.pos, msg.enemy_info);
        }
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// 资源点生产速度改变
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnResPointProduceSpeedChange(object Sender, EventArgs Pack)
    {
        msg_g2c_map_res_speed_change msg = new msg_g2c_map_res_speed_change();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_res_speed_change>();
        // The settlement time is reset to the message time before the new speed is stored, so
        // production at the new rate is counted from that moment.
        SetResPointLastSettlementTime(msg.pos, msg.server_timestamps);
        RefreshResPointProduceSpeed(msg.pos, msg.speed, msg.production, msg.near_enemy);
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        Messenger.Broadcast("MAP_RES_SPEED_CHANGE");
    }

    /// <summary>
    /// 获取当前是否有主城防守战存在
    /// </summary>
    /// <returns></returns>
    public bool HaveMainBaseDefenseFight()
    {
        // True when a defense point sits at the main base position, the same search
        // GetMainBaseDefenseFightScript uses.
        foreach (var pair in MapPointCollect.DefensePoints)
        {
            if (pair.Value.Info.pos == GlobalConfig.GetInstance().MainBasePositionInMap)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 显示主城大本所在的点
    /// </summary>
    public void ShowSelfPoint()
    {
        // Each call creates a new instance and overwrites the stored reference. The labels are
        // filled from UI string 213101 and the player's current level.
        mSelfPoint = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_SelfPoint"));
        if (mSelfPoint == null)
            return;
        Util.SetMapPointPos(mSelfPoint, GlobalConfig.GetInstance().MainBasePositionInMap);

        mSelfPoint.transform.FindChild("PointIcon").FindChild("Name").gameObject.GetComponent<Text>().text = Lang.GetUIString(213101);
        mSelfPoint.transform.FindChild("PointIcon").FindChild("Level").gameObject.GetComponent<Text>().text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
    }
    public void RefreshSelfPointEventIcon()
    {
        // Does nothing until ShowSelfPoint has created the instance.
        if (mSelfPoint == null)
            return;
        mSelfPoint.GetComponent<Map_SelfPoint>().RefreshEventIcon();
    }
    /// <summary>
    /// Points owned as res or huangcheng get the rob prefab, and mine points get the PVE prefab.
    /// Other owner types get no object. With bIsNew set, an entry missing from MapPointCollect is
    /// added, and an existing key keeps its stored struct.
    /// </summary>
    private void ShowRobPoint(Dictionary<int, RobPointStruct> RobPointDictionary, bool bIsNew = false)
    {
        foreach (KeyValuePair<int, RobPointStruct> mapPoint in RobPointDictionary)
        {
            GameObject mapPointGameobject = null;
            if (mapPoint.Value.Info.own_type == (int)msg_RobPoint.owntype.res ||
                mapPoint.Value.Info.own_type == (int)msg_RobPoint.owntype.huangcheng)
            {//灰烬边界的点
                mapPointGameobject = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_RobPoint"));
                if (mapPointGameobject == null)
                    continue;
                Map_RobPoint owner = mapPointGameobject.GetComponent<Map_RobPoint>();
                if (owner != null)
                {
                    owner.Init(mapPoint.Value.Info);
                }
            }
            else if (mapPoint.Value.Info.own_type == (uint)msg_RobPoint.owntype.mine)
            {//野怪点
                mapPointGameobject = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_PVEPoint"));
                if (mapPointGameobject == null)
                    continue;
                Map_PVEPoint owner = mapPointGameobject.GetComponent<Map_PVEPoint>();
                if (owner != null)
                {
                    owner.Init(MapPointType.Rob, null, mapPoint.Value.Info, null, null);
                }
            }
            if (mapPointGameobject != null)
                mapPoint.Value.PointGameObject = mapPointGameobject;
            if (bIsNew)
            {
                if (!MapPointCollect.RobPoints.ContainsKey(mapPoint.Key))
                    MapPointCollect.RobPoints.Add(mapPoint.Key, mapPoint.Value);
            }
        }
    }
    /// <summary>
    /// 指定地图云中是否存在BossPoint
    /// </summary>
    /// <param name="cloudID"></param>
    /// <returns></returns>
    private bool HaveBossPointInCloud(int cloudID)
    {
        // Walks the cloud's boss list in order and stops at the first negative entry. It returns
        // true when an earlier entry's cached position is a live boss point. Indexing the cache
        // assumes OnAssetLoadComplete already ran, since the lookup throws on an uncached ID.
        int[] bossPointArr = TableDataManager.GetInstance().exploreTable.GetIntArray(cloudID, "bosspoint");
        for (int i = 0; i < bossPointArr.Length; i++)
        {
            if (bossPointArr[i] < 0)
                return false;
            if (MapPointCollect.BossPoints.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 在开启的某个地图云上展示相关的资源点
    /// </summary>
    /// <param name="cloudID">相关地图云的ID</param>
    public void ShowBossPointInSpecifyCloud(int cloudID)
    {
        // The cloud's list is ordered: every entry but the last is a boss point, and the last is
        // the cloud's resource big castle. One live boss point at most is expected to drive the
        // display, and entries after it become selectable small castles.
        int curCanAttackIndex = 0;
        // True when no boss point of this cloud is live yet. It is passed to every small castle in
        // the cloud.
        bool curIsFirstBossPointInCloud = !HaveBossPointInCloud(cloudID);
        bool curOpenedFlag = false;//打开的标志。后边的表现都是处在同一云中的
        // The resource's display state. It stays PRODUCING unless a live boss point is seen (LOCK)
        // or the resource position itself is live (CAN_ATTACK). For example, with [A, B, C, R] and
        // only B live, A shows a locked castle, B a boss point, C a selectable castle, and R gets
        // LOCK with index 1.
        ResourcePointState state = ResourcePointState.PRODUCING;

        int[] bossPointArr = TableDataManager.GetInstance().exploreTable.GetIntArray(cloudID, "bosspoint");
        for (int i = 0; i < bossPointArr.Length; i++)
        {
            // A negative entry ends the list. If it comes before the last slot, the resource point
            // is never drawn for this cloud.
            if (bossPointArr[i] < 0)
                break;
            if (i == bossPointArr.Length - 1)
            {//资源点
                // The resource slot is attackable only when its own position is a live boss point.
                // Otherwise it keeps whatever state the earlier entries set.
                if (MapPointCollect.BossPoints.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
                    state = ResourcePointState.CAN_ATTACK;
                ShowResourcePoint(cloudID, mBossPointPreCacheInfos[bossPointArr[i]].Position, state, curCanAttackIndex);
                break;
            }
            else if(MapPointCollect.PvpPoints.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
            {//玩家得到了BOSS点，展示玩家城堡作为BOSS点的表现
                // A player castle on a boss position takes priority over every boss or castle
                // display.
                ShowPvpPoint(MapPointCollect.PvpPoints[mBossPointPreCacheInfos[bossPointArr[i]].Position], bossPointArr[i]);
            }
            else if (MapPointCollect.BossPoints.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
            {
                // Records which index is currently attackable and flips the flag, so every later
                // entry uses the selectable small castle prefab.
                curCanAttackIndex = i;
                curOpenedFlag = true;
                state = ResourcePointState.LOCK;
                GameObject tempOwner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_BossPoint"));
                if (tempOwner != null)
                {
                    Map_BossPoint owner = tempOwner.GetComponent<Map_BossPoint>();
                    if (owner != null)
                    {
                        owner.Init(MapPointCollect.BossPoints[mBossPointPreCacheInfos[bossPointArr[i]].Position].Info);
                    }
                    MapPointCollect.BossPoints[mBossPointPreCacheInfos[bossPointArr[i]].Position].PointGameObject = tempOwner;
                }
                UIMap.GetInstance().AddCurCanAttackBossPoint((int)MapPointCollect.BossPoints[mBossPointPreCacheInfos[bossPointArr[i]].Position].Info.dataid, tempOwner.transform.position);
            }
            else if (curOpenedFlag)
            {//小城堡在资源点的下一个位置是表现为StateChose
                GameObject obj = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_SmallCastlePoint2"));
                obj.GetComponent<Map_SmallCastlePoint>().Init(cloudID, bossPointArr[i], curIsFirstBossPointInCloud);
                Util.SetMapPointPos(obj, mBossPointPreCacheInfos[bossPointArr[i]].Position);
                // The dictionary keeps the first object recorded for a position, and ShowPvpPoint
                // later destroys that one.
                if (!mSmallCastle.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
                {
                    mSmallCastle.Add(mBossPointPreCacheInfos[bossPointArr[i]].Position, obj);
                }
            }
            else
            {//小城堡大概率为锁定状
                // Boss points of the Delegate type show no placeholder at all before the live boss
                // point is reached.
                if (TableDataManager.GetInstance().bosspointTable.GetInt(bossPointArr[i], "pointtype") != (int)BossPointConstDefine.BossPointType.Delegate)
                {//任何可以显示小城堡的情况下都是显示isLock的小城堡
                    GameObject obj = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_SmallCastlePoint1"));
                    Util.SetMapPointPos(obj, mBossPointPreCacheInfos[bossPointArr[i]].Position);
                    if (!mSmallCastle.ContainsKey(mBossPointPreCacheInfos[bossPointArr[i]].Position))
                    {
                        mSmallCastle.Add(mBossPointPreCacheInfos[bossPointArr[i]].Position, obj);
                    }
                    Map_SmallCastlePoint owner = obj.GetComponent<Map_SmallCastlePoint>();
                    if (owner != null)
                    {
                        owner.Init(cloudID, bossPointArr[i], curIsFirstBossPointInCloud);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 展示地图中全部Boss点
    /// </summary>
    public void ShowBossPoint()
    {
        // Redraws the boss points of every opened cloud in the order the server listed them.
        for (int i = 0; i < OpenedClouds.Count; i++)
        {
            ShowBossPointInSpecifyCloud((int)OpenedClouds[i]);
        }
    }

    /// <summary>
    /// 展示资源点
    /// </summary>
    /// <param name="cloudID">level表中的id即对应的地图云表格id</param>
    /// <param name="pos"></param>
    private void ShowResourcePoint(int cloudID, int pos, ResourcePointState state, int curCanAttackIndex)
    {
        // PRODUCING uses the held prefab and every other state the plain one. Init gets the live
        // boss point info, or null when that position is not a boss point.
        GameObject owner = null;
        if (state == ResourcePointState.PRODUCING)
        {
            owner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_BigCastlePointHolded"));
        }
        else
        {
            owner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_BigCastlePoint"));
        }
        if (owner != null)
        {
            Map_BigCastlePoint pointOwner = owner.GetComponent<Map_BigCastlePoint>();
            if (pointOwner != null)
            {
                BossPointStruct bossPointStructInfo = null;
                if (MapPointCollect.BossPoints.ContainsKey(pos))
                {
                    bossPointStructInfo = MapPointCollect.BossPoints[pos];
                }
                pointOwner.Init(state, cloudID, pos, curCanAttackIndex, bossPointStructInfo == null? null:bossPointStructInfo.Info);
            }
            // A producing castle is linked to the resource point at the same position, and other
            // states are linked to the boss point. Only CAN_ATTACK is registered with UIMap.
            if (state == ResourcePointState.PRODUCING)
            {
                if (MapPointCollect.ResPoints.ContainsKey(pos))
                {
                    MapPointCollect.ResPoints[pos].PointGameObject = owner;
                }
            }
            else
            {
                if (MapPointCollect.BossPoints.ContainsKey(pos))
                {
                    MapPointCollect.BossPoints[pos].PointGameObject = owner;
                }
                if (state == ResourcePointState.CAN_ATTACK)
                {
                    // CAN_ATTACK is only chosen when BossPoints contains pos, so this index cannot
                    // miss.
                    UIMap.GetInstance().AddCurCanAttackBossPoint((int)MapPointCollect.BossPoints[pos].Info.dataid, owner.transform.position);
                }
            }
        }
    }
    public void ClearActPoint()
    {
        // Destroys only the objects and keeps the data entries, so ShowActPoint can rebuild from
        // them.
        foreach (KeyValuePair<int, ActPointStruct> mapPoint in MapPointCollect.ActPoints)
        {
            GameObject.DestroyObject(mapPoint.Value.PointGameObject);
            mapPoint.Value.PointGameObject = null;
        }
    }
    public void ShowActPoint()
    {
        // Clearing first keeps repeated calls from stacking duplicate objects. The prefab is
        // loaded once and cloned per point.
        ClearActPoint();
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/Map_ActPoint");
        foreach (KeyValuePair<int, ActPointStruct> mapPoint in MapPointCollect.ActPoints)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(prefab);
            Map_ActPoint actPointOwner = obj.GetComponent<Map_ActPoint>();
            actPointOwner.Init(mapPoint.Value, mapPoint.Key);
            mapPoint.Value.PointGameObject = obj;
        }
    }
    private void ShowPvpPoint(PvpPointStruct pvpPointStruct, int bossPointID)
    {
        GameObject owner = null;
        // Creates a new object on each call and links it to the struct, replacing any earlier
        // reference.
        owner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_PVPPoint"));
        if (owner == null)
            return;
        Map_PVPPoint pointOwner = owner.GetComponent<Map_PVPPoint>();
        if (pointOwner != null)
        {
            pointOwner.Init(pvpPointStruct.Info, bossPointID);
        }
        if (owner != null)
        {
            pvpPointStruct.PointGameObject = owner;
        }
        // The player castle replaces the small-castle placeholder at the same position, and the
        // dictionary entry is dropped with it.
        if (mSmallCastle.ContainsKey(pvpPointStruct.Info.pos))
        {
            GameObject.Destroy(mSmallCastle[pvpPointStruct.Info.pos]);
            mSmallCastle.Remove(pvpPointStruct.Info.pos);
        }
    }
    private void ShowBoxPoint(BoxPointStruct boxPointStruct)
    {
        // The instance is linked to the struct so DestroyMapPoint can find and remove it later.
        GameObject owner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_BoxPoint"));
        if (owner != null)
        {
            Map_BoxPoint pointOwner = owner.GetComponent<Map_BoxPoint>();
            if (pointOwner != null)
            {
                pointOwner.Init(boxPointStruct.Info);
            }
            boxPointStruct.PointGameObject = owner;
        }
    }
    public void ShowBoxPoints(Dictionary<int, BoxPointStruct> BoxPointDictionary, bool bIsNew = false)
    {
        // Every entry passed in is drawn. With bIsNew set, keys not yet stored are added, and an
        // existing key keeps its old struct.
        foreach (KeyValuePair<int, BoxPointStruct> mapPoint in BoxPointDictionary)
        {
            ShowBoxPoint(mapPoint.Value);
            if (bIsNew)
            {
                if (!MapPointCollect.BoxPoints.ContainsKey(mapPoint.Key))
                    MapPointCollect.BoxPoints.Add(mapPoint.Key, mapPoint.Value);
            }
        }
    }

    private void ShowDigPoint(DigPointStruct digPointStruct)
    {
        // Same pattern as the box points: create from prefab, init from the info and link the
        // object for later removal.
        GameObject owner = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_DigPoint"));
        if (owner != null)
        {
            Map_DigPoint pointOwner = owner.GetComponent<Map_DigPoint>();
            if (pointOwner != null)
            {
                pointOwner.Init(digPointStruct.Info);
            }
            digPointStruct.PointGameObject = owner;
        }
    }
    private void ShowDigPoints(Dictionary<int, DigPointStruct> DigPointDictionary, bool bIsNew = false)
    {
        // Same contract as ShowBoxPoints, applied to dig points.
        foreach (KeyValuePair<int, DigPointStruct> mapPoint in DigPointDictionary)
        {
            ShowDigPoint(mapPoint.Value);
            if (bIsNew)
            {
                if (!MapPointCollect.DigPoints.ContainsKey(mapPoint.Key))
                    MapPointCollect.DigPoints.Add(mapPoint.Key, mapPoint.Value);
            }
        }
    }

    private void AddBoxPoint(msg_BoxPoint boxPoint)
    {
        // Insert-or-replace by position. Replacing drops the link to any object shown for the old
        // struct, so draw again after adding.
        BoxPointStruct tempPoint = new BoxPointStruct();
        tempPoint.Info = boxPoint;
        tempPoint.PointGameObject = null;
        if (MapPointCollect.BoxPoints.ContainsKey(boxPoint.pos))
        {
            MapPointCollect.BoxPoints[boxPoint.pos] = tempPoint;
        }
        else
        {
            MapPointCollect.BoxPoints.Add(boxPoint.pos, tempPoint);
        }
    }
    private void AddBoxPoints(List<msg_BoxPoint> boxPoints)
    {
        for (int i = 0; i < boxPoints.Count; i++)
        {
            AddBoxPoint(boxPoints[i]);
        }
    }

    private void AddDigPoint(msg_DigPoint digPoint)
    {
        // A replaced dig point starts with no linked object, like the other point kinds.
        DigPointStruct tempPoint = new DigPointStruct();
        tempPoint.Info = digPoint;
        tempPoint.PointGameObject = null;
        if (MapPointCollect.DigPoints.ContainsKey(digPoint.pos))
        {
            MapPointCollect.DigPoints[digPoint.pos] = tempPoint;
        }
        else
        {
            MapPointCollect.DigPoints.Add(digPoint.pos, tempPoint);
            // A new position whose dig is already running gets its timer task here. Replacing an
            // existing position adds no task, which avoids a second timer for the same dig.
            if (digPoint.digtm > 0)//生成的时候如果正在挖宝，相关的时间任务要建立起来
            {
                MapDataManager.GetInstance().AddDigTimeTask(digPoint);
            }
        }
    }
    private void AddDigPoints(List<msg_DigPoint> digPoints)
    {
        for (int i = 0; i < digPoints.Count; i++)
        {
            AddDigPoint(digPoints[i]);
        }
    }

    private void AddPVPPoint(msg_PvpPoint fightPoint)
    {
        // Insert-or-replace by the message position.
        PvpPointStruct pointStruct = new PvpPointStruct();
        pointStruct.Info = fightPoint;
        pointStruct.PointGameObject = null;
        if (MapPointCollect.PvpPoints.ContainsKey(fightPoint.pos))
        {
            MapPointCollect.PvpPoints[fightPoint.pos] = pointStruct;
        }
        else
        {
            MapPointCollect.PvpPoints.Add(fightPoint.pos, pointStruct);
        }
    }
    private void AddPvpPoints(List<msg_PvpPoint> fightPoints)
    {
        for (int i = 0; i < fightPoints.Count; i++)
        {
            AddPVPPoint(fightPoints[i]);
        }
    }

    private void AddBossPoint(List<msg_BossPoint> bossPoints)
    {
        // The key is computed from dataid through MakeBossPointPos, not taken from the message.
        // IsPVEPoint and the display code recompute keys the same way, so lookups agree.
        int tempPos = 0;
        for (int i = 0; i < bossPoints.Count; i++)
        {
            BossPointStruct tempPoint = new BossPointStruct();
            tempPoint.Info = bossPoints[i];
            tempPoint.PointGameObject = null;
            tempPos = Util.MakeBossPointPos((int)bossPoints[i].dataid);
            if (MapPointCollect.BossPoints.ContainsKey(tempPos))
            {
                MapPointCollect.BossPoints[tempPos] = tempPoint;
            }
            else
            {
                MapPointCollect.BossPoints.Add(tempPos, tempPoint);
            }
        }
    }

    private void AddRobPoint(List<msg_RobPoint> robPoints)
    {
        for (int i = 0; i < robPoints.Count; i++)
        {
            // Insert-or-replace by position. Objects are created later by the display code.
            RobPointStruct tempPoint = new RobPointStruct();
            tempPoint.Info = robPoints[i];
            tempPoint.PointGameObject = null;//需要时才实例化
            if (MapPointCollect.RobPoints.ContainsKey(robPoints[i].pos))
            {
                MapPointCollect.RobPoints[robPoints[i].pos] = tempPoint;
            }
            else
            {
                MapPointCollect.RobPoints.Add(robPoints[i].pos, tempPoint);
            }
        }
    }

    private void AddResPoint(List<msg_ResPoint> resPoints, UInt64 serverTime)
    {
        // Merges resource points by position. Only newly seen player-owned points get a settlement
        // time and a possible level-up timer. Replaced entries keep their existing time and tasks.
        for (int i = 0; i < resPoints.Count; i++)
        {
            ResPointStruct tempPoint = new ResPointStruct();
            tempPoint.Info = resPoints[i];
            tempPoint.PointGameObject = null;//需要时才实例化
            if (MapPointCollect.ResPoints.ContainsKey(resPoints[i].pos))
            {
                MapPointCollect.ResPoints[resPoints[i].pos] = tempPoint;
            }
            else
            {
                MapPointCollect.ResPoints.Add(resPoints[i].pos, tempPoint);
                if (resPoints[i].own_type == (uint)msg_ResPoint.owntype.player)
                {
                    // The packet's server time starts this point's production clock.
                    SetResPointLastSettlementTime(resPoints[i].pos, serverTime);
                    if (resPoints[i].levelTM > 0)
                    {
                        // The level-up time is read from the next row, dataid + 1. levelTM is
                        // scaled by 1000 as a ulong, so the product cannot overflow a 32-bit
                        // value. For example, dataid 20305 reads row 20306, levelTM 90 becomes
                        // 90000, and 20305 % 100 passes 5 as the last argument.
                        int totalTime = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)resPoints[i].dataid + 1, "requiretime");
                        ResLevelUpTimeTask levelUpTask = new ResLevelUpTimeTask(totalTime, resPoints[i].levelTM * 1000UL,
                            (uint)resPoints[i].pos, (int)resPoints[i].dataid % 100);
                        MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(levelUpTask);
                    }
                }
            }
        }
    }

    private void AddDefensePoint(List<msg_DefensePoint> defensePoint)
    {
        for (int i = 0; i < defensePoint.Count; i++)
        {
            // Insert-or-replace by position. Defense points are never drawn in this class.
            DefensePointStruct tempPoint = new DefensePointStruct();
            tempPoint.Info = defensePoint[i];
            tempPoint.PointGameObject = null;//需要时才实例化
            if (MapPointCollect.DefensePoints.ContainsKey(defensePoint[i].pos))
            {
                MapPointCollect.DefensePoints[defensePoint[i].pos] = tempPoint;
            }
            else
            {
                MapPointCollect.DefensePoints.Add(defensePoint[i].pos, tempPoint);
            }
        }
    }

    private void AddActPoint(msg_ActPoint actPoint)
    {
        ActPointStruct tempPoint = new ActPointStruct();
        tempPoint.Info = actPoint;
        tempPoint.PointGameObject = null;
        // The key comes from the activity table's "location" for this dataid, not from the
        // message. Two activity points whose rows share a location overwrite each other.
        int[] location = TableDataManager.GetInstance().activitypointTable.GetIntArray((int)actPoint.dataid, "location");
        int pointPos = Util.MakeMapPointPos(location);
        if (MapPointCollect.ActPoints.ContainsKey(pointPos))
        {
            MapPointCollect.ActPoints[pointPos] = tempPoint;
        }
        else
        {
            MapPointCollect.ActPoints.Add(pointPos, tempPoint);
        }
    }
    /// <summary>
    /// 获取PVPFightPoint数据结构
    /// </summary>
    /// <param name="pos"></param>
    public PvpPointStruct GetPvPPointByPos(int pos)
    {
        // Returns null instead of throwing for an empty position.
        if (MapPointCollect.PvpPoints.ContainsKey(pos))
        {
            return MapPointCollect.PvpPoints[pos];
        }
        else
            return null;
    }
    private void AddActPoints(List<msg_ActPoint> actPoint)
    {
        for (int i = 0; i < actPoint.Count; i++)
        {
            AddActPoint(actPoint[i]);
        }
    }
    private void RemoveActPoint(msg_ActPoint actpoint)
    {
        ActPointStruct tempPoint = new ActPointStruct();
        tempPoint.Info = actpoint;
        tempPoint.PointGameObject = null;
        // The key is derived the same way as in AddActPoint, so the same dataid finds the stored
        // entry. Its object is destroyed before the entry is removed.
        int[] location = TableDataManager.GetInstance().activitypointTable.GetIntArray((int)actpoint.dataid, "location");
        int pointPos = Util.MakeMapPointPos(location);
        if (MapPointCollect.ActPoints.ContainsKey(pointPos))
        {
            GameObject.DestroyObject(MapPointCollect.ActPoints[pointPos].PointGameObject);
            MapPointCollect.ActPoints.Remove(pointPos);
        }
    }


    /// <summary>
    /// 减少指定资源点当前的产量，不足时清零
    /// </summary>
    /// <param name="pos"></param>
    public void ReduceResPointCurProduce(int pos, UInt32 reduceProduce)
    {
        if (!MapPointCollect.ResPoints.ContainsKey(pos))
            return;
        // production is unsigned, so the reduction is clamped at zero instead of wrapping. For
        // example, 100 minus 150 gives 0, and 100 minus 30 gives 70.
        if (reduceProduce > MapPointCollect.ResPoints[pos].Info.production)
        {
            MapPointCollect.ResPoints[pos].Info.production = 0;
        }
        else
        {
            MapPointCollect.ResPoints[pos].Info.production -= reduceProduce;
        }
    }

    /// <summary>
    /// 当资源点被击变为他人占领时，清空其中存在的产量，此时它不再产出资源
    /// </summary>
    /// <param name="pos"></param>
    public void ClearResPointCurProduce(int pos)
    {
        if (!MapPointCollect.ResPoints.ContainsKey(pos))
            return;
        // Unknown positions are ignored, as in ReduceResPointCurProduce.
        MapPointCollect.ResPoints[pos].Info.production = 0;
    }

    /// <summary>
    /// 初始化资源点的数据
    /// </summary>
    public void InitMapPointInfo(msg_g2c_map_look_over msgMapLookOver)
    {
        // Merges the full map snapshot, with each kind inserted or replaced by position. Dig and
        // rob points are not part of this message. Resource points take their start time from the
        // snapshot's server time.
        AddBoxPoints(msgMapLookOver.BoxPointArr);
        AddPvpPoints(msgMapLookOver.PvpPointArr);
        AddBossPoint(msgMapLookOver.BossPointArr);
        AddResPoint(msgMapLookOver.ResPointArr, msgMapLookOver.server_timestamps);
        AddDefensePoint(msgMapLookOver.DefensePointArr);
        AddActPoints(msgMapLookOver.ActPointArr);
        // The list is replaced, not merged, so clouds missing from this snapshot count as closed.
        OpenedClouds = msgMapLookOver.cloudArr;
        ServerTimer.GetInstance().UpdateTime(msgMapLookOver.server_timestamps);
    }

    /// <summary>
    /// 和服务器端进行攻击结果结算的的逻辑
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void AttackCalculateResult(object Sender, EventArgs Pack)
    {
        // Handles the server's check of a finished fight. mCaptain is cleared first, so a failed
        // reply leaves no commander.
        LockCanvasManager.GetInstance().UnlockScreen();
        mCaptain = null;
        msg_g2c_attack_calc_result msgAttackCalcResult = new msg_g2c_attack_calc_result();
        msgAttackCalcResult = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_attack_calc_result>();
        if (msgAttackCalcResult.result == msg_g2c_attack_calc_result.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgAttackCalcResult.money, FirebaseAnalytics.Param.attack_calc_result);
            for (int i = 0; i < msgAttackCalcResult.heroes.Count; i++)
            {
                ArmyHeroManager.GetInstance().GetAHeroFromList((int)msgAttackCalcResult.heroes[i].hero_id).SetCurSoliderCount(
                    (int)msgAttackCalcResult.heroes[i].rest_soldier_num);
            }
            if (msgAttackCalcResult.captain != null)
            {
                mCaptain = msgAttackCalcResult.captain;
                CommanderHeroManager.GetInstance().RefreshBattleCommanderInfo(msgAttackCalcResult.captain);
            }
            // The local fight outcome decides the next step. On success the screen stays locked
            // while the mode's own result request goes out, and its reply handler unlocks and
            // shows the panel. On failure the panel is shown at once.
            if (FightManager.GetInstance().GetFightResult() == EFightResult.Succese)
            {
                LockCanvasManager.GetInstance().LockScreen(true);
                // The expedition branch sends nothing from here.
                if (GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK)
                {
                    //远征
                }
                else if (GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR)
                {   //探索赫伦堡
                    NetAdventureResult();
                }
                else if (GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE)
                {   //某PVE活动
                    NetActivePveResult();
                }
            }
            else
            {
                FightManager.GetInstance().ShowFinalResultPanel();
            }
            
           
            // A cooldown of 0 is ignored, so an existing cooldown is kept.
            if (msgAttackCalcResult.attack_cd_tm > 0)
            {
                PlayerData.GetInstance().SetFightCDTime((int)msgAttackCalcResult.attack_cd_tm);
            }
        }
        else
        {
            FightManager.GetInstance().ShowFinalResultPanel();
        }
        ServerTimer.GetInstance().UpdateTime(msgAttackCalcResult.server_timestampms);
    }

    /// <summary>
    /// 防守战结束，服务器应答
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    private void OnKingDefenseResult(object sender, EventArgs pk)
    {
        // All reward lists are cleared before decoding. "SHOW_KING_SETELEMENT" is broadcast even
        // on failure, so the settlement view always opens.
        LockCanvasManager.GetInstance().UnlockScreen();
        mObtainHeros.Clear();
        mRewardResource.Clear();
        mRewardItemList.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        msg_g2c_kingdefence_result msgResult = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_kingdefence_result>();
        if (msgResult.result == msg_g2c_kingdefence_result.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgResult.money, FirebaseAnalytics.Param.kingdefence_result);

            //道具
            for (int i = 0; i < msgResult.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy<msg_item>(msgResult.item[i]));
                ItemManager.GetInstance().GetSpecialItem(msgResult.item[i].itemid).AddItemCount((int)msgResult.item[i].count);
            }
            //宝物
            mRewardTreasureList = msgResult.trea;
            TreasureManager.GetInstance().SetTreasuresFormServer(mRewardTreasureList, "防守战获得");
        }
        ServerTimer.GetInstance().UpdateTime(msgResult.server_timestampms);
        Messenger.Broadcast("SHOW_KING_SETELEMENT");
    }

    /// <summary>
    /// 主城入侵战结束，服务器应答
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    private void OnIntrusionDefenseResult(object sender, EventArgs pk)
    {
        // Same flow as the king defense result, with resources in place of treasures.
        LockCanvasManager.GetInstance().UnlockScreen();
        mObtainHeros.Clear();
        mRewardResource.Clear();
        mRewardItemList.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        msg_g2c_invade_result msgResult = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_invade_result>();
        if (msgResult.result == msg_g2c_invade_result.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgResult.money, FirebaseAnalytics.Param.invade_result);

            //道具
            for (int i = 0; i < msgResult.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy<msg_item>(msgResult.item[i]));
                ItemManager.GetInstance().GetSpecialItem(msgResult.item[i].itemid).AddItemCount((int)msgResult.item[i].count);
            }
            //资源
            if (msgResult.reward_res.Count > 0)
            {
                mRewardResource.Add(Util.DeepCopy<msg_RewardRes>(msgResult.reward_res[0]));
            }
        }
        ServerTimer.GetInstance().UpdateTime(msgResult.server_timestampms);
        Messenger.Broadcast("SHOW_KING_SETELEMENT");
    }
    /// <summary>
    /// 荣誉宝座战斗结果应答
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnActivePvpResultRespons(object Sender, EventArgs Pack)
    {
        // Reply to a throne fight. Reward lists are reset and the panel is shown even on failure.
        LockCanvasManager.GetInstance().UnlockScreen();
        mObtainHeros.Clear();
        mRewardResource.Clear();
        mRewardItemList.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        msg_g2c_throne_result msgResult = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_throne_result>();
        if (msgResult.result == msg_g2c_throne_result.status.OK)
        {
            PvpGroupManager.GetInstance().SetPvpCDTime((int)msgResult.battle_cd);

            // The gained score is shown as a resource reward of the score type, so the panel can
            // list it with the other rewards.
            msg_RewardRes temp = new msg_RewardRes();
            temp.res_type = (uint)PlayerData.NumericType.scoreValue;
            temp.res_num = msgResult.add_score;
            mRewardResource.Add(Util.DeepCopy<msg_RewardRes>(temp));

            for (int i = 0; i < msgResult.reward_item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy<msg_item>(msgResult.reward_item[i]));
            }
            // The items are copied for display and also passed together to ItemManager.
            ItemManager.GetInstance().SetItemsFormServer(msgResult.reward_item, true);
            PvpGroupManager.GetInstance().SetRankData(msgResult.user_data);
            CommanderHeroData commander = CommanderHeroManager.GetInstance().GetCurBattleCommander();
            // The result panel's commander is built from the current battle commander's exp and
            // hero ID with state 1, since this reply carries no captain.
            if (commander != null)
            {
                msg_Captain temCommander = new msg_Captain();
                temCommander.exp = (uint)commander.curExp;
                temCommander.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
                temCommander.state = (uint)1;
                mCaptain = temCommander;
            }
        }
        FightManager.GetInstance().ShowFinalResultPanel();
        ServerTimer.GetInstance().UpdateTime(msgResult.server_timestampms);
    }
    //ps收集挂机活动奖励
    private void OnPveActResult(object Sender, EventArgs Pack)
    {
        // Reply to NetActivePveResult. Heroes, items, treasures, resources and traps are each
        // applied to their manager and copied into the display lists. The panel is shown whether
        // or not the result is OK.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_pveact_result msgAdventureResult = new msg_g2c_pveact_result();
        msgAdventureResult = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_pveact_result>();
        mObtainHeros.Clear();
        mRewardResource.Clear();
        mRewardItemList.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        if (msgAdventureResult.result == msg_g2c_pveact_result.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgAdventureResult.money, FirebaseAnalytics.Param.attack_calc_result);
            // The whole hero list is added at once. The loop below only records the same entries
            // for display.
            ArmyHeroManager.GetInstance().AddHero(msgAdventureResult.hero, FirebaseAnalytics.Param.attack_calc_result);
            for (int i = 0; i < msgAdventureResult.hero.Count; i++)
            {
                mObtainHeros.Add(msgAdventureResult.hero[i]);
            }
            for (int i = 0; i < msgAdventureResult.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy<msg_item>(msgAdventureResult.item[i]));
                ItemManager.GetInstance().GetSpecialItem(msgAdventureResult.item[i].itemid).AddItemCount((int)msgAdventureResult.item[i].count);
            }
            TreasureManager.GetInstance().SetTreasuresFormServer(msgAdventureResult.treasure, "PVE活动结束");
            for (int i = 0; i < msgAdventureResult.treasure.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy<msg_treasure>(msgAdventureResult.treasure[i]));
            }
            for (int i = 0; i < msgAdventureResult.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy<msg_RewardRes>(msgAdventureResult.reward_res[i]));
            }
            PlayerData.GetInstance().SetData(msgAdventureResult.trap, "PVE活动结束");
            for (int i = 0; i < msgAdventureResult.trap.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy<msg_TrapTotem>(msgAdventureResult.trap[i]));
            }
        }
        FightManager.GetInstance().ShowFinalResultPanel();
        ServerTimer.GetInstance().UpdateTime(msgAdventureResult.server_timestampms);
    }
    //ps探索boss点
    private void OnAdventureResult(object Sender, EventArgs Pack)
    {
        // Reply to NetAdventureResult, the same flow as the PVE activity result except there are
        // no resource rewards.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_adventure_result msgAdventureResult = new msg_g2c_adventure_result();
        msgAdventureResult = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_adventure_result>();
        mObtainHeros.Clear();
        mRewardResource.Clear();
        mRewardItemList.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        if (msgAdventureResult.result == msg_g2c_adventure_result.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgAdventureResult.money, FirebaseAnalytics.Param.adventure_result);
            ArmyHeroManager.GetInstance().AddHero(msgAdventureResult.hero, FirebaseAnalytics.Param.adventure_result);
            for (int i = 0; i < msgAdventureResult.hero.Count; i++)
            {
                mObtainHeros.Add(msgAdventureResult.hero[i]);
            }
            for (int i = 0; i < msgAdventureResult.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy<msg_item>(msgAdventureResult.item[i]));
                ItemManager.GetInstance().GetSpecialItem(msgAdventureResult.item[i].itemid).AddItemCount((int)msgAdventureResult.item[i].count);
            }
            TreasureManager.GetInstance().SetTreasuresFormServer(msgAdventureResult.trea, "探索赫伦堡");
            for (int i = 0; i < msgAdventureResult.trea.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy<msg_treasure>(msgAdventureResult.trea[i]));
            }
            PlayerData.GetInstance().SetData(msgAdventureResult.trap, "探索赫伦堡");
            for (int i = 0; i < msgAdventureResult.trap.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy<msg_TrapTotem>(msgAdventureResult.trap[i]));
            }
        }
        FightManager.GetInstance().ShowFinalResultPanel();
        ServerTimer.GetInstance().UpdateTime(msgAdventureResult.server_timestampms);
    }

    /// <summary>
    /// Main map fight result. A win at the main base only removes the defense point. Any other win
    /// removes the captured point and collects rewards. Every OK reply then applies soldier counts,
    /// merges the new points, and sets money, money bound, commander and cooldown.
    /// </summary>
    private void OnFightResult(object Sender, EventArgs Pack)
    {
        msg_g2c_map_fight_result msg = new msg_g2c_map_fight_result();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_fight_result>();

        mObtainHeros.Clear();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        mCaptain = null;
        if (msg.result == msg_g2c_map_fight_result.status.fight_map_end_ok1)
        {
            if (msg.battle_result == msg_g2c_map_fight_result.battle_status.battle_win)
            {
                if (msg.pos == GlobalConfig.GetInstance().MainBasePositionInMap)//主城防守战成功
                {
                    DestroyMapPoint(MapPointType.DEFENSE, msg.pos);//销毁防守战点
                }
                else
                {
                    FightResultSuccess(msg);
                    for (int i = 0; i < msg.reward_item.Count; i++)
                    {
                        mRewardItemList.Add(Util.DeepCopy<msg_item>(msg.reward_item[i]));
                        ItemManager.GetInstance().GetSpecialItem(msg.reward_item[i].itemid).AddItemCount((int)msg.reward_item[i].count);
                    }
                    for (int i = 0; i < msg.reward_res.Count; i++)
                    {
                        mRewardResource.Add(Util.DeepCopy<msg_RewardRes>(msg.reward_res[i]));
                    }
                    TreasureManager.GetInstance().SetTreasuresFormServer(msg.reward_treasure, "战斗结束");
                    for (int i = 0; i < msg.reward_treasure.Count; i++)
                    {
                        mRewardTreasureList.Add(Util.DeepCopy<msg_treasure>(msg.reward_treasure[i]));
                    }
                    PlayerData.GetInstance().SetData(msg.reward_trap_totem, "战斗结束");

                    for (int i = 0; i < msg.reward_trap_totem.Count; i++)
                    {
                        mRewardTrapTotemList.Add(Util.DeepCopy<msg_TrapTotem>(msg.reward_trap_totem[i]));
                    }
                }
            }
            else if (msg.battle_result == msg_g2c_map_fight_result.battle_status.battle_fail)
            {
                FightResultfaild(msg.pos);
            }
            for (int i = 0; i < msg.hero.Count; i++)
            {
                // A hero missing from the army list is skipped instead of throwing.
                ArmyHeroData data = ArmyHeroManager.GetInstance().GetAHeroFromList((int)msg.hero[i].hero_id);
                if (data != null)
                {
                    data.SetCurSoliderCount((int)msg.hero[i].rest_soldier_num);
                }
            }
            AddBoxPoints(msg.BoxPointArr);//盒子
            //删除对应的城堡对象
            for (int i = 0; i < msg.PvpPointArr.Count; i++)
            {
                if (mSmallCastle.ContainsKey(msg.PvpPointArr[i].pos))
                {
                    GameObject.Destroy(mSmallCastle[msg.PvpPointArr[i].pos]);
                }
            }
            AddPvpPoints(msg.PvpPointArr);
            AddBossPoint(msg.BossPointArr);
            AddResPoint(msg.ResPointArr, msg.server_timestamps);
            AddDefensePoint(msg.DefensePointArr);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.map_fight_result);
            PlayerManager.GetInstance().SetMoneyMax(msg.money_bound);
            if (msg.captain != null)
            {
                CommanderHeroManager.GetInstance().RefreshBattleCommanderInfo(msg.captain);
            }
            if (msg.unlock_captain.Count > 0)
            {
                CommanderHeroManager.GetInstance().UnlockCommander(msg.unlock_captain);
            }
            if (msg.attack_cd_tm > 0)
            {
                PlayerData.GetInstance().SetFightCDTime((int)msg.attack_cd_tm);
            }
        }
        // The packet's captain wins. Without one, the guide flag makes a captain with zero exp
        // from the current battle commander, and otherwise mCaptain stays null.
        if (msg.captain != null)
        {
            mCaptain = msg.captain;
        }
        else if (CommanderHeroManager.GetInstance().ifGuideFaleData)
        {
            mCaptain = new msg_Captain();
            mCaptain.exp = 0;
            mCaptain.recover_tm = 0;
            mCaptain.skill_step = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill;
            mCaptain.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
            mCaptain.state = (uint)1;
        }
        FightManager.GetInstance().ShowFinalResultPanel();
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
    /// <summary>
    /// Result of a fight back launched from a log. It follows OnFightResult but has no point
    /// removal, no point merge and no commander unlock.
    /// </summary>
    private void OnLogFightBackResult(object Sender, EventArgs Pack)
    {
        msg_g2c_map_log_fight_back_result msg = new msg_g2c_map_log_fight_back_result();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log_fight_back_result>();
        mObtainHeros.Clear();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        mCaptain = null;
        if (msg.result == msg_g2c_map_log_fight_back_result.status.OK)
        {
            if (msg.battle_result == msg_g2c_map_log_fight_back_result.battle_status.battle_win)
            {
                for (int i = 0; i < msg.reward_item.Count; i++)
                {
                    mRewardItemList.Add(Util.DeepCopy<msg_item>(msg.reward_item[i]));
                    ItemManager.GetInstance().GetSpecialItem(msg.reward_item[i].itemid).AddItemCount((int)msg.reward_item[i].count);
                }
                for (int i = 0; i < msg.reward_res.Count; i++)
                {
                    mRewardResource.Add(Util.DeepCopy<msg_RewardRes>(msg.reward_res[i]));
                }
                TreasureManager.GetInstance().SetTreasuresFormServer(msg.reward_treasure, "战斗结束");
                for (int i = 0; i < msg.reward_treasure.Count; i++)
                {
                    mRewardTreasureList.Add(Util.DeepCopy<msg_treasure>(msg.reward_treasure[i]));
                }
                PlayerData.GetInstance().SetData(msg.reward_trap_totem, "战斗结束");

                for (int i = 0; i < msg.reward_trap_totem.Count; i++)
                {
                    mRewardTrapTotemList.Add(Util.DeepCopy<msg_TrapTotem>(msg.reward_trap_totem[i]));
                }
            }
            for (int i = 0; i < msg.hero.Count; i++)
            {
                ArmyHeroData data = ArmyHeroManager.GetInstance().GetAHeroFromList((int)msg.hero[i].hero_id);
                if (data != null)
                {
                    data.SetCurSoliderCount((int)msg.hero[i].rest_soldier_num);
                }
            }
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.map_log_fight_back_result);
            PlayerManager.GetInstance().SetMoneyMax(msg.money_bound);
            if (msg.captain != null)
            {
                CommanderHeroManager.GetInstance().RefreshBattleCommanderInfo(msg.captain);
            }
            if (msg.attack_cd_tm > 0)
            {
                PlayerData.GetInstance().SetFightCDTime((int)msg.attack_cd_tm);
            }
        }
        if (msg.captain != null)
        {
            mCaptain = msg.captain;
        }
        else if (CommanderHeroManager.GetInstance().ifGuideFaleData)
        {
            mCaptain = new msg_Captain();
            mCaptain.exp = 0;
            mCaptain.recover_tm = 0;
            mCaptain.skill_step = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill;
            mCaptain.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
            mCaptain.state = (uint)1;
        }
        FightManager.GetInstance().ShowFinalResultPanel();
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }


    /// <summary>
    /// 请求服务器提交某次PVE活动战斗的录像消息
    /// </summary>
    private void NetActivePveResult()
    {
        // Drains the recorder queue, which is empty afterwards, and files each command into the
        // video array for its type. Commands of any other type are dropped.
        msg_c2g_pveact_result msg = new msg_c2g_pveact_result();
        Queue<FightCommand> commands = FightCommandRecorder.GetInstance().GetCommands();
        FightCommandType commandType;
        msg_FightVideoInfo videoInfo = new msg_FightVideoInfo();
        while (commands.Count > 0)
        {
            FightCommand command = commands.Dequeue();
            commandType = command.Type;
            switch (commandType)
            {
                case FightCommandType.BUILDING_DEATH:
                    videoInfo.FightBuildingDeathArr.Add((command as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    videoInfo.FightArmyMoveArr.Add((command as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    videoInfo.FightPawnDeathArr.Add((command as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    videoInfo.FightArmyArr.Add((command as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    videoInfo.FightUseSkillsArr.Add((command as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    videoInfo.FightLockBuildingArr.Add((command as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    videoInfo.FightLockHeroArr.Add((command as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    videoInfo.FightLockSoldier.Add((command as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        // Adds talents only for armies that were never placed and that have a positive talent ID.
        // For example, armies [placed, talent 0, talent 7] give talentList [7].
        for (int j = 0; j < FightManager.GetInstance().GetArmyDatas().Count; j++)
        {
            if (FightManager.GetInstance().GetArmyDatas()[j].isHavePlaced)
                continue;
            if (FightManager.GetInstance().GetArmyDatas()[j].hero.talentID <= 0)
                continue;
            videoInfo.talentList.Add(FightManager.GetInstance().GetArmyDatas()[j].hero.talentID);
        }
        // The video goes to FightManager, and the request itself carries only the player guid.
        FightManager.GetInstance().SetPveVideoInfo(videoInfo);
        msg.guid = PlayerManager.GetInstance().guid;



        NetController.Send<msg_c2g_pveact_result>((int)opcodes.MSG_C2G_PVEACT_RESULT, msg);

    }

    /// <summary>
    /// Same video collection as NetActivePveResult, but the request also carries the player and the
    /// stored MapPosition of the adventure point.
    /// </summary>
    private void NetAdventureResult()
    {
        msg_c2g_adventure_result msg = new msg_c2g_adventure_result();
        msg.charguid = PlayerManager.GetInstance().guid;
        msg.pos = MapPosition;
        Queue<FightCommand> commands = FightCommandRecorder.GetInstance().GetCommands();

        FightCommandType commandType;
        msg_FightVideoInfo videoInfo = new msg_FightVideoInfo();
        while (commands.Count > 0)
        {
            FightCommand command = commands.Dequeue();
            commandType = command.Type;
            switch (commandType)
            {
                case FightCommandType.BUILDING_DEATH:
                    videoInfo.FightBuildingDeathArr.Add((command as FightCommandBuildingDeath).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    videoInfo.FightArmyMoveArr.Add((command as FightCommandArmyMove).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    videoInfo.FightPawnDeathArr.Add((command as FightCommandPawnDeath).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    videoInfo.FightArmyArr.Add((command as FightCommandPlaceArmy).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    videoInfo.FightUseSkillsArr.Add((command as FightCommandUseSkill).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    videoInfo.FightLockBuildingArr.Add((command as FightCommandLockBuildingTarget).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    videoInfo.FightLockHeroArr.Add((command as FightCommandLockHeroTarget).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    videoInfo.FightLockSoldier.Add((command as FightCommandLockSoldierTarget).LockSoldierTargetCommand);
                    break;
                default:
                    break;
            }
        }
        for (int j = 0; j < FightManager.GetInstance().GetArmyDatas().Count; j++)
        {
            if (FightManager.GetInstance().GetArmyDatas()[j].isHavePlaced)
                continue;
            if (FightManager.GetInstance().GetArmyDatas()[j].hero.talentID <= 0)
                continue;
            videoInfo.talentList.Add(FightManager.GetInstance().GetArmyDatas()[j].hero.talentID);
        }
        FightManager.GetInstance().SetPveVideoInfo(videoInfo);



        NetController.Send<msg_c2g_adventure_result>((int)opcodes.MSG_C2G_ADVENTURE_RESULT, msg);
    }
    /// <summary>
    /// 指定位置的PVP据点战斗失败的响应
    /// </summary>
    /// <param name="TempPos"></param>
    private void FightResultfaild(int TempPos)
    {
    }
    /// <summary>
    /// 指定位置的PVP，PVE据点战斗胜利的响应
    /// </summary>
    /// <param name="fightResult"></param>
    private void FightResultSuccess(msg_g2c_map_fight_result fightResult)
    {
        // Removes the beaten point: first a PVP point with that position, whose linked log is
        // marked as defended, otherwise the boss point whose cached position matches.
        foreach (KeyValuePair<int, PvpPointStruct> point in MapPointCollect.PvpPoints)
        {
            if (point.Value.Info.pos == fightResult.pos)
            {
                //有时候也不可能是战斗，因为聚焦上面的战斗点，可能是防守点被攻击
                if (MapLogs.ContainsKey((int)point.Value.Info.map_log_id))
                {
                    MapLogs[(int)point.Value.Info.map_log_id].MapLogInfo.result = msg_LogInfos.status.pvp_point_defend;
                }
                // Returning right after Remove matters, since continuing a foreach over a changed
                // dictionary throws InvalidOperationException.
                MapPointCollect.PvpPoints.Remove(point.Key);
                return;
            }
        }
        int curBossPointPos = 0;
        foreach (var pair in MapPointCollect.BossPoints)
        {//传进来的pos指的是BossPoint服务器没有下发来。BossPoint所使用的pos实际上是BattleInfo配置表中的repointpos磨平处理的结果
            // Boss point positions come from the cache by dataid, because the fight position
            // refers to the cached boss position, not to a message field.
            if (mBossPointPreCacheInfos.ContainsKey((int)pair.Value.Info.dataid))
            {
                curBossPointPos = mBossPointPreCacheInfos[(int)pair.Value.Info.dataid].Position;
            }
            if (curBossPointPos == fightResult.pos)
            {
                MapPointCollect.BossPoints.Remove(pair.Key);
                return;
            }
        }
    }

    /// <summary>
    /// PVE战斗查看回应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnMapDetectPVE(object Sender, EventArgs Pack)
    {
        // Marks the scouted point as viewed and loads the fight scene whatever the reply says,
        // playing the spy sound.
        msg_g2c_map_detect_pve msg = new msg_g2c_map_detect_pve();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_detect_pve>();
        MarkPVEPointViewed(msg.pos);
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
        SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());//切换到战斗场景
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");
    }

    /// <summary>
    /// 设置战斗目标玩家的陷阱图腾信息
    /// </summary>
    /// <param name="PitfallTotem"></param>
    private void SetTargetPlayerOitfallTotemInfoForPVP(List<msg_PlayerTrapTotem> PitfallTotem)
    {
        mTargetPlayerPitfallTotemList.Clear();
        for (int i = 0; i < PitfallTotem.Count; i++)
        {
            // The helper's result 1 builds a trap and 2 a totem, and other IDs are skipped. The
            // loop index doubles as the building ID, and posY goes into ZIndex.
            if (Util.GetHighestBitOfPitfallOrTotemID((int)PitfallTotem[i].dataId) == 1)//陷阱
            {
                PitfallBuilding info = new PitfallBuilding();
                info.InitById(i, (int)PitfallTotem[i].dataId);
                info.GridPosIndexForPlace.XIndex = PitfallTotem[i].posX;
                info.GridPosIndexForPlace.ZIndex = PitfallTotem[i].posY;
                info.Quality = (int)PitfallTotem[i].qt;
                mTargetPlayerPitfallTotemList.Add(info);
                
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID((int)PitfallTotem[i].dataId) == 2)//图腾
            {
                TotemBuilding info = new TotemBuilding();
                info.InitById(i, (int)PitfallTotem[i].dataId);
                info.GridPosIndexForPlace.XIndex = PitfallTotem[i].posX;
                info.GridPosIndexForPlace.ZIndex = PitfallTotem[i].posY;
                info.Quality = (int)PitfallTotem[i].qt;
                mTargetPlayerPitfallTotemList.Add(info);
            }
        }
    }
    /// <summary>
    /// 设置战斗目标玩家的建筑信息
    /// </summary>
    /// <param name="msg_buildingInfos"></param>
    public void SetTargetPlayerNormalBuildingInfoForPVP(List<msg_PlayerBuildingInfo> msg_buildingInfos)
    {
        // Keeps the raw list for replays and rebuilds the building and barrack data. Add throws if
        // two barracks share a building ID.
        buildingInfos = msg_buildingInfos;
        mTargetPlayerNormalBuildingList.Clear();
        mTargetPlayerBarrackInfo.Clear();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding info = new MapBuilding();
            info.InitById(buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            info.GridPosIndexForPlace.XIndex = buildingInfos[i].posX;
            info.GridPosIndexForPlace.ZIndex = buildingInfos[i].posY;
            mTargetPlayerNormalBuildingList.Add(info);
            if (info.type == MapBuildingType.Barrack)
            {
                mTargetPlayerBarrackInfo.Add(buildingInfos[i].buildingId, buildingInfos[i].hero);
            }
        }
        
    }
    /// <summary>
    /// 得到放录像用的建筑
    /// </summary>
    /// <returns></returns>
    public List<MapBuilding> GetVieoBuildingInforPVP()
    {
        // Rebuilds fresh building objects from the stored raw list on every call and also refills
        // the barrack data. SetTargetPlayerNormalBuildingInfoForPVP must have run first, since the
        // stored list starts null.
        mTargetPlayerVieoBuildingList.Clear();
        mTargetPlayerBarrackInfo.Clear();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding info = new MapBuilding();
            info.InitById(buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            info.GridPosIndexForPlace.XIndex = buildingInfos[i].posX;
            info.GridPosIndexForPlace.ZIndex = buildingInfos[i].posY;
            mTargetPlayerVieoBuildingList.Add(info);
            if (info.type == MapBuildingType.Barrack)
            {
                mTargetPlayerBarrackInfo.Add(buildingInfos[i].buildingId, buildingInfos[i].hero);
            }
        }

        return mTargetPlayerVieoBuildingList;
    }
    /// <summary>
    /// 设置战斗目标玩家的建筑信息
    /// </summary>
    /// <param name="buildingInfos"></param>
    public void SetTargetPlayerBuildingInfoForRanking(List<msg_PlayerBuildingInfo> buildingInfos)
    {
        // The parameter hides the field of the same name, so the stored PVP list is left alone.
        // The shared barrack data is overwritten, though.
        mRankingCheckPlayerBuildingInfo.Clear();
        mTargetPlayerBarrackInfo.Clear();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding info = new MapBuilding();
            info.InitById(buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            info.GridPosIndexForPlace.XIndex = buildingInfos[i].posX;
            info.GridPosIndexForPlace.ZIndex = buildingInfos[i].posY;
            if (info.type == MapBuildingType.Barrack)
            {
                mTargetPlayerBarrackInfo.Add(buildingInfos[i].buildingId, buildingInfos[i].hero);
            }
            mRankingCheckPlayerBuildingInfo.Add(info);
        }
    }

    /// <summary>
    /// PVP据点侦查回应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnMapDetectPVP(object Sender, EventArgs Pack)
    {
        // Matches the point by the stored MapPosition, not by a position in the reply. Target data
        // is filled before the scene loads because the fight scene reads it.
        msg_g2c_map_detect msg = new msg_g2c_map_detect();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_detect>();
        if (msg.result == msg_g2c_map_detect.status.map_detect_ok)
        {
            MarkPVPPointViewed(MapDataManager.GetInstance().GetMapPosition(), msg.reward);
            SetTargetPlayerNormalBuildingInfoForPVP(msg.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
            SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());//切换到战斗场景
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");
        }
        else
        {
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// 使某个PVP据点标记为已查看状态
    /// </summary>
    /// <param name="position"></param>
    private void MarkPVPPointViewed(int position, List<UInt32> reward)
    {
        foreach (KeyValuePair<int, PvpPointStruct> mapPoint in MapPointCollect.PvpPoints)
        {
            if (position == mapPoint.Key)
            {
                // is_view is incremented, not set, so it counts views. The reward list is replaced
                // with a copy of the new one.
                mapPoint.Value.Info.is_view++;
                mapPoint.Value.Info.reward.Clear();
                for (int i = 0; i < reward.Count; i++)
                {
                    mapPoint.Value.Info.reward.Add(reward[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 使某个PVE据点标记为已查看状态
    /// </summary>
    /// <param name="position"></param>
    private void MarkPVEPointViewed(int position)
    {
        // Searches the point kinds in a fixed order and increments is_view on the first match
        // only.
        foreach (KeyValuePair<int, PvpPointStruct> mapPoint in MapPointCollect.PvpPoints)
        {
            if (position == mapPoint.Key)
            {
                mapPoint.Value.Info.is_view++;
                return;
            }
        }
        foreach (KeyValuePair<int, RobPointStruct> robPoint in MapPointCollect.RobPoints)
        {
            if (position == robPoint.Key)
            {
                robPoint.Value.Info.is_view++;
                return;
            }
        }
        foreach (KeyValuePair<int, BossPointStruct> bossPoint in MapPointCollect.BossPoints)
        {
            if (position == bossPoint.Key)
            {
                bossPoint.Value.Info.is_view++;
                return;
            }
        }
        foreach (KeyValuePair<int, RobPointStruct> robPoint in MapPointCollect.RobPoints)
        {
            if (position == robPoint.Key)
            {
                robPoint.Value.Info.is_view++;
                return;
            }
        }
        foreach (KeyValuePair<int, ResPointStruct> resPoint in MapPointCollect.ResPoints)
        {
            if (position == resPoint.Key)
            {
                resPoint.Value.Info.is_view++;
                return;
            }
        }
    }
    /// <summary>
    /// 回复对方出兵反击的消息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="Pack"></param>
    public void OnFightBackResponse(object sender, EventArgs Pack)
    {
        // One-shot handler. It unregisters itself first so a later fight-back reply is not handled
        // twice.
        NetMsgQueue.RemoveHandler((int)opcodes.MSG_G2C_MAP_LOG_FIGHT_BACK, OnFightBackResponse);
        msg_g2c_map_log_fight_back msg = new msg_g2c_map_log_fight_back();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log_fight_back>();
        if (msg.result == msg_g2c_map_log_fight_back.status.OK)
        {
            // Mode and scene are set directly instead of through SetEnterMapInfo, so the stored
            // map ID and position stay as they were.
            EnterMapModle modle = EnterMapModle.FIGHT_BACK_PVP;
            mEnterMapModle = modle;
            mEnterSceneName = GlobalConfig.GetInstance().MainBaseDefenseFigntSceneName;
            SetTargetPlayerNormalBuildingInfoForPVP(msg.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);
            if (MapLogs.ContainsKey((int)msg.log_id))
            {
                // Marks the log as already fought back so the log view can reflect it.
                MapLogs[(int)msg.log_id].MapLogInfo.is_fight_back = 1;
            }
            if (msg.CaptainInfo != null)
            {
                mAttendCommanderInfo = Util.DeepCopy<msg_Captain>(msg.CaptainInfo);
            }
            // With the guide flag set, the guide captain replaces any captain copied from the
            // reply.
            if (CommanderHeroManager.GetInstance().ifGuideFaleData)
            {
                mAttendCommanderInfo = new msg_Captain();
                mAttendCommanderInfo.exp = 0;
                mAttendCommanderInfo.recover_tm = 0;
                mAttendCommanderInfo.skill_step = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill;
                mAttendCommanderInfo.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
                mAttendCommanderInfo.state = (uint)1;
            }
            // Counts are cleared first, so no hero from an earlier fight stays. A repeated
            // id keeps its first value.
            mMyAttendBattleSoldiersCount.Clear();
            for (int i = 0; i < msg.HeroInfo.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msg.HeroInfo[i].hero_id))
                    continue;
                mMyAttendBattleSoldiersCount.Add((int)msg.HeroInfo[i].hero_id,
                    (int)msg.HeroInfo[i].soldier_num);
            }
            // With the army guide flag set, the counts from the reply are replaced by every
            // current battle hero's full soldier total.
            if (ArmyHeroManager.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(ArmyHeroManager.GetInstance().GetCurBattleHeroIds());
            }
            //切换到战斗场景
            SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        }
    }
    /// <summary>
    /// 星耀争霸初次战斗回应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnStarFightResponse(object Sender, EventArgs Pack)
    {
        // First throne fight reply. On OK it stores the opponent, target buildings and traps, the
        // commander and hero counts, loads the defense scene and logs an analytics event. Nothing
        // happens on failure.
        msg_g2c_throne_fight msgMapAttackInfo = new msg_g2c_throne_fight();
        msgMapAttackInfo = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_throne_fight>();

        if (msgMapAttackInfo.result == msg_g2c_throne_fight.status.OK)
        {
            PlayerManager.GetInstance().SetMoney(msgMapAttackInfo.money, 
                FirebaseAnalytics.Param.throne_fight);

            ActivePvpInfo = msgMapAttackInfo.userinfo;
            EnterMapModle modle = EnterMapModle.ACTIVITY_ATTACK_PVP;
            mEnterMapModle = modle;
            mEnterSceneName = GlobalConfig.GetInstance().MainBaseDefenseFigntSceneName;
            SetTargetPlayerNormalBuildingInfoForPVP(msgMapAttackInfo.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msgMapAttackInfo.traptotemInfo);
            mMyAttendBattleSoldiersCount.Clear();
            // The previous commander is not cleared here. Without a captain in the reply and
            // without the guide flag, it is kept.
            if (msgMapAttackInfo.fight_captain != null)
            {//出征玩家的指挥官数据
                mAttendCommanderInfo = Util.DeepCopy<msg_Captain>(msgMapAttackInfo.fight_captain);
            }
            if (CommanderHeroManager.GetInstance().ifGuideFaleData)
            {
                mAttendCommanderInfo = new msg_Captain();
                mAttendCommanderInfo.exp = 0;
                mAttendCommanderInfo.recover_tm = 0;
                mAttendCommanderInfo.skill_step = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill;
                mAttendCommanderInfo.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
                mAttendCommanderInfo.state = (uint)1;
            }
            for (int i = 0; i < msgMapAttackInfo.fight_heroes.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msgMapAttackInfo.fight_heroes[i].hero_id))
                    continue;
                mMyAttendBattleSoldiersCount.Add((int)msgMapAttackInfo.fight_heroes[i].hero_id,
                    (int)msgMapAttackInfo.fight_heroes[i].soldier_num);
            }
            if (ArmyHeroManager.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(ArmyHeroManager.GetInstance().GetCurBattleHeroIds());
            }
            //切换到战斗场景
            SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());

            SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.STEELHTRONE, null);
        }
    }
    /// <summary>
    /// 服务器地图上点状态或者敌方属性改变的响应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnMapAttack(object Sender, EventArgs Pack)
    {
        // Reply to NetDoAttack. The mode is worked out from what sits at the reply's position:
        // boss or rob means PVE, a PVP point means PVP. If neither matches, the previous mode
        // stays.
        msg_g2c_map_attack msg = new msg_g2c_map_attack();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_attack>();
        if (msg.result == msg_g2c_map_attack.status.map_attack_ok)
        {
            EnterMapModle oldModle = MapDataManager.GetInstance().GetEnterMapModle();
            EnterMapModle modle = EnterMapModle.NONE;
            if (IsPVEPoint(msg.pos))
            {
                modle = EnterMapModle.ATTACK_PVE;
            }
            else if (IsPVPPoint(msg.pos))
            {
                modle = EnterMapModle.ATTACK_PVP;
            }
            string sceneName = string.Empty;
            if (modle != EnterMapModle.NONE)
            {
                // The old scene name is captured before SetEnterMapInfo recomputes it. That call
                // uses the stored map ID and position, not the reply position.
                sceneName = MapDataManager.GetInstance().GetEnterSceneName();
                SetEnterMapInfo(mEnterMapID, MapPosition, modle);
            }
            // Reads the mode just set, so only a PVP attack fills the target player's buildings
            // and traps.
            if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE)
            {
                MarkPVEPointViewed(msg.pos);
            }
            else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP)
            {
                MarkPVPPointViewed(msg.pos, msg.reward);
                SetTargetPlayerNormalBuildingInfoForPVP(msg.buildingInfo);
                SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);
            }
            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;
            if (msg.CaptainInfo != null)
            {
                mAttendCommanderInfo = Util.DeepCopy<msg_Captain>(msg.CaptainInfo);
            }
            if (CommanderHeroManager.GetInstance().ifGuideFaleData)
            {
                mAttendCommanderInfo = new msg_Captain();
                mAttendCommanderInfo.exp = 0;
                mAttendCommanderInfo.recover_tm = 0;
                mAttendCommanderInfo.skill_step = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().curSkill;
                mAttendCommanderInfo.dataid = (uint)CommanderHeroManager.GetInstance().GetCurBattleCommander().heroID;
                mAttendCommanderInfo.state = (uint)1;
            }
            for (int i = 0; i < msg.HeroInfo.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msg.HeroInfo[i].hero_id))
                    continue;
                mMyAttendBattleSoldiersCount.Add((int)msg.HeroInfo[i].hero_id,
                    (int)msg.HeroInfo[i].soldier_num);
            }
            if (ArmyHeroManager.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(ArmyHeroManager.GetInstance().GetCurBattleHeroIds());
            }
            // The earlier scene name and the detect modes are compared, but both branches load the
            // same scene and set the same money.
            if (sceneName == MapDataManager.GetInstance().GetEnterSceneName() && (oldModle == EnterMapModle.DETECT_PVE
                || oldModle == EnterMapModle.DETECT_PVP || oldModle == EnterMapModle.ACTIVITY_DETECT_PVE
                || oldModle == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT))
            {
                SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
                PlayerManager.GetInstance().SetMoney(msg.money,
                    FirebaseAnalytics.Param.pvp_fight);
            }
            else
            {
                //切换到战斗场景
                SceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
                PlayerManager.GetInstance().SetMoney(msg.money,
                    FirebaseAnalytics.Param.pvp_fight);
            }
        }
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
    }
    /// <summary>
    /// PVE活动战斗出兵准备数据
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    void OnPvefightResponse(object Sender, EventArgs Pack)
    {
        // On OK the map ID is read from the pve table row of the current level, the fight is
        // stored with position -1, and fight info is requested. Its reply loads the scene.
        msg_g2c_pveact_fight renspond = new msg_g2c_pveact_fight();
        renspond = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_pveact_fight>();
        if (renspond.result == msg_g2c_pveact_fight.status.OK)
        {
            TableInfo table = TableDataManager.GetInstance().pveTable;
            int mapid = table.GetInt(MapDataManager.GetInstance().GetPveActiveCurId(), "mapid"); 
             SetEnterMapInfo(mapid, -1, EnterMapModle.ACTIVITY_ATTACK_PVE);
            RequestPlayerFightInfo();
        }
    }
    public void SetFaleDataForGuide(List<int> curBattleHeros)
    {
        // Gives every listed hero its full soldier total. Add throws on a repeated ID, and a hero
        // missing from the army list throws too.
        mMyAttendBattleSoldiersCount.Clear();
        for (int i = 0; i < curBattleHeros.Count; i++)
        {
            mMyAttendBattleSoldiersCount.Add(curBattleHeros[i], ArmyHeroManager.GetInstance().GetAHeroFromList(curBattleHeros[i]).GetTotalSoldierNumber());
        }
    }
    /// <summary>
    /// 开始挖坑的响应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnMapDig(object Sender, EventArgs Pack)
    {
        // Reply to a dig request. On OK the dig start is recorded and money is updated. The screen
        // is unlocked either way.
        msg_g2c_map_dig msg = new msg_g2c_map_dig();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_dig>();
        if (msg.result == msg_g2c_map_dig.status.map_collect_ok)
        {
            MarkBeginDig(msg.pos, (int)msg.deep, msg.remain_digtimes, msg.result);
            PlayerManager.GetInstance().SetMoney(msg.money,
                FirebaseAnalytics.Param.map_dig_collect);
        }
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
    }
    /// <summary>
    /// 领取钻石箱子时收到的响应
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnOpenBox(object Sender, EventArgs Pack)
    {
        // On OK the box is removed from the map and money updated. The screen is unlocked either
        // way.
        msg_g2c_map_pickup_diamond msg = new msg_g2c_map_pickup_diamond();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_pickup_diamond>();
        if (msg.result == msg_g2c_map_pickup_diamond.status.map_pickup_diamond_ok)
        {
            DestroyMapPoint(MapPointType.Box, msg.pos);
            PlayerManager.GetInstance().SetMoney(msg.money,
                FirebaseAnalytics.Param.map_pickup_diamond);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
    /// <summary>
    /// 销毁地图点对象
    /// </summary>
    /// <param name="TempType"></param>
    /// <param name="TempPos"></param>
    private void DestroyMapPoint(MapPointType TempType, int TempPos)
    {
        // Destroys the object and drops the entry for one point kind. MapPointType.Monster refers
        // to the PVP points. Unknown types and empty positions are ignored.
        switch (TempType)
        {
            case MapPointType.Box:
                if (MapPointCollect.BoxPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.BoxPoints[TempPos].PointGameObject);
                    MapPointCollect.BoxPoints.Remove(TempPos);
                }
                break;
            case MapPointType.Dig:
                if (MapPointCollect.DigPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.DigPoints[TempPos].PointGameObject);
                    MapPointCollect.DigPoints.Remove(TempPos);
                }
                break;
            case MapPointType.Monster:
                if (MapPointCollect.PvpPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.PvpPoints[TempPos].PointGameObject);
                    MapPointCollect.PvpPoints.Remove(TempPos);
                }
                break;
            case MapPointType.Resource:
                if (MapPointCollect.ResPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.ResPoints[TempPos].PointGameObject);
                    MapPointCollect.ResPoints.Remove(TempPos);
                }
                break;
            case MapPointType.Rob:
                if (MapPointCollect.RobPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.RobPoints[TempPos].PointGameObject);
                    MapPointCollect.RobPoints.Remove(TempPos);
                }
                break;
            case MapPointType.Boss:
                if (MapPointCollect.BossPoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.BossPoints[TempPos].PointGameObject);
                    MapPointCollect.BossPoints.Remove(TempPos);
                }
                break;
            case MapPointType.DEFENSE:
                if (MapPointCollect.DefensePoints.ContainsKey(TempPos))
                {
                    GameObject.Destroy(MapPointCollect.DefensePoints[TempPos].PointGameObject);
                    MapPointCollect.DefensePoints.Remove(TempPos);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 指定位置，指定深度的坑开始挖
    /// </summary>
    /// <param name="digPos">挖坑位置</param>
    /// <param name="digDeep">挖坑深度</param>
    /// <param name="remainDigTime">剩余挖坑次数</param>
    /// <param name="digStatus">服务器应答结果</param>
    private void MarkBeginDig(int digPos, int digDeep, UInt32 remainDigTime, msg_g2c_map_dig.status digStatus)
    {
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (digPos == digPoint.Key)
            {
                // Records the start at the current server time, stores the depth and remaining
                // digs, and adds the depth to digeds. Then it starts the dig's timer. The point
                // must already be drawn, since its component is read directly.
                if (digStatus == msg_g2c_map_dig.status.map_collect_ok)
                {
                    digPoint.Value.Info.digtm = ServerTimer.GetInstance().GetServerTime();
                    digPoint.Value.Info.dig_deep = (UInt32)digDeep;
                    digPoint.Value.Info.remain_digtimes = remainDigTime;
                    digPoint.Value.Info.digeds.Add((UInt32)digDeep);
                    digPoint.Value.PointGameObject.GetComponent<Map_DigPoint>().SetDigNeedTime();//挖坑
                    AddDigTimeTask(digPoint.Value.Info);
                }

                break;
            }
        }
    }
    /// <summary>
    /// 挖宝需要单独的任务
    /// </summary>
    /// <param name="digPoint"></param>
    private void AddDigTimeTask(msg_DigPoint digPoint)
    {
        // The column name is "time" plus a letter: 96 + depth gives 'a' for depth 1 and 'b' for
        // depth 2, so depth 3 reads "timec". The task counts from digtm.
        int needTime = TableDataManager.GetInstance().digTable.GetInt((int)digPoint.dataid, "time" + (char)(96 + digPoint.dig_deep));
        DigTimeTask task = new DigTimeTask(needTime, digPoint.digtm, digPoint);
        MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(task);
    }
    /// <summary>
    /// 当前是否正在挖呢
    /// </summary>
    /// <returns></returns>
    public bool IsDigging()
    {
        // Any point with a start time counts as digging. MarkDigCollected sets the time back to 0.
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (digPoint.Value.Info.digtm > 0)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 当前是否存在有人挖结束的坑
    /// 属于业务逻辑问题
    /// </summary>
    /// <returns></returns>
    public bool IsDigEnd()
    {
        // Finished but not collected means the start time is cleared while a depth remains. A
        // successful collect clears both.
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (digPoint.Value.Info.digtm == 0 && digPoint.Value.Info.dig_deep > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断某个位置的坑是否已挖完
    /// </summary>
    /// <param name="TempPos"></param>
    /// <returns></returns>
    public bool IsDigEnd(int TempPos)
    {
        // The same test as the parameterless overload, for one position only.
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (TempPos == digPoint.Key)
            {
                if (digPoint.Value.Info.digtm == 0)
                {
                    if (digPoint.Value.Info.dig_deep > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first finished, uncollected dig point, or null.
    /// </summary>
    public msg_DigPoint GetDigEndPoint()
    {
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (digPoint.Value.Info.digtm == 0)
            {
                if (digPoint.Value.Info.dig_deep > 0)
                {
                    return digPoint.Value.Info;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 指定位置的坑收取（退出时没收取的情况）
    /// </summary>
    /// <param name="position"></param>
    /// <param name="beginDigTime">没采集时为0，采集且坑还存在时为genbegindigtime时间，被竞争的时候为0</param>
    public void MarkDigCollected(int position, ulong beginDigTime, msg_g2c_map_dig_collect.status collectStatus)
    {
        // A successful collect clears start time and depth. Otherwise a positive start time
        // restores the dig and restarts its timer. In both cases a point with no digs left is
        // removed from the map.
        foreach (KeyValuePair<int, DigPointStruct> digPoint in MapPointCollect.DigPoints)
        {
            if (position == digPoint.Key)
            {
                if (collectStatus == msg_g2c_map_dig_collect.status.map_dig_collect_ok)
                {
                    digPoint.Value.Info.digtm = 0;
                    digPoint.Value.Info.dig_deep = 0;
                }
                else
                {
                    if (beginDigTime > 0)
                    {
                        digPoint.Value.Info.digtm = beginDigTime;
                        AddDigTimeTask(digPoint.Value.Info);
                    }
                }
                if (digPoint.Value.Info.remain_digtimes == 0)
                    DestroyMapPoint(MapPointType.Dig, position);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the live collection, so changes by callers are seen here.
    /// </summary>
    public MapPoints GetMapPoints()
    {
        return MapPointCollect;
    }
    public void SetLogDiamondRewardCount(int count)
    {
        mLogDiamondRewardCount = count;
    }
    /// <summary>
    /// 领取赞得到的钻石奖励
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnGetLogReward(object Sender, EventArgs Pack)
    {
        // On OK the stored reward count goes into the second money argument, with 0 in the first.
        // The count must have been set before the request.
        msg_g2c_map_get_log_reward msg = new msg_g2c_map_get_log_reward();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_get_log_reward>();
        if (msg.result == msg_g2c_map_get_log_reward.status.map_get_log_reward_ok)
        {
            PlayerManager.GetInstance().AddMoney(0,
                mLogDiamondRewardCount, "GetLogReward");
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
    public GameObject GetSelfPoint()
    {
        return mSelfPoint;
    }
    /// <summary>
    /// 获取某个方位上的点的GameObject
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public GameObject GetMapPointGameObject(int position)
    {
        // Searches boss, PVP, rob and resource points in that order and returns the first match.
        // The result is null when nothing sits there or the point was never drawn.
        foreach (KeyValuePair<int, BossPointStruct> bossPoint in MapPointCollect.BossPoints)
        {
            if (bossPoint.Key == position)
            {
                return bossPoint.Value.PointGameObject;
            }
        }
        foreach (KeyValuePair<int, PvpPointStruct> pvpPoint in MapPointCollect.PvpPoints)
        {
            if (pvpPoint.Key == position)
            {
                return pvpPoint.Value.PointGameObject;
            }
        }
        foreach (KeyValuePair<int, RobPointStruct> robPoint in MapPointCollect.RobPoints)
        {
            if (robPoint.Key == position)
            {
                return robPoint.Value.PointGameObject;
            }
        }
        foreach (KeyValuePair<int, ResPointStruct> resPoint in MapPointCollect.ResPoints)
        {
            if (resPoint.Key == position)
            {
                return resPoint.Value.PointGameObject;
            }
        }
        return null;
    }
    public void AddMapLog(MapLogStruct log)
    {
        // The indexer inserts or replaces, so a repeated log ID overwrites the earlier entry
        // instead of throwing.
        MapLogs[(int)log.MapLogInfo.log_id] = log;
    }
    public void SetFightBackNum(int num)
    {
        fight_back_buy_n = num;
    }
    public int GetFightBackNum()
    {
        return fight_back_buy_n;
    }
    public int IsHasNewLog()
    {
        return mHasNewLog;
    }
    public void SetHasNewLogFlag(int hasNewLog)
    {
        mHasNewLog = hasNewLog;
        Messenger.Broadcast("RED_LOG_CHANGE");
    }
    public int GetCurNewLogCount()
    {
        return mHasNewLog;
    }
    public void SetCurNewLogCount(int count)
    {
        // Sets the same counter as SetHasNewLogFlag and broadcasts the same event.
        mHasNewLog = count;
        Messenger.Broadcast("RED_LOG_CHANGE");
    }
    /// <summary>
    /// 判断某个点是否是PVE点
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public bool IsPVEPoint(int position)
    {
        //只有PVE能放在云里，因为PVP的点会在视野内临时变化到国王周边
        foreach (KeyValuePair<int, BossPointStruct> bossPoint in MapPointCollect.BossPoints)
        {
            // The position is recomputed from dataid the same way AddBossPoint builds keys. Rob
            // points are matched by their Info.pos.
            int tempPos = Util.MakeBossPointPos((int)bossPoint.Value.Info.dataid);
            if (tempPos == position)
            {
                return true;
            }
        }
        foreach (KeyValuePair<int, RobPointStruct> robPoint in MapPointCollect.RobPoints)
        {
            if (robPoint.Value.Info.pos == position)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 判断某个点是否是PVP点
    /// 注意：这里可能传进来的是防守战区域的点位   判断是否四pvp点的方式不再是has key
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public bool IsPVPPoint(int position)
    {
        // Only a stored PVP point counts. Defense positions return false.
        if (MapPointCollect.PvpPoints.ContainsKey(position))
            return true;
        return false;
    }
    /// <summary>
    /// 处理从服务器申请到的检查别人是否reader log的消息
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnLogCheckResponse(object Sender, EventArgs Pack)
    {
        // Only the server clock is synced from this reply.
        msg_g2c_map_check_log msg = new msg_g2c_map_check_log();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_check_log>();
        //没什么好做的先，这应该是个只应答活跃度的相应把。
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }
    /// <summary>
    /// 网络请求确定使用某种模式
    /// </summary>
    public void NetDoChange(int position)
    {
        // Locks the screen. OnFightChangePVP unlocks it when the reply arrives.
        msg_c2g_map_fight_change_pvp msg = new msg_c2g_map_fight_change_pvp();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = position;
        NetController.Send<msg_c2g_map_fight_change_pvp>((int)opcodes.MSG_C2G_MAP_FIGHT_CHANGE_PVP, msg);
        LockCanvasManager.GetInstance().LockScreen(true);
    }
    /// <summary>
    /// 请求攻打当前位置的pvp
    /// </summary>
    public void NetDoAttack()
    {
        // Attacks the stored MapPosition, so SetEnterMapInfo must have set it. OnMapAttack unlocks
        // the screen.
        msg_c2g_map_attack msg = new msg_c2g_map_attack();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = MapPosition;
        NetController.Send<msg_c2g_map_attack>((int)opcodes.MSG_C2G_MAP_ATTACK, msg);
        LockCanvasManager.GetInstance().LockScreen(true);
    }
    /// <summary>
    /// 探索赫伦堡活动战斗的界面
    /// </summary>
    public void AdventureAttack()
    {
        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_adventure_fight msg = new msg_c2g_adventure_fight();
        msg.charguid = PlayerManager.GetInstance().guid;
        // A detect mode is switched to the fighting mode before sending. That is how
        // AttackCalculateResult later chooses NetAdventureResult.
        if (GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT)
        {
            mEnterMapModle = EnterMapModle.ACTIVITY_EXPLORE_HAR;

        }
        msg.pos = MapPosition;
        NetController.Send<msg_c2g_adventure_fight>((int)opcodes.MSG_C2G_ADVENTURE_FIGHT, msg, true);
    }
    /// <summary>
    /// 远征活动战斗
    /// </summary>
    public void NetDoActivityAttack()
    {
         // Delegates directly to the static expedition attack.
         ExpeditionView.ExpdtitionAttack();
    }
    /// <summary>
    /// ps战斗界面
    /// </summary>
    public void NetDoActivePveStartFight()
    {
        // Sends the values stored by SetPveActiveOnlyId and SetPveActiveCurId. The reply is
        // handled by OnPvefightResponse.
        msg_c2g_pveact_fight msg = new msg_c2g_pveact_fight();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.index = (uint)mCurOnlyId;
        msg.level_id =(uint) mCurID;
        NetController.Send<msg_c2g_pveact_fight>((int)opcodes.MSG_C2G_PVEACT_FIGHT, msg);
    }
    /// <summary>
    /// 请求侦察对应pve点的信息
    /// </summary>
    /// <param name="TempPos"></param>
    public void NetDoDetectPVE(int TempPos)
    {
        // Locks the screen. OnMapDetectPVE unlocks it and loads the fight scene.
        msg_c2g_map_detect_pve msg = new msg_c2g_map_detect_pve();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = TempPos;
        NetController.Send<msg_c2g_map_detect_pve>((int)opcodes.MSG_C2G_MAP_DETECT_PVE, msg);
        LockCanvasManager.GetInstance().LockScreen(true);
    }
    /// <summary>
    /// 请求侦察对应pvp据点信息
    /// </summary>
    /// <param name="TempPos"></param>
    /// <param name="targetGuid">被侦查目标id</param>
    public void NetDoDetectPVP(int TempPos, UInt64 targetGuid)
    {
        // The reply handler matches the stored MapPosition, not TempPos, so both must refer to the
        // same point.
        msg_c2g_map_detect msg = new msg_c2g_map_detect();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = TempPos;
        msg.dataid = targetGuid;
        NetController.Send<msg_c2g_map_detect>((int)opcodes.MSG_C2G_MAP_DETECT, msg);
        LockCanvasManager.GetInstance().LockScreen(true);
    }

    /// <summary>
    /// 存储排行榜查看他对方时的基本信息
    /// </summary>
    /// <param name="msg"></param>
    public void SetRankingCheckPlayerBaseInfo(msg_PlayerInfo msg)
    {
        // Stores the reference as given. Later edits to that object show through the getter.
        mRankingCheckPlayerBaseInfo = msg;
    }
    public List<MapBuilding> GetRankingCheckPlayerBuilding()
    {
        return mRankingCheckPlayerBuildingInfo;
    }
    public msg_PlayerInfo GetRankingCheckPlayerBaseInfo()
    {
        return mRankingCheckPlayerBaseInfo;
    }
    public object[] OpenTheRankPanelDataList
    {
        get { return mOpenTheRankPanelDataList; }
        set { mOpenTheRankPanelDataList = value; }
    }

    /// <summary>
    /// 指定的bossPoint是否是当前玩家已经通过了的
    /// </summary>
    /// <param name="bossPointID"></param>
    /// <returns></returns>
    public bool IsPassedOfSpecifyBossPoint(int bossPointID)
    {
        // Unknown IDs and closed clouds count as not passed. Otherwise the first entry in the
        // cloud list whose chapter has a live boss point decides: the queried ID is passed only if
        // it is lower. For example, in [301, 302, 303] with 302 deciding, 301 is passed and 302
        // and 303 are not. With no deciding entry, every point counts as passed.
        if (!mBossPointPreCacheInfos.ContainsKey(bossPointID))
            return false;
        if (!OpenedClouds.Contains((uint)mBossPointPreCacheInfos[bossPointID].CloudID))
            return false;
        int[] bossPointIDArr = TableDataManager.GetInstance().exploreTable.GetIntArray(mBossPointPreCacheInfos[bossPointID].CloudID, "bosspoint");
        for (int i = 0; i < bossPointIDArr.Length; i++)
        {
            if (CurHaveSpecifyBossPoint(bossPointIDArr[i]))
            {
                if (bossPointID >= bossPointIDArr[i])
                {
                    return false;
                }
                else
                    return true;
            }
        }
        return true;
    }

    private bool CurHaveSpecifyBossPoint(int bossPointID)
    {
        // Compares the entry's "chapterid" column, not its own ID, with each live boss point's
        // dataid.
        int chapterID = TableDataManager.GetInstance().bosspointTable.GetInt(bossPointID, "chapterid");
        foreach (var pair in MapPointCollect.BossPoints)
        {
            if ((int)pair.Value.Info.dataid == chapterID)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 设置我的出征武将的战斗时指挥官信息
    /// </summary>
    public void SetAttendCommanderInfo(msg_Captain commander)
    {
        // Stores the reference as given, unlike the handlers, which deep-copy from packets.
        mAttendCommanderInfo = commander;
    }
    public msg_Captain GetAttendCommanderInfo()
    {
        return mAttendCommanderInfo;
    }
    /// <summary>
    /// 将要进入的战斗的地图点类型
    /// </summary>
    /// <returns></returns>
    public MapPointType GetCurFightMapPointType()
    {
        // Checks in a fixed order: main base, boss key, defense point, PVP point as Monster, rob
        // point. It returns NONE when nothing matches.
        if (MapPosition == GlobalConfig.GetInstance().MainBasePositionInMap)
        {
            return MapPointType.DEFENSE;
        }
        if (MapPointCollect.BossPoints.ContainsKey(MapPosition))
        {
            return MapPointType.Boss;
        }
        foreach (var defensePoint in MapPointCollect.DefensePoints)
        {
            if (MapPosition == defensePoint.Value.Info.pos)
            {
                return MapPointType.DEFENSE;
            }
        }
        foreach(var pvpPoint in MapPointCollect.PvpPoints)
        {
            if (MapPosition == pvpPoint.Value.Info.pos)
            {
                return MapPointType.Monster;
            }
        }
        foreach (var robPoint in MapPointCollect.RobPoints)
        {
            if (MapPosition == robPoint.Value.Info.pos)
            {
                return MapPointType.Rob;
            }
        }
        return MapPointType.NONE;
    }
    /// <summary>
    /// 获取预先缓存的所有地图相关静态云的数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int,BossPointPreCacheInfo> GetBossPointPreCacheInfos()
    {
        // Returns the live cache, which stays empty until the asset-bundle callback fills it.
        return mBossPointPreCacheInfos;
    }
    /// <summary>
    /// The same holds here: the cache is empty until the asset-bundle callback runs.
    /// </summary>
    public Dictionary<int, int> GetResourcePointPosCache()
    {
        return mResourcePointPosCache;
    }
    /// <summary>
    /// 处理服务器端收集资源点资源的响应消息
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Pack"></param>
    private void OnCollectResource(object Sender, EventArgs Pack)
    {
        // Forwards the reply to the point's big-castle component, so the point must already be
        // drawn. The clock is not synced here.
        msg_g2c_map_res_collect msg = new msg_g2c_map_res_collect();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_res_collect>();
        if(MapPointCollect.ResPoints.ContainsKey(msg.pos))
        {
            MapPointCollect.ResPoints[msg.pos].PointGameObject.GetComponent<Map_BigCastlePoint>().CollectMyResource(msg);
        }
    }
    /// <summary>
    /// 获取目前出现的PVP点
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, PvpPointStruct> GetPVPPoints()
    {
        // Returns the live dictionary, so callers see later merges and removals.
        return MapPointCollect.PvpPoints;
    }
    /// <summary>
    /// 获取一个PVP点的图标
    /// </summary>
    /// <returns></returns>
    public string GetPVPPointIcon()
    {
        // Random.Range with ints excludes the upper bound, so ran is 0, 1 or 2, and each of the
        // three icon names is equally likely.
        int ran = UnityEngine.Random.Range(0, 3);
        switch (ran)
        {
            case 0:
                return "dcb_pvp02";
            case 1:
                return "dcb_pvp03";
            case 2:
                return "dcb_pvp04";
        }
        return "dcb_pvp02";
    }
}
