/*
 * Keeps the scene objects of the player's buildings in dictionaries keyed by building id, with
 * objects typed Flag or Snare held apart from all others, and keeps them in step with PlayerData
 * as server replies arrive. Start registers handlers for level-up start, completion, speed-up,
 * cancel, obstacle removal and trap or totem recovery; each handler reads its message, updates
 * PlayerData, money and the idle worker count, rebuilds or marks objects through AttachmentRender,
 * and syncs the server clock. A building's timestamps encode its state: LevelUPTime above 0 and
 * equal to CreateTime means first construction, any other positive LevelUPTime means an upgrade in
 * progress, and 0 means idle. In the king defense map modes, objects of buildings killed by attack
 * and static objects go into extra dictionaries, which KingDefenseClearBuilding empties on each
 * wave message, and OnSingletonDestroy undoes Start's registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using LitJson;

/// <summary>
/// 建筑物管理器 管理建筑物的生成销毁升级等
/// </summary>
public class BuildingManager : Common.Base.MonoSceneSingleton<BuildingManager>
{
    //普通建筑物，不包含陷阱和图腾
    private Dictionary<int, GameObject> mNormalBuildings = new Dictionary<int, GameObject>();

    /// <summary>
    /// Holds scene objects whose MapBuildingType is Flag or Snare, as BuildingAdd routes them;
    /// OnTrapTotemRecover, BuildingRemove(id, true) and OnObjectDestory take entries out, and range
    /// queries scan it after the normal buildings.
    /// </summary>
    private Dictionary<int, GameObject> mPitfallAndTotem = new Dictionary<int, GameObject>();

    /// <summary>
    /// In the two king defense map modes, OnObjectDestory stores here the destroyed-model object of
    /// each normal building killed by attack, keyed by building id, so KingDefenseClearBuilding can
    /// destroy it on the next wave message.
    /// </summary>
    private Dictionary<int, GameObject> mKingDeathBuildings = new Dictionary<int, GameObject>();

    /// <summary>
    /// Same as mKingDeathBuildings, but for Flag and Snare objects killed in king defense.
    /// </summary>
    private Dictionary<int, GameObject> mKingDeathPitfallAndTotem = new Dictionary<int, GameObject>();

    /// <summary>
    /// Building data rather than scene objects, filled by AddStaticGameObjectInfo; the first entry
    /// for an id is kept and later ones are ignored.
    /// </summary>
    private Dictionary<int, MapBuilding> m_StaticGameObjects = new Dictionary<int, MapBuilding>();

    /// <summary>
    /// Scene objects paired with static entries, recorded only while a king defense map mode is
    /// active and destroyed with the rest of the board in KingDefenseClearBuilding.
    /// </summary>
    private Dictionary<int, GameObject> mKingStaticGameObjects = new Dictionary<int, GameObject>();

    void Update()
    {

    }

    /// <summary>
    /// Every listener and handler added here is removed in OnSingletonDestroy with the same key and
    /// the same method; keep the two lists in step when adding a message.
    /// </summary>
    void Start()
    {
        // Raised with the GameObject of a building killed by attack; OnObjectDestory unregisters
        // it.
        Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDestory);

        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_BUILDING_LEVELUP_COMPLETED, OnG2CNormalBuildingLeveUPCompleted);
        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_CANCEL_BUILDING_LEVELUP, OnG2CCancelNormalBuildingLevelUP);
        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_BUILDING_SPEED_LEVELUP, OnG2CNormalBuildingSpeedLevelUP);
        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_BUILDING_LEVELUP, OnNormalBuildingLevelUP);
        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_DESTROY_BUILD, OnRemoveObstacle);
        NetMsgQueue.AddHandler((int)S2CMsgID._MSG_G2C_TRAP_TOTEM_RECOVER, OnTrapTotemRecover);
        
        // KingDefenseClearBuilding destroys and forgets every object in the five object
        // dictionaries when this message arrives.
        Messenger.AddListener("KINGDEF_NWXT_WAVE", KingDefenseClearBuilding);

    }

    /// <summary>
    /// On success, looks the recovered item up by msg.id among the player's pitfalls first and then
    /// its totems, marks it as not set and uses its id as the key of its scene object, which is
    /// destroyed, unregistered and deselected. The unlock, time sync and red point broadcast run
    /// for every result.
    /// </summary>
    private void OnTrapTotemRecover(object Sender, System.EventArgs Pack)
    {
        msg_g2c_trap_totem_recover msg = new msg_g2c_trap_totem_recover();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_trap_totem_recover>();
        if (msg.result == msg_g2c_trap_totem_recover.status.ok)
        {
            // If msg.id is in neither collection, BuildID stays 0, so only an object registered
            // under id 0 would be removed.
            int BuildID = 0;
            if (Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall().ContainsKey((int)msg.id))
            {
                Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)msg.id].IsSet = false;
                BuildID = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)msg.id].id;
            }
            else if (Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem().ContainsKey((int)msg.id))
            {
                Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)msg.id].IsSet = false;
                BuildID = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)msg.id].id;
            }

            // GetPitfallAndTotem returns the dictionary itself, not a copy, so the Remove below
            // edits the registry directly.
            var buildings = BuildingManager.GetInstance().GetPitfallAndTotem();
            if (buildings.ContainsKey(BuildID))
            {
                GameObject.Destroy(buildings[BuildID]);

                buildings.Remove(BuildID);
            }
            BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);

        //红点通知
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    /// <summary>
    /// On success, drops the obstacle's player data, unregisters it from mNormalBuildings, destroys
    /// the editor's current selection, plays the clear sound and applies the money from the
    /// message. BuildingRemove only unregisters, and the object destroyed is whatever
    /// BuildingEditor has selected, so this path relies on the removed obstacle being the selected
    /// building.
    /// </summary>
    private void OnRemoveObstacle(object Sender, System.EventArgs Pack)
    {
        msg_g2c_destroy_build msg = new msg_g2c_destroy_build();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_destroy_build>();
        if (msg.result == msg_g2c_destroy_build.status.ok)
        {
            Common.Base.Singleton<PlayerData>.GetInstance().RemovePlayertBuildingData((int)msg.buildId);
            BuildingManager.GetInstance().BuildingRemove((int)msg.buildId, false);

            GameObject.Destroy(BuildingEditor.GetInstance().GetCurSelectedBuilding());
            BuildingEditor.GetInstance().SetCurSelectedBuilding(null);

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_clear");

            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.remove_obstacle, 0);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
    }


    //普通升级： 升级到非 满级建筑
    private void NormalBuildingLevelUPNormalResponse(int BuildingID)
    {
        // Indexes mNormalBuildings without a check, so an unknown id throws KeyNotFoundException;
        // OnNormalBuildingLevelUP checks ContainsKey and null before calling.
        GameObject building = mNormalBuildings[BuildingID];

        //升级应该不会立即刷新， 应该是等到倒计时结束以后  剩余时间为0的时候再刷新所以这里不更新建筑等级数据

        //更新本地建筑物的升级时间
        Building temp = building.GetComponent<Building>();
        if (temp != null)
        {
            // Stamping LevelUPTime with the server time starts the upgrade state:
            // NeedDiamondNumForSpeedUP measures elapsed time from it, and
            // NormalBuildingLevelUPCompleted and the cancel handler tell an upgrade from a new
            // construction by comparing it with CreateTime.
            temp.GetBuildingData().LevelUPTime = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime();
        }

        AttachmentRender temp2 = mNormalBuildings[BuildingID].GetComponent<AttachmentRender>();
        // Without an AttachmentRender the timestamp is still set, but no upgrade mark or upgrade
        // model is shown.
        if (temp2 == null)
        {
            return;
        }

        //设置升级状态
        temp2.MarkBuildingBeginLevelUP(true);
        //显示升级模型 和 升级标记
        temp2.GenerateOnBuildingModel();
    }

    //开始升级
    private void OnNormalBuildingLevelUP(object Sender, System.EventArgs Pack)
    {
        // Handles the server's reply to a level-up request; the server time is synced before
        // anything else, even when the building turns out to be unknown.
        msg_g2c_building_levelup msg = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_building_levelup>();
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);

        // For an unknown or destroyed building the method returns before the start sound, the
        // screen unlock and the MAIN_QUEUE broadcast at its end.
        if (!mNormalBuildings.ContainsKey((int)msg.buildId) || null == mNormalBuildings[(int)msg.buildId])
        {
            return;
        }

        if (msg.result == msg_g2c_building_levelup.status.ok)
        {
            string eventName = FirebaseAnalytics.Param.building_start_lvup;
            // is_immediately 0 starts a timed upgrade that occupies one idle worker until the
            // completion, speed-up or cancel handler gives it back; 1 finishes the upgrade at once
            // through NormalBuildingLevelUPCompleted and takes no worker. Any other value leaves
            // eventName at its default and only the money is updated.
            if (msg.is_immediately == 0)
            {
                eventName = FirebaseAnalytics.Param.building_start_lvup;
                Common.Base.Singleton<PlayerData>.GetInstance().SubIdleWorkerCount();

                NormalBuildingLevelUPNormalResponse((int)msg.buildId);
                Messenger.Broadcast<int>("NOTIFY_BUILDING_UPLEVEL_CLICK", (int)msg.buildId);
            }
            else if (msg.is_immediately == 1)
            {
                eventName = FirebaseAnalytics.Param.building_lvup_immediately;
                NormalBuildingLevelUPCompleted((int)msg.buildId);
                // The player level is taken from this message only for instant upgrades; timed
                // upgrades get it from the completion or speed-up reply.
                Common.Base.Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)msg.user_level);
            }
            PlayerManager.GetInstance().SetMoney(msg.money, eventName, (int)msg.buildId);
            PlayerManager.GetInstance().SetMoneyMax(msg.money_bound);
        }
        else
        {
            // The AttachmentRender lookup is not null-checked here, so every normal building that
            // reaches a rejected reply needs that component.
            mNormalBuildings[(int)msg.buildId].GetComponent<AttachmentRender>().MarkBuildingBeginLevelUP(false);
            if (msg.result == msg_g2c_building_levelup.status.err_access_chapter)
            {
                var data = mNormalBuildings[(int)msg.buildId].GetComponent<Building>().GetBuildingData();
                // Integer division drops the last two digits, so only dataIds 10100 to 10199 get
                // the explanation; e.g. 10105 / 100 = 101. The hint reads row dataId + 1, the id
                // the upgrade would produce, and shows its playerlvl.
                if (data.dataId / 100 == 101)
                {
                    if (Common.Base.Singleton<TableDataManager>.GetInstance().commonTable.HasId((data.dataId + 1)))
                    {
                        var bossPointId = Common.Base.Singleton<TableDataManager>.GetInstance().commonTable.GetInt(data.dataId + 1, "bosspointid");
                        var needPlayerLvl = Common.Base.Singleton<TableDataManager>.GetInstance().commonTable.GetInt(data.dataId + 1, "playerlvl");
                        var str = string.Format(Common.Base.Lang.GetUIString(11366), needPlayerLvl);
                        // When bosspointid is -1 only the level message is shown; otherwise the
                        // chapter name, found through bosspoint chapterid and then the mapid name,
                        // is appended.
                        if (bossPointId == -1)
                        {
                            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(str, MessageAlertType.CENTRE);
                        }
                        else
                        {
                            var chapterId = Common.Base.Singleton<TableDataManager>.GetInstance().bosspointTable.GetInt(bossPointId, "chapterid");
                            var name = Common.Base.Singleton<TableDataManager>.GetInstance().mapidTable.GetString(chapterId, "name");
                            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(str+string.Format(Common.Base.Lang.GetUIString(11367), name), MessageAlertType.CENTRE);
                        }
                    }

                }
            }
        }
        // Plays for both accepted and rejected replies that passed the building check.
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_start");
        LockCanvasManager.GetInstance().UnlockScreen();

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
    }

    private void FirebaseBaselv(int dataId)
    {
        MapBuildingCreateableType tBuildType = (MapBuildingCreateableType)Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId, "buildtype");

        if (tBuildType == MapBuildingCreateableType.ZhuJidi)
        {
        }
    }
    //普通建筑升级完成之后的回调
    private void NormalBuildingLevelUPCompleted(int TempID)
    {
        //改变升级建筑状态
        Dictionary<int, MapBuilding> dict = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        // Finishes a construction or upgrade locally; an id missing from the player's data returns
        // here, before the end sound.
        if (!dict.ContainsKey(TempID))
        {
            return;
        }
        // A positive LevelUPTime equal to CreateTime marks a first construction: its object
        // already exists at its own dataId, so it is only marked complete and its construction
        // model removed, and level-dependent PlayerData values come from that same dataId.
        // Anything else is handled as a level-up that replaces the object with a new one at dataId
        // + 1.
        if (0 < dict[TempID].LevelUPTime && dict[TempID].CreateTime == dict[TempID].LevelUPTime && mNormalBuildings.ContainsKey(TempID))
        {
            
            AttachmentRender temp = mNormalBuildings[TempID].GetComponent<AttachmentRender>();
            if (temp != null)
            {
                temp.MarkBuildingCreateCompleted();
                temp.DestroyBuildingModel();
            }
            MapBuildingCreateableType tBuildType = (MapBuildingCreateableType)Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dict[TempID].dataId, "buildtype");

            if (tBuildType == MapBuildingCreateableType.HuiTuShi)
            {
                int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dict[TempID].dataId, "level");
                Common.Base.Singleton<PlayerData>.GetInstance().SetRadarLevel(lv);
            }
            else if (tBuildType == MapBuildingCreateableType.TanXianXueHui)
            {
                int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dict[TempID].dataId, "level");
                Common.Base.Singleton<PlayerData>.GetInstance().SetDiggerLevel(lv);
            }
            else if (tBuildType == MapBuildingCreateableType.NeiZhengDaTing)
            {
                int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dict[TempID].dataId, "level");
                Common.Base.Singleton<PlayerData>.GetInstance().SetHomeHallLevel(lv);
                // Only NeiZhengDaTing and TieJiangPu broadcast BUILDING_CREATE, and only in this
                // construction branch.
                Messenger.Broadcast<int>("BUILDING_CREATE", dict[TempID].dataId);
            }
            else if(tBuildType == MapBuildingCreateableType.XueShiTa)
            {
                Common.Base.Singleton<PlayerData>.GetInstance().SetBachelorTowerID(dict[TempID].dataId);
            }
            else if(tBuildType == MapBuildingCreateableType.QiShiDaTing)
            {
                Common.Base.Singleton<PlayerData>.GetInstance().SetKnightsHallID(dict[TempID].dataId);
            }
            else if (tBuildType == MapBuildingCreateableType.TieJiangPu)
            {
                Common.Base.Singleton<PlayerData>.GetInstance().SetTieJiangPuBuildingID(dict[TempID].dataId);
                Messenger.Broadcast<int>("BUILDING_CREATE", dict[TempID].dataId);
            }

            Messenger.Broadcast<MapBuildingCreateableType>("NOTIFY_CREATE_BUILDING_DONE", tBuildType);
            // Indexing mNormalBuildings is safe here because the branch condition already checked
            // ContainsKey.
            Messenger.Broadcast<MapBuildingCreateableType,GameObject>("FlYING_EXP_POINT_CREATE", tBuildType, mNormalBuildings[TempID]);
        }
        else
        {
            // Records whether the old object was the editor's selection, since it is destroyed
            // below and the selection has to move to its replacement.
            bool isOldGoSelected = false;
            //销毁之前的建筑物
            if (mNormalBuildings.ContainsKey(TempID))
            {
                if (mNormalBuildings[TempID] != null)
                {
                    mNormalBuildings[TempID].GetComponent<AttachmentRender>().SetAttachmentUIActive(false);
                    mNormalBuildings[TempID].GetComponent<AttachmentRender>().DestroyRemainTimeProgress();

                    if (mNormalBuildings[TempID] == BuildingEditor.GetInstance().GetCurSelectedBuilding())
                    {
                        isOldGoSelected = true;
                    }
                }

                // The entry is removed even when its value was null, so BuildingAdd below can
                // register the new object under the same id.
                GameObject.Destroy(mNormalBuildings[TempID]);
                mNormalBuildings.Remove(TempID);
            }

            if (dict.ContainsKey(TempID))
            {
                //生成建筑物
                MapBuilding temp = MapParser.InitMapBuildingData(TempID, dict[TempID].dataId + 1, dict[TempID].GridPosIndexForPlace.XIndex, dict[TempID].GridPosIndexForPlace.ZIndex, false);
                temp.CreateTime = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime();
                // CreateTime set to now with LevelUPTime 0 leaves the new data idle: neither the
                // construction test nor the upgrade test in NeedDiamondNumForSpeedUP applies to
                // it.
                temp.LevelUPTime = 0;
                GameObject tempGo = Common.Base.Singleton<BuildingFactory>.GetInstance().createBuilding(temp, 0);
                // createBuilding may return null; the selection still moves to it, and only the
                // attachment UI call is guarded.
                if (isOldGoSelected)
                {
                    BuildingEditor.GetInstance().SetCurSelectedBuilding(tempGo);
                    if (tempGo != null)
                    {
                        tempGo.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
                    }
                }

                // A null tempGo is registered too, so the id stays in mNormalBuildings and the
                // broadcast below passes that null.
                BuildingAdd(TempID, tempGo, temp.type);

                // Removing and then adding replaces the player's stored data for this id with the
                // new level's data.
                Common.Base.Singleton<PlayerData>.GetInstance().RemovePlayertBuildingData(TempID);
                Common.Base.Singleton<PlayerData>.GetInstance().AddPlayertBuildingData(temp);

                // Base is tested before CreateableType, so a Base building never reaches the other
                // cases.
                if (temp.type == MapBuildingType.Base)
                {
                    Common.Base.Singleton<PlayerData>.GetInstance().SetBaseBuildingDataID(temp.dataId);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.HuiTuShi)
                {
                    int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(temp.dataId, "level");
                    Common.Base.Singleton<PlayerData>.GetInstance().SetRadarLevel(lv);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.TanXianXueHui)
                {
                    int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(temp.dataId, "level");
                    Common.Base.Singleton<PlayerData>.GetInstance().SetDiggerLevel(lv);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.NeiZhengDaTing)
                {
                    int lv = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(temp.dataId, "level");
                    Common.Base.Singleton<PlayerData>.GetInstance().SetHomeHallLevel(lv);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.XueShiTa)
                {
                    Common.Base.Singleton<PlayerData>.GetInstance().SetBachelorTowerID(temp.dataId);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.QiShiDaTing)
                {
                    Common.Base.Singleton<PlayerData>.GetInstance().SetKnightsHallID(temp.dataId);
                }
                else if (temp.CreateableType == MapBuildingCreateableType.TieJiangPu)
                {
                    Common.Base.Singleton<PlayerData>.GetInstance().SetTieJiangPuBuildingID(temp.dataId);
                }

                Messenger.Broadcast<MapBuildingCreateableType>("NOTIFY_UPLEVEL_BUILDING_DONE", temp.CreateableType);
                Messenger.Broadcast<MapBuildingCreateableType, GameObject>("FlYING_EXP_POINT_CREATE", temp.CreateableType, mNormalBuildings[TempID]);

                MapBuildingCreateableType tBuildType = (MapBuildingCreateableType)Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dict[TempID].dataId, "buildtype");
                if (tBuildType == MapBuildingCreateableType.ZhuJidi)
                {
                    Dictionary<string, string> value = new Dictionary<string, string>();
                    // dataId % 100 keeps the last two digits as the base level, e.g. 10107 gives
                    // "7"; with player level and timestamp it is serialised to JSON and logged as
                    // BASE_LVUP.
                    value[FirebaseAnalytics.Param.BASE_LV] = (dict[TempID].dataId % 100).ToString();
                    value[FirebaseAnalytics.Param.PLAYER_LV] = PlayerManager.GetInstance().GetPlayerLevel().ToString();
                    value[FirebaseAnalytics.Param.UNIX_TIME] = Util.GetTimeStamp();
                    SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.BASE_LVUP, JsonMapper.ToJson(value));
                }
                
            }
        }
        // The end sound plays after either branch, but not for an id that returned at the top.
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_end");
    }

    //升级完成
    private void OnG2CNormalBuildingLeveUPCompleted(object sender, System.EventArgs pk)
    {
        // Handles the server confirming that a timed upgrade finished; for ids the player data no
        // longer holds, only the time sync and queue broadcast at the end run.
        msg_g2c_building_levelup_completed msg = new msg_g2c_building_levelup_completed();
        msg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_building_levelup_completed>();
        //普通建筑物
        Dictionary<int, MapBuilding> dict = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        if (dict.ContainsKey((int)msg.buildId))
        {
            if (msg.result == msg_g2c_building_levelup_completed.status.ok)
            {
                // Gives back the worker taken when the timed upgrade started;
                // NormalBuildingLevelUPCompleted itself never changes the worker count.
                Common.Base.Singleton<PlayerData>.GetInstance().AddIdleWorkerCount();
                NormalBuildingLevelUPCompleted((int)msg.buildId);
                PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.building_lvup_complete, (int)msg.buildId);
                PlayerManager.GetInstance().SetMoneyMax(msg.money_bound);
                Common.Base.Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)msg.user_level);
            }
            else
            {
                // On failure the building keeps its object and is only marked as a failed
                // completion.
                if (mNormalBuildings.ContainsKey((int)msg.buildId))
                {
                    AttachmentRender temp = mNormalBuildings[(int)msg.buildId].GetComponent<AttachmentRender>();
                    if (temp != null)
                    {
                        temp.MarkBuildingLevelUpCompletedFaild();
                    }
                }
            }

            
        }
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
    }

    //返回静态物体的信息
    public Dictionary<int, MapBuilding> GetStaticGameObjectsInfo()
    {
        // Returns the live dictionary, so changes made by callers affect this manager directly.
        return m_StaticGameObjects;
    }
    //添加静态物体信息
    public void AddStaticGameObjectInfo(MapBuilding TempM, GameObject obj = null)
    {
        //放置部队
        if (BuildingEditor.IsPlaceArmyBuilding(TempM.dataId))
        {
            return;
        }

        // Neither place-army buildings (checked above) nor camera-focus buildings are recorded as
        // data or as objects.
        if (BuildingEditor.IsSpecialBuildingForCameraFocus(TempM.dataId))
        {
            return;
        }
        
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            // Only a non-null object is kept and the first one for an id wins; the data entry
            // below is added in every mode.
            if (!mKingStaticGameObjects.ContainsKey(TempM.id) && obj != null)
            {
                mKingStaticGameObjects[TempM.id] = obj;
                
            }
        }
        
        // An existing id is left untouched, so adding a changed MapBuilding again does not replace
        // the stored one.
        if (!m_StaticGameObjects.ContainsKey(TempM.id))
        {
            m_StaticGameObjects.Add(TempM.id, TempM);
        }
    }
    //删除静态物体信息
    public void RemoveStaticGameObjectInfo(int TempID)
    {
        if (m_StaticGameObjects.ContainsKey(TempID))
        {
            m_StaticGameObjects.Remove(TempID);
        }
    }

    /// <summary>
    /// Diamond cost to finish the current build or upgrade now. A first construction uses
    /// requiretime of its own dataId, an upgrade that of row dataId + 1; elapsed time since the
    /// start stamp is subtracted, and the remainder is divided by 1000 and rounded up before
    /// pricing.
    /// </summary>
    public static int NeedDiamondNumForSpeedUP(MapBuilding TempM)
    {
        ulong needTime = 0;

        ulong RequriTime = 0;
        // Holds the time elapsed since the start stamp; it stays 0 while the server clock is not
        // past that stamp.
        ulong leftTime = 0;

        if (TempM.CreateTime == TempM.LevelUPTime && TempM.LevelUPTime > 0)
        {
            RequriTime = (ulong)Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempM.dataId, "requiretime");

            // The comparison keeps the unsigned subtraction from wrapping around when the server
            // clock is behind the stamp.
            if (Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime() > TempM.CreateTime)
            {
                leftTime = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime() - TempM.CreateTime;
            }
        }
        else if (TempM.LevelUPTime > 0)
        {
            RequriTime = (ulong)Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempM.dataId + 1, "requiretime");

            if (Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime() > TempM.LevelUPTime)
            {
                leftTime = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime() - TempM.LevelUPTime;
            }
        }

        // Same guard for the remainder, so once elapsed reaches the required time needTime stays
        // 0. Example: requiretime 60000 with 15500 elapsed gives 44500, which becomes ceil(44.5) =
        // 45; a building with LevelUPTime 0 also ends with needTime 0.
        if (RequriTime > leftTime)
        {
            needTime = RequriTime - leftTime;
        }

        int cost = Common.Base.Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt((float)needTime / 1000f), SourceType.Time);
        // Negative prices are clamped to 0.
        return cost<=0 ? 0: cost;
    }

    //加速升级成功
    private void OnG2CNormalBuildingSpeedLevelUP(object sender, System.EventArgs pk)
    {
        // On success with known data, frees the worker and completes the upgrade exactly as a
        // normal completion does, then applies level and money from the message; unlock, time sync
        // and the queue broadcast run for every result.
        msg_g2c_building_speed_levelup msg = new msg_g2c_building_speed_levelup();
        msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_building_speed_levelup>();

        if (msg.result == msg_g2c_building_speed_levelup.status.ok)
        {
            Dictionary<int, MapBuilding> dict = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
            if (dict.ContainsKey((int)msg.buildId))
            {
                Common.Base.Singleton<PlayerData>.GetInstance().AddIdleWorkerCount();
                NormalBuildingLevelUPCompleted((int)msg.buildId);
                Common.Base.Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)msg.user_level);
                PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.building_speed, (int)msg.buildId);
                PlayerManager.GetInstance().SetMoneyMax(msg.money_bound);
            }
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
    }

    //取消升级
    private void OnG2CCancelNormalBuildingLevelUP(object sender, System.EventArgs pk)
    {
        // A cancelled first construction is removed entirely, its object unregistered and
        // destroyed and its player data deleted; a cancelled upgrade keeps the building and only
        // drops the upgrade mark and model. In both cases the worker is returned and money is
        // taken from the message.
        msg_g2c_cancel_building_levelup msg = new msg_g2c_cancel_building_levelup();
        msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_cancel_building_levelup>();

        if (msg.result == msg_g2c_cancel_building_levelup.status.ok)
        {
            Dictionary<int, MapBuilding> dict = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
            if (dict.ContainsKey((int)msg.buildId))
            {
                Common.Base.Singleton<PlayerData>.GetInstance().AddIdleWorkerCount();
                //同一建筑物
                if (0 < 
                    dict[(int)msg.buildId].LevelUPTime
                    && dict[(int)msg.buildId].CreateTime == dict[(int)msg.buildId].LevelUPTime
                    && mNormalBuildings.ContainsKey((int)msg.buildId))
                {
                    AttachmentRender temp = mNormalBuildings[(int)msg.buildId].GetComponent<AttachmentRender>();
                    if (temp != null)
                    {
                        temp.SetAttachmentUIActive(false);
                        temp.DestroyRemainTimeProgress();
                    }

                    // BuildingRemove only unregisters and hands back the object; destroying it is
                    // left to the next line.
                    GameObject tempGo = BuildingRemove((int)msg.buildId, false);
                    GameObject.Destroy(tempGo);
                    Common.Base.Singleton<PlayerData>.GetInstance().RemovePlayertBuildingData((int)msg.buildId);
                }
                else if (mNormalBuildings.ContainsKey((int)msg.buildId))
                {
                    AttachmentRender temp = mNormalBuildings[(int)msg.buildId].GetComponent<AttachmentRender>();
                    if (temp != null)
                    {
                        temp.MarkCancelBuildingLevelUP();
                        temp.DestroyBuildingModel();
                    }
                }
                
            }
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.building_lvup_cancle, (int)msg.buildId);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
    }

    //恢复金币
    private void RestoreMoney(MapBuilding TempM)
    {
        // Refunds part of the next level's upgrade cost: each cost type from row dataId + 1 that
        // is not negative adds its amount times GlobalConfig.RestoreRate, truncated to int, e.g.
        // 1000 at rate 0.5 adds 500. arrNum is read at the same index, so it must be at least as
        // long as arrType.
        int[] arrType = (int[])Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId + 1, "upgradecosttype");
        int[] arrNum = (int[])Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId + 1, "upgradecostnumber");

        //设置金币
        for (int i = 0; i < arrType.Length; ++i)
        {
            if (arrType[i] < 0)
            {
                continue;
            }

            Common.Base.Singleton<PlayerManager>.GetInstance().AddMoney(arrType[i], (int)((float)arrNum[i] * Common.Base.Singleton<GlobalConfig>.GetInstance().RestoreRate), "RestoreMoney");
        }
    }

    public void CreateBuildingsForMainScene()
    {
        // Objects are built only in the main scene; anywhere else nothing is registered.
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }

        var it1 = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas().GetEnumerator();
        while (it1.MoveNext())
        {
            KeyValuePair<int, MapBuilding> pair = it1.Current;
            // Place-army buildings get no object, matching AddStaticGameObjectInfo, which skips
            // them too.
            if (BuildingEditor.IsPlaceArmyBuilding(pair.Value.dataId))
            {
                continue;
            }
            var tempGo = Common.Base.Singleton<BuildingFactory>.GetInstance().createBuilding(it1.Current.Value, 0);
            if (tempGo != null)
            {
                BuildingManager.GetInstance().BuildingAdd(it1.Current.Value.id, tempGo, it1.Current.Value.type);

                // Unattackable buildings lose their MeshCollider right after creation.
                if (it1.Current.Value.type == MapBuildingType.Unattackable)
                {
                    MeshCollider tmpMeshCollider = tempGo.GetComponent<MeshCollider>();
                    GameObject.Destroy(tmpMeshCollider);
                }
            }
        }

        var it2 = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall().GetEnumerator();
        while (it2.MoveNext())
        {
            KeyValuePair<int, TrapAndStatueBase> pair = it2.Current;
            // Pitfalls and totems the player owns but has not placed (IsSet false) get no object;
            // OnTrapTotemRecover sets IsSet false when one is taken back.
            if (!pair.Value.IsSet)
            {
                continue;
            }
            var tempGo = Common.Base.Singleton<BuildingFactory>.GetInstance().createBuilding(it2.Current.Value, 0);
            if (tempGo != null)
            {
                // BuildingAdd routes by type, so an item lands in mPitfallAndTotem only if its
                // type is Flag or Snare.
                BuildingManager.GetInstance().BuildingAdd(it2.Current.Value.id, tempGo, it2.Current.Value.type);
            }
        }

        var it3 = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem().GetEnumerator();
        while (it3.MoveNext())
        {
            KeyValuePair<int, TrapAndStatueBase> pair = it3.Current;
            if (!pair.Value.IsSet)
            {
                continue;
            }
            var tempGo = Common.Base.Singleton<BuildingFactory>.GetInstance().createBuilding(it3.Current.Value, 0);
            if (tempGo != null)
            {
                BuildingManager.GetInstance().BuildingAdd(it3.Current.Value.id, tempGo, it3.Current.Value.type);
            }
        }
    }

    //登记建筑，生成建筑
    public void BuildingAdd(int TempID, GameObject TempBuilding, MapBuildingType buildingType)
    {
        // The indexer overwrites any object already stored under the id without destroying it.
        if (buildingType == MapBuildingType.Flag || buildingType == MapBuildingType.Snare)
        {
            mPitfallAndTotem[TempID] = TempBuilding;
        }
        else
        {
            mNormalBuildings[TempID] = TempBuilding;
        }
    }
    //取消登记建筑
    public GameObject BuildingRemove(int TempID, bool pitfallOrTotem)
    {
        // Returns the unregistered object, or null if the id is not in the chosen dictionary;
        // nothing is destroyed here.
        if (pitfallOrTotem)
        {
            if (mPitfallAndTotem.ContainsKey(TempID))
            {
                GameObject go = mPitfallAndTotem[TempID];
                mPitfallAndTotem.Remove(TempID);
                return go;
            }
        }
        else
        {
            if (mNormalBuildings.ContainsKey(TempID))
            {
                GameObject go = mNormalBuildings[TempID];
                mNormalBuildings.Remove(TempID);
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Both getters hand out the live dictionaries; OnTrapTotemRecover removes entries through this
    /// one.
    /// </summary>
    public Dictionary<int, GameObject> GetPitfallAndTotem()
    {
        return mPitfallAndTotem;
    }

    public Dictionary<int, GameObject> GetNormalBuildings()
    {
        return mNormalBuildings;
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public GameObject GetNormalBuilding(int id)
    {
        if (mNormalBuildings.ContainsKey(id))
        {
            return mNormalBuildings[id];
        }
        return null;
    }

    //计算指定范围内的 目标
    public void CalculateTargetBuildingsInRange(Vector3 center, float range, AttackTargets target, float minRange = 0)
    {
        {
            // Squared distances avoid a square root per test; the range excludes its upper bound
            // and includes its lower one, so range 5 with minRange 2 accepts distances from 2 up
            // to but not including 5. Normal buildings are offered first, then pitfalls and
            // totems, each with its true distance.
            var it = mNormalBuildings.GetEnumerator();
            while (it.MoveNext())
            {
                KeyValuePair<int, GameObject> pair = it.Current;
                float sqrLength = (pair.Value.transform.position - center).sqrMagnitude;
                if (sqrLength < range * range && sqrLength >= minRange * minRange)
                {
                    target.AddBuilding(it.Current.Value, (it.Current.Value.transform.position - center).magnitude);
                }
            }
        }
        {
            var it = mPitfallAndTotem.GetEnumerator();
            while (it.MoveNext())
            {
                KeyValuePair<int, GameObject> pair = it.Current;
                float sqrLength = (pair.Value.transform.position - center).sqrMagnitude;
                if (sqrLength < range * range && sqrLength >= minRange * minRange)
                {
                    target.AddBuilding(it.Current.Value, (it.Current.Value.transform.position - center).magnitude);
                }
            }
        }
    }

    private void OnDisable()
    {
    }
    /// <summary>
    /// Clears the four building dictionaries and removes every listener and handler that Start
    /// registered.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        mNormalBuildings.Clear();
        mPitfallAndTotem.Clear();
        mKingDeathBuildings.Clear();
        mKingDeathPitfallAndTotem.Clear();

        Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDestory);
        Messenger.RemoveListener("KINGDEF_NWXT_WAVE", KingDefenseClearBuilding);

        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_BUILDING_LEVELUP_COMPLETED, OnG2CNormalBuildingLeveUPCompleted);
        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_CANCEL_BUILDING_LEVELUP, OnG2CCancelNormalBuildingLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_BUILDING_SPEED_LEVELUP, OnG2CNormalBuildingSpeedLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_BUILDING_LEVELUP, OnNormalBuildingLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_DESTROY_BUILD, OnRemoveObstacle);
        NetMsgQueue.RemoveHandler((int)S2CMsgID._MSG_G2C_TRAP_TOTEM_RECOVER, OnTrapTotemRecover);

    }

    //摧毁完成后的回调
    private void OnObjectDestory(GameObject obj)
    {
        // Searches normal buildings first, then pitfalls and totems. Entries are removed by the
        // Building component's id, so that id must equal the dictionary key; returning right after
        // Remove means the enumerator is never advanced over a changed dictionary, which
        // Dictionary enumerators reject with InvalidOperationException.
        var it = mNormalBuildings.GetEnumerator();
        int tmpId;
        while (it.MoveNext())
        {
            if (obj == it.Current.Value)
            {
                if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                    || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    // Add throws on a duplicate key, so each building id may be recorded only once
                    // until KingDefenseClearBuilding clears the dictionary.
                    mKingDeathBuildings.Add(it.Current.Key,it.Current.Value.GetComponent<Building>().GetDestroyedModelGameObject());
                    // int.Parse throws FormatException if this config value is not an integer.
                    tmpId = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100113, "value"));
                    MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DelGetToken(tmpId);
                }
                mNormalBuildings.Remove(it.Current.Value.GetComponent<Building>().id);
                return;
            }
        }

        var it2 = mPitfallAndTotem.GetEnumerator();
        while (it2.MoveNext())
        {
            if (obj == it2.Current.Value)
            {
                if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
                    || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    mKingDeathPitfallAndTotem.Add(it2.Current.Key,it2.Current.Value.GetComponent<Building>().GetDestroyedModelGameObject());
                }
                mPitfallAndTotem.Remove(it2.Current.Value.GetComponent<Building>().id);
                return;
            }
        }
    }

    public void KingDefenseClearBuilding()
    {
        // All objects are destroyed first and the dictionaries cleared only after the loops, since
        // changing a dictionary during enumeration would invalidate its enumerator;
        // m_StaticGameObjects holds data only and is left as it is.
        var it = mNormalBuildings.GetEnumerator();
        while (it.MoveNext())
        {
            KeyValuePair<int,GameObject> pair = it.Current;
            GameObject.Destroy(pair.Value);
        }
        
        var it2 = mPitfallAndTotem.GetEnumerator();
        while (it2.MoveNext())
        {
            KeyValuePair<int,GameObject> pair = it2.Current;
            GameObject.Destroy(pair.Value);
        }
        
        var it3 = mKingDeathBuildings.GetEnumerator();
        while (it3.MoveNext())
        {
            KeyValuePair<int,GameObject> pair = it3.Current;
            GameObject.Destroy(pair.Value);
        }

        var it4 = mKingDeathPitfallAndTotem.GetEnumerator();
        while (it4.MoveNext())
        {
            KeyValuePair<int,GameObject> pair = it4.Current;
            GameObject.Destroy(pair.Value);
        }

        var it5 = mKingStaticGameObjects.GetEnumerator();
        while (it5.MoveNext())
        {
            GameObject.Destroy(it5.Current.Value);
        }
        
        mNormalBuildings.Clear();
        mPitfallAndTotem.Clear();
        mKingDeathBuildings.Clear();
        mKingDeathPitfallAndTotem.Clear();
        mKingStaticGameObjects.Clear();
    }

    public void SetBuildingBuffByKingDef(ImpactData impact)
    {
        // Expects every registered normal building to carry an ImpactControllerManager, since the
        // lookup is not null-checked.
        var it = mNormalBuildings.GetEnumerator();
        while (it.MoveNext())
        {
            it.Current.Value.GetComponent<ImpactControllerManager>().AddImpact(impact, false);
        }
    }

    public void SetAllBuildingFullHpByKingDefsen()
    {
        var it = mNormalBuildings.GetEnumerator();
        while (it.MoveNext())
        {
            // Buildings without an Attackable are skipped; the others are set to their own
            // GetHpMax.
            Attackable attackable = it.Current.Value.GetComponent<Attackable>();
            if (attackable != null)
            {
                attackable.SetHp(attackable.GetHpMax(), SetHpSource.NONE);
            }
        }
    }

    public void ClearBuildingBuffByKingDef()
    {
        
    }

    public Vector3 GetBuildPos(int dataid)
    {
        
        // Compares dataIds with the last two digits dropped, so any level of a building matches:
        // asking for 10103 finds one at 10107. The first match in dictionary order wins and its
        // localPosition is returned; Vector3.zero for no match cannot be told apart from a
        // building at the local origin.
        var it = mNormalBuildings.GetEnumerator();
        while (it.MoveNext())
        {
            KeyValuePair<int,GameObject> pair = it.Current;
            if (pair.Value.GetComponent<Building>().GetBuildingData().dataId / 100 == dataid /100 )
            {
                return it.Current.Value.transform.localPosition;
            }
        }
        return Vector3.zero;
    }
}
