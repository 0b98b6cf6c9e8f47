/*
 * Controls one placed map object on a grid. It handles mouse and touch input for selecting the
 * object and dragging it across grid cells, sends the new cell to the server, and in fight scenes
 * plays the object's death effects, death sound and skill-power reward effects. Init supplies the
 * MapBuilding data before Start runs. Start then subscribes to Messenger events and a network
 * handler according to the object's type, and OnDestroy removes the same subscriptions. A drag
 * runs through OnMouseDown, OnMouseDrag and OnMouseUp in that order; these share the drag start
 * position, the candidate cell DragingGridIndex, and the dragging and can-drop flags that other
 * code sets through the public setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// Besides the EventSystem pointer-up interface, the class relies on Unity's OnMouseDown,
/// OnMouseDrag and OnMouseUp messages, which Unity sends to objects that have a collider.
/// </summary>
public class Building : MonoBehaviour, IPointerUpHandler {
    /// <summary>
    /// Assigned by Init. Start, the input handlers and the death logic all read it, so Init must
    /// run before Start or any input arrives.
    /// </summary>
    private MapBuilding m_Data;
    public float InitAngle;
    public GameObject LevelUpFlag;
	
	/// <summary>
	/// Set from outside through SetCanDropDown. On mouse-up it decides whether the drag commits to
	/// DragingGridIndex or leaves the building pending.
	/// </summary>
	private bool bCanDropDown;
	private bool bDraging;
	/// <summary>
	/// Candidate cell during a drag. OnMouseDrag updates it, and SetBuildingGridPos commits it to
	/// the data. Start resets it to (0, 0), and so does a successful drop.
	/// </summary>
	private GridIndex DragingGridIndex = new GridIndex(-1, -1);
    private GameObject mFrozenModel;
    private UIMain mUIMain;
    private GameObject mExplodeEffectGameObject;
    private GameObject mDestroyedModelGameObject;
    private GameObject mSkillPowerEffect;
    /// <summary>
    /// Hidden reward effects built by GenerateSkillPowerEffect and switched on by
    /// ShowSkillPowerEffects when the building dies. It never holds more than 15 entries.
    /// </summary>
    private List<GameObject> mSkillPowerEffects = new List<GameObject>(16);
    private AudioClip mDeathAudioClip;
    /// <summary>
    /// Layer restored when pending ends. OnBuildingBeginPending never stores layer 2 here, so
    /// repeated begin events keep the real layer.
    /// </summary>
    private int mOriginalLayer;
    /// <summary>
    /// Driven by NOTIFY_CAMERA_TOGGLE_INGUIDE. OnMouseDrag ignores movement while this is false.
    /// </summary>
    private bool guideToggle = true;
    /// <summary>
    /// One-shot hook: the next press that passes every check in OnMouseDown invokes it and then
    /// clears it.
    /// </summary>
    public Callback TaskGuideHandlerCallBack;
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        // 防守模式和活动王城防守模式建筑位置和等级不可以动
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            return;
    }

	// Use this for initialization
	void Start () {
        // Starts at (0, 0) rather than the (-1, -1) of the field initializer. OnMouseDown
        // overwrites it with the placed cell before any drag begins.
        DragingGridIndex.XIndex = 0;
        DragingGridIndex.ZIndex = 0;
        // Only types other than NotBuild, Unattackable and Obstacle listen for death, level
        // switch, player-data change and message 20106. OnDestroy removes these under the same
        // type test.
        if (m_Data.type != MapBuildingType.NotBuild &&
            m_Data.type != MapBuildingType.Unattackable && 
            m_Data.type != MapBuildingType.Obstacle)
        {
            Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDestroyBuilding);
            Messenger.AddListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
            Messenger.AddListener("ON_PLAYER_DATA_CHANGE", UpdateLevelUpFlag);
            NetMsgQueue.AddHandler(20106, OnG2CSetBuildingsPos);
        }
        
        // Every type listens for the guide toggle and the pending events, so it can step out of
        // raycasts while another building is being placed.
        Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);
        Messenger.AddListener<GameObject>("BUILDING_BEGIN_PENDING", OnBuildingBeginPending);
        Messenger.AddListener("BUILDING_END_PENDING", OnBuildingEndPending);

        // Traps and totems subscribe to different resolve events but share OnResolve, which tells
        // them apart by type and OnlyId.
        if (m_Data.type == MapBuildingType.Flag)
        {
            Messenger.AddListener<TranTotemResolveEventAgrs>("TRAP_RESOLVE", OnResolve);
        }
        else if(m_Data.type == MapBuildingType.Snare)
        {
            Messenger.AddListener<TranTotemResolveEventAgrs>("TOTEM_RESOLVE", OnResolve);
        }
        GameObject mainCanvas = GameObject.Find("MainCanvas");
        if (mainCanvas != null)
        {
            mUIMain = mainCanvas.GetComponent<UIMain>();
        }

        // Runs once here so the flag matches current player data before any ON_PLAYER_DATA_CHANGE
        // arrives.
        UpdateLevelUpFlag();

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight &&
            m_Data.type != MapBuildingType.NotBuild &&
            m_Data.type != MapBuildingType.Unattackable && 
            m_Data.type != MapBuildingType.Obstacle)
        {
            // StartCoroutine runs the body up to its first yield immediately. PreLoadResource
            // yields only at its end, so when both conditions hold, mSkillPowerEffect is already
            // loaded before GenerateSkillPowerEffect runs below.
            StartCoroutine(PreLoadResource());
        }
        // 战斗场景
        if (MonoSceneSingleton<SceneConfig>.GetInstance() != null && MonoSceneSingleton<FightManager>.GetInstance() != null &&
            MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight && 
            MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() != FightManagerState.GAME_OVER)
        {
            // Reward effects are prepared only in these attack modes. OnDestroyBuilding reveals
            // them under the same mode list.
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE)
            {
                GenerateSkillPowerEffect();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    private void OnGuideToggleChange(bool arg1)
    {
        guideToggle = arg1;
    }
    /// <summary>
    /// Shows LevelUpFlag only in the main scene and only when every upgrade check for the next
    /// level passes. Table row dataId + 1 is read as that next level.
    /// </summary>
    void UpdateLevelUpFlag()
    {
        if (this.LevelUpFlag == null) return;

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main) return;

        // Hidden first, so each early return below leaves the flag off.
        LevelUpFlag.SetActive(false);

        // 是否有空闲工人
        if (!Singleton<PlayerData>.GetInstance().HaveIdleWorker()) return;

        // 是否已经是最大等级
        if (this.m_Data.IsMaxLevel == 3) return;

        // 提升主城级所需的玩家级不足
        if (this.m_Data.type == MapBuildingType.Base && 
            Singleton<PlayerManager>.GetInstance().GetPlayerLevel() < Singleton<TableDataManager>.GetInstance().commonTable.GetInt(this.m_Data.dataId + 1, "playerlvl"))
        {
            return;
        }
        // 提升建筑所需的主城级不足
        if (this.m_Data.type != MapBuildingType.Base &&
            Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(this.m_Data.dataId + 1, "baselvl")[0]) 
        {
            return;
        }
        // 提升建筑所需的灵钻不足
        if (CreateBuildingConfirm.NeedDiamondNum(this.m_Data.dataId + 1) > 0)
        {
            return;
        }
        // 如果是主城
        if (this.m_Data.type == MapBuildingType.Base)
        {
            // A bosspointid of -1 skips the boss-point requirement; any other value must already
            // be passed.
            int bossPointID = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(this.m_Data.dataId + 1, "bosspointid");
            // 如果没有通过所需的boss战斗点
            if (bossPointID != -1 && !MonoSingleton<MapDataManager>.GetInstance().IsPassedOfSpecifyBossPoint(bossPointID))
            {
                return;
            }
        }
        
        // Reached only after every check above has passed.
        LevelUpFlag.SetActive(true);
    }

    /// <summary>
    /// Handles the level switch in king defense. A building still alive is refilled to full HP, and
    /// a triggered pitfall is reset and hidden. A building at 0 HP or below, or one without an
    /// Attackable, is left unchanged.
    /// </summary>
    void ActivityKingDefenseLevelSwitch()
    {
        Attackable attackable = this.gameObject.GetComponent<Attackable>();
        if (attackable == null) return;

        if (attackable.GetHp() <= 0) return;

        // 升级剩余生命值变满
        attackable.SetHp(attackable.GetHpMax(), SetHpSource.NONE);

        // 地刺隐藏、解除
        if (m_Data.type == MapBuildingType.Flag && (m_Data as PitfallBuilding).IsTriggered)
        {
            (m_Data as PitfallBuilding).IsTriggered = false;
            this.gameObject.SetActive(false);
        }
    }

    //消除陷阱和图腾的事件
    void OnResolve(TranTotemResolveEventAgrs pk)
    {
        // Both resolve events reach this handler. The type check picks the data subclass whose
        // OnlyId is compared with the resolved item, and only a match destroys this object.
        if(m_Data.type == MapBuildingType.Flag)
        {
            if (pk.ItemID == (m_Data as PitfallBuilding).OnlyId)
            {
                Destroy(this.gameObject);
            }
        }else if(m_Data.type == MapBuildingType.Snare)
        {
            if (pk.ItemID == (m_Data as TotemBuilding).OnlyId)
            {
                Destroy(this.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Of the reply, only msg.server_timestamps is read, and it is used to resync ServerTimer.
    /// </summary>
    void OnG2CSetBuildingsPos(object sender, System.EventArgs pk)
    {
        NetProto.msg_g2c_set_pos msg = new NetProto.msg_g2c_set_pos();
        msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_set_pos>();

        // 更新当前时间
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
    }

    
    public void SetDraging(bool bDrag)
    {
        bDraging = bDrag;
    }
    public bool IsDraging()
    {
        return bDraging;
    }

    public void SetCanDropDown(bool bCanDrop)
    {
        bCanDropDown = bCanDrop;
    }
    public bool IsCanDropDown()
    {
        return bCanDropDown;
    }

    /// <summary>
    /// Release handling for the base and scouting views. It commits a finished drag, changes the
    /// selection, and broadcasts pending begin or end so other buildings switch raycast layers.
    /// </summary>
    public void MouseUpInNotFightScene() {
        // 当编辑者选择界面打开时，手放开建筑的时候，要防止点出另一个largeobject（比如地块）
        if (Singleton<BuildingEditor>.GetInstance ().IsCreateBuildingConfirmCanvasOpen () &&
            Singleton<BuildingEditor>.GetInstance ().GetCurSelectedBuilding() != this.gameObject) {
            // While the confirm canvas belongs to another building, the release is swallowed; only
            // a pending land-drag flag is cleared.
            if (Land.IsLandDraged())
            {
                Land.SetLandDraged(false);
            }
            return;
        }

        // When a land drag is active it consumes the release, and the else branch only clears the
        // flag.
        if (!Land.IsLandDraged())
        {
            // 对应拖动建筑松手
            if (IsDraging() && IsCanDropDown())
            {
                // Writes DragingGridIndex into the building data when the drop is allowed. The
                // grid and server updates for that drop follow further down.
                SetBuildingGridPos(DragingGridIndex);
            }
            // about select building
            if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != this.gameObject)
            {
                // 从前一个选择物品释放准备放置状态
                Singleton<BuildingEditor>.GetInstance().CancelDrag();
                // Selecting a different building cancels the previous drag first, then makes this
                // one selected and ends pending.
                Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(this.gameObject);
                Messenger.Broadcast("BUILDING_END_PENDING");
            }
            else
            {
                // 如果是拖完松手当前选中建筑，隐藏它的那些控件
                if (IsCanDropDown())
                {
                    // A finished droppable drag on the selected building clears the dragging
                    // reference and shows its attachment UI again.
                    Singleton<BuildingEditor>.GetInstance().SetCurDragingBuilding(null);

                    this.gameObject.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
                    this.gameObject.GetComponent<AttachmentRender>().SetDigPanelActive(true);
                }
                // 移动建筑设置当前建筑为空
                if (!Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() &&
                    !IsDraging() &&
                    (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == this.gameObject))
                {
                    // A tap without a drag on the already selected building deselects it, unless
                    // the create-confirm canvas is open.
                    Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(null);
                }
            }

            // 对应拖动建筑
            if (IsDraging())
            {
                // 如果可以放下，设置建筑物当前位置，否则取消拖动
                if (IsCanDropDown())
                {
                    // 关闭这个物品的网格
                    this.gameObject.GetComponent<AttachmentRender>().SetGridsActive(false);
                    // The flag is cleared before NetChangeBuildingPos, which sends the data
                    // committed by SetBuildingGridPos above.
                    SetDraging(false);
                    GameObject gridPlane = GameObject.Find("GridPlane");
                    gridPlane.GetComponent<GridPlane>().SetGridPlaneActive(false);
                    DragingGridIndex.XIndex = 0;
                    DragingGridIndex.ZIndex = 0;

                    NetChangeBuildingPos();
                    Messenger.Broadcast("BUILDING_END_PENDING");
                } else {
                    // A drop on a cell that cannot take the building keeps the drag alive and
                    // marks it pending, which moves every other building to layer 2.
                    Messenger.Broadcast("BUILDING_BEGIN_PENDING", this.gameObject);
                }
            }
        }
        else
        {
            Land.SetLandDraged(false);
        }

        // The hold marker set in OnMouseDown is cleared on every release that gets this far,
        // including the early land-drag exit.
        Singleton<BuildingEditor>.GetInstance().SetCurHoldBuilding(null);
    }

    /// <summary>
    /// Sends the position of the building currently selected in BuildingEditor. Nothing is sent in
    /// the map editor, without a network gate, while the create-confirm canvas is open, or in the
    /// two king-defense modes.
    /// </summary>
    void NetChangeBuildingPos()
    {
        // 如果是编辑器，不发送位置信息
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ||
                Singleton<NetController>.GetInstance().NetworkGateIsNull() ||
            Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        MapBuilding building = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // Traps and totems go through CreateBuildingConfirm with their OnlyId; other buildings use
        // message 10106.
        if (building.type == MapBuildingType.Flag || building.type == MapBuildingType.Snare)
        {
            int onlyId = (building as TrapAndStatueBase).OnlyId;
            CreateBuildingConfirm.NetSetPitfallOrTotemPos(onlyId, building.GridPosIndexForPlace);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE ||
                 MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            NetChangeNormalBuildingPos(building);
        }
    }

    void NetChangeNormalBuildingPos(MapBuilding building)
    {
        NetProto.msg_c2g_set_pos pkg = new NetProto.msg_c2g_set_pos();
        pkg.guid = Singleton<PlayerManager>.GetInstance().guid;
        pkg.buildId = (uint)building.id;
        // The grid's Z index travels in the posY field.
        pkg.posX = building.GridPosIndexForPlace.XIndex;
        pkg.posY = building.GridPosIndexForPlace.ZIndex;
        NetController.Send(10106, pkg, true);
    }

    /// <summary>
    /// Release handling during a fight. A land drag is just cleared. In skill selection a path is
    /// traced with Util.LandTrace. Army selection does nothing. During placement, a path is traced
    /// only in the three defense modes.
    /// </summary>
    void MouseUpInFightScene()
    {
        // 当前有土地可操作时
        if (Land.IsLandDraged())
        {
            Land.SetLandDraged(false);
        }
        else
        {
            //战斗中，技能选取状态下走路径
            if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.SELECT_SKILL)
            {
                Util.LandTrace();
            }
            //战斗中，选择部队状态下不处理
            else if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.SELECT_ARMY)
            {
            }
            //活动王城防守，部署魔法时，走路径
            else if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.PLACE_ARMY)
            {
                // 活动王城部署魔法时走路径
                if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
                    MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                    MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    Util.LandTrace();
                }
            }
        }
    }

    void OnMouseUp()
    {
        //引导时，只可点击白名单允许的对象
        if (UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool inWhiteList = false;
            for (int i = 0; i < UserGuideWhiteList.WhiteList.Count; i++)
            {
                if (UserGuideWhiteList.WhiteList[i] == this.gameObject)
                {
                    inWhiteList = true;
                    break;
                }
            }
            if (!inWhiteList)
            {
                return;
            }
        }
        // 战斗结束时不走路
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.NONE) return;
        // Resetting the start position makes OnMouseDrag ignore movement until the next
        // OnMouseDown.
        mouseDragBeginPosition = new Vector2(-1, -1);
        // A release over UI is ignored unless a drag is in progress, so a drop near UI still
        // completes.
        if (!IsDraging() && Util.IsPointerOverUIObject(Input.mousePosition)) return;
        
        // 根据场景类型分别处理
        if ((MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main ||
             MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK) ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE &&
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState ==
            KingDefState.Setup ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE &&
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState ==
            KingDefState.Setup)
        {
            MouseUpInNotFightScene();
        }
        else if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            MouseUpInFightScene();
        }

        // The click sound plays for every release that passed the checks above, whichever branch
        // ran.
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_click");
    }

    /// <summary>
    /// Records where a drag starts: the screen position and the grid cell. It marks this building
    /// as held only when it is already selected.
    /// </summary>
    void OnMouseDown()
    {
        // 新手引导白名单检查
        if (UserGuideWhiteList.WhiteList.Count > 0)
        {
            bool inWhiteList = false;
            for (int i = 0; i < UserGuideWhiteList.WhiteList.Count; i++)
            {
                if (UserGuideWhiteList.WhiteList[i] == this.gameObject)
                {
                    inWhiteList = true;
                    break;
                }
            }
            if (!inWhiteList)
            {
                return;
            }
        }
        // 不允许编辑时
        if (!Singleton<BuildingEditor>.GetInstance().BuildingCanEdit())
        {
            return;
        }

        // 鼠标点击在UI上
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        // 如果点击UI导致createConfirmUI打开，而目前的选择是不是当前物体，防止“两个UI”出现
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() &&
        Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != this.gameObject)
        {
            return;
        }
        
        // 若按下时正在拖动物体
        if (IsDraging())
        {
            buildDragBeginPosition.XIndex = GetDragingGridIndex().XIndex;
            buildDragBeginPosition.ZIndex = GetDragingGridIndex().ZIndex;
        }
        else
        {
            // 设置当前位置
            DragingGridIndex.XIndex = m_Data.GridPosIndexForPlace.XIndex;
            DragingGridIndex.ZIndex = m_Data.GridPosIndexForPlace.ZIndex;

            buildDragBeginPosition.XIndex = m_Data.GridPosIndexForPlace.XIndex;
            buildDragBeginPosition.ZIndex = m_Data.GridPosIndexForPlace.ZIndex;
        }

        // 设置点击时鼠标位置
        mouseDragBeginPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // Holding is recorded only for the selected building; pressing another building just
        // prepares the start position.
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == gameObject)
        {
            Singleton<BuildingEditor>.GetInstance().SetCurHoldBuilding(gameObject);
        }
        if (TaskGuideHandlerCallBack != null)
        {
            TaskGuideHandlerCallBack();
            TaskGuideHandlerCallBack = null;
        }
    }

    /// <summary>
    /// Screen position from OnMouseDown. A negative x, set by OnMouseUp as (-1, -1), disables
    /// dragging.
    /// </summary>
    Vector2 mouseDragBeginPosition = Vector2.zero;
    // 建筑在鼠标拖动点时的（XIndex, ZIndex）
    GridIndex buildDragBeginPosition = new GridIndex(-1, -1);

    /// <summary>
    /// Moves the selected building by whole grid cells while the pointer is held, snapping it to
    /// cell centers. The dragging flag, grid refresh and BUILDING_DRAG broadcast happen only when
    /// the candidate cell changes.
    /// </summary>
    void OnMouseDrag()
    {
        // 当引导状态的时候不能拖动
        if (!guideToggle) {
            return;
        }
        if (!Singleton<BuildingEditor>.GetInstance().BuildingCanEdit())
        {
            return;
        }

        // 细节判断
        if (mouseDragBeginPosition.x < 0)
        {
            return;
        }
        if (Util.IsPointerOverUIObjectWithExclude(Input.mousePosition, mUIMain == null ? null : mUIMain.ExcludeUITraceForBuildingDrag))
        {
            return;
        }

        // 手机暂时不允许多点触控天空之城
        if(Util.IsOnTouchDevice())
        {
            if(Input.touchCount > 1)
            {
                return;
            }
        }
        // 拖动开启确认界面的普通物品 Building Begin 普通情况下当前选取物品不为空
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen() && 
            Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != this.gameObject)
        {
            return;
        }
        // 不是选中物体时
        if(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != this.gameObject)
        {
            return;
        }
        // 障碍物导致城墙编辑器会错误的识别这个物体
        if (m_Data.type == MapBuildingType.Obstacle &&
            MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor) {
            return;
        }

        // For a camera above y = 0 looking down, GetPlanePoint returns the ground hit mirrored
        // through the camera's horizontal position. Start minus current therefore equals the
        // cursor's movement on the ground.
        Vector3 v1 = GetPlanePoint(mouseDragBeginPosition);
        Vector3 v0 = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        Vector3 v = v1 - v0;
        GameObject gridPlane = GameObject.Find("GridPlane");
        if (gridPlane == null) return;

        int GridSize = Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        // Each component is cast to int before dividing, and integer division truncates toward
        // zero. With GridSize 2, v.x = 5.7 gives 5 / 2 = 2 cells, and v.x = -1.9 gives -1 / 2 = 0.
        int xd = (int)v.x / GridSize;
        int yd = (int)v.z / GridSize;

        // A nonzero offset in either axis moves the building off the start cell. A move under one
        // cell in both axes snaps back to the start cell.
        if (xd != 0 || yd != 0)
        {
            // 设置grid part 计算真正的位置
            GridIndex tempIndex = new GridIndex(buildDragBeginPosition.XIndex, buildDragBeginPosition.ZIndex);
            tempIndex.XIndex += xd;
            tempIndex.ZIndex += yd;
            // The transform follows every whole-cell offset. The state changes below apply only
            // when the cell differs from the last candidate.
            transform.position = GetCenterPos(tempIndex, m_Data.BuildingGridSize);
            // 打开网格显示 当位置发生变化时
            gridPlane.GetComponent<GridPlane>().SetGridPlaneActive(true);

            // 如果位置有改变
            if (tempIndex.XIndex != DragingGridIndex.XIndex ||
                tempIndex.ZIndex != DragingGridIndex.ZIndex)
            {
                SetDraging(true);
                // Marking this as the dragging building lets BuildingEditor and AttachmentRender
                // judge the candidate cell.
                Singleton<BuildingEditor>.GetInstance().SetCurDragingBuilding(this.gameObject);

                // 设置正确位置和网格显示
                DragingGridIndex.XIndex = tempIndex.XIndex;
                DragingGridIndex.ZIndex = tempIndex.ZIndex;
                this.gameObject.GetComponent<AttachmentRender>().RefreshGrids();
                Messenger.Broadcast("BUILDING_DRAG");
            }
        }
        else
        {
            // 移动在一个格子之内时，位置退回拖动前的位置
            transform.position = GetCenterPos(buildDragBeginPosition, m_Data.BuildingGridSize);

            if(DragingGridIndex.XIndex != buildDragBeginPosition.XIndex ||
                DragingGridIndex.ZIndex != buildDragBeginPosition.ZIndex)
            {
                DragingGridIndex.XIndex = buildDragBeginPosition.XIndex;
                DragingGridIndex.ZIndex = buildDragBeginPosition.ZIndex;
                this.gameObject.GetComponent<AttachmentRender>().RefreshGrids();
                Messenger.Broadcast("BUILDING_DRAG");
            }
        }
    }
    #region transform logic
    /// <summary>
    /// Must run before Start. In fight scenes it also loads the death sound.
    /// </summary>
    public void Init(MapBuilding data)
    {
        m_Data = data;
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            InitDeathAudioClip();
        }
    }
    /// <summary>
    /// Traps and totems read deathsound from the trigger table, and other types read it from the
    /// buildings table. An empty name or "-1" leaves the clip unset.
    /// </summary>
    void InitDeathAudioClip()
    {
        string audioName = string.Empty;
        if(m_Data.type == MapBuildingType.Flag || m_Data.type == MapBuildingType.Snare)
        {
            audioName = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(m_Data.dataId, "deathsound");
        }
        else
        {
            audioName = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(m_Data.dataId, "deathsound");
        }
        if(audioName.Length > 0 && audioName != "-1")
        {
            mDeathAudioClip = ResourceLoader.LoadResource<AudioClip>("Sounds/" + audioName);
        }
    }
    public int id {
        get { return m_Data.id; }
    }
    /// <summary>
    /// Attack-related listeners are removed under the same type test as in Start. Resolve listeners
    /// are removed by the value GetHighestBitOfPitfallOrTotemID returns: 1 removes the trap event
    /// and 2 removes the totem event.
    /// </summary>
    void OnDestroy()
    {
        if (m_Data.type != MapBuildingType.NotBuild && 
            m_Data.type != MapBuildingType.Unattackable && 
            m_Data.type != MapBuildingType.Obstacle)
        {
            Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDestroyBuilding);
            Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", ActivityKingDefenseLevelSwitch);
            Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", UpdateLevelUpFlag);
            NetMsgQueue.RemoveHandler(20106, OnG2CSetBuildingsPos);
        }

        if (Util.GetHighestBitOfPitfallOrTotemID(m_Data.dataId) == 1) {
            Messenger.RemoveListener<TranTotemResolveEventAgrs>("TRAP_RESOLVE", OnResolve);
        }
        else if (Util.GetHighestBitOfPitfallOrTotemID(m_Data.dataId) == 2) {
            Messenger.RemoveListener<TranTotemResolveEventAgrs>("TOTEM_RESOLVE", OnResolve);
        }

        Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);

        Messenger.RemoveListener<GameObject>("BUILDING_BEGIN_PENDING", OnBuildingBeginPending);
        Messenger.RemoveListener("BUILDING_END_PENDING", OnBuildingEndPending);
        // The frozen model handed in through SetFrozenModel is destroyed together with this
        // building.
        Destroy(mFrozenModel);
    }
    /// <summary>
    /// Reveals the effects prepared by GenerateSkillPowerEffect; an empty list does nothing.
    /// </summary>
    void ShowSkillPowerEffects()
    {
        for (int i = 0; i < mSkillPowerEffects.Count; ++i)
        {
            mSkillPowerEffects[i].SetActive(true);
        }
    }
    /// <summary>
    /// Splits SkillPowerReward across at most 15 effect objects: the first 14 carry 1 each and the
    /// 15th carries the rest. A reward of 20 gives 14 ones plus one of 6, and a reward of 10 gives
    /// ten ones. Each effect starts hidden under GameObjectHandle.
    /// </summary>
    void GenerateSkillPowerEffect()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Fight)
        {
            return;
        }
        GameObject uiFight = GameObject.Find("UIFight");

        UIFight uiScript = uiFight.GetComponent<UIFight>();

        GameObject holder = GameObject.Find("GameObjectHandle");

        int batchCnt = 0;
        Vector3 pos = Vector3.zero;
        
        for (int i = 0; i < m_Data.SkillPowerReward; ++i)
        {
            int cnt = 1;
            // On the 15th pass batchCnt is 14, so this effect takes the remaining count, and
            // setting 15 makes the loop break after creating it.
            if (batchCnt >= 14)
            {
                cnt = m_Data.SkillPowerReward - batchCnt;
                batchCnt = 15;
            }

            // Spawns at a random cell of the footprint, lifted by a random amount within plus or
            // minus the attackable's heightOffset.
            pos = GridPlane.GetBuildingGridPosition(GetRandomGridInBuildingGrid(m_Data));
            pos.y += Random.Range(m_Data.attackable.heightOffset * -1.0f, m_Data.attackable.heightOffset);
            
            GameObject effect = Instantiate(mSkillPowerEffect) as GameObject;
            effect.GetComponent<SkillPowerEffectMove>().Init(cnt, holder.GetComponent<UnityEngine.UI.CanvasScaler>(), uiScript.GetSkillPowerEffectTargetViewPos(), pos);
            effect.transform.SetParent(holder.transform);
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
            // Kept inactive until the building dies.
            effect.SetActive(false);
            mSkillPowerEffects.Add(effect);

            if (batchCnt >= 15) break;
            batchCnt++;
        }
    }
    
    /// <summary>
    /// Random.Range with ints excludes the maximum, so each offset runs from 0 to size - 1 and
    /// stays inside the footprint. Size 3 at (10, 4) yields X in 10..12 and Z in 4..6.
    /// </summary>
    GridIndex GetRandomGridInBuildingGrid(MapBuilding building)
    {
        GridIndex index = new GridIndex(0, 0);
        index.XIndex = building.GridPosIndexForPlace.XIndex + Random.Range(0, building.BuildingGridSize);
        index.ZIndex = building.GridPosIndexForPlace.ZIndex + Random.Range(0, building.BuildingGridSize);
        return index;
    }
    Vector3 GetPlanePoint(Vector2 mousePos)
    {
        Vector3 cameraPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
        Vector3 rayNormal = (cameraPos - Camera.main.transform.position).normalized;
        // The ray parameter camY / rayNormal.y is negative for a downward ray, so the point lies
        // behind the camera at height 2 × camY. In x and z it is the true ground hit mirrored
        // through the camera's position.
        float disFromCameraToPlane = Camera.main.transform.position.y / rayNormal.y;
        return Camera.main.transform.position + rayNormal * disFromCameraToPlane;
    }

    public MapBuilding GetBuildingData() { return m_Data; }
    public GridIndex GetDragingGridIndex() { return DragingGridIndex; }
    /// <summary>
    /// Copies the fields so DragingGridIndex keeps its own instance instead of sharing the
    /// caller's.
    /// </summary>
    public void SetDragingGridIndex(GridIndex gridIndex) {
        DragingGridIndex.XIndex = gridIndex.XIndex;
        DragingGridIndex.ZIndex = gridIndex.ZIndex;
    }
    /// <summary>
    /// CenterPos must be set before GetLeftDownGrid, which derives the path-grid corner from that
    /// center and PathGridSize. The placement grid and the path grid are indexed separately.
    /// </summary>
    public void SetBuildingGridPos(GridIndex TempGrid) {
        m_Data.GridPosIndexForPlace.XIndex = TempGrid.XIndex;
        m_Data.GridPosIndexForPlace.ZIndex = TempGrid.ZIndex;
        m_Data.CenterPos = Building.GetCenterPos(m_Data.GridPosIndexForPlace, m_Data.BuildingGridSize);

        GridIndex BottomLeftGridIndex = new GridIndex(-1, -1);
        BottomLeftGridIndex = MapParser.GetLeftDownGrid(m_Data.PathGridSize, m_Data.CenterPos);
        m_Data.GridPosIndexForPath.XIndex = BottomLeftGridIndex.XIndex;
        m_Data.GridPosIndexForPath.ZIndex = BottomLeftGridIndex.ZIndex;
    }
    /// <summary>
    /// Shifts the corner cell's position by half the footprint minus half a cell. GridCount 3 with
    /// GridSize 2 adds (3 - 1) × 0.5 × 2 = 2 to x and z, and y is flattened to 0.
    /// </summary>
    public static Vector3 GetCenterPos(GridIndex TempIndex, int GridCount)
    {
        float add = (GridCount - 1) * 0.5f * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;
        Vector3 tempPos = GridPlane.GetBuildingGridPosition(TempIndex);
        tempPos.x += add; tempPos.y = 0.0f; tempPos.z += add;
        return tempPos;
    }
    /// <summary>
    /// Every building receives BUILDING_DEATH_BY_ATTACK, so this check keeps only the one that
    /// died.
    /// </summary>
    public void OnDestroyBuilding(GameObject obj) {
        if(obj == null || obj != this.gameObject) {
            return;
        }
        if (m_Data.type == MapBuildingType.Base)
        {
            // The base's death is recorded with its time since video recording started, then
            // broadcast.
            Singleton<FightCommandRecorder>.GetInstance().AddBuildingDeathCommand(Time.time - MonoSceneSingleton<FightManager>.GetInstance().GetStartRecordVideoTime(), m_Data.id);
            Messenger.Broadcast("MAIN_BUILDING_DESTORY");
            Camera.main.GetComponent<CameraShake>().Shake("base_destroy");
        }
        else
        {
            Camera.main.GetComponent<CameraShake>().Shake("building_destroy");
        }

        if (mDestroyedModelGameObject != null)
        {
            mDestroyedModelGameObject.transform.position = this.transform.position;
            mDestroyedModelGameObject.transform.rotation = Quaternion.identity;
            mDestroyedModelGameObject.transform.localScale = Vector3.one;
            mDestroyedModelGameObject.SetActive(true);
        }

        // 教程部分为Barrack的特征模型显示，当特征建筑被毁时通知模块
        if (Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.ShowFight &&
            m_Data.type == MapBuildingType.Barrack)
        {
            Messenger.Broadcast("NOTIFY_BARRACK_DESTROY");
        }
        // Unity destroys the object at the end of the frame, so the effect, sound and reward code
        // below still runs on this component.
        Destroy(this.gameObject);

        PlayDestroyEffect();
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(mDeathAudioClip);

        // 战斗场景
        if (MonoSceneSingleton<SceneConfig>.GetInstance() != null && MonoSceneSingleton<FightManager>.GetInstance() != null &&
            MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight &&
            MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() != FightManagerState.GAME_OVER)
        {
            if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
            {
                ShowSkillPowerEffects();
            }
        }
    }

    /// <summary>
    /// Uses the explosion created by PreLoadResource. The instance removes itself after 3 seconds,
    /// and the field is cleared so it plays once.
    /// </summary>
    void PlayDestroyEffect()
    {
        mExplodeEffectGameObject.transform.position = this.transform.position;
        mExplodeEffectGameObject.transform.rotation = Quaternion.identity;
        mExplodeEffectGameObject.transform.localScale = Vector3.one;
        mExplodeEffectGameObject.SetActive(true);
        Destroy(mExplodeEffectGameObject, 3.0f);
        mExplodeEffectGameObject = null;
    }
    #endregion
    /// <summary>
    /// 设置建筑冰冻表现
    /// </summary>
    /// <param name="frozenModel">冰冻表现</param>
    public void SetFrozenModel(GameObject frozenModel)
    {
        mFrozenModel = frozenModel;
    }

    /// <summary>
    /// 获取冰冻表现
    /// </summary>
    public GameObject GetFrozenModel()
    {
        return mFrozenModel;
    }

    /// <summary>
    /// 预加载爆炸效果以及被破坏后的模型
    /// </summary>
    IEnumerator PreLoadResource()
    {
        // The effect prefab depends on type: bm_base for the base, bm_tower for towers and
        // bm_building for the rest.
        string effectName = "bm_building";
        if(m_Data.type == MapBuildingType.Base)
        {
            effectName = "bm_base";
        }
        else if(m_Data.type == MapBuildingType.Tower)
        {
            effectName = "bm_tower";
        }
        mExplodeEffectGameObject = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Effects/" + effectName)) as GameObject;
        mExplodeEffectGameObject.transform.position = this.transform.position;
        mExplodeEffectGameObject.transform.rotation = Quaternion.identity;
        mExplodeEffectGameObject.transform.localScale = Vector3.one;
        mExplodeEffectGameObject.SetActive(false);

        // A destroyModel of "-1" means no ruin model is created, and OnDestroyBuilding then skips
        // it.
        if(m_Data.destroyModel != "-1")
        {
            mDestroyedModelGameObject = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/" + m_Data.destroyModel)) as GameObject;
            mDestroyedModelGameObject.transform.position = this.transform.position;
            mDestroyedModelGameObject.transform.rotation = Quaternion.identity;
            mDestroyedModelGameObject.transform.localScale = Vector3.one;
            mDestroyedModelGameObject.SetActive(false);
        }

        if (m_Data.SkillPowerReward > 0)
        {
            mSkillPowerEffect = Util.LoadResource<GameObject>("Prefab/UIFight/SkillPowerEffect");
        }

        // The single yield comes after all loading, so the whole body runs synchronously inside
        // StartCoroutine.
        yield return null;
    }

    /// <summary>
    /// 获取被破坏后的表现对象
    /// </summary>
    public GameObject GetDestroyedModelGameObject()
    {
        return mDestroyedModelGameObject;
    }

    /// <summary>
    /// 增加监听, 当建筑处于进入摆放状态时调用
    /// </summary>
    void OnBuildingBeginPending(GameObject obj)
    {
        // Layer 2 is Unity's built-in Ignore Raycast layer. Every building except the pending one
        // moves there, so clicks reach the one being placed.
        if (gameObject.layer != 2)
        {
            mOriginalLayer = gameObject.layer;
        }

        if (gameObject != obj)
        {
            gameObject.layer = 2;
        }
    }

    /// <summary>
    /// 结束建筑的摆放状态
    /// </summary>
    void OnBuildingEndPending()
    {
        // Restores the layer saved in OnBuildingBeginPending. If no begin event was received,
        // mOriginalLayer is still 0, the default layer.
        gameObject.layer = mOriginalLayer;
    }
}
