/*
 * Drives everything drawn around one building: selection arrows, range circles, a footprint grid
 * plane, a countdown bar for building or upgrading, the shared handle (button) panel, the level
 * and name label, dig-result panels, a barrack progress bar and a clickable tip. Start creates the
 * in-world pieces hidden and subscribes to Messenger events. Camera-drag, camera-stretch and
 * building-drag events then re-anchor each screen-space panel over the building through
 * Util.SetAttachmentUIPosition. Update runs the countdown work once per 0.1 s. IsInProgressState
 * both reports whether a timer is running and sends one completion request once server time passes
 * the needed duration, guarded by bSendCompleted. SetAttachmentUIActive(false) followed by
 * SetAttachmentUIActive(true) rebuilds the panels after any state change.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using UnityEngine.UI;
using NetProto;
using System;
/// <summary>
/// Expects a Building component on the same GameObject. Start reads that component, and most
/// methods then dereference BuildingComponent and its data directly.
/// </summary>
public class AttachmentRender : MonoBehaviour
{
    /// <summary>
    /// Summed from Time.deltaTime in Update and set back to zero each time the throttled refresh
    /// runs. Leftover time past the interval is dropped, not carried over.
    /// </summary>
    private float mPassTimeFormLastRefresh = 0;       // 距离上次刷新已经过去的时间
    /// <summary>
    /// Measured in seconds, because it is compared against summed Time.deltaTime.
    /// </summary>
    private float mRenderRefreshInterval = 0.1f;       // 界面刷新，间隔0.1

    /// <summary>
    /// Holds one entry per FlickerObject slot, in the same order, filled by
    /// SaveBuildingOriginalColor. Slots with no object or no renderer get the placeholder
    /// Color(-1,-1,-1) so the indexes stay aligned.
    /// </summary>
    List<Color> BuildingOriginalColor = new List<Color>();
    /// <summary>
    /// Holds the four arrow sprites around the footprint. They are created only when the building
    /// editor allows editing; otherwise the list stays empty and SetBuildingArrowActive loops over
    /// nothing.
    /// </summary>
    List<GameObject> BuildingArrows = new List<GameObject>();
    /// <summary>
    /// Child plane under the building, created hidden by InitGridPanel and re-textured by
    /// RefreshGrids. It stays null when the scene has no GridPlane or the building has no data.
    /// </summary>
    GameObject BuildingGridPanel;
    /// <summary>
    /// Scene-wide grid object found by name in Start. Its local scale divided by the grid cell
    /// counts gives the size of one cell, which InitGridPanel uses.
    /// </summary>
    GameObject SceneGridPanel;   
    /// <summary>
    /// Renderers on these objects are pulsed grey while the building is selected and restored from
    /// BuildingOriginalColor. Null entries are skipped in every loop.
    /// </summary>
    public GameObject[] FlickerObject;
    /// <summary>
    /// This texture and GridRefuseTexture are copied by RefreshGrids into a fresh texture, chosen
    /// by whether the dragged position can be placed.
    /// </summary>
    Texture2D GridAcceptTexture;
    Texture2D GridRefuseTexture;

    /// <summary>
    /// Building whose data drives every decision here: type, CreateableType, timers, grid size and
    /// height offset.
    /// </summary>
    Building BuildingComponent;

    /// <summary>
    /// Set once a completion request has gone out for the current timer, so IsInProgressState does
    /// not resend it on every refresh. Cleared by MarkBuildingCreateCompleted and
    /// MarkBuildingLevelUpCompletedFaild, which lets a failed request be retried.
    /// </summary>
    bool bSendCompleted;
    /// <summary>
    /// Map-editor input for the barrack camp ID. It is created on demand and its text is written
    /// back to BarrackController when the panel is hidden.
    /// </summary>
    GameObject mInputCampIDPanel;
    /// <summary>
    /// Map-editor input for the Quality of a Flag or Snare building. It uses the same prefab as the
    /// camp-ID panel.
    /// </summary>
    GameObject mInputTotemOrPitfallQualityPanel;
    /// <summary>
    /// Range circles for Flag and Snare buildings, created only when the matching range is above
    /// zero. Each is null otherwise, which is why SetAttackRangeEffectActive checks each one.
    /// </summary>
    GameObject mTriggerRangeForPitfall;
    GameObject mEffectRangeForPitfallOrTotem;

    /// <summary>
    /// Tower range circles at the maximum and minimum range. Each exists only when its range is
    /// positive.
    /// </summary>
    GameObject AttackMaxRangeEffect;
    GameObject AttackMinRangeEffect;
    /// <summary>
    /// Points at a panel owned by the BuildingTipUIController singleton. This class only picks,
    /// positions, shows and hides it, and drops the reference when the selected building's UI is
    /// hidden. It is not destroyed here.
    /// </summary>
    GameObject HandlePanel;
    /// <summary>
    /// Label showing level and name. It comes from MapEditor, from BuildingTipUIController, or from
    /// the LevelText child of the handle canvas, depending on the scene.
    /// </summary>
    GameObject NamePanel;
    /// <summary>
    /// Floating countdown bar. RefreshRemainTimeProgress creates it lazily, and it is destroyed as
    /// soon as no timer is running.
    /// </summary>
    GameObject RemainTimeProgress;

    /// <summary>
    /// Reward panel and tip for the TanXianXueHui building's dig. Both are parented under the
    /// handle canvas and positioned above the building.
    /// </summary>
    GameObject mDigEndResourcePanel;
    GameObject mDigEndTipPanel;

    /// <summary>
    /// Fetched in Start only for Barrack buildings. Update and the barrack progress bar read the
    /// generation state from it.
    /// </summary>
    BarrackController mBarrackControllerComponent;
    /// <summary>
    /// Screen-space bar showing hero generation in a barrack. It is created hidden and shown by
    /// RefreshBarrackGenerateProgress in the Fight scene.
    /// </summary>
    GameObject mBarrackGenerateProgress;

    /// <summary>
    /// Canvas named GameObjectHandle that parents every screen-space panel here. Each method that
    /// parents a panel looks it up by name again if it is still null.
    /// </summary>
    GameObject mGameObjectHandleCanvas;

    /// <summary>
    /// Construction-site model shown while a timer runs in the Main scene. GenerateOnBuildingModel
    /// returns early while it exists, so at most one is kept per building.
    /// </summary>
    private GameObject mOnBuildingModel = null;
    private GameObject ShowEffects = null;

    /// <summary>
    /// Created once by JudgeIfNeedShowCanClickTip and then reused, shown and hidden.
    /// </summary>
    private GameObject mShowCanClickTip;

    /// <summary>
    /// Updated through NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE. While false,
    /// SetBarrackGenerateProgressPos leaves the barrack bar where it is.
    /// </summary>
    private bool mRefreshBarrackProgressToggleForUserGuide = true;

    void Start()
    {
        // The public InitBarrackGenerateProgress can run before Start and already find the canvas,
        // so it is only looked up when still missing.
        if(mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }

        // Must be found before InitGridPanel, which returns without building the plane when this
        // is null.
        SceneGridPanel = GameObject.Find("GridPlane");

        // Replaces any Building passed to InitAttachmentRender earlier with the component on this
        // GameObject.
        BuildingComponent = gameObject.GetComponent<Building>();
        // Range circles and the grid plane are built first and hidden. The arrows follow only when
        // the editor allows editing.
        InitAttackRangeEffect(BuildingComponent);
        InitGridPanel(BuildingComponent);

        //Only In building Main UI Occur
        if (Singleton<BuildingEditor>.GetInstance().BuildingCanEdit())
        {
            InitBuildingArrow(BuildingComponent);
        }
        // Loaded here, after InitGridPanel, and only read later by RefreshGrids.
        GridAcceptTexture = Resources.Load<Texture2D>("Textures/GridAccept");
        GridRefuseTexture = Resources.Load<Texture2D>("Textures/GridRefuse");
 

        // If this building is already the selected one when the component starts, its arrows and
        // range circles are shown straight away.
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == gameObject)
        {
            SetBuildingArrowActive(true);
            SetAttackRangeEffectActive(true);
        }

        // The same handler delegates are passed to RemoveListener in OnDestroy. Any added listener
        // must get a matching removal there.
        Messenger.AddListener<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE",OnRefreshBarrackProgressToggle);
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("BUILDING_DRAG", OnBuildingDrag);
        Messenger.AddListener("ShowTipChange", JudgeIfNeedShowCanClickTip);
        // Without data, the type-specific listeners, colour snapshot, barrack lookup, construction
        // model and tip are all skipped. OnDestroy matches this by checking data before removing
        // the type-specific listeners.
        if (BuildingComponent.GetBuildingData() == null)
        {
            return;
        }
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
        {
            Messenger.AddListener("BRARRACK_GENERATE_HERO_CHANGE", OnBarrackGenerateHeroChange);
        }
        // Only a TanXianXueHui outside the map editor listens for the dig end. If the dig has
        // already ended when this building spawns, the tip is shown at once.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor && BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TanXianXueHui)
        {
            Messenger.AddListener("DIG_END", OnDigEnd);
            if (MonoSingleton<MapDataManager>.GetInstance().IsDigEnd())
            {
                ShowDigEndPanel();
            }
        }
        // Taken before the first Update can call FlickerWhenSelected, so the saved colours are the
        // renderers' own.
        SaveBuildingOriginalColor();
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
        {
            mBarrackControllerComponent = gameObject.GetComponent<BarrackController>();
        }

        // 是否有建造中的建筑
        if (IsInProgressState())
        {
            // IsInProgressState can already send the completion request here if server time is
            // past the required duration.
            GenerateOnBuildingModel();
        }

        // Runs once at start; later runs come from the ShowTipChange message and from
        // SetAttachmentUIActive(false).
        JudgeIfNeedShowCanClickTip();
    }

    private void OnRefreshBarrackProgressToggle(bool bToggle)
    {
        mRefreshBarrackProgressToggleForUserGuide = bToggle;
    }

    /// <summary>
    /// Maps CreateableType to a ShowCanClickType; only NeiZhengDaTing, BingYing, XueShiTa,
    /// TieJiangPu and JiuGuan map, and every other type stays None so no tip is shown.
    /// BuildingShowTipJudgeMent then decides from the type, building id and dataId whether the tip
    /// is due. Outside the Main scene the tip is left untouched.
    /// </summary>
    private void JudgeIfNeedShowCanClickTip()
    {
        // 是否在城内
        if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            ShowCanClickType mType = ShowCanClickType.None;

            if(BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.NeiZhengDaTing)
            {
                mType = ShowCanClickType.RsBuilding;
            }

            if(BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.BingYing)
            {
                mType = ShowCanClickType.Barracks;
            }

            if(BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.XueShiTa)
            {
                mType = ShowCanClickType.XueShiTa;
            }

            if(BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TieJiangPu)
            {
                mType = ShowCanClickType.TieJiangPu;
            }

            if(BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.JiuGuan)
            {
                mType = ShowCanClickType.Pub;
            }

            bool bShowTip = false;

            if(mType != ShowCanClickType.None)
            {
                // Only consulted for types that have a tip, so None never reaches the judgement.
                bShowTip = Singleton<BuildingShowTipJudgeMent>.GetInstance().JudgeBuildTipShowOrNot(mType, BuildingComponent.GetBuildingData().id,BuildingComponent.GetBuildingData().dataId);
            }

            if(bShowTip)
            {
                // The tip object is reused across calls. Only the first positive judgement
                // instantiates it.
                if(mShowCanClickTip == null)
                {
                    mShowCanClickTip = UnityEngine.GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip"));
                }
                if(mGameObjectHandleCanvas == null)
                {
                    mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
                }
                // Reparented on every show, in case the canvas reference was found only now.
                mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
                mShowCanClickTip.gameObject.SetActive(true);

                // Tells the tip which building kind it represents.
                mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = mType;
            }
            else
            {
                if(mShowCanClickTip != null)
                {
                    mShowCanClickTip.gameObject.SetActive(false);
                }
            }

            // Runs after both showing and hiding. It returns early when the tip has never been
            // created.
            SetShowCanClickTipTransform();
        }
    }

    /// <summary>
    /// Anchors the tip at 60 percent of the building's heightOffset above its pivot, then passes
    /// half the tip's rect height as the screen offset. Example: heightOffset 10 and rect height 40
    /// give world y plus 6 and an offset of 20.
    /// </summary>
    private void SetShowCanClickTipTransform()
    {
        if(mShowCanClickTip == null)
        {
            return;
        }

        Vector3 tPos = gameObject.transform.position;
        tPos.y += BuildingComponent.GetBuildingData().attackable.heightOffset * 0.6f;

        float heightOffset = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2;
        Util.SetAttachmentUIPosition(mShowCanClickTip, tPos, heightOffset, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Start overwrites this with GetComponent&lt;Building&gt;, so the value only matters for calls
    /// made before Start.
    /// </summary>
    public void InitAttachmentRender(Building TempB)
    {
        BuildingComponent = TempB;
    }
    public void MarkBuildingBeginLevelUP(bool bSuccess)
    {
        if (!bSuccess)
        {
            // With LevelUPTime at 0, the creation branch of IsInProgressState needs LevelUPTime >
            // 0 and fails. The level-up branch needs LevelUPTime > CreateTime, so the building is
            // no longer treated as having a running timer.
            BuildingComponent.GetBuildingData().LevelUPTime = 0;
            //Avoid buildings go to Completed state right after the failure
        }
        // Hiding and showing again makes InitHandlePanel choose a panel variant from the new
        // IsCreatingState and IsInProgressState results.
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }
    public void MarkCancelBuildingLevelUP()
    {
        // Zeroing LevelUPTime ends both timer states the same way a failed start does, before the
        // panels are rebuilt.
        BuildingComponent.GetBuildingData().LevelUPTime = 0;
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }
    public void MarkBuildingLevelUpCompletedFaild()
    {
        // Lets IsInProgressState send the completion request again on the next check where the
        // time has run out.
        bSendCompleted = false;
    }
    public void MarkBuildingCreateCompleted()
    {
        // Ends the timer state and allows future completion requests. The panels are rebuilt only
        // if this building is selected, since only the selected building shows the handle panel.
        BuildingComponent.GetBuildingData().LevelUPTime = 0;
        bSendCompleted = false;
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == gameObject)
        {
            ResetAttachmentUI();
        }
    }
    /// <summary>
    /// Hiding first releases the handle panel and refreshes the countdown. Showing then picks the
    /// panel matching the current state.
    /// </summary>
    public void ResetAttachmentUI()
    {
        SetAttachmentUIActive(false);
        SetAttachmentUIActive(true);
    }

    /// <summary>
    /// Removes the listeners added in Start. The type-specific ones are removed only when the data
    /// still reports that type, which matches the conditions under which they were added.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE",OnRefreshBarrackProgressToggle);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("BUILDING_DRAG", OnBuildingDrag);
        Messenger.RemoveListener("ShowTipChange", JudgeIfNeedShowCanClickTip);

        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
        {
            Messenger.RemoveListener("BRARRACK_GENERATE_HERO_CHANGE", OnBarrackGenerateHeroChange);
        }
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TanXianXueHui)
        {
            Messenger.RemoveListener("DIG_END", OnDigEnd);
        }


        // Only objects this class instantiated are destroyed. HandlePanel and NamePanel belong to
        // other objects and are left alone.
        Destroy(mShowCanClickTip);
        Destroy(mDigEndTipPanel);
        Destroy(mDigEndResourcePanel);

        // Destroy is deferred to the end of the frame in Unity, so the bar is hidden first to
        // vanish immediately.
        if (mBarrackGenerateProgress != null)
        {
            mBarrackGenerateProgress.SetActive(false);
        }

        Destroy(mBarrackGenerateProgress);
        Destroy(mOnBuildingModel);
        Destroy(ShowEffects);
    }

    /// <summary>
    /// Instantiates the reward panel and fills it from MapDataManager's dig end point, then places
    /// it above the building.
    /// </summary>
    void ShowDigObtainResourcePanel()
    {
        mDigEndResourcePanel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DigEndResource"));
        if (mDigEndResourcePanel == null)
            return;

        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }

        mDigEndResourcePanel.transform.SetParent(mGameObjectHandleCanvas.transform);
        // DigEndResource builds its contents from the dig end point held by MapDataManager.
        mDigEndResourcePanel.GetComponent<DigEndResource>().InitPanel(MonoSingleton<MapDataManager>.GetInstance().GetDigEndPoint());

        SetDigEndResourceTransform();
    }

    /// <summary>
    /// Places the dig tip the full heightOffset above the pivot, plus half its rect height as
    /// screen offset. Example: rect height 60 gives an offset of 30.
    /// </summary>
    void SetDigEndTipTransform()
    {
        if (mDigEndTipPanel == null)
            return;

        Vector3 pos = gameObject.transform.position;
        pos.y += BuildingComponent.GetBuildingData().attackable.heightOffset;
        float tHeightOffset = mDigEndTipPanel.GetComponent<RectTransform>().rect.height / 2;
        Util.SetAttachmentUIPosition(mDigEndTipPanel, pos, tHeightOffset, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Uses the same anchoring rule as the dig tip, applied to the reward panel.
    /// </summary>
    void SetDigEndResourceTransform()
    {
        if (mDigEndResourcePanel == null)
            return;

        Vector3 pos = gameObject.transform.position;
        pos.y += BuildingComponent.GetBuildingData().attackable.heightOffset;
        float tHeightOffset = mDigEndResourcePanel.GetComponent<RectTransform>().rect.height / 2;
        Util.SetAttachmentUIPosition(mDigEndResourcePanel, pos, tHeightOffset, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Handles the server reply to a dig collect by decoding the package into
    /// msg_g2c_map_dig_collect. Only on a zero result does it show the reward panel and apply the
    /// returned money. In every case it reports the position, dig time and result to
    /// MapDataManager, updates the server clock from the reply's timestamps and unlocks the screen.
    /// </summary>
    void OnMapDigCollect(object Sender, System.EventArgs Pack)
    {
        msg_g2c_map_dig_collect tInfo = new msg_g2c_map_dig_collect();
        tInfo = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_dig_collect>();

        // 0-操作成功
        if (tInfo.result == 0)
        {
            ShowDigObtainResourcePanel();

            // Sets the money total from the reply, tagged with the map_dig_collect analytics
            // parameter.
            Singleton<PlayerManager>.GetInstance().SetMoney(tInfo.money, FirebaseAnalytics.Param.map_dig_collect, 0);
        }

        // Runs for any result, so MapDataManager sees failures as well as successes.
        MonoSingleton<MapDataManager>.GetInstance().MarkDigCollected(tInfo.pos, tInfo.digtm, tInfo.result);
        Singleton<ServerTimer>.GetInstance().UpdateTime(tInfo.server_timestamps);

        // Unlocked even when the result is non-zero, so a failed reply does not leave the screen
        // locked.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// Hides the handle panel before showing the dig-end tip. SetAttachmentUIActive also refuses to
    /// reopen the panel for this building type once the dig has ended or while digging.
    /// </summary>
    void OnDigEnd()
    {
        if (HandlePanel != null)
        {
            HandlePanel.SetActive(false);
        }

        ShowDigEndPanel();
    }

    /// <summary>
    /// Loads the dig-end tip prefab, parents it under the handle canvas and places it above the
    /// building.
    /// </summary>
    void ShowDigEndPanel()
    {
        mDigEndTipPanel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/DigEndTip"));
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }

        mDigEndTipPanel.transform.SetParent(mGameObjectHandleCanvas.transform);
        SetDigEndTipTransform();
    }

    /// <summary>
    /// Every building receives BUILDING_DRAG. Only the selected one moves the confirm canvas to its
    /// drag grid index, sets the confirm button from IsCanDropDown (last set by RefreshGrids) and
    /// hides its own panels. All buildings hide dig panels and move the countdown bar and tip.
    /// </summary>
    void OnBuildingDrag()
    {
        if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(transform.position, BuildingComponent.GetDragingGridIndex());
            Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmBtnState(BuildingComponent.IsCanDropDown());
            SetAttachmentUIActive(false);
        }
        SetDigPanelActive(false);
        SetRemainTimeProgressPos();
        SetShowCanClickTipTransform();
    }

    /// <summary>
    /// Refreshes the barrack bar's contents from the controller when its generated hero changes.
    /// Nothing happens before the bar exists.
    /// </summary>
    void OnBarrackGenerateHeroChange()
    {
        if (mBarrackGenerateProgress == null)
            return;

        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetPanelInfo(mBarrackControllerComponent);
    }

    /// <summary>
    /// Camera movement shifts every building's screen position, so each screen-space panel is
    /// re-anchored. The selected building places the confirm canvas at its drag index while
    /// dragging, otherwise at its placed index GridPosIndexForPlace.
    /// </summary>
    void OnCameraDrag(object obj)
    {
        if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().transform.position,
                (BuildingComponent.IsDraging()) ? BuildingComponent.GetDragingGridIndex() : BuildingComponent.GetBuildingData().GridPosIndexForPlace);

            SetHandlePanelPos();
            SetNamePanelPos();
            SetInputCampIDPanelPosition();
            SetInputTotemOrPitfallQualityPanelPos();
        }
        SetRemainTimeProgressPos();
        // Dig panels exist only for TanXianXueHui and the barrack bar only for Barrack, so only
        // those types re-anchor them.
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TanXianXueHui)
        {
            SetDigEndTipTransform();
            SetDigEndResourceTransform();
        }
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
        {
            SetBarrackGenerateProgressPos();
        }
        SetShowCanClickTipTransform();
    }

    /// <summary>
    /// Zooming changes screen positions just as dragging does, so it re-anchors the same set of
    /// panels in the same way as OnCameraDrag.
    /// </summary>
    void OnCameraStretch()
    {
        if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            Singleton<BuildingEditor>.GetInstance().SetCreateBuildingConfirmCanvasPos(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().transform.position, (BuildingComponent.IsDraging()) ? BuildingComponent.GetDragingGridIndex() : BuildingComponent.GetBuildingData().GridPosIndexForPlace);
            SetHandlePanelPos();
            SetNamePanelPos();
            SetInputCampIDPanelPosition();
            SetInputTotemOrPitfallQualityPanelPos();
        }
        SetRemainTimeProgressPos();
        if (BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TanXianXueHui)
        {
            SetDigEndTipTransform();
            SetDigEndResourceTransform();
        }
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack)
        {
            SetBarrackGenerateProgressPos();
        }
        SetShowCanClickTipTransform();
    }

    /// <summary>
    /// Records each flicker renderer's material colour once, by index. Reading Renderer.material
    /// gives this renderer its own material instance in Unity, so later colour writes affect only
    /// this building.
    /// </summary>
    void SaveBuildingOriginalColor()
    {
        if (FlickerObject == null)
        {
            return;
        }
        
        for (int DealObj = 0; DealObj < FlickerObject.Length; DealObj++)
        {
            if (FlickerObject[DealObj] == null)
            {
                // A placeholder keeps BuildingOriginalColor index-aligned with FlickerObject when
                // a slot is empty.
                Color NullColor = new Color(-1, -1, -1);
                BuildingOriginalColor.Add(NullColor);
                continue;
            }
            
            Renderer tRender = FlickerObject[DealObj].GetComponent<Renderer>();
            if (tRender != null && tRender.material != null)
            {
                BuildingOriginalColor.Add(tRender.material.color);
            }
            else
            {
                Color NullColor = new Color(-1, -1, -1);
                BuildingOriginalColor.Add(NullColor);
            }
        }
    }
    /// <summary>
    /// Undoes FlickerWhenSelected by writing back the saved colour for each slot. It relies on
    /// BuildingOriginalColor holding one entry per FlickerObject index, as built by
    /// SaveBuildingOriginalColor.
    /// </summary>
    public void SetBuildingColorToOriginal()
    {
        if (FlickerObject == null)
        {
            return;
        }

        for (int DealObj = 0; DealObj < FlickerObject.Length; DealObj++)
        {
            if (FlickerObject[DealObj] == null)
            {
                continue;
            }

            Renderer tRender = FlickerObject[DealObj].GetComponent<Renderer>();
            if (tRender != null && tRender.material != null)
            {
                if (BuildingOriginalColor[DealObj].a >= 0)
                {
                    tRender.material.color = BuildingOriginalColor[DealObj];
                }
            }
        }
    }
    /// <summary>
    /// Creates four arrows just outside the footprint. The half-length is (BuildingGridSize / 2 +
    /// 1) cells times GridSizeForBuilding. Example: size 4 and cell size 1 give 3, so the arrows
    /// sit 3 world units from the centre on each side.
    /// </summary>
    void InitBuildingArrow(Building TempBuildingC)
    {
        if (TempBuildingC.GetBuildingData() == null)
        {
            return;
        }
        Vector3 TempVector3 = new Vector3();
        TempVector3 = Vector3.zero;
        // Inverse of the building's scale, so each arrow keeps world scale one under a scaled
        // parent. Example: parent scale 2 gives local scale 0.5.
        TempVector3.x = 1.0f / gameObject.transform.localScale.x;
        TempVector3.y = 1.0f / gameObject.transform.localScale.y;
        TempVector3.z = 1.0f / gameObject.transform.localScale.z;

        float TempGridHalfLength_World = ((TempBuildingC.GetBuildingData().BuildingGridSize / 2.0f) + 1) * (float)Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding;

        for (int i = 0; i < 4; i++)
        {
            GameObject TempArrow = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/Arrow"), new Vector3(0, 0, 0), Quaternion.identity);
            TempArrow.transform.parent = gameObject.transform;
            // The factor |i-2|-1 gives x multipliers 1, 0, -1, 0, and the factor -(|i-1|-1) gives
            // z multipliers 0, 1, 0, -1. The four arrows land at +x, +z, -x and -z. Each offset is
            // divided by the parent's scale so the world distance stays the half-length.
            TempArrow.transform.localPosition = new Vector3(TempGridHalfLength_World * ((Math.Abs(i - 2) - 1) / gameObject.transform.localScale.x), Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, TempGridHalfLength_World * (-1) * ((Math.Abs(i - 1) - 1) / gameObject.transform.localScale.z));
            // The 90 on x lays the sprite flat. The z angle 90*(i+2) gives 180, 270, 360 and 450
            // degrees, turning each arrow toward its own side.
            TempArrow.transform.localRotation = Quaternion.Euler(90, 0, (90 * (i + 2)));
            TempArrow.transform.localScale = TempVector3;
            TempArrow.SetActive(false);
            BuildingArrows.Add(TempArrow);
        }
    }
    /// <summary>
    /// Builds hidden range circles from one prefab: diameter is range times 2, divided by the
    /// building's scale so the world size matches. Example: range 5 on a building scaled 2 gives
    /// local scale 5 and a world diameter of 10. Each circle lies flat at BuildingGridPlaneYOffset
    /// and is made only when its range is positive.
    /// </summary>
    void InitAttackRangeEffect(Building TempBuildingC)
    {
        Vector3 TempVector = Vector3.zero;
        if (TempBuildingC.GetBuildingData() == null)
        {
            return;
        }

        // 普通有攻击范围建筑
        if (TempBuildingC.GetBuildingData().tower.range > 0)
        {
            TempVector.x = (TempBuildingC.GetBuildingData().tower.range * 2.0f) / gameObject.transform.localScale.x;
            TempVector.y = (TempBuildingC.GetBuildingData().tower.range * 2.0f) / gameObject.transform.localScale.y;
            TempVector.z = (TempBuildingC.GetBuildingData().tower.range * 2.0f) / gameObject.transform.localScale.z;
            AttackMaxRangeEffect = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity);
            AttackMaxRangeEffect.transform.parent = gameObject.transform;
            AttackMaxRangeEffect.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
            AttackMaxRangeEffect.transform.localRotation = Quaternion.Euler(90, 0, 0);
            AttackMaxRangeEffect.transform.localScale = TempVector;
            AttackMaxRangeEffect.SetActive(false);
        }

        if (TempBuildingC.GetBuildingData().tower.minRange > 0)
        {
            TempVector.x = (TempBuildingC.GetBuildingData().tower.minRange * 2.0f) / gameObject.transform.localScale.x;
            TempVector.y = (TempBuildingC.GetBuildingData().tower.minRange * 2.0f) / gameObject.transform.localScale.y;
            TempVector.z = (TempBuildingC.GetBuildingData().tower.minRange * 2.0f) / gameObject.transform.localScale.z;
            AttackMinRangeEffect = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity);
            AttackMinRangeEffect.transform.parent = gameObject.transform;
            AttackMinRangeEffect.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
            AttackMinRangeEffect.transform.localRotation = Quaternion.Euler(90, 0, 0);
            AttackMinRangeEffect.transform.localScale = TempVector;
            AttackMinRangeEffect.SetActive(false);
        }

        // Flag data is read as PitfallBuilding for trigger and effect ranges. Snare data is read
        // as TotemBuilding for its effect range.
        if (TempBuildingC.GetBuildingData().type == MapBuildingType.Flag)
        {
            if ((TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange > 0)
            {
                TempVector.x = ((TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f) / gameObject.transform.localScale.x;
                TempVector.y = ((TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f) / gameObject.transform.localScale.y;
                TempVector.z = ((TempBuildingC.GetBuildingData() as PitfallBuilding).TriggerRange * 2.0f) / gameObject.transform.localScale.z;
                mTriggerRangeForPitfall = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity);
                mTriggerRangeForPitfall.transform.parent = gameObject.transform;
                mTriggerRangeForPitfall.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
                mTriggerRangeForPitfall.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mTriggerRangeForPitfall.transform.localScale = TempVector;
                mTriggerRangeForPitfall.SetActive(false);
            }

            if ((TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange > 0)
            {
                TempVector.x = ((TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f) / gameObject.transform.localScale.x;
                TempVector.y = ((TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f) / gameObject.transform.localScale.y;
                TempVector.z = ((TempBuildingC.GetBuildingData() as PitfallBuilding).EffectRange * 2.0f) / gameObject.transform.localScale.z;
                mEffectRangeForPitfallOrTotem = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity);
                mEffectRangeForPitfallOrTotem.transform.parent = gameObject.transform;
                mEffectRangeForPitfallOrTotem.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
                mEffectRangeForPitfallOrTotem.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mEffectRangeForPitfallOrTotem.transform.localScale = TempVector;
                mEffectRangeForPitfallOrTotem.SetActive(false);
            }
        }
        else if (TempBuildingC.GetBuildingData().type == MapBuildingType.Snare)
        {
            // The Snare circle computes its diameter as EffectRange times 2 and copies it to all
            // three axes.
            if ((TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange > 0)
            {
                TempVector.x = (TempBuildingC.GetBuildingData() as TotemBuilding).EffectRange * 2;
                TempVector.y = TempVector.x;
                TempVector.z = TempVector.x;

                mEffectRangeForPitfallOrTotem = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/AttackRangeEffect"), new Vector3(0, 0, 0), Quaternion.identity);
                mEffectRangeForPitfallOrTotem.transform.parent = gameObject.transform;
                mEffectRangeForPitfallOrTotem.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
                mEffectRangeForPitfallOrTotem.transform.localRotation = Quaternion.Euler(90, 0, 0);
                mEffectRangeForPitfallOrTotem.transform.localScale = TempVector;
                mEffectRangeForPitfallOrTotem.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// 初始化脚下的格子面板
    /// </summary>
    void InitGridPanel(Building TempBuildingC)
    {
        // Needs the scene grid to derive cell size, so no plane is made without it or without
        // building data.
        if (SceneGridPanel == null || TempBuildingC.GetBuildingData() == null)
        {
            return;
        }

        Vector3 TempVector = new Vector3();
        TempVector = Vector3.zero;
        // One cell's width is the scene plane's x scale over its x cell count, times the footprint
        // size. Example: scale 50 over 100 cells is 0.5, so a size-4 footprint is 2 wide.
        TempVector.x = (SceneGridPanel.transform.localScale.x / GridPlane.GetXGridCountForBuilding()) * TempBuildingC.GetBuildingData().BuildingGridSize;
        TempVector.y = TempVector.x;
        TempVector.z = (SceneGridPanel.transform.localScale.z / GridPlane.GetZGridCountForBuilding()) * TempBuildingC.GetBuildingData().BuildingGridSize;

        // Divides by the building's scale only on positive axes, which avoids dividing by zero.
        // Example: width 2 on a building scaled 2 becomes local 1.
        if (gameObject.transform.localScale.x > 0)
        {
            TempVector.x = TempVector.x / gameObject.transform.localScale.x;
        }
        if (gameObject.transform.localScale.y > 0)
        {
            TempVector.y = TempVector.y / gameObject.transform.localScale.y;
        }
        if (gameObject.transform.localScale.z > 0)
        {
            TempVector.z = TempVector.z / gameObject.transform.localScale.z;
        }
        BuildingGridPanel = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/2D/Plane"), new Vector3(0, 0, 0), Quaternion.identity);
        BuildingGridPanel.transform.parent = gameObject.transform;
        BuildingGridPanel.transform.localPosition = new Vector3(0, Singleton<GlobalConfig>.GetInstance().BuildingGridPlaneYOffset, 0);
        BuildingGridPanel.transform.localRotation = Quaternion.Euler(0, 0, 0);
        BuildingGridPanel.transform.localScale = TempVector;
        BuildingGridPanel.SetActive(false);
    }

    void Awake()
    {
    }

    /// <summary>
    /// Flicker runs every frame in the Main scene. Timer and barrack refreshes run only after
    /// mPassTimeFormLastRefresh reaches mRenderRefreshInterval.
    /// </summary>
    void Update()
    {
        // Returns early while no SceneConfig instance exists, before any scene-type check would
        // need it.
        if(MonoSceneSingleton<SceneConfig>.GetInstance() == null)
        {
            return;
        }
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            FlickerWhenSelected();
        }

        // At 60 frames per second the accumulated time crosses 0.1 s about every sixth or seventh
        // frame, and only that frame continues past the return below.
        mPassTimeFormLastRefresh += Time.deltaTime;
        if (mPassTimeFormLastRefresh < mRenderRefreshInterval)
        {
            return;
        }
        mPassTimeFormLastRefresh = 0;
        // Flag and Snare buildings never show a countdown bar.
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare)
        {
            RefreshBuildingRemainTime();
        }
        // The barrack bar is refreshed only in the Fight scene and only while the controller
        // reports a hero being generated.
        if (BuildingComponent != null && BuildingComponent.GetBuildingData() != null && BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack && mBarrackControllerComponent.IsHeroGenerating() && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            RefreshBarrackGenerateProgress();
        }
    }


    /// <summary>
    /// For the selected building, time is shown in the handle panel, and the floating bar is
    /// updated only if it is already visible. Any other building with a running timer gets the
    /// floating bar shown and updated. Once no timer runs, the bar is destroyed.
    /// </summary>
    void RefreshBuildingRemainTime()
    {
        if (IsInProgressState())
        {
            if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
            {
                if (RemainTimeProgress != null && RemainTimeProgress.activeInHierarchy)
                {
                    SetRemainTimeProgressPos();
                    RefreshRemainTimeProgress();
                }
                RefreshRemainTimeProgressInHandlePanel();
            }
            else
            {
                if (RemainTimeProgress != null && !RemainTimeProgress.activeInHierarchy)
                {
                    SetRemainTimeProgressPos();
                    RemainTimeProgress.SetActive(true);
                }
                RefreshRemainTimeProgress();
            }
        }
        else
        {
            if (RemainTimeProgress != null)
            {
                Destroy(RemainTimeProgress);
                Destroy(ShowEffects);
            }
        }
    }

    /// <summary>
    /// Negative remaining time is clamped to 0, then converted to whole seconds rounding up for the
    /// diamond cost. Example: 1500 gives 1.5, which rounds up to 2 seconds. HandlePanel is used
    /// directly; the only caller checks it first.
    /// </summary>
    private void RefreshDiamondNum(int RemainTime)
    {
        RemainTime = RemainTime <= 0 ? 0 : RemainTime;
        HandlePanel.GetComponent<HandleButtonControl>().UpdateDiamont(Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(RemainTime / 1000.0f), SourceType.Time));
    }

    /// <summary>
    /// Replaces each flicker material's colour with a grey of brightness (sin(pi*t)+1)/2*0.5+0.4,
    /// ranging from 0.4 to 0.9 with a 2-second period. Example: t = 0.5 gives 0.9 and t = 1.5 gives
    /// 0.4. Runs only for the selected building while the create-confirm canvas is closed.
    /// </summary>
    void FlickerWhenSelected()
    {
        if ((FlickerObject == null))
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != gameObject)
        {
            return;
        }
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        
        Color TempColor = new Color(1f, 1f, 1f, 1);
        float ColorVal = (float)(Math.Sin(Math.PI * Time.time) + 1) / 2 * 0.5f + 0.4f;
        TempColor.r *= ColorVal;
        TempColor.g *= ColorVal;
        TempColor.b *= ColorVal;
        for (int DealObj = 0; DealObj < FlickerObject.Length; DealObj++)
        {
            if (FlickerObject[DealObj] == null)
            {
                continue;
            }
            
            Renderer tRender = FlickerObject[DealObj].GetComponent<Renderer>();
            if (tRender != null && tRender.material != null)
            {
                tRender.material.color = TempColor;
            }
        }
    }

    /// <summary>
    /// Sends the level-up or creation completion request with the player's guid and building id. In
    /// the map editor and the two king-defense modes nothing is sent, yet the caller has already
    /// set bSendCompleted, so no request goes out for that timer.
    /// </summary>
    void NetLevelUPCompleted()
    {      
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }


        msg_c2g_building_levelup_completed NewProto = new msg_c2g_building_levelup_completed();
        NewProto.guid = Singleton<PlayerManager>.GetInstance().guid;
        NewProto.buildId = (uint)BuildingComponent.GetBuildingData().id;
        NetController.Send(10108, NewProto, true);
    }

    /// <summary>
    /// A positive LevelUPTime equal to CreateTime marks the first construction; a level-up instead
    /// has LevelUPTime greater than CreateTime. Unlike IsInProgressState, this has no side effects.
    /// </summary>
    bool IsCreatingState()
    {
        if (BuildingComponent == null || BuildingComponent.GetBuildingData() == null)
        {
            return false;
        }
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return false;
        }
        if (BuildingComponent.GetBuildingData().LevelUPTime > 0 && BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The level-up branch (LevelUPTime &gt; CreateTime) and the creation branch (LevelUPTime ==
    /// CreateTime &gt; 0) both return true while the data keeps those values. When server time
    /// minus the start exceeds the needed time, the completion request is sent once. Example: start
    /// 5000, need 3000, server 8500 gives 3500 &gt; 3000, so it sends. Callers such as
    /// SetRemainTimeProgressPos can trigger this send.
    /// </summary>
    bool IsInProgressState()
    {
        if (BuildingComponent == null || BuildingComponent.GetBuildingData() == null)
        {
            return false;
        }
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return false;
        }
        if (BuildingComponent.GetBuildingData().LevelUPTime > BuildingComponent.GetBuildingData().CreateTime)
        {
            if (bSendCompleted == false)
            {
                // Checked first so the difference below is only taken when server time is past the
                // start.
                if (Singleton<ServerTimer>.GetInstance().GetServerTime() > BuildingComponent.GetBuildingData().LevelUPTime)
                {
                    if (Singleton<ServerTimer>.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().LevelUPTime > (ulong)BuildingComponent.GetBuildingData().NeedTimeForLevelUP)
                    {
                        bSendCompleted = true;
                        NetLevelUPCompleted();
                    }
                }
            }
            // Still true after the request has been sent. It turns false only when LevelUPTime is
            // changed, for example zeroed by MarkBuildingCreateCompleted.
            return true;
        }
        else if (BuildingComponent.GetBuildingData().LevelUPTime > 0 && BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime)
        {
            if (bSendCompleted == false)
            {
                if (Singleton<ServerTimer>.GetInstance().GetServerTime() > BuildingComponent.GetBuildingData().CreateTime)
                {
                    if (Singleton<ServerTimer>.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().CreateTime > (ulong)BuildingComponent.GetBuildingData().NeedTimeForCreate)
                    {
                        bSendCompleted = true;
                        NetLevelUPCompleted();
                    }
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Anchors the barrack bar at the building's pivot with no height offset. It is skipped while
    /// the guide toggle is off.
    /// </summary>
    void SetBarrackGenerateProgressPos()
    {
        if (!mRefreshBarrackProgressToggleForUserGuide)
        {
            return;
        }

        if (mBarrackGenerateProgress == null)
            return;

        Vector3 tPos = gameObject.transform.position;
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        Util.SetAttachmentUIPosition(mBarrackGenerateProgress, tPos, 0, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Places the countdown bar heightOffset above the pivot, offset by half its rect height, plus
    /// 65 more when show is true and this is the selected building. Example: rect height 30 gives
    /// 15, or 80 when selected. The IsInProgressState check can also send the completion request.
    /// </summary>
    void SetRemainTimeProgressPos(bool show = true)
    {
        if (!IsInProgressState() || RemainTimeProgress == null)
        {
            return;
        }
        Vector3 tPos = gameObject.transform.position;
        tPos.y += BuildingComponent.GetBuildingData().attackable.heightOffset;
        float tHeightOffset = RemainTimeProgress.GetComponent<RectTransform>().rect.height / 2;

        if (show)
        {
            tHeightOffset += (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding()) ? 65 : 0;
        }
        Util.SetAttachmentUIPosition(RemainTimeProgress, tPos, tHeightOffset, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Fills the handle panel's TimeSlider, ProgressText, diamond cost and TimeImage from one
    /// GetRemainTimeProgress call. Each child is optional and is skipped if missing.
    /// </summary>
    void RefreshRemainTimeProgressInHandlePanel()
    {
        if (HandlePanel == null)
        {
            return;
        }

        Transform tTemp = HandlePanel.transform.FindChild("TimeSlider");
        int Remain = 0;
        float fProgress = GetRemainTimeProgress(out Remain);
        if (tTemp != null)
        {
            tTemp.gameObject.GetComponent<Slider>().value = fProgress;
        }
        Transform tTempText = HandlePanel.transform.FindChild("ProgressText");
        if (tTempText != null)
        {
            tTempText.gameObject.GetComponent<Text>().text = FormatTimeStr(Remain);
        }
        RefreshDiamondNum(Remain);

        Transform tTempImage = HandlePanel.transform.FindChild("TimeImage");
        if (tTempImage != null)
        {
            SetRemainTimeProgressIcon(tTempImage.gameObject);
        }
    }

    /// <summary>
    /// The creation sprite is used when LevelUPTime equals a positive CreateTime, and the level-up
    /// sprite for any other positive LevelUPTime. With LevelUPTime at 0 the image is left as it
    /// was.
    /// </summary>
    void SetRemainTimeProgressIcon(GameObject TempImage)
    {
        if (BuildingComponent.GetBuildingData().CreateTime == BuildingComponent.GetBuildingData().LevelUPTime && BuildingComponent.GetBuildingData().LevelUPTime > 0)
        {
            TempImage.GetComponent<Image>().sprite = Util.LoadResource<Sprite>("Textures/jz-cz01");
        }
        else if (BuildingComponent.GetBuildingData().LevelUPTime > 0)
        {
            TempImage.GetComponent<Image>().sprite = Util.LoadResource<Sprite>("Textures/jz-jz01");
        }
    }

    /// <summary>
    /// Creates the barrack bar under the handle canvas with identity-like local transform, fills it
    /// from the controller and positions it, then hides it. RefreshBarrackGenerateProgress shows it
    /// later.
    /// </summary>
    public void InitBarrackGenerateProgress(BarrackController barrackController)
    {
        mBarrackGenerateProgress = UnityEngine.GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BarrackGenerateProgress"));
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }
        mBarrackGenerateProgress.transform.SetParent(mGameObjectHandleCanvas.transform);
        mBarrackGenerateProgress.transform.localScale = Vector3.one;
        mBarrackGenerateProgress.transform.localRotation = new Quaternion(0, 0, 0, 0);
        mBarrackGenerateProgress.transform.localPosition = Vector3.zero;
        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetPanelInfo(barrackController);

        SetBarrackGenerateProgressPos();

        mBarrackGenerateProgress.SetActive(false);
    }
    
    /// <summary>
    /// Creates the bar on first use, shows it, re-anchors it and pushes the controller's fraction.
    /// The percentage text truncates. Example: 0.456 gives "45%".
    /// </summary>
    void RefreshBarrackGenerateProgress()
    {
        if(mBarrackGenerateProgress == null)
        {
            InitBarrackGenerateProgress(mBarrackControllerComponent);
        }

        if(mBarrackGenerateProgress == null)
        {
            return;
        }

        if(!mBarrackGenerateProgress.activeSelf)
        {
            mBarrackGenerateProgress.SetActive(true);
        }

        SetBarrackGenerateProgressPos();

        float tGAGProgress = mBarrackControllerComponent.GetCurrentGeneratePercentage();
        string tGAPercent = ((int)(mBarrackControllerComponent.GetCurrentGeneratePercentage() * 100)).ToString() + "%";
        mBarrackGenerateProgress.GetComponent<BarrackGenerateProgress>().SetProgress(tGAGProgress,tGAPercent);
    }

    /// <summary>
    /// King-defense modes draw no bar, and Flag or Snare hide any existing one. Otherwise the bar
    /// is created lazily under the handle canvas with its icon and position set, then its slider
    /// and Slider/Fill Area/Text label are updated.
    /// </summary>
    void RefreshRemainTimeProgress()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            if (RemainTimeProgress != null)
            {
                RemainTimeProgress.SetActive(false);
            }
            return;
        }
        GameObject MyControl = null;

        if (RemainTimeProgress == null)
        {
            RemainTimeProgress = UnityEngine.GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RemainTime"));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            MyControl = RemainTimeProgress.transform.Find("Slider").gameObject;
            // Starts at zero; the value is written again from GetRemainTimeProgress further down
            // in the same call.
            MyControl.GetComponent<Slider>().value = 0;
            RemainTimeProgress.transform.SetParent(mGameObjectHandleCanvas.transform);
            RemainTimeProgress.transform.localScale = Vector3.one;
            RemainTimeProgress.transform.localRotation = new Quaternion(0, 0, 0, 0);
            RemainTimeProgress.transform.localPosition = Vector3.zero;

            Transform tTempImage = RemainTimeProgress.transform.Find("Image");
            if (tTempImage != null)
            {
                SetRemainTimeProgressIcon(tTempImage.gameObject);
            }
            SetRemainTimeProgressPos();
        }

        MyControl = RemainTimeProgress.transform.Find("Slider").gameObject;

        int Remain = 0;
        MyControl.GetComponent<Slider>().value = GetRemainTimeProgress(out Remain);
        GameObject MyControlText = MyControl.transform.Find("Fill Area").gameObject.transform.Find("Text").gameObject;
        MyControlText.GetComponent<Text>().text = FormatTimeStr(Remain);
    }

    /// <summary>
    /// Treats the input as milliseconds: 10000 ticks make one millisecond for TimeSpan. Adding 999
    /// rounds up to the next whole second, because TimeSpan.Seconds truncates. Example: 1500
    /// becomes 2499, giving 00:00:02. Hours include whole days, so 90000000 gives 25:00:00.
    /// </summary>
    public static string FormatTimeStr(int Millionsecond)
    {
        Millionsecond += 999;
        // Negative input, including leftovers after adding 999 such as -5000 + 999, is clamped to
        // zero and prints 00:00:00.
        Millionsecond = Millionsecond <= 0 ? 0 : Millionsecond;
        TimeSpan NeedShow = new TimeSpan(10000L * Millionsecond);
        int Hour = NeedShow.Days * 24 + NeedShow.Hours;
        int Minutes = NeedShow.Minutes;
        int Seconds = NeedShow.Seconds;
        string TimeDes = null;

        // Each field is padded to two digits only below 10. Hours above 99 print with as many
        // digits as they have.
        if (Hour > 9)
        {
            TimeDes = TimeDes + Hour.ToString() + ":";
        }
        else
        {
            TimeDes = TimeDes + "0" + Hour.ToString() + ":";
        }
        if (Minutes > 9)
        {
            TimeDes = TimeDes + Minutes.ToString() + ":";
        }
        else
        {
            TimeDes = TimeDes + "0" + Minutes.ToString() + ":";
        }
        if (Seconds > 9)
        {
            TimeDes += Seconds.ToString();
        }
        else
        {
            TimeDes = TimeDes + "0" + Seconds.ToString();
        }
        return TimeDes;
    }

    /// <summary>
    /// Returns the completed fraction and sets Remain to needed time minus elapsed time. Example:
    /// NeedTimeForLevelUP 10000 with 2500 elapsed gives Remain 7500 and progress 0.25. After the
    /// duration, Remain goes negative and progress passes 1, which the display code clamps.
    /// </summary>
    float GetRemainTimeProgress(out int Remain)
    {
        //Building Levelup
        if (BuildingComponent.GetBuildingData().LevelUPTime > BuildingComponent.GetBuildingData().CreateTime)
        {
            // While server time is still before the start, or when neither timer shape matches,
            // the code falls through to Remain 0 and progress 1.
            if (Singleton<ServerTimer>.GetInstance().GetServerTime() >= BuildingComponent.GetBuildingData().LevelUPTime)
            {
                int PassTime = (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().LevelUPTime);
                Remain = BuildingComponent.GetBuildingData().NeedTimeForLevelUP - PassTime;
                return 1 - (Remain * 1.0f) / ((float)BuildingComponent.GetBuildingData().NeedTimeForLevelUP);
            }
        }
        //Building Create
        else if (BuildingComponent.GetBuildingData().LevelUPTime == BuildingComponent.GetBuildingData().CreateTime)
        {
            if (Singleton<ServerTimer>.GetInstance().GetServerTime() >= BuildingComponent.GetBuildingData().CreateTime)
            {
                Remain = BuildingComponent.GetBuildingData().NeedTimeForCreate - (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() - BuildingComponent.GetBuildingData().CreateTime);
                return 1 - (Remain * 1.0f) / ((float)BuildingComponent.GetBuildingData().NeedTimeForCreate);
            }
        }
        Remain = 0;
        return 1.0f;
    }

    /// <summary>
    /// Arrows stay hidden in the listed Fight detect modes, and for Obstacle buildings in the Main
    /// scene. Otherwise every arrow created by InitBuildingArrow is set to bActive.
    /// </summary>
    public void SetBuildingArrowActive(bool bActive)
    {
        if ((MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight))
        {
            if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP)
            {
                return;
            }
        }

        if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            if(BuildingComponent != null)
            {
                if(BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
                {
                    return;
                }
            }
        }

        for (int i = 0; i < BuildingArrows.Count; i++)
        {
            BuildingArrows[i].SetActive(bActive);
        }
    }

    /// <summary>
    /// Each circle exists only when its range was positive at start, so each one is null-checked.
    /// </summary>
    public void SetAttackRangeEffectActive(bool bActive)
    {
        if (AttackMaxRangeEffect != null)
        {
            AttackMaxRangeEffect.SetActive(bActive);
        }
        if (AttackMinRangeEffect != null)
        {
            AttackMinRangeEffect.SetActive(bActive);
        }
        if (mTriggerRangeForPitfall != null)
        {
            mTriggerRangeForPitfall.SetActive(bActive);
        }
        if (mEffectRangeForPitfallOrTotem != null)
        {
            mEffectRangeForPitfallOrTotem.SetActive(bActive);
        }
    }
    /// <summary>
    /// Assumes InitGridPanel created the plane; that needs a GridPlane in the scene and building
    /// data.
    /// </summary>
    public void SetGridsActive(bool bActive)
    {
        BuildingGridPanel.SetActive(bActive);
    }

    /// <summary>
    /// 设置點圖建筑ID Panel的位置
    /// </summary>
    void SetInputCampIDPanelPosition()
    {
        if (mInputCampIDPanel == null)
        {
            return;
        }

        Vector3 tPos = gameObject.transform.position;
        // Sits heightOffset below the pivot, the opposite side from the name panel, so the two do
        // not cover each other.
        tPos.y -= BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(mInputCampIDPanel, tPos, 0, mGameObjectHandleCanvas);
    }

    void SetInputTotemOrPitfallQualityPanelPos()
    {
        if (mInputTotemOrPitfallQualityPanel == null)
        {
            return;
        }

        Vector3 tPos = gameObject.transform.position;
        // Uses the same below-pivot anchoring as the camp-ID panel, since both come from one
        // prefab.
        tPos.y -= BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(mInputTotemOrPitfallQualityPanel, tPos, 0, mGameObjectHandleCanvas);
    }

    void SetNamePanelPos()
    {
        if (NamePanel == null)
        {
            return;
        }

        // Anchored heightOffset above the pivot with no extra screen offset.
        Vector3 tPos = gameObject.transform.position;
        tPos.y += BuildingComponent.GetBuildingData().attackable.heightOffset;
        Util.SetAttachmentUIPosition(NamePanel, tPos, 0, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// The screen offset comes from the triggerTable yoffset column for Snare and Flag, and from
    /// the buildingsTable yoffset column for the listed building types; any other type gets 0. The
    /// panel anchors to the grid position GridPosIndexForPlace, not the transform, so it stays at
    /// the placed spot while the model is dragged.
    /// </summary>
    public void SetHandlePanelPos()
    {
        if (HandlePanel == null)
        {
            return;
        }

        float tHeightOffset = 0;
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Snare ||
            BuildingComponent.GetBuildingData().type == MapBuildingType.Flag)
        {
            tHeightOffset = Singleton<TableDataManager>.GetInstance().triggerTable.GetFloat(BuildingComponent.GetBuildingData().dataId, "yoffset");
        }
        else if (BuildingComponent.GetBuildingData().type == MapBuildingType.NormalBuilding ||
                BuildingComponent.GetBuildingData().type == MapBuildingType.Base ||
                BuildingComponent.GetBuildingData().type == MapBuildingType.Tower ||
                BuildingComponent.GetBuildingData().type == MapBuildingType.Barrack ||
                BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
        {
            tHeightOffset = Singleton<TableDataManager>.GetInstance().buildingsTable.GetFloat(BuildingComponent.GetBuildingData().dataId, "yoffset");
        }
        Util.SetAttachmentUIPosition(HandlePanel, GridPlane.GetBuildingGridPosition(BuildingComponent.GetBuildingData().GridPosIndexForPlace), tHeightOffset, mGameObjectHandleCanvas);
    }

    /// <summary>
    /// Picks which shared handle panel to show. Flag and Snare are checked first, then
    /// IsCreatingState, then IsInProgressState, then the idle state. The creation check must come
    /// before the progress check, because IsInProgressState also returns true during creation. A
    /// negative second entry in the level array picks the variant with one fewer button.
    /// </summary>
    void InitHandlePanel()
    {
        //Just in Map State or Main City State
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }
        
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
            {
                return;
            }
        }
        
        int DataID = BuildingComponent.GetBuildingData().dataId;
        int[] baselvl = null;

        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {

            // Flag and Snare read their level array from the triggerTable funcbuildinglv column;
            // everything else reads the buildingsTable baselvl column.
            baselvl = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(DataID, "funcbuildinglv");
        }
        else
        {
            baselvl = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(DataID, "baselvl");
        }

        UIMain uiMainCanvas = MonoSceneSingleton<UIMain>.GetInstance();
        //The building is Trap or Totem
        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            if (baselvl[1] < 0)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TrapTotemPanelTwoButton;               
            }
            else
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TrapTotemPanelThreeButton;               
            }
        }
        //Building In Creating State
        else if (IsCreatingState())
        {
            if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;             
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
            }
            else
            {
                MapBuildingCreateableType CreateType = BuildingComponent.GetBuildingData().CreateableType;
                switch (CreateType)
                {
                    // JiuGuan and LongXue set nothing while creating, so HandlePanel keeps
                    // whatever reference it had.
                    case MapBuildingCreateableType.JiuGuan:
                        {
                        }
                        break;
                    case MapBuildingCreateableType.HuiTuShi:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.TanXianXueHui:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.XueShiTa:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.TieJiangPu:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.NeiZhengDaTing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.QiShiDaTing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.BingYing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.EXCHEQUER:
                    case MapBuildingCreateableType.TIMBER_LIBRARY:
                    case MapBuildingCreateableType.STONE_STOREHOUSE:
                    case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.LongXue:
                        {
                        }
                        break;
                }
            }
        }
        //Building In Completed State And Is In Progress
        else if (IsInProgressState())
        {
            if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
            }
            else
            {
                MapBuildingCreateableType CreateType = BuildingComponent.GetBuildingData().CreateableType;
                switch (CreateType)
                {
                    case MapBuildingCreateableType.JiuGuan:
                        break;
                    case MapBuildingCreateableType.HuiTuShi:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.TanXianXueHui:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.XueShiTa:
                        {
                            // During a level-up, XueShiTa, TieJiangPu, NeiZhengDaTing, QiShiDaTing
                            // and BingYing get the four-button panel. The other types get the
                            // three-button one.
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().FourButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.TieJiangPu:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().FourButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.NeiZhengDaTing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().FourButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.QiShiDaTing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().FourButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.BingYing:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().FourButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.EXCHEQUER:
                    case MapBuildingCreateableType.TIMBER_LIBRARY:
                    case MapBuildingCreateableType.STONE_STOREHOUSE:
                    case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonLevelUP;
                        }
                        break;
                    case MapBuildingCreateableType.LongXue:
                        break;
                }
            }
        }
        else
        {
            //Normal Building In Modling State
            if (BuildingComponent.GetBuildingData().type == MapBuildingType.Base)
            {
                if (baselvl[1] < 0)
                {
                    HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalBase;
                }
                else
                {
                    HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormalBase;
                }
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Tower)
            {
                if (baselvl[1] < 0)
                {
                    HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonInfo;
                }
                else
                {
                    HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalLU;
                }
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonInfo;
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.NotBuild)
            {
                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalZM;
            }
            else if (BuildingComponent.GetBuildingData().type == MapBuildingType.Obstacle)
            {
                // Obstacles get no handle panel in the king-defense modes.
                if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                    MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    return;
                }

                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonDel;

                // The remove button's sprite depends on the value
                // GetHighestTwoBitOfNormalBuildingID returns for the dataId.
                if (Util.GetHighestTwoBitOfNormalBuildingID(BuildingComponent.GetBuildingData().dataId) == 90)
                {
                    HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.spriteName = "button_main_tree_01";
                }
                else
                {
                    HandlePanel.GetComponent<HandleButtonControl>().ObstacleRemoveImg.spriteName = "button_main_stone_01";
                }
            }
            else
            {
                MapBuildingCreateableType CreateType = BuildingComponent.GetBuildingData().CreateableType;
                switch (CreateType)
                {
                    case MapBuildingCreateableType.JiuGuan:
                        {
                            HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonPub;
                        }
                        break;
                    case MapBuildingCreateableType.HuiTuShi:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalLU;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.TanXianXueHui:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalLU;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.XueShiTa:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormal;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.TieJiangPu:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormal;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.NeiZhengDaTing:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormal;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.QiShiDaTing:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormal;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.BingYing:
                        {
                            // In king-defense modes a barrack gets its own one-button panel
                            // whatever its level array holds.
                            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonKingDefBarracks;
                            }
                            else if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormal;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().ThreeButtonNormal;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.EXCHEQUER:
                    case MapBuildingCreateableType.TIMBER_LIBRARY:
                    case MapBuildingCreateableType.STONE_STOREHOUSE:
                    case MapBuildingCreateableType.CRYSTAL_LIBRARY:
                        {
                            if (baselvl[1] < 0)
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().OneButtonInfo;
                            }
                            else
                            {
                                HandlePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().TwoButtonNormalLU;
                            }
                        }
                        break;
                    case MapBuildingCreateableType.LongXue:
                        {
                        }
                        break;
                }
            }
        }
        // Moving the panel to first sibling makes Unity UI draw it behind the other children of
        // its parent.
        if (HandlePanel != null)
        {
            HandlePanel.transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// Created once from the map-editor prefab. ProcessCampID(true) then fills the input from the
    /// barrack's current camp ID.
    /// </summary>
    void InitInputCampIDPanel()
    {
        if(mInputCampIDPanel == null)
        {
            mInputCampIDPanel = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/campIDInput.prefab"));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            mInputCampIDPanel.transform.SetParent(mGameObjectHandleCanvas.transform);
            ProcessCampID(true);
        }
    }
    /// <summary>
    /// Reuses the camp-ID prefab. ProcessTotemOrPitfallQuality(true) fills the input with the trap
    /// or statue Quality.
    /// </summary>
    void InitInputTotemOrPitfallQualityPanel()
    {
        if (mInputTotemOrPitfallQualityPanel == null)
        {
            mInputTotemOrPitfallQualityPanel = GameObject.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/campIDInput.prefab"));
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            mInputTotemOrPitfallQualityPanel.transform.SetParent(mGameObjectHandleCanvas.transform);
            ProcessTotemOrPitfallQuality(true);
        }
    }

    /// <summary>
    /// The map editor always takes MapEditor's panel. Elsewhere a missing reference is filled from
    /// BuildingTipUIController in Main or from the canvas's LevelText child in Fight. The label
    /// shows "Lv." plus LevelNum, left blank for Obstacle and JiuGuan, and the NameText child shows
    /// Name.
    /// </summary>
    void InitNamePanel()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            NamePanel = Singleton<MapEditor>.GetInstance().NamePanel;
        }
        else if (NamePanel == null)
        {
            //Connect to the exist prefab
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
            {
                NamePanel = MonoSceneSingleton<BuildingTipUIController>.GetInstance().NamePanel;                
            }
            else if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
            {
                GameObject tGameObjectHandle = GameObject.Find("GameObjectHandle");
                if (tGameObjectHandle != null)
                {
                    NamePanel = tGameObjectHandle.transform.FindChild("LevelText").gameObject;
                }

            }
        }

        if (NamePanel == null)
        {
            return;
        }

       

        int DataID = BuildingComponent.GetBuildingData().dataId;
       

        if (BuildingComponent.GetBuildingData().type != MapBuildingType.Obstacle && BuildingComponent.GetBuildingData().CreateableType != MapBuildingCreateableType.JiuGuan)
        {
            NamePanel.GetComponent<Text>().text = "Lv."+BuildingComponent.GetBuildingData().LevelNum.ToString();
        }
        else
        {
            NamePanel.GetComponent<Text>().text = string.Empty;
        }
        ((Transform)NamePanel.transform.FindChild("NameText")).gameObject.GetComponent<Text>().text = BuildingComponent.GetBuildingData().Name;

    }

    /// <summary>
    /// After Unity destroys the object, the field compares equal to null, so
    /// RefreshRemainTimeProgress will build a new bar on the next call.
    /// </summary>
    public void DestroyRemainTimeProgress()
    {
        if (RemainTimeProgress != null)
        {
            Destroy(RemainTimeProgress);
        }
    }


    /// <summary>
    /// Toggles both dig panels and re-anchors each one when it is shown.
    /// </summary>
    public void SetDigPanelActive(bool active)
    {
        if (mDigEndResourcePanel != null)
        {
            mDigEndResourcePanel.SetActive(active);

            if (active)
            {
                SetDigEndResourceTransform();
            }
        }
        if (mDigEndTipPanel != null)
        {
            mDigEndTipPanel.SetActive(active);

            if (active)
            {
                SetDigEndTipTransform();
            }
        }
    }

    /// <summary>
    /// With true, the panel's InputField shows the barrack's camp ID. With false, the text is
    /// written back, empty text becomes 0, and non-numeric text makes int.Parse throw.
    /// </summary>
    private void ProcessCampID(bool campIDPanelActive)
    {
        if (mInputCampIDPanel != null)
        {
            if (campIDPanelActive)
            {
                ((Transform)mInputCampIDPanel.transform.FindChild("InputField")).gameObject.GetComponent<InputField>().text = gameObject.GetComponent<BarrackController>().GetCampID().ToString();
            }
            else
            {
                string tInputString = ((Transform)mInputCampIDPanel.transform.FindChild("InputField")).gameObject.GetComponent<InputField>().text;
                if (tInputString != string.Empty)
                {
                    gameObject.GetComponent<BarrackController>().SetCampID(int.Parse(tInputString));
                }
                else
                {
                    gameObject.GetComponent<BarrackController>().SetCampID(0);
                }
            }
        }
    }

    /// <summary>
    /// Same read and write rule as ProcessCampID, applied to the Quality field of the building data
    /// viewed as TrapAndStatueBase.
    /// </summary>
    private void ProcessTotemOrPitfallQuality(bool inputTotemOrPitfallQualityPanelActive)
    {
        if (mInputTotemOrPitfallQualityPanel != null)
        {
            if (inputTotemOrPitfallQualityPanelActive)
            {
                ((Transform)mInputTotemOrPitfallQualityPanel.transform.FindChild("InputField")).gameObject.GetComponent<InputField>().text = (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality.ToString();
            }
            else
            {
                string tInputString = ((Transform)mInputTotemOrPitfallQualityPanel.transform.FindChild("InputField")).gameObject.GetComponent<InputField>().text;
                if (tInputString != string.Empty)
                {
                    (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality = int.Parse(tInputString);
                }
                else
                {
                    (gameObject.GetComponent<Building>().GetBuildingData() as TrapAndStatueBase).Quality = 0;
                }
            }
        }
    }

    /// <summary>
    /// Active only in the map editor for barracks. The input is committed through ProcessCampID
    /// before the panel is hidden, and the panel is hidden only for the selected building. It opens
    /// only while the create-confirm canvas is closed.
    /// </summary>
    void SetInputCampIDPanelActive(bool active)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
        {
            return;
        }
        if (BuildingComponent.GetBuildingData().type != MapBuildingType.Barrack)
        {
            return;
        }

        ProcessCampID(active);

        if (active == false)
        {
            if (mInputCampIDPanel != null)
            {
                if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
                {
                    mInputCampIDPanel.SetActive(active);
                }
            }
        }
        if (active == false)
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        InitInputCampIDPanel();
        SetInputCampIDPanelPosition();
        if (mInputCampIDPanel != null)
        {
            mInputCampIDPanel.SetActive(active);
        }
    }

    /// <summary>
    /// Same flow as the camp-ID panel, for Flag and Snare buildings in the map editor.
    /// </summary>
    void SetInputTotemOrPitfallQualityPanelActive(bool active)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
        {
            return;
        }
        if (BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare)
        {
            return;
        }

        ProcessTotemOrPitfallQuality(active);

        if (active == false)
        {
            if (mInputTotemOrPitfallQualityPanel != null)
            {
                if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
                {
                    mInputTotemOrPitfallQualityPanel.SetActive(active);
                }
            }
        }
        if (active == false)
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        InitInputTotemOrPitfallQualityPanel();
        SetInputTotemOrPitfallQualityPanelPos();
        if (mInputTotemOrPitfallQualityPanel != null)
        {
            mInputTotemOrPitfallQualityPanel.SetActive(active);
        }
    }
    public GameObject GetInputCampIDPanel()
    {
        return mInputCampIDPanel;
    }

    public GameObject GetInputTotemOrPitfallQualityPanel()
    {
        return mInputTotemOrPitfallQualityPanel;
    }

    /// <summary>
    /// Hiding puts the tip back through JudgeIfNeedShowCanClickTip; for the selected building it
    /// also hides and releases the handle panel and hands the countdown back to the floating bar.
    /// Showing is skipped while the create-confirm canvas is open, or while a TanXianXueHui outside
    /// the editor is digging or done. Otherwise it picks and places the handle panel, refreshes
    /// both countdown displays and shows the panel.
    /// </summary>
    public void SetAttachmentUIActive(bool bActive)
    {
        SetInputCampIDPanelActive(bActive);
        SetInputTotemOrPitfallQualityPanelActive(bActive);
        SetHandleNamePanelActive(bActive);
        if (bActive)
        {
            if(mShowCanClickTip != null)
            {
                // The tip is hidden while the building's panels are open; the hide path below
                // re-evaluates it.
                mShowCanClickTip.gameObject.SetActive(false);
            }
        }
        else
        {
            JudgeIfNeedShowCanClickTip();
        }

        if (bActive == false && HandlePanel != null && gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
        {
            HandlePanel.SetActive(bActive);
            HandlePanel = null;
            //Handle remain time progress
            if (BuildingComponent != null && BuildingComponent.GetBuildingData().type != MapBuildingType.Flag && BuildingComponent.GetBuildingData().type != MapBuildingType.Snare)
            {
                // With the handle panel gone, a running timer moves back to the floating bar. When
                // no timer runs, the bar is destroyed.
                if (IsInProgressState())
                {
                    if (RemainTimeProgress != null && RemainTimeProgress.activeSelf == false)
                    {
                        SetRemainTimeProgressPos();
                        RemainTimeProgress.SetActive(true);
                    }
                    RefreshRemainTimeProgress();
                    // Passing false drops the 65 lift that would still apply while this building
                    // is selected, now that the handle panel is hidden.
                    SetRemainTimeProgressPos(false);
                }
                else
                {
                    if (RemainTimeProgress != null)
                    {
                        Destroy(RemainTimeProgress);
                        Destroy(ShowEffects);
                    }
                }
            }
        }
        else
        {
            // Places the bar without the lift; the show path below re-anchors it with the lift if
            // the bar is active.
            SetRemainTimeProgressPos(false);
        }
        if (bActive == false)
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }
        // TanXianXueHui shows no handle panel while its dig is running or has ended.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor && BuildingComponent.GetBuildingData().CreateableType == MapBuildingCreateableType.TanXianXueHui)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().IsDigEnd() || MonoSingleton<MapDataManager>.GetInstance().IsDigging())
            {
                return;
            }
        }

        InitHandlePanel();
        SetHandlePanelPos();
        if (IsInProgressState())
        {
            if (RemainTimeProgress != null && RemainTimeProgress.activeSelf)
            {
                RefreshRemainTimeProgress();
                SetRemainTimeProgressPos();
            }
            else
            {
                RefreshRemainTimeProgress();
            }
            RefreshRemainTimeProgressInHandlePanel();
        }

        if (HandlePanel != null)
        {
            HandlePanel.SetActive(bActive);
            if (bActive)
            {
                GameObject buildingGameObject = gameObject;
                if (buildingGameObject != null && buildingGameObject.GetComponent<Building>() != null && (buildingGameObject.GetComponent<Building>().GetBuildingData().type == MapBuildingType.Snare || buildingGameObject.GetComponent<Building>().GetBuildingData().type == MapBuildingType.Flag))
                {
                }
                else
                {
                    // Snare and Flag panels skip the level-up button refresh; all other types
                    // update it.
                    HandlePanel.GetComponent<HandleButtonControl>().UpdateLevelUpButtonState();
                }
                
            }
            Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN",true);
            // Invoke finds the method by name, so renaming Delay01 silently stops the false
            // broadcast 0.2 s later.
            Invoke("Delay01",0.2f);
        }
    }

    private void Delay01()
    {
        Messenger.Broadcast<bool>("NOTIFY_BUILDING_AMONG_BTN",false);
    }

    /// <summary>
    /// Hides the label only for the selected building. Showing is skipped while the create-confirm
    /// canvas is open; otherwise the label is fetched, filled and placed first.
    /// </summary>
    public void SetHandleNamePanelActive(bool active)
    {
        if (active == false)
        {
            if (NamePanel != null)
            {
                if (gameObject == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
                {
                    NamePanel.SetActive(active);
                }
            }
        }
        if (active == false)
        {
            return;
        }

        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        InitNamePanel();
        SetNamePanelPos();

        if (NamePanel != null)
        {
            NamePanel.SetActive(active);
        }
    }
    /// <summary>
    /// Treats each footprint as cells from Index up to Index plus Dimension, end excluded. The
    /// first test is the full intersection on both axes. Example: G1 (0,0) 2x2 and G2 (1,1) 3x3
    /// overlap, but G2 at (2,0) only touches an edge, and that case returns false. The later tests
    /// each check one containment arrangement and return true on the first match.
    /// </summary>
    public static bool IsOverlap(GridIndex G1, int Dimension1X, int Dimension1Z, GridIndex G2, int Dimension2X, int Dimension2Z)
    {
        // Cross case: the ranges intersect on both axes even when no corner lies inside the other.
        if (G1.XIndex < G2.XIndex + Dimension2X && G2.XIndex < G1.XIndex + Dimension1X && G1.ZIndex < G2.ZIndex + Dimension2Z && G2.ZIndex < G1.ZIndex + Dimension1Z)
        {
            return true;
        }
        //G1 Start, G2 start
        if (G1.XIndex <= G2.XIndex && ((G1.XIndex + Dimension1X) > G2.XIndex) && (G1.ZIndex <= G2.ZIndex && ((G1.ZIndex + Dimension1Z) > G2.ZIndex)))
        {
            return true;
        }

        //G2 Start, G1 start
        if (G2.XIndex <= G1.XIndex && ((G2.XIndex + Dimension2X) > G1.XIndex) && (G2.ZIndex <= G1.ZIndex && ((G2.ZIndex + Dimension2Z) > G1.ZIndex)))
        {
            return true;
        }

        //G2 Left less then G1, G2ZStart in G1Z      
        if ((G2.XIndex >= G1.XIndex) && (G2.XIndex < G1.XIndex + Dimension1X) && ((G2.ZIndex + Dimension2Z - 1) >= G1.ZIndex) && (G2.ZIndex + Dimension2Z <= G1.ZIndex + Dimension1Z))
        {
            return true;
        }

        // G1 Left less then G2 , G1ZStart in G2Z    
        if ((G1.XIndex >= G2.XIndex) && (G1.XIndex < G2.XIndex + Dimension2X) && ((G1.ZIndex + Dimension1Z - 1) >= G2.ZIndex) && (G1.ZIndex + Dimension1Z <= G2.ZIndex + Dimension2Z))
        {
            return true;
        }

        //G1 Right in G2, G1ZStart in G2Z G1Left > G2 Right
        if (((G1.XIndex + Dimension1X - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1X - 1) <= G2.XIndex + Dimension2X - 1) && ((G1.ZIndex + Dimension1Z - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1Z - 1) <= G2.ZIndex + Dimension2Z - 1))
        {
            return true;
        }
        //  G2 Right in G1, G2ZStart in G1Z, 
        if (((G2.XIndex + Dimension2X - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2X - 1) <= G1.XIndex + Dimension1X - 1) && ((G2.ZIndex + Dimension2Z - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2Z - 1) <= G1.ZIndex + Dimension1Z - 1))
        {
            return true;
        }

        // G1 Right in G2, G1ZStart in G2Z  G1 Left < G2 Right
        if (((G1.XIndex + Dimension1X - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1X - 1) <= G2.XIndex + Dimension2X - 1) && (G1.ZIndex >= G2.ZIndex && G1.ZIndex <= G2.ZIndex + Dimension2Z - 1))
        {
            return true;
        }
        // G2 Right in G1, G2ZStart in G1Z, G2 Left < G1 Right
        if (((G2.XIndex + Dimension2X - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2X - 1) <= G1.XIndex + Dimension1X - 1) && (G2.ZIndex >= G1.ZIndex && G2.ZIndex <= G1.ZIndex + Dimension1Z - 1))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Square-footprint variant; a zero size on either side means no overlap. Example: G1 (0,0)
    /// size 2 and G2 (1,1) size 2 match the first test, since 0 &lt;= 1 &lt; 2 on both axes.
    /// </summary>
    public static bool IsOverlap(GridIndex G1, int Dimension1, GridIndex G2, int Dimension2)
    {
        if (Dimension1 == 0 || Dimension2 == 0)
        {
            return false;
        }

        //G1 Start, G2 start
        if (G1.XIndex <= G2.XIndex && ((G1.XIndex + Dimension1) > G2.XIndex) && (G1.ZIndex <= G2.ZIndex && ((G1.ZIndex + Dimension1) > G2.ZIndex)))
        {
            return true;
        }

        //G2 Start, G1 start
        if (G2.XIndex <= G1.XIndex && ((G2.XIndex + Dimension2) > G1.XIndex) && (G2.ZIndex <= G1.ZIndex && ((G2.ZIndex + Dimension2) > G1.ZIndex)))
        {
            return true;
        }

        //G2 Left less then G1, G2ZStart in G1Z      
        if ((G2.XIndex >= G1.XIndex) && (G2.XIndex < G1.XIndex + Dimension1) && ((G2.ZIndex + Dimension2 - 1) >= G1.ZIndex) && (G2.ZIndex + Dimension2 <= G1.ZIndex + Dimension1))
        {
            return true;
        }

        // G1 Left less then G2 , G1ZStart in G2Z    
        if ((G1.XIndex >= G2.XIndex) && (G1.XIndex < G2.XIndex + Dimension2) && ((G1.ZIndex + Dimension1 - 1) >= G2.ZIndex) && (G1.ZIndex + Dimension1 <= G2.ZIndex + Dimension2))
        {
            return true;
        }

        //G1 Right in G2, G1ZStart in G2Z G1Left > G2 Right
        if (((G1.XIndex + Dimension1 - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1 - 1) <= G2.XIndex + Dimension2 - 1) && ((G1.ZIndex + Dimension1 - 1) >= G2.ZIndex) && ((G1.ZIndex + Dimension1 - 1) <= G2.ZIndex + Dimension2 - 1))
        {
            return true;
        }
        //  G2 Right in G1, G2ZStart in G1Z, 
        if (((G2.XIndex + Dimension2 - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2 - 1) <= G1.XIndex + Dimension1 - 1) && ((G2.ZIndex + Dimension2 - 1) >= G1.ZIndex) && ((G2.ZIndex + Dimension2 - 1) <= G1.ZIndex + Dimension1 - 1))
        {
            return true;
        }

        // G1 Right in G2, G1ZStart in G2Z  G1 Left < G2 Right
        if (((G1.XIndex + Dimension1 - 1) >= G2.XIndex) && ((G1.XIndex + Dimension1 - 1) <= G2.XIndex + Dimension2 - 1) && (G1.ZIndex >= G2.ZIndex && G1.ZIndex <= G2.ZIndex + Dimension2 - 1))
        {
            return true;
        }
        // G2 Right in G1, G2ZStart in G1Z, G2 Left < G1 Right
        if (((G2.XIndex + Dimension2 - 1) >= G1.XIndex) && ((G2.XIndex + Dimension2 - 1) <= G1.XIndex + Dimension1 - 1) && (G2.ZIndex >= G1.ZIndex && G2.ZIndex <= G1.ZIndex + Dimension1 - 1))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rejects a negative start or an end past the map size, where the end is exclusive. Example:
    /// XMax 40 with size 2 accepts X 38, since 40 &gt; 40 is false, but rejects X 39.
    /// </summary>
    public static bool IsOutOfRange(GridIndex TempGrid, int TempDimension, int XMax, int ZMax)
    {
        //Out Of Smaller
        if ((TempGrid.XIndex < 0) || (TempGrid.ZIndex < 0))
        {
            return true;
        }
        //Out Of Border
        if ((TempGrid.XIndex + TempDimension > XMax))
        {
            return true;
        }
        if ((TempGrid.ZIndex + TempDimension > ZMax))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tests the drag position with BuildingEditor.CanPlaceForBuilding, stores the result with
    /// SetCanDropDown for the confirm button, and textures the footprint plane with the accept or
    /// refuse image. Relies on Start having loaded both textures and created the plane.
    /// </summary>
    public void RefreshGrids()
    {
        int TempDimension = BuildingComponent.GetBuildingData().BuildingGridSize;
        int GridIndex_X;
        int GridIndex_Z;
        GridIndex_X = BuildingComponent.GetDragingGridIndex().XIndex;
        GridIndex_Z = BuildingComponent.GetDragingGridIndex().ZIndex;
        GridIndex TempGrid = new GridIndex(GridIndex_X, GridIndex_Z);
        bool CanPlace = BuildingEditor.CanPlaceForBuilding(TempGrid, TempDimension, BuildingComponent.GetBuildingData());
        BuildingComponent. SetCanDropDown(CanPlace);
        Texture2D NeedTex = null;
        if (CanPlace)
        {
            NeedTex = GridAcceptTexture;
        }
        else
        {
            NeedTex = GridRefuseTexture;
        }

        // Copies the source pixels into a new texture on each call. GetPixels needs the source
        // texture to be readable.
        Texture2D TempTexture2D = new Texture2D(NeedTex.width, NeedTex.height);
        Color[] pixels = NeedTex.GetPixels();
        TempTexture2D.SetPixels(0, 0, TempTexture2D.width, TempTexture2D.height, pixels, 0);
        TempTexture2D.Apply();

        BuildingGridPanel.GetComponent<Renderer>().material.mainTexture = TempTexture2D;

        Vector2 TempScale = new Vector2();
        TempScale.x = TempDimension;
        TempScale.y = TempDimension;

        // Tiles the texture once per cell. Example: a size-3 footprint shows a 3 by 3 pattern.
        BuildingGridPanel.GetComponent<Renderer>().material.mainTextureScale = TempScale;
        SetGridsActive(true);
    }

    /// <summary>
    /// Creates at most one construction-site model, only in the Main scene and never for Flag or
    /// Snare. The prefab is chosen by the value GetHighestBitOfNormalBuildingID returns; for 6, by
    /// dataId / 100 with integer division. Example: dataId 60215 gives 602 and building02. Values
    /// with no case get no model.
    /// </summary>
    public void GenerateOnBuildingModel()
    {
        if (mOnBuildingModel != null)
        {
            return;
        }

        if (BuildingComponent == null)
        {
            return;
        }

        if (BuildingComponent.GetBuildingData().type == MapBuildingType.Flag || BuildingComponent.GetBuildingData().type == MapBuildingType.Snare)
        {
            return;
        }

        if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }

        switch (Util.GetHighestBitOfNormalBuildingID(BuildingComponent.GetBuildingData().dataId))
        {
            case 1:
                mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_base"));
                mOnBuildingModel.transform.position = gameObject.transform.position;
                mOnBuildingModel.transform.rotation = Quaternion.identity;
                mOnBuildingModel.transform.localScale = Vector3.one;
                break;
            case 2:
                mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_tower"));
                mOnBuildingModel.transform.position = gameObject.transform.position;
                mOnBuildingModel.transform.rotation = Quaternion.identity;
                mOnBuildingModel.transform.localScale = Vector3.one;
                break;
            case 5:
            case 7:
                {
                    mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building02"));
                    mOnBuildingModel.transform.position = gameObject.transform.position;
                    mOnBuildingModel.transform.rotation = Quaternion.identity;
                    mOnBuildingModel.transform.localScale = Vector3.one;
                }
                break;
            case 6:
                {
                    switch (BuildingComponent.GetBuildingData().dataId / 100)
                    {
                        case 602:
                        case 606:
                            mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building02"));
                            break;
                        case 601:
                        case 603:
                        case 604:
                        case 605:
                        case 612:
                        case 613:
                        case 614:
                        case 615:
                            mOnBuildingModel = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Buildings/j_z_jianzaozhong_building01"));
                            break;
                    }
                    // Only the listed sub-IDs create a model, so any other value in this group
                    // leaves the field null.
                    if (mOnBuildingModel != null)
                    {
                        mOnBuildingModel.transform.position = gameObject.transform.position;
                        mOnBuildingModel.transform.rotation = Quaternion.identity;
                        mOnBuildingModel.transform.localScale = Vector3.one;
                    }
                }
                break;
            default:
                break;
        }

        
        if (mOnBuildingModel != null)
        {
            // Assigning transform.parent keeps the world pose in Unity, so the model stays at the
            // building's position with world scale one whatever the building's scale.
            mOnBuildingModel.transform.parent = gameObject.transform;
        }
    }

    public void DestroyBuildingModel()
    {
        // After destruction the field compares equal to null, so GenerateOnBuildingModel can
        // create a model again later.
        Destroy(mOnBuildingModel);
    }
}
