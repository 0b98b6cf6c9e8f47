/*
 * Drives the main-scene HUD: it wires the buttons to panels, keeps badges, timers and
 * quick-entrance shortcuts in step with player data, and also hosts the guided defense fight when
 * loaded outside the main scene. Start reads the current state once and calls AddEvent to register
 * click, network and Messenger handlers, and OnSingletonDestroy removes the message and network
 * handlers again. Panels live in an array indexed by PanelName, and OpenPanel hides the HUD and
 * blanks the camera for full-screen panels until a close message restores both. Update runs two
 * one-second polls, one for the fight cooldown entry and one for the intrusion countdown. The
 * guide queue filled in Start is drained in a fixed order by the three guide methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;
using DG.Tweening;

/// <summary>
/// One instance per scene; other code reaches it through the singleton base class.
/// </summary>
public class UIMain : MonoSceneSingleton<UIMain>
{
    /// <summary>
    /// Slots are indexed by casting a PanelName to int, so the inspector order must follow the
    /// enum; a name past the array length throws in OpenPanel, OnGetBuildingPanel and SetUIPanel.
    /// </summary>
    [SerializeField]
    UIPanel[] uiPanels;

    public UnityEngine.UI.Button RechargeButton;
    public UnityEngine.UI.Button VipButton;
    public UnityEngine.UI.Button RankButton;
    public UnityEngine.UI.Button BuildButton;
    public UnityEngine.UI.Button MapButton;
    public UnityEngine.UI.Button SquadButton;
    public UnityEngine.UI.Button HeroButton;
    public UnityEngine.UI.Button BagButton;
    public UnityEngine.UI.Button MailButton;
    public UnityEngine.UI.Button SignButton;
    public UnityEngine.UI.Button AchievementButton;
    public UnityEngine.UI.Button SetButton;
    public UnityEngine.UI.Button TalkButton;
    public UnityEngine.UI.Button FrdButton;
    public GameObject[] ExcludeUITraceForBuildingDrag = new GameObject[0];
    /// <summary>
    /// Shared by the three guide methods, which dequeue from the front, so the guide must call them
    /// in the order the script file lists its armies.
    /// </summary>
    private Queue<ScriptEnemyData> mUserGuideArmyInfo = new Queue<ScriptEnemyData>();

    public UnityEngine.UI.Image ImageMapLeftNumBg;
    public UnityEngine.UI.Image ImageMapRightNumBg;
    public GameObject goTaskCompleteTips;
    public UnityEngine.UI.Text txtTaskCompletetips;

    public UnityEngine.UI.Image ImageAchRedPoint;
    /// <summary>
    /// ShowMainUI reads indices 0 to 3, so at least four entries are required.
    /// </summary>
    public RectTransform[] tfLayouts;
    /// <summary>
    /// Lets ShowMainUI skip repeat calls so the slide offsets do not pile up; Start sets it back to
    /// true.
    /// </summary>
    private bool isShowMianUI = true;
    public Transform tfFuntionOpenGrid;
    private FunctionOpenRemind mFunctionOpenRemind;

    public GameObject mMapBtnEffect;
    public GameObject mBuildBtnEffect;
    public GameObject goWorldChatCanvas;

    public GameObject mIntrusionBtn;
    public UnityEngine.UI.Text mIntrusionTime;
    public KingIntrusionPanel mKingIntrusionPanel;
    public GameObject mSaveDragonBtn;
    public UnityEngine.UI.Text mTextSaveDragonLeftTime;
    public GameObject mSaveDragonTimeBgImg;

    public GameObject GoldFullTip;

    /// <summary>
    /// Registered at awake rather than in AddEvent, so these two listeners exist even when Start
    /// destroys the object before AddEvent runs.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Messenger.AddListener<bool, float>("DISPLAY_CLOUD_MASK", OnDisPlayCloudMask);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
    }

    void Start()
    {
        isShowMianUI = true;
        // Resets a static counter shared by all UIPanel instances each time the HUD starts.
        UIPanel.IfNotMainPanelOpen = 0;
        // Outside the main scene and the map editor this object serves the guided defense fight:
        // if that guide group is already done, it destroys itself and the rest of Start, including
        // AddEvent, never runs.
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main && SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor)
        {
            if (UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
            {
                Destroy(this.gameObject);
                return;
            }
            GameObject.Find("GridPlane").GetComponent<GridPlane>().InitGridPlane();
            FightManager.GetInstance().InitMyBuildingPosForFight();
            FightManager.GetInstance().CreateDefenseFightBuildingFormPlayerData();

			string scriptFilename = "DefenseFightScript/" + 900000;
            mUserGuideArmyInfo = DefenseFightScriptManager.ParseDefenseFile( scriptFilename );
			ArmyHeroData.PreCacheNormalSkillResource(GuideCanvasController.GetInstance().SkillIDForDefenseFight);
        }

        // Saved so OnClosePanelHandler can put the mask back after OpenPanel sets it to 0 for a
        // full-screen panel.
        mCameraCullingMask = Camera.main.cullingMask;
        // The right-hand number background shows only when the PVP point list has at least one
        // entry.
        ImageMapRightNumBg.gameObject.SetActive(MapDataManager.GetInstance().GetPVPPoints().Count > 0);

        // Exactly two entries in the rank-panel data list open the rank panel at start; otherwise
        // any pending activity view is cleared to NONE and nothing opens.
        if (MapDataManager.GetInstance().OpenTheRankPanelDataList != null && MapDataManager.GetInstance().OpenTheRankPanelDataList.Length == 2)
        {
            OpenPanel(PanelName.Rank, new DialogData(true));
        }
        else if(MapDataManager.GetInstance().ActivityViewType != ActivityCanvas.ActivityView.NONE)
        {
            MapDataManager.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.NONE;
        }

        AddEvent();
        mMapBtnEffect.SetActive(false);

        // The task data argument is not read, so null is only a placeholder for the initial badge
        // refresh.
        OnShowTaskCompleteTips(null, true);
        OnBaseLevelChange(PlayerData.GetInstance().GetBaseBuildingLevel());

        // Passing null text and icon asks OnTavernEntrance to remove the entry, which does nothing
        // here because the list is still empty.
        if (PlayerManager.GetInstance().IfHaveFreeChance() || PlayerManager.GetInstance().IfHaveFreeDiamondChance())
        {
            OnTavernEntrance(FunctionOpenRemindType.TAVERN, Lang.GetUIString(210135), "hd_tb02");
        }
        else
        {
            OnTavernEntrance(FunctionOpenRemindType.TAVERN, null, null);
        }

        if (PlayerData.GetInstance().GetCurFightCDTime() > 0)
        {
            // A non-zero cache marks the cooldown entry as shown and makes Update poll until the
            // cooldown reaches 0.
            mCacheFightCDTime = PlayerData.GetInstance().GetCurFightCDTime();
            OnTavernEntrance(FunctionOpenRemindType.FightCD, Lang.GetUIString(210131), "hd_tb06");
        }
        else
        {
            mCacheFightCDTime = 0;
        }

        // The seven-day entry needs the base level to reach the value in config row 100130 and at
        // least one positive count or remaining time.
        if (PlayerData.GetInstance().GetBaseBuildingLevel() >= int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100130, "value")))
        {
            if (SevenDaysManager.GetInstance().GetAllCanGetNum() > 0 || SevenDaysManager.GetInstance().GetAllCanGetBoxNum() > 0 || SevenDaysManager.GetInstance().GetLastTime() > 0)
            {
                OnSevenDaysEntrance(FunctionOpenRemindType.SevenDays, Lang.GetUIString(210130), "hd_dl01");
            }
        }
        OnShopEntrance(FunctionOpenRemindType.SHOP, Lang.GetUIString(210132), "hd_tb03");

		// The reply comes back through LoadInvade, which AddEvent registered a few lines earlier.
		SendInvadeLoad();

        CheckSaveDragonBtn();
        CheckGoldFullTipIsShow();
    }

    /// <summary>
    /// 检查是否应该显示金币满仓提示
    /// </summary>
    private void OnPlayerDataChange()
    {
        CheckGoldFullTipIsShow();
    }

    /// <summary>
    /// Only base levels 3 and 4 can show the tip. Example: gold 900 of a 1000 cap gives 0.9, so the
    /// tip shows; 850 gives exactly 0.85, which is not above the limit, so it hides. With a cap of
    /// 0, float division gives infinity (shown) or NaN (hidden).
    /// </summary>
    private void CheckGoldFullTipIsShow()
    {
        if (GoldFullTip == null)
            return;
        if (PlayerData.GetInstance().GetBaseBuildingLevel() < 3 || PlayerData.GetInstance().GetBaseBuildingLevel() > 4)
        {
            if(GoldFullTip.activeSelf)
                GoldFullTip.SetActive(false);
            return;
        }
        float rate = ((float) PlayerManager.GetInstance().GetMoney(SourceType.Gold) / (float) PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold));
        if (rate > 0.85f)
        {
            GoldFullTip.SetActive(true);
        }
        else
        {
            GoldFullTip.SetActive(false);
        }
    }

    /// <summary>
    /// Works in whole seconds: the config value and the begin time are added, and the server time
    /// in milliseconds is divided by 1000.
    /// </summary>
    private void CheckSaveDragonBtn()
    {
        if (Singleton<PlayerManager>.GetInstance().SaveDragonStatus > 1)
        {
            mSaveDragonBtn.gameObject.SetActive(true);
            ulong totalTime = ulong.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100139, "value"));
            ulong triggerTime = Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime;
            ulong isTimeToTriggerTime = triggerTime + totalTime;//时间到达时，到达时间戳
            ulong startTime = Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000;//当前时间戳。
            ulong leftTime = 0;
            // The values are unsigned, so subtracting only when the current time is not past the
            // target keeps the result from wrapping to a huge number.
            if (startTime > isTimeToTriggerTime)
            {
                //时间已到，还未触发。
            }
            else
            {
                leftTime = isTimeToTriggerTime - startTime;//倒计时
            }
            // Any remaining time under 1 second is treated as already elapsed. For example,
            // with a begin time of 5000, a total of 3600 and a current time of 8000, 600 seconds
            // are left, so the countdown is shown.
            if (leftTime < 1)
            {
                leftTime = 0;
            }
            if (leftTime == 0)
            {
                mSaveDragonTimeBgImg.gameObject.SetActive(false);
                mTextSaveDragonLeftTime.text = Lang.GetUIString(17607);
            }
            else
            {
                mSaveDragonTimeBgImg.gameObject.SetActive(true);
                // The seconds are turned into milliseconds for CountDown, and the method passes
                // itself as the finish callback, so at zero it runs again and shows the expired
                // text.
                mTextSaveDragonLeftTime.GetComponent<CountDown>().StartCountDown((uint)leftTime * 1000u, CheckSaveDragonBtn);
            }
        }
        else
        {
            mSaveDragonBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 发送入侵信息请求
    /// </summary>
    private void SendInvadeLoad()
    {
        // Sent under message id 11420; the answer is handled by the 21420 handler registered in
        // AddEvent.
        NetProto.msg_c2g_invade_load data = new NetProto.msg_c2g_invade_load();
        data.guid = PlayerManager.GetInstance().guid;
        NetController.Send<NetProto.msg_c2g_invade_load>(11420, data, true);
    }

    /// <summary>
    /// Replies with a non-zero result are ignored and the button keeps its state. A positive
    /// defence id shows the button and stores the open time; a positive open time starts the
    /// per-second refresh from Update.
    /// </summary>
    private void LoadInvade(object Sender, EventArgs Pack)
    {
        msg_g2c_invade_load data = (((EventArgsNetPackage)Pack).package).GetProtoData<msg_g2c_invade_load>();
        if (data.result == 0)
        {
            defenceid = (int)data.defence_id;
            if(defenceid > 0)
                mIntrusionBtn.SetActive(true);
			else
			{
				mIntrusionBtn.SetActive(false);
				return;
			}

            defenCD = (int)data.open_tm;
            if (defenCD > 0)
            {
                mRun = true;
                RefreshTime();
            }
            else
            {
                mRun = false;
                mIntrusionTime.text = AttachmentRender.FormatTimeStr(0);
            }
        }
    }

    /// <summary>
    /// Remaining seconds are the table duration minus the time since opening. Example: duration
    /// 3600, open time 1000, server time 1600 gives 3600 - 600 = 3000 s, shown after conversion to
    /// milliseconds.
    /// </summary>
    private void RefreshTime()
    {
        // Set before the early returns so the one-second gate in Update always counts from the
        // latest refresh.
        mLastRefreshTime = Time.time;
        if(defenceid <= 0)
        {
            mRun = false;
            defenCD = 0;
            mIntrusionTime.text = Lang.GetUIString(17507);
            return;
        }

        int duration = Singleton<TableDataManager>.GetInstance().intrusionTable.GetInt(defenceid, "time");
        int currentTime = (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000);
        int time = duration - (currentTime - defenCD);
        time = Math.Max(time, 0);
        if (time >= 1)
        {
            mIntrusionTime.text = AttachmentRender.FormatTimeStr(time * Constant.S_TO_MS);
        }
        else
        {
            // Clearing both mRun and defenCD stops the refresh check in Update.
            mRun = false;
            defenCD = 0;
            mIntrusionTime.text = Lang.GetUIString(17507);
        }
    }

    private void EnterNextStep()
    {
        UserGuideManager.GetInstance().EnterNextStep();
    }

    private void CreateGuideWordCanvas()
    {
        UserGuideManager.GetInstance().CreateGuideWordCanvas(UserGuideManager.GetInstance().GetGuideStepInfo());
    }

    private void ShowGuideDialogueAfterSkill()
    {
        UserGuideManager.GetInstance().EnterNextStep();
    }

	/// <summary>
	/// Spawns one army every 0.2 s until the queue is empty, then waits once more and moves the
	/// guide one step forward.
	/// </summary>
	private IEnumerator IEShowAllMyArmyForUserGuideDefenseFight()
	{
     	while(mUserGuideArmyInfo.Count > 0)
        {
            yield return new WaitForSeconds(0.2f);
            ScriptEnemyData army= mUserGuideArmyInfo.Dequeue();
			Army tempArmy = DefenseFightScriptManager.GenerateArmy( army );
			SetArmyPawnInitAngle(tempArmy);
        }
        yield return new WaitForSeconds(0.2f);
        UserGuideManager.GetInstance().EnterNextStep();
		yield return null;
	}

	public void ShowAllMyArmyForUserGuideDefenseFight()
	{
		StartCoroutine( IEShowAllMyArmyForUserGuideDefenseFight() );
	}

    /// <summary>
    /// Stops at the first entry with AppearTime 1 and leaves it in the queue for the next guide
    /// step. If the queue empties without such an entry, the guide is not advanced.
    /// </summary>
    private IEnumerator IEShowAllEnemyForUserGuideDefenseFight()
    {
        while (mUserGuideArmyInfo.Count > 0)
        {
            yield return new WaitForSeconds(0.2f);
            if (mUserGuideArmyInfo.Peek().AppearTime == 1)
            {
                UserGuideManager.GetInstance().EnterNextStep();
                break;
            }
            else
            {
                ScriptEnemyData army = mUserGuideArmyInfo.Dequeue();
                Army tempArmy = DefenseFightScriptManager.GenerateArmy(army);
                SetArmyPawnInitAngle(tempArmy);
            }
        }
        yield return null;
    }

    public void ShowAllEnemyForUserGuideDefenseFight()
    {
        StartCoroutine(IEShowAllEnemyForUserGuideDefenseFight());
    }

    /// <summary>
    /// Dequeue on an empty queue throws InvalidOperationException, and the army must have a hero,
    /// because its MoveController is handed to the guide manager and paused at once.
    /// </summary>
    public void ShowFirstArmyForUserGuideDefenseFight()
    {
        ScriptEnemyData army = mUserGuideArmyInfo.Dequeue();
        Army tempArmy = DefenseFightScriptManager.GenerateArmy(army);
        SetArmyPawnInitAngle(tempArmy);
        UserGuideManager.GetInstance().SetMoveControllerForSpecial(tempArmy.GetHero().GetComponent<MoveController>());
        UserGuideManager.GetInstance().GetMoveControllerForSpecial().Pause();
    }

	/// <summary>
	/// Sets only the yaw, taking the attacker or defender angle from the guide canvas by the army's
	/// side; a missing hero or null soldier slots are skipped.
	/// </summary>
	private void SetArmyPawnInitAngle(Army army)
	{
		int initAngle = (army.GetSide() == ArmySide.Attack) ? GuideCanvasController.GetInstance().AttackPawnInitAngle : 
								GuideCanvasController.GetInstance().DefensePawnInitAngle;
	    if (army.GetHero() != null)
	    {
	        army.GetHero().transform.rotation = Quaternion.Euler(0f, initAngle, 0f);
	    }
	    for (int i = 0; i < army.GetSoldiers().Count; ++i)
	    {
	        if (army.GetSoldiers()[i] == null)
	        {
	            continue;
	        }
	        army.GetSoldiers()[i].transform.rotation = Quaternion.Euler(0f, initAngle, 0f);
	    }
	}

    /// <summary>
    /// The cloud prefab is created on first use. LoadMap calls mCloudMask directly, so it needs an
    /// earlier broadcast of this message to have created it.
    /// </summary>
    private void OnDisPlayCloudMask(bool show, float time)
    {
        if (mCloudMask == null)
        {
            LoadCloud();
        }
        mCloudMask.OnShow(show, time);
    }

    void LoadCloud()
    {
        GameObject go = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/CloudMask"));
        mCloudMask = go.GetComponent<CloudMask>();
    }

    void OnCloudShowComplete()
    {
        
    }

    /// <summary>
    /// Compared against unscaled real time, while mLastRefreshTime uses scaled Time.time for the
    /// intrusion refresh.
    /// </summary>
    float timer = 0;
    float mLastRefreshTime = 0;
    private int defenceid;
    /// <summary>
    /// Server open time of the intrusion in seconds; 0 means no countdown is running.
    /// </summary>
    private int defenCD;
    private bool mRun;

    private CloudMask mCloudMask;
    private int mCacheFightCDTime = 0;
    /// <summary>
    /// Created on the first AddFunctionOpenRemind call and null before that; holds at most one
    /// entry per type because the entrance methods return as soon as they find a matching ID.
    /// </summary>
    private List<FunctionOpenRemind> mFunctionOpenRemindList;
    private int mCameraCullingMask;

    /// <summary>
    /// Two independent one-second checks: the fight cooldown entry is removed once the cooldown
    /// reads 0, and the intrusion text refreshes while its countdown runs.
    /// </summary>
    void Update()
    {
        if (Time.realtimeSinceStartup > timer + 1f)
        {
            timer = Time.realtimeSinceStartup;

            if (mCacheFightCDTime > 0)
            {
                mCacheFightCDTime = PlayerData.GetInstance().GetCurFightCDTime();
                if (mCacheFightCDTime == 0)
                {
                    OnTavernEntrance(FunctionOpenRemindType.FightCD, null, null);
                }
            }
        }

        if (defenCD != 0 && mRun && Time.time - mLastRefreshTime >= 1)
        {
            RefreshTime();
        }
    }

    /// <summary>
    /// Each layout slides by its own size over 0.3 s, measured from its current local position; the
    /// state flag blocks a second slide in the same direction.
    /// </summary>
    public void ShowMainUI(bool show)
    {
        if (isShowMianUI == show)
            return;


        isShowMianUI = show;

        tfLayouts[0].DOLocalMoveY(show ? tfLayouts[0].localPosition.y-tfLayouts[0].sizeDelta.y : tfLayouts[0].localPosition.y + tfLayouts[0].sizeDelta.y, 0.3f);
        tfLayouts[1].DOLocalMoveY(show ? tfLayouts[1].localPosition.y + tfLayouts[1].sizeDelta.y : tfLayouts[1].localPosition.y - tfLayouts[1].sizeDelta.y, 0.3f);
        tfLayouts[2].DOLocalMoveX(show ? tfLayouts[2].localPosition.x + tfLayouts[2].sizeDelta.x : tfLayouts[2].localPosition.x - tfLayouts[2].sizeDelta.x, 0.3f);
        tfLayouts[3].DOLocalMoveX(show ? tfLayouts[3].localPosition.x - tfLayouts[3].sizeDelta.x : tfLayouts[3].localPosition.x + tfLayouts[3].sizeDelta.x, 0.3f).OnComplete(OnShowMainComplete);

        OnShowMainComplete();
    }

    void OnShowMainComplete()
    {
        

    }

    /// <summary>
    /// Shows an interstitial ad on the home screen
    /// </summary>
    void DisplayAds()
    {
        ChartboostUtil.Instance.ShowInterstitialOnHomescreen();
    }

    /// <summary>
    /// Click handlers go on the buttons' own objects, and each network and Messenger handler added
    /// here has a matching removal in OnSingletonDestroy.
    /// </summary>
    void AddEvent()
    {

        EventTriggerManager.SetClickHandler(AchievementButton.gameObject, OpenTasksCanvas);
        EventTriggerManager.SetClickHandler(RankButton.gameObject, OpenRankCanvas);
        EventTriggerManager.SetClickHandler(VipButton.gameObject, OpenVipCanvas);
        EventTriggerManager.SetClickHandler(RechargeButton.gameObject, OpenRechargeCanvas);
        EventTriggerManager.SetClickHandler(MailButton.gameObject, OpenMailCanvas);
        EventTriggerManager.SetClickHandler(SignButton.gameObject, OpenSignInCanvas);
        EventTriggerManager.SetClickHandler(SetButton.gameObject, OpenSetCanvas);
        EventTriggerManager.SetClickHandler(mIntrusionBtn, IntrusionBtnClick);
        
        EventTriggerManager.SetClickHandler(BuildButton.gameObject, OpenBuildingUpgradesCanvas);
        // Press and release only toggle the highlight effect; the click handler opens the panel.
        EventTriggerManager.SetDownHandler(BuildButton.gameObject, BuildBtnDown);
        EventTriggerManager.SetUpHandler(BuildButton.gameObject, BuildBtnUp);
        EventTriggerManager.SetClickHandler(HeroButton.gameObject, OpenHeroCanvas);
        EventTriggerManager.SetClickHandler(SquadButton.gameObject, OpenSquadCanvas);
        EventTriggerManager.SetClickHandler(BagButton.gameObject, OpenWarehouseCanvas);
        EventTriggerManager.SetClickHandler(TalkButton.gameObject, OpenTalkCanvas);
        EventTriggerManager.SetClickHandler(FrdButton.gameObject, OpenFrdCanvas);
        
        EventTriggerManager.SetClickHandler(this.MapButton.gameObject, LoadMap);
        EventTriggerManager.SetDownHandler(this.MapButton.gameObject, MapBtnDown);
        EventTriggerManager.SetUpHandler(this.MapButton.gameObject, MapBtnUp);

        EventTriggerManager.SetClickHandler(mSaveDragonBtn.gameObject, OnSaveDragonBtnClick);

        NetMsgQueue.AddHandler(21420, LoadInvade);
        Messenger.AddListener<TaskData, bool>("TASK_UPDATA_DATA", OnShowTaskCompleteTips);
        // Lets other code look up a panel by name through Messenger without a reference to this
        // class.
        Messenger.AddReturnListener<PanelName>("GET_UI_PANEL", OnGetBuildingPanel);
        Messenger.AddListener<int>("PLAYER_LEVEL_CHANGE", OnBaseLevelChange);
        // Any sender can add or remove a quick entrance of any type through this message, using
        // OnTavernEntrance's null-to-remove rule.
        Messenger.AddListener<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", OnTavernEntrance);


        Messenger.AddListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.AddListener("OPEN_BIND_ACCOUNT_GET_PANEL", OnOpenBindAccountPanel);

        Messenger.AddListener("Save_Dragon_Change", CheckSaveDragonBtn);
    }

    /// <summary>
    /// Each entrance is disposed and its object destroyed before the list is dropped, so nothing is
    /// left under the grid.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        NetMsgQueue.RemoveHandler(21420, LoadInvade);
        Messenger.RemoveListener<TaskData, bool>("TASK_UPDATA_DATA", OnShowTaskCompleteTips);
        Messenger.RemoveListener<int>("PLAYER_LEVEL_CHANGE", OnBaseLevelChange);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);

        Messenger.RemoveListener<FunctionOpenRemindType, string, string>("SHOW_QUICK_ENTRANCE_HANDLER", OnTavernEntrance);
        Messenger.OnListenerRemoved("GET_UI_PANEL");
        Messenger.RemoveListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.RemoveListener("OPEN_BIND_ACCOUNT_GET_PANEL", OnOpenBindAccountPanel);
        Messenger.RemoveListener<bool, float>("DISPLAY_CLOUD_MASK", OnDisPlayCloudMask);

        Messenger.RemoveListener("Save_Dragon_Change", CheckSaveDragonBtn);

        if (mFunctionOpenRemindList != null)
        {
            for (int i = 0; i < mFunctionOpenRemindList.Count; i++)
            {
                mFunctionOpenRemindList[i].OnDispose();
                GameObject.Destroy(mFunctionOpenRemindList[i].gameObject);
                mFunctionOpenRemindList[i] = null;
            }
            mFunctionOpenRemindList.Clear();
            mFunctionOpenRemindList = null;
        }
    }

    private void OnSaveDragonBtnClick(GameObject go, PointerEventData eventData)
    {
        OpenPanel(PanelName.SaveDragons);
    }

    /// <summary>
    /// The culling mask is restored only for full-screen panels, but the HUD is reactivated
    /// whenever any panel closes.
    /// </summary>
    private void OnClosePanelHandler(UIPanel panel)
    {
        if(panel != null && panel.FullScreen )
        {
            Camera.main.cullingMask = mCameraCullingMask;
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// The panel is returned boxed as object, as the return listener expects.
    /// </summary>
    private object OnGetBuildingPanel(PanelName name)
    {
        return uiPanels[(int)name];
    }

    /// <summary>
    /// Adds or removes the entry of one type. Example: (TAVERN, text, icon) with no TAVERN entry
    /// creates one; the same call again returns and leaves the existing entry unchanged; (TAVERN,
    /// null, null) disposes, destroys and removes it.
    /// </summary>
    private void OnTavernEntrance(FunctionOpenRemindType type, string name, string icon)
    {
        if (mFunctionOpenRemindList != null)
        {
            for (int i = 0; i < mFunctionOpenRemindList.Count; i++)
            {
                if (mFunctionOpenRemindList[i].ID == type)
                {
                    //移除
                    if (name == null || icon == null)
                    {
                        mFunctionOpenRemindList[i].OnDispose();
                        GameObject.Destroy(mFunctionOpenRemindList[i].gameObject);
                        mFunctionOpenRemindList[i] = null;
                        mFunctionOpenRemindList.RemoveAt(i);
                    }
                    return;
                }
            }
        }
        if (name == null || icon == null)
        {
            return;
        }

        FunctionOpenRemindVo vo = new FunctionOpenRemindVo();
        vo.Type = type;
        vo.Icon = icon;
        vo.Desc = name;
        // Clicking the entry calls OpenPanel with the UIName set by SetUIPanel below.
        vo.CallBack = OpenPanel;

        SetUIPanel(ref vo, vo.Type);
        AddFunctionOpenRemind(vo);
    }


    /// <summary>
    /// Follows the same add-or-remove rule as OnTavernEntrance.
    /// </summary>
    private void OnShopEntrance(FunctionOpenRemindType type, string name, string icon)
    {
        if (mFunctionOpenRemindList != null)
        {
            for (int i = 0; i < mFunctionOpenRemindList.Count; i++)
            {
                if (mFunctionOpenRemindList[i].ID == type)
                {
                    //移除
                    if (name == null || icon == null)
                    {
                        mFunctionOpenRemindList[i].OnDispose();
                        GameObject.Destroy(mFunctionOpenRemindList[i].gameObject);
                        mFunctionOpenRemindList[i] = null;
                        mFunctionOpenRemindList.RemoveAt(i);
                    }
                    return;
                }
            }
        }
        if (name == null || icon == null)
        {
            return;
        }

        FunctionOpenRemindVo vo = new FunctionOpenRemindVo();
        vo.Type = type;
        vo.Icon = icon;
        vo.Desc = name;
        vo.CallBack = OpenPanel;

        SetUIPanel(ref vo, vo.Type);
        AddFunctionOpenRemind(vo);
    }

    /// <summary>
    /// Follows the same add-or-remove rule as OnTavernEntrance.
    /// </summary>
    private void OnSevenDaysEntrance(FunctionOpenRemindType type, string name, string icon)
    {
        if (mFunctionOpenRemindList != null)
        {
            for (int i = 0; i < mFunctionOpenRemindList.Count; i++)
            {
                if (mFunctionOpenRemindList[i].ID == type)
                {
                    //移除
                    if (name == null || icon == null)
                    {
                        mFunctionOpenRemindList[i].OnDispose();
                        GameObject.Destroy(mFunctionOpenRemindList[i].gameObject);
                        mFunctionOpenRemindList[i] = null;
                        mFunctionOpenRemindList.RemoveAt(i);
                    }
                    return;
                }
            }
        }
        if (name == null || icon == null)
        {
            return;
        }

        FunctionOpenRemindVo vo = new FunctionOpenRemindVo();
        vo.Type = type;
        vo.Icon = icon;
        vo.Desc = name;
        vo.CallBack = OpenPanel;

        SetUIPanel(ref vo, vo.Type);
        AddFunctionOpenRemind(vo);
    }

    /// <summary>
    /// Types without a case, such as FightCD, leave UIName at its default value.
    /// </summary>
    private void SetUIPanel(ref FunctionOpenRemindVo data, FunctionOpenRemindType type)
    {
        switch (type)
        {
            case FunctionOpenRemindType.ACTIVITY:
                data.UIName = PanelName.Activity;
                break;
            case FunctionOpenRemindType.TAVERN:
                data.UIName = PanelName.Pub;
                break;
            case FunctionOpenRemindType.SHOP:
                data.UIName = PanelName.Shop;
                break;
            case FunctionOpenRemindType.SevenDays:
                data.UIName = PanelName.SevenDays;
                break;
        }
    }

    private void OnBaseLevelChange(int level)
    {
        if (mFunctionOpenRemindList != null)
        {
            for (int i = 0; i < mFunctionOpenRemindList.Count; i++)
            {
                if (mFunctionOpenRemindList[i].ID == FunctionOpenRemindType.TAVERN)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The prefab is parented under the grid with its local transform reset, so the grid decides
    /// where it sits.
    /// </summary>
    private void AddFunctionOpenRemind(FunctionOpenRemindVo data)
    {
        GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/FunctionOpenRemind"));
        FunctionOpenRemind fun = go.GetComponent<FunctionOpenRemind>();
        fun.transform.SetParent(tfFuntionOpenGrid);
        fun.transform.localPosition = Vector3.zero;
        fun.transform.localScale = Vector3.one;
        fun.transform.localRotation = Quaternion.identity;
        fun.Init(data);
        if (mFunctionOpenRemindList == null)
        {
            mFunctionOpenRemindList = new List<FunctionOpenRemind>();
        }
        mFunctionOpenRemindList.Add(fun);
    }

    /// <summary>
    /// Both arguments are ignored; the counts are read again from TaskManager. Completed tasks show
    /// a numbered badge and hide the red dot. With none completed, the dot shows only for
    /// unfinished tasks when the base level reaches the value in config row 100081.
    /// </summary>
    private void OnShowTaskCompleteTips(TaskData data, bool isDestroy)
    {
        int count = TaskManager.GetInstance().GetComplteteNum(TasksCanvas.TasksCanvasTab.NONE);
        if (count > 0)
        {
            goTaskCompleteTips.SetActive(true);
            txtTaskCompletetips.text = count.ToString();
            ImageAchRedPoint.gameObject.SetActive(false);
        }
        else
        {
            goTaskCompleteTips.SetActive(false);

            int unFinishCount = TaskManager.GetInstance().GetUnComplteteNum(TasksCanvas.TasksCanvasTab.TASK);
            int level = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100081, "value"));
            ImageAchRedPoint.gameObject.SetActive(unFinishCount > 0 && !(PlayerData.GetInstance().GetBaseBuildingLevel() < level) );
        }
    }


    void OpenRechargeCanvas(GameObject go, PointerEventData eventData)
    {
        UIHellper.GoToBuyDiamond();
    }

    /// <summary>
    /// Sets up entry into the map as a defense at the main base position, then opens the squad
    /// screen with NetDoAttack as its callback.
    /// </summary>
    void OnDefense()
    {
        MapDataManager.GetInstance().SetEnterMapInfo(0, GlobalConfig.GetInstance().MainBasePositionInMap, EnterMapModle.DEFENSE, MapDataManager.GetInstance().GetMainBaseDefenseFightScript(), true);

        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.Defense, MapDataManager.GetInstance().NetDoAttack);
    }

    /// <summary>
    /// The gold cost comes from character table row 100000 plus the player level, so level 7 reads
    /// row 100007. A shortfall is priced in diamonds and offered in a dialog that leads to
    /// OnUseDiamondSupplyCheck.
    /// </summary>
    void OnDefenseCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        int cost = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost");
        int money = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        if (cost > money)
        {
            int diamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(cost - money, SourceType.Gold);
            string str = string.Format(Lang.GetUIString(214105), diamond);
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(str, OnUseDiamondSupplyCheck, SourceType.Diamond, diamond);
        }
        else
        {
            OnDefense();
        }
    }

    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        // Cost and balances are read again here instead of being carried from the earlier dialog,
        // so they reflect the values at confirmation.
        int cost = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost");
        int money = PlayerManager.GetInstance().GetMoney(SourceType.Gold);
        int diamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(cost - money, SourceType.Gold);
        if (diamond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            OnDefense();
        }

    }

    void OnBuyDiamondCheck(bool ok)
    {
        if (ok)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    /// <summary>
    /// The cloud mask and the camera move share the same 0.6 s, and the map scene loads only when
    /// the camera tween completes.
    /// </summary>
    void LoadMap(GameObject obj, PointerEventData data)
    {
        Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
        Messenger.Broadcast<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", false);
        mCloudMask.OnShow(true, 0.6f);
        Camera.main.transform.DOLocalMove(new Vector3(-19554, 17147, -21930), 0.6f).SetEase(Ease.InCubic).OnComplete(OnCameraMoveComplete);
    }

    void OnCameraMoveComplete()
    {
        SceneManager.GetInstance().LoadScene("map");
    }

    void MapBtnDown(GameObject obj, PointerEventData data)
    {
        mMapBtnEffect.SetActive(true);
    }

    void MapBtnUp(GameObject obj, PointerEventData data)
    {
        mMapBtnEffect.SetActive(false);
    }

    void BuildBtnDown(GameObject obj, PointerEventData data)
    {
        mBuildBtnEffect.SetActive(true);
    }

    void BuildBtnUp(GameObject obj, PointerEventData data)
    {
        mBuildBtnEffect.SetActive(false);
    }

    void OpenTasksCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Task);
    }

    void OpenSignInCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Signin);
    }

    void OpenWarehouseCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.WareHouse);
    }


    void OpenBuildingUpgradesCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Building);
    }

    void OpenHeroCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Hero);
    }
    void OpenSetCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Setting);
    }
    void OpenMailCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Mail);
    }

    void OpenRankCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Rank);
    }
    void OpenResourcesBuildingCanvas(GameObject obj, PointerEventData data)
    {
        OpenPanel(PanelName.Resource);
    }

    /// <summary>
    /// The chat button stays hidden until the chat canvas calls WorldChatCloseFunc.
    /// </summary>
    void OpenTalkCanvas(GameObject go, PointerEventData eventData)
    {
        TalkButton.gameObject.SetActive(false);
        goWorldChatCanvas.GetComponent<WorldChatCanvas>().StartLoadingChats(WorldChatCloseFunc);
    }

    void IntrusionBtnClick(GameObject go, PointerEventData eventData)
    {
        mKingIntrusionPanel.gameObject.SetActive(true);
        // Passes the defence id and open time last stored by LoadInvade.
        mKingIntrusionPanel.Init(defenceid, defenCD);
    }

    void WorldChatCloseFunc()
    {
        TalkButton.gameObject.SetActive(true);
    }

    void OpenFrdCanvas(GameObject go, PointerEventData eventData)
    {
        OpenPanel(PanelName.Friend);
    }

    void OpenSquadCanvas(GameObject obj, PointerEventData data)
    {
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.OnlySet, null, this.gameObject);
    }

    void OpenPanel1()
    {
    }

    /// <summary>
    /// The Task and Commander panels are gated by the base level from config. Example: a required
    /// level of 5 with base level 3 shows an alert with 5 and returns. An empty slot is skipped
    /// without error.
    /// </summary>
    public void OpenPanel(PanelName name, DialogData data = null)
    {
        switch(name)
        {
            case PanelName.Task:
                int lv = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100080, "value"));
                if( lv  > PlayerData.GetInstance().GetBaseBuildingLevel())
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(
                        string.Format(Lang.GetUIString(210106), lv), MessageAlertType.CENTRE);
                    return;
                }
                break;
			case PanelName.Commander: 
				if(int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100072, "value")) > PlayerData.GetInstance().GetBaseBuildingLevel())
				{
					MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210107), TableDataManager.GetInstance().shareconfigTable.GetString(100072, "value")), MessageAlertType.CENTRE);
					return;
				}
				break;
        }

        UIPanel panel = uiPanels[(int)name];
        if (panel != null)
        {
            if( panel.FullScreen )
            {
                // A full-screen panel blanks the camera and hides the HUD; OnClosePanelHandler
                // undoes both when the close message arrives.
                Camera.main.cullingMask = 0;
                this.gameObject.SetActive(false);
            }
            panel.OpenPanel(data);
        }
    }

    /// <summary>
    /// Replaces whatever panel already sits in that slot.
    /// </summary>
    public void SetUIPanel(PanelName name, UIPanel panel)
    {
        uiPanels[(int)name] = panel;
    }

    /// <summary>
    /// Opens directly, skipping the level checks and the full-screen handling in OpenPanel.
    /// </summary>
    void OnOpenBindAccountPanel()
    {
        uiPanels[(int)PanelName.BindAccountDone].OpenPanel();
    }

    /// <summary>
    /// Shows only an alert message; no VIP panel is opened.
    /// </summary>
    void OpenVipCanvas(GameObject go, PointerEventData eventData)
    {
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(217409), MessageAlertType.CENTRE);
    }
}
