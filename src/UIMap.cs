/*
 * Drives the world-map HUD: it shows the player's name, level, portrait, currency counts, storage
 * bars and experience bar from PlayerManager, and redraws them whenever ON_PLAYER_DATA_CHANGE is
 * broadcast. Start binds button handlers, a network reply handler and Messenger listeners, and
 * OnSingletonDestroy removes most of them again. The PVE and PVP buttons send a load request,
 * register a one-shot reply handler, copy the reply into a manager singleton and open their panel
 * when a click or SHOW_ACTIVITY_PANEL asked for it. King defense opens its panel directly, and its
 * load only sets the button and tip state. One-key collection checks the map's resource points,
 * then sends a request that locks the screen until the reply updates point production, settlement
 * times and icon shakes.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public  class UIMap : MonoSceneSingleton<UIMap>
{
    public GameObject LogPanel;
    public GameObject EventPanel;
    public GameObject DigPanel;
    public AtlasImage ImagePlayerPhoto;
    /// <summary>
    /// Hidden from the Inspector, yet GetDataFromPlayerManager writes to it on every refresh, so it
    /// needs a value before Start runs.
    /// </summary>
    [HideInInspector]
    public Text playerLv;
    public Text playerName;
    public Text TextDiamondCount;
    public Text TextGoldCount;
    public Text TextWoodCount;
    public Text TextMonsterCrystalCount;
    public Text TextStoneCount;
    /// <summary>
    /// Shows the Resource_Medal amount, written without the full-storage color used for the other
    /// resources.
    /// </summary>
    public Text TextJiangBei;
    public Text GoldMaxText;
    public Text WoodMaxText;
    public Text MonsterMaxText;
    public Text StoneMaxText;
    public Button BtLog;
    public Button BtEvent;
    public Button BtMain;
    public Button CollectResource;

    /// <summary>
    /// Press-feedback objects: each is shown by its button's down handler and hidden by the
    /// matching up handler bound in Start.
    /// </summary>
    public GameObject mMainEffect;
    public GameObject mLogBtnEffect;
    public GameObject mCollectResourceBtnEffect;
    public GameObject mKingDefBtnEffect;
    public GameObject mPveActiveBtnEffect;
    public GameObject mPvpBtnBtnEffect;

    public GameObject PveActivityPanel;
    public GameObject PvpGroupPanel;
    public GameObject KingDefensePanel;
    public GameObject EffectTargetForGold;
    public GameObject EffectTargetForWood;
    public GameObject EffectTargetForStone;
    public GameObject EffectTargetForMonsterCrystal;

    /// <summary>
    /// Storage rows that each hold a Slider child; GetDataFromPlayerManager hides a row whenever
    /// that resource's max is 0.
    /// </summary>
    public GameObject goGold;
    public GameObject goWood;
    public GameObject goStone;
	/// <summary>
	/// Icons shaken by DoMoveLeft when a collection brings gold, wood or stone exactly to its max;
	/// OnSingletonDestroy kills their tweens.
	/// </summary>
	public Transform tfGold;
    public Transform tfWood;
    public Transform tfStone;

    public GameObject goMonsterCrystal;

    /// <summary>
    /// New-log badge, shown with NewLogCount only while MapDataManager reports a positive new-log
    /// count.
    /// </summary>
    public GameObject NewLogShow;
    public Text NewLogCount;

    /// <summary>
    /// Shows the player's progress inside the current level, as computed at the end of
    /// GetDataFromPlayerManager.
    /// </summary>
    public Slider ImageExpQuan;

    public GameObject MapGameObject;
    private ScrollRect mMapScrollRect;
    /// <summary>
    /// While true, Update moves MapGameObject from mMapBeginLocalPosition toward
    /// mMapTargetLocalPosition over mTotalMoveTime seconds, counting from mBeginMoveTime.
    /// </summary>
    private bool mMapStartMoveWhenClickLog;
    private float mTotalMoveTime = 0.3f;
    private float mBeginMoveTime;
    private Vector2 mBeginNormalizedPosition;
    private Vector2 mTargetNormalizedPosition;
    private Vector3 mMapBeginLocalPosition;
    private Vector3 mMapTargetLocalPosition = Vector3.zero;
    /// <summary>
    /// Maps a boss point id to its map position. Only the first position added for an id is kept.
    /// GetCameraTarPosWhenEnterScene looks at these before the clouds.
    /// </summary>
    private Dictionary<int, Vector3> mCurCanAttackBossPoint = new Dictionary<int, Vector3>();
    /// <summary>
    /// Maps a cloud id to its map position. GetCameraTarPosWhenEnterScene uses these only when no
    /// boss point settles as a target.
    /// </summary>
    private Dictionary<int, Vector3> mCurCanOpenCloud = new Dictionary<int, Vector3>();
    /// <summary>
    /// Camera culling mask captured in Start, so that closing any panel can restore it.
    /// </summary>
    private int mCameraCullingMask;
    public GameObject mKingDefBtn;
    public GameObject mKingDefTip;
    public GameObject mPveBtn;
    public GameObject mPveBtnTip;
    public GameObject mPveBtnTipNum;
    public GameObject mPvpBtn; 
    public GameObject mPvpBtnTip;
    public GameObject mPvpBtnTimNum;
    /// <summary>
    /// Level and difficulty ids copied from the latest successful king defense load and exposed
    /// through the two getters.
    /// </summary>
    private int mCurKingDefenseLevelID;
    private int mCurKingDefenseDifficultID;

    /// <summary>
    /// The most recent SendLoadPveactBase or SendThroneLoadBase call sets these. The value at reply
    /// time decides whether the panel opens, so a quiet load sent later overrides an earlier open
    /// request.
    /// </summary>
    private bool pveisopen = false;
    private bool ispvpopen = false;
    /// <summary>
    /// Being static, it needs no UIMap reference. The 20614 reply goes to OnResourceCollect, which
    /// Start registers and which releases the lock taken here.
    /// </summary>
    public static void OneKeyCollectResource()
    {
        msg_c2g_map_res_collect_once req = new msg_c2g_map_res_collect_once();

        req.guid = PlayerManager.GetInstance().guid;

        NetController.Send(10614,req);

        // Input stays blocked until OnResourceCollect calls UnlockScreen, which it does for failed
        // results too.
        LockCanvasManager.GetInstance().LockScreen(true);
    }

    
    void Start()
    {
		// Read before any panel can change the mask; OnClosePanelHandler writes this value back.
		mCameraCullingMask = Camera.main.cullingMask;
       
        NetMsgQueue.AddHandler(20614, OnResourceCollect);
        Messenger.AddListener("RED_LOG_CHANGE", ChangeLogRed);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", UpDateUIData);
        Messenger.AddListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.AddListener<int>("SHOW_ACTIVITY_PANEL", OnOpenActivity);
        // The HUD is filled first, then the three activity loads go out. PVE and PVP are requested
        // only when the base building level meets their table start level.
        GetDataFromPlayerManager();
        UpDataKingDefBtn();
        UpDataPveBtn();
        UpDataPvpBtn();
        mMapScrollRect = gameObject.GetComponent<ScrollRect>();
        // Same badge rule as ChangeLogRed: a count of zero or below hides the badge, and any
        // positive count is written into NewLogCount.
        if (MonoSingleton<MapDataManager>.GetInstance().GetCurNewLogCount() <= 0)
            NewLogShow.SetActive(false);
        else
        {
            NewLogShow.SetActive(true);
            NewLogCount.text = MonoSingleton<MapDataManager>.GetInstance().GetCurNewLogCount().ToString();
        }

        // The log, event, main and collect buttons respond to clicks; the log, main and collect
        // buttons also toggle their press effects on down and up.
        EventTriggerManager.SetClickHandler(BtLog.gameObject,OpendLogPanel);
        EventTriggerManager.SetClickHandler(BtEvent.gameObject,OpendEventPanel);
        EventTriggerManager.SetClickHandler(BtMain.gameObject,ClickMainButton);
        EventTriggerManager.SetClickHandler(CollectResource.gameObject,CollectResourceBtnClick);
        EventTriggerManager.SetDownHandler(CollectResource.gameObject, CollectResourceButtonDown);
        EventTriggerManager.SetUpHandler(CollectResource.gameObject, CollectResourceButtonUp);


        EventTriggerManager.SetDownHandler(BtLog.gameObject, LogButtonDown);
        EventTriggerManager.SetUpHandler(BtLog.gameObject, LogButtonUp);
        EventTriggerManager.SetDownHandler(BtMain.gameObject, MainButtonDown);
        EventTriggerManager.SetUpHandler(BtMain.gameObject, MainButtonUp);


        // Each activity button gets a click handler that opens or loads its panel, plus down and
        // up handlers that toggle its press effect.
        EventTriggerManager.SetClickHandler(mKingDefBtn, OpenKingDefensePanel);
        EventTriggerManager.SetDownHandler(mKingDefBtn, OnKingDefBtnDown);
        EventTriggerManager.SetUpHandler(mKingDefBtn, OnKingDefBtnUp);
        EventTriggerManager.SetClickHandler(mPveBtn, OpenPveAvtivityPanel);
        EventTriggerManager.SetDownHandler(mPveBtn, OnPveBtnDown);
        EventTriggerManager.SetUpHandler(mPveBtn, OnPveBtnUp);
        EventTriggerManager.SetClickHandler(mPvpBtn, OpenPvpGroupPanel);
        EventTriggerManager.SetDownHandler(mPvpBtn, OnPvpBtnDown);
        EventTriggerManager.SetUpHandler(mPvpBtn, OnPvpBtnUp);

        // Broadcast last, once the HUD data and every button binding above are in place.
        Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP");
    }

    /// <summary>
    /// Removes the network handler, the Messenger listeners and the log, event, main and collect
    /// bindings made in Start. The DOKill calls stop any running shake, whose OnComplete callbacks
    /// would otherwise keep chaining tweens on these transforms.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        NetMsgQueue.RemoveHandler(20614, OnResourceCollect);
        Messenger.RemoveListener("RED_LOG_CHANGE", ChangeLogRed);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", UpDateUIData);
        Messenger.RemoveListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.RemoveListener<int>("SHOW_ACTIVITY_PANEL", OnOpenActivity);

        EventTriggerManager.SetClickHandler(BtLog.gameObject, null);
        EventTriggerManager.SetClickHandler(BtEvent.gameObject, null);
        EventTriggerManager.SetClickHandler(BtMain.gameObject, null);
        EventTriggerManager.SetClickHandler(CollectResource.gameObject, null);
        EventTriggerManager.SetDownHandler(CollectResource.gameObject, null);
        EventTriggerManager.SetUpHandler(CollectResource.gameObject, null);


        EventTriggerManager.SetDownHandler(BtLog.gameObject, null);
        EventTriggerManager.SetUpHandler(BtLog.gameObject, null);
        EventTriggerManager.SetDownHandler(BtMain.gameObject, null);
        EventTriggerManager.SetUpHandler(BtMain.gameObject, null);

        tfGold.DOKill();
        tfWood.DOKill();
        tfStone.DOKill();
    }

    /// <summary>
    /// Linear slide with no easing. At passTime 0.15 of 0.3, a begin of (0,0,0) and a target of
    /// (300,-60,0) give (150,-30,0). When the time is used up, the map snaps exactly onto the
    /// target and the flag clears, so later frames return at once.
    /// </summary>
    void Update()
    {
        if (!mMapStartMoveWhenClickLog)
            return;

        float passTime = Time.time - mBeginMoveTime;
        if (passTime >= mTotalMoveTime)
        {
            MapGameObject.transform.localPosition = mMapTargetLocalPosition;
            mMapStartMoveWhenClickLog = false;
        }
        else
        {
            MapGameObject.transform.localPosition = mMapBeginLocalPosition +
                                                    (mMapTargetLocalPosition - mMapBeginLocalPosition) /
                                                    mTotalMoveTime * passTime;
        }
    }

    /// <summary>
    /// A resource counts as full when its max is 0 or its amount has reached a positive max. The
    /// result is true only when gold, wood, stone and Obsidian all count as full. Example: gold max
    /// 0, wood 500/500 and stone 900/1000 give false, because stone is below its max. A negative
    /// max makes that resource not full.
    /// </summary>
    private bool AllResourceIsFull()
    {
        bool goldIsFull = PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold) == 0 ||
                          PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold) > 0 &&
                          PlayerManager.GetInstance().GetMoney(SourceType.Gold) >=
                          PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold);
        bool woodIsFull = PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood) == 0 ||
                          PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood) > 0 &&
                          PlayerManager.GetInstance().GetMoney(SourceType.Wood) >=
                          PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood);
        bool stoneIsFull = PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone) == 0 ||
                           PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone) > 0 &&
                           PlayerManager.GetInstance().GetMoney(SourceType.Stone) >=
                           PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone);
        bool crystalIsFull = PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian) == 0 ||
                             PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian) > 0 &&
                             PlayerManager.GetInstance().GetMoney(SourceType.Obsidian) >=
                             PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian);


        if (goldIsFull)
        {
            if (woodIsFull)
            {
                if (stoneIsFull)
                {
                    if (crystalIsFull)
                    {
                        return true;
                    }
                }
            }


        }
        return false;


    }

    /// <summary>
    /// Estimates uncollected output point by point: milliseconds since the last settlement,
    /// converted to hours, times speed, plus production, truncated to int and added to a running
    /// total. Example: 1,800,000 ms is 0.5 h, and at speed 100 that adds 50, so the method returns
    /// true at that point. A point whose settlement time is ahead of server time adds nothing, and
    /// an empty point list returns false.
    /// </summary>
    private bool HaveResourceToCollect()
    {
        int totolResource = 0;
        ulong curTime = ServerTimer.GetInstance().GetServerTime();
        ulong lastSettlementTime = 0;
        foreach (var item in MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints)
        {
            lastSettlementTime = MonoSingleton<MapDataManager>.GetInstance().GetResPointLastSettlementTime(item.Value.Info.pos);
            if (curTime >= lastSettlementTime)
            {
                totolResource += (int)(((float)(curTime - lastSettlementTime) * 1f / 1000f / 3600f * item.Value.Info.speed) + item.Value.Info.production);
            }
            if (totolResource > 0)
            {
                return true;
            }

        }
        return false;
    }
    /// <summary>
    /// Passing true makes OnLoadPveactBaseResponse open the panel once the fresh data is stored.
    /// </summary>
    public void OpenPveAvtivityPanel(GameObject obj, PointerEventData eventData)
    {
        SendLoadPveactBase(true);
    }
    /// <summary>
    /// Passing true makes OnThroneLoadBaseResponse open the panel on a success or no_open reply.
    /// </summary>
    public void OpenPvpGroupPanel(GameObject obj, PointerEventData eventData)
    {

        SendThroneLoadBase(true);
    }
    /// <summary>
    /// Opens the panel at once; no request is sent here.
    /// </summary>
    public void OpenKingDefensePanel(GameObject obj, PointerEventData eventData)
    {
        KingDefensePanel.GetComponent<KingDefensePanel>().OpenPanel(null);
    }

    /// <summary>
    /// Routes a SHOW_ACTIVITY_PANEL type to the same paths the buttons use: 2 is PVP, 3 is king
    /// defense and 4 is PVE. Any other value does nothing.
    /// </summary>
    private void OnOpenActivity(int type)
    {
        switch (type)
        {
            case 2:
                SendThroneLoadBase(true);
                break;
            case 3:
                KingDefensePanel.GetComponent<KingDefensePanel>().OpenPanel(null);
                break;
            case 4:
                SendLoadPveactBase(true);
                break;
        }
        
    }

    /// <summary>
    /// Checks run in this order. If nothing has accrued, a centered alert shows UI string 13017. If
    /// every resource counts as full, the method returns silently. Otherwise one collection request
    /// goes out. Because the accrual check runs first, a player whose storage is all full and who
    /// has nothing accrued still sees the alert.
    /// </summary>
    public void CollectResourceBtnClick(GameObject obj,PointerEventData eventData)
    {
        if (!HaveResourceToCollect())
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(13017), MessageAlertType.CENTRE);
            return;
        }
        if(AllResourceIsFull())
            return;

        OneKeyCollectResource();
    }

    /// <summary>
    /// Leaves the map by loading the scene named in GlobalConfig.MainSceneName.
    /// </summary>
    public void ClickMainButton(GameObject obj, PointerEventData eventData)
    {
		SceneManager.GetInstance().LoadScene(GlobalConfig.GetInstance().MainSceneName);
    }


    public void LogButtonDown(GameObject obj, PointerEventData eventData)
    {
        mLogBtnEffect.SetActive(true);
    }

    public void LogButtonUp(GameObject obj, PointerEventData eventData)
    {
        mLogBtnEffect.SetActive(false);
    }

    public void MainButtonDown(GameObject obj, PointerEventData eventData)
    {
        mMainEffect.SetActive(true);
    }

    public void MainButtonUp(GameObject obj, PointerEventData eventData)
    {
        mMainEffect.SetActive(false);
    }

    public void CollectResourceButtonDown(GameObject obj, PointerEventData eventData)
    {
        mCollectResourceBtnEffect.SetActive(true);
    }

    public void CollectResourceButtonUp(GameObject obj, PointerEventData eventData)
    {
        mCollectResourceBtnEffect.SetActive(false);
    }

    /// <summary>
    /// Asks the server to mark the map log as checked for this player; OpendLogPanel calls it
    /// before showing the panel.
    /// </summary>
    public void NetViewLog()
    {
        msg_c2g_map_check_log req = new msg_c2g_map_check_log();
        req.guid = PlayerManager.GetInstance().guid;
        NetController.Send(10620,req);
    }

    /// <summary>
    /// Sends the check-log request and shows the panel. It then sets MapDataManager's new-log count
    /// to 0 and hides the badge, and finally has LogPanel redraw its entries. ChangeLogRed brings
    /// the badge back if the count rises later.
    /// </summary>
    public void OpendLogPanel(GameObject obj,PointerEventData eventData)
    {
        NetViewLog();

        LogPanel.SetActive(true);

        MonoSingleton<MapDataManager>.GetInstance().SetCurNewLogCount(0);
        NewLogShow.SetActive(false);
        if (NewLogShow != null)
            NewLogShow.SetActive(false);

        LogPanel panel = LogPanel.GetComponent<LogPanel>();
        if (LogPanel == null)
        {
            return;
        }
        panel.RefreshMapLogs();
    }

    public void OpendEventPanel(GameObject obj,PointerEventData eventData)
    {
        EventPanel.SetActive(true);
    }

    /// <summary>
    /// Does nothing when no dig panel is assigned.
    /// </summary>
    public void CloseDigPanel()
    {
        if (DigPanel != null)
        {
            DigPanel.SetActive(false);
        }
    }

    private float GetXNormalizedPosition(float factor, float mapWidth, float mapScale, float pointPositionX)
    {
        if (LogPanel == null)
            return -1f;
        float logPanelWidth = LogPanel.GetComponent<RectTransform>().rect.width;
        float xDistance = mapScale * mapWidth - Screen.width * factor;
        if (xDistance < 0 || System.Math.Abs(xDistance) < 0.00001f)
            return -1.0f;

        float middleNum = Screen.width * factor - (Screen.width * factor - logPanelWidth) / 2;

        float xDistancePointToMiddle = (mapWidth / 2 + pointPositionX) * mapScale - middleNum;
        xDistancePointToMiddle = xDistancePointToMiddle > 0 ? xDistancePointToMiddle : 0;
        return xDistancePointToMiddle / xDistance;
    }

    private float GetYNormalizedPosition(float factor, float mapHeight, float mapScale, float pointPositionY, float offsetY)
    {
        float yDistance = mapScale * mapHeight - Screen.height * factor;
        if (yDistance < 0 || System.Math.Abs(yDistance) < 0.00001f)
            return -1.0f;

        float yDistancePointToMiddle = (mapHeight / 2 + pointPositionY) * mapScale - (Screen.height / 2 * factor - offsetY);
        yDistancePointToMiddle = yDistancePointToMiddle > 0 ? yDistancePointToMiddle : 0;
        return yDistancePointToMiddle / yDistance;
    }

    /// <summary>
    /// Runs on RED_LOG_CHANGE, using the same show/hide rule that Start applies.
    /// </summary>
    private void ChangeLogRed()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetCurNewLogCount() <= 0)
            NewLogShow.SetActive(false);
        else
        {
            NewLogShow.SetActive(true);
            NewLogCount.text = MonoSingleton<MapDataManager>.GetInstance().GetCurNewLogCount().ToString();
        }
    }

    private void ClickMapLog(int positionOfClickMapLog, float offsetY, GameObject logTipPanel)
    {

        Vector3 targetPos = Util.GetMapPointPos(positionOfClickMapLog);

        Vector3 targetMapPos = targetPos * -1f;

        mMapBeginLocalPosition = MapGameObject.transform.localPosition;
        float middleWidth = Screen.width * BigMap.mExpandFactor - (Screen.width * BigMap.mExpandFactor - LogPanel.GetComponent<RectTransform>().rect.width) / 2;

        mMapTargetLocalPosition.x = targetMapPos.x + (middleWidth - Screen.width / 2 * BigMap.mExpandFactor);
        mMapTargetLocalPosition.y = targetMapPos.y - offsetY;
        mMapStartMoveWhenClickLog = true;
        mBeginMoveTime = Time.time;
        if (logTipPanel != null)
        {
            logTipPanel.transform.SetParent(MapGameObject.transform);
            logTipPanel.transform.localPosition = new Vector3(targetPos.x, targetPos.y + offsetY, 0);
            logTipPanel.transform.localScale = Vector3.one;
        }

    }

    /// <summary>
    /// Listener for ON_PLAYER_DATA_CHANGE; it rebuilds the whole HUD rather than only the changed
    /// values.
    /// </summary>
    private void UpDateUIData()
    {
        GetDataFromPlayerManager();
    }

    /// <summary>
    /// On success, the server's per-type totals in prop.money are broadcast, and then every
    /// resource point is checked. Each point's producetype is read from resourseBuildingTable by
    /// its dataid and used as an index into prop.money, which is compared with the player's current
    /// amount of that type.
    /// </summary>
    private void OnResourceCollect(object Sender, System.EventArgs Pack)
    {
        msg_g2c_map_res_collect_once prop = new msg_g2c_map_res_collect_once();
        prop = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_res_collect_once>();
        if (prop.result == msg_g2c_map_res_collect_once.status.result_success)
        {
			Messenger.Broadcast("ONE_KEY_COLLECT_RESOURCE",prop.money);
            ulong curTime = ServerTimer.GetInstance().GetServerTime();
            int resourceType = 0;
            foreach (var item in MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().ResPoints)
            {
                resourceType = Common.Base.Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(
                    (int) item.Value.Info.dataid, "producetype");
                // Example: the player holds 200 gold and the reply says 350, so
                // ReduceResPointCurProduce receives 150 and the point's settlement time becomes
                // now. HaveResourceToCollect then counts elapsed time for that point from this
                // moment. The branch condition keeps the difference positive before the uint cast.
                if (PlayerManager.GetInstance().GetMoney((SourceType) resourceType) < prop.money[resourceType])
                {
                    MonoSingleton<MapDataManager>.GetInstance()
                        .ReduceResPointCurProduce(item.Key,
                            prop.money[resourceType] -
                            (uint) PlayerManager.GetInstance().GetMoney((SourceType) resourceType));

                    MonoSingleton<MapDataManager>.GetInstance().SetResPointLastSettlementTime(item.Key, curTime);
                }
                else if (prop.money[resourceType] == PlayerManager.GetInstance().GetMoneyMax((SourceType) resourceType))
                {

                    if (resourceType == (int) SourceType.Gold)
                    {
                        DoMoveLeft(tfGold, tfGold.position);
                    }
                    else if (resourceType == (int) SourceType.Wood)
                    {
                        DoMoveLeft(tfWood, tfWood.position);
                    }
                    else if (resourceType == (int) SourceType.Stone)
                    {
                        DoMoveLeft(tfStone, tfStone.position);
                    }
                }
            }
            Messenger.Broadcast("NOTIFY_UNlOCK_CLOUD");
        }
        // These three steps run for every result. UnlockScreen pairs with the LockScreen in
        // OneKeyCollectResource, and the server timestamp and sound are applied even on failure.
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(prop.server_timestamps);
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_get");
        
    }

    /// <summary>
    /// Builds a narrowing shake from alternating 0.1 s tweens around the starting x. With the
    /// default 3, the targets are pos.x-30, +20, -20, +10, -10, +0. Then time drops below 0 and the
    /// transform snaps back to pos, about 0.6 s in all.
    /// </summary>
    private void DoMoveLeft(Transform tf, Vector3 pos,int time = 3)
    {
        float targetX = pos.x - time * 10;
        time -= 1;
        if (time < 0)
        {
            tf.position = pos;
            return;
        }
        tf.DOMoveX(targetX, 0.1f).OnComplete(() =>
        {
            DoMoveRight(tf, pos, time);
        }
        );
    }

    /// <summary>
    /// Leaves time unchanged. DoMoveLeft computes its target before lowering time, so the swing
    /// width shrinks by 10 units after every second tween.
    /// </summary>
    private void DoMoveRight(Transform tf, Vector3 pos,int time)
    {
        float targetX = pos.x + time * 10;
        tf.DOMoveX(targetX, 0.1f).OnComplete(() =>
        {
            DoMoveLeft(tf, pos, time);
        }
        );
    }

    /// <summary>
    /// Wraps the number in a rich-text color tag: red when t is true, which
    /// GetDataFromPlayerManager passes when the amount is at or above the max, and white otherwise.
    /// </summary>
    private string GetMoneyType(string str,bool t)
    {
        if (t)
        {
            return string.Format("<color=#ff0000>{0}</color>", str);
        }
        return string.Format("<color=#ffffff>{0}</color>", str);
    }

    /// <summary>
    /// Rebuilds the whole HUD from PlayerManager on each call; it runs in Start and on
    /// ON_PLAYER_DATA_CHANGE.
    /// </summary>
    private void GetDataFromPlayerManager()
    {
        playerName.text = PlayerManager.GetInstance().Name;
        playerLv.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
        ImagePlayerPhoto.spriteName = PlayerManager.GetInstance().PhotosDic[PlayerManager.GetInstance().PhotoID];
        TextDiamondCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
        TextGoldCount.text = GetMoneyType(PlayerManager.GetInstance().GetMoney(SourceType.Gold).ToString(),
            PlayerManager.GetInstance().GetMoney(SourceType.Gold) >= PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold));

        TextWoodCount.text = GetMoneyType(PlayerManager.GetInstance().GetMoney(SourceType.Wood).ToString(),
            PlayerManager.GetInstance().GetMoney(SourceType.Wood) >= PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood));

        TextStoneCount.text = GetMoneyType(PlayerManager.GetInstance().GetMoney(SourceType.Stone).ToString(),
            PlayerManager.GetInstance().GetMoney(SourceType.Stone) >= PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone));

        TextMonsterCrystalCount.text = GetMoneyType(PlayerManager.GetInstance().GetMoney(SourceType.Obsidian).ToString(),
            PlayerManager.GetInstance().GetMoney(SourceType.Obsidian) >= PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian));

        TextJiangBei.text = PlayerManager.GetInstance().GetMoney(SourceType.Resource_Medal).ToString();

        int levelMaxNum = 0;
        // characterTable rows are read as consecutive ids starting at 100001. Below the cap,
        // levelMaxNum is the player's level plus 100001; at the cap, it is 100000 plus the row
        // count, which is the last row. Example: level 3 with 50 rows gives 100004.
        if (PlayerManager.GetInstance().GetPlayerLevel() + 1 < Common.Base.Singleton<TableDataManager>.GetInstance().characterTable.GetIDList().Count)
        {
            levelMaxNum = PlayerManager.GetInstance().GetPlayerLevel() + 100001;
        }
        else
        {
            levelMaxNum = 100000 +
                          Common.Base.Singleton<TableDataManager>.GetInstance().characterTable.GetIDList().Count;
        }

        // Adds up the exp of every row before levelMaxNum, giving the experience already spent on
        // earlier levels.
        int exp = 0;
        for (int i = 100001; i < levelMaxNum; i++)
        {
            exp += Common.Base.Singleton<TableDataManager>.GetInstance().characterTable.GetInt(i, "exp");
        }

        // Example: rows 100001 to 100003 hold 100, 200 and 300 (600 in total), row 100004 holds
        // 400, and the player has 800 experience, so the bar reads (800-600)/400 = 0.5.
        ImageExpQuan.value = (PlayerManager.GetInstance().GetMoney(SourceType.Player_EXP) * 1.0f - exp) / (1.0f *
                                                                                                          Common
                                                                                                              .Base
                                                                                                              .Singleton
                                                                                                              <
                                                                                                                  TableDataManager
                                                                                                              >.
                                                                                                              GetInstance
                                                                                                                  ()
                                                                                                              .characterTable
                                                                                                              .GetInt(
                                                                                                                  levelMaxNum,
                                                                                                                  "exp"));

        // A max of 0 hides the row, which also keeps the fill below from dividing by zero.
        // Example: 300 gold out of a 1200 max sets the slider to 0.25 and the label to /1200.
        // Wood, stone and Obsidian follow the same pattern.
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold) == 0)
        {
            goGold.SetActive(false);
        }
        else
        {
            goGold.SetActive(true);
            goGold.GetComponentInChildren<Slider>().value = 1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Gold) /
                                                            PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold);
            GoldMaxText.text = string.Format("/{0}", PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold).ToString());

        }
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood) == 0)
        {
            goWood.SetActive(false);
        }
        else
        {
            goWood.SetActive(true);
            goWood.GetComponentInChildren<Slider>().value = 1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Wood) /
                                                            PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood);
            WoodMaxText.text = string.Format("/{0}", PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood).ToString());
        }
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone) == 0)
        {
            goStone.SetActive(false);
        }
        else
        {
            goStone.SetActive(true);
            goStone.GetComponentInChildren<Slider>().value = 1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Stone) /
                                                             PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone);
            StoneMaxText.text = string.Format("/{0}", PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone).ToString());
        }
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian) == 0)
        {
            goMonsterCrystal.SetActive(false);
        }
        else
        {
            goMonsterCrystal.SetActive(true);
            goMonsterCrystal.GetComponentInChildren<Slider>().value = 1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Obsidian) /
                                                                      PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian);
            MonsterMaxText.text = string.Format("/{0}", PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian).ToString());
        }

    }



    /// <summary>
    /// Any closed panel restores the mask cached in Start, whichever panel it was.
    /// </summary>
    private void OnClosePanelHandler(UIPanel panel)
    {
        Camera.main.cullingMask = mCameraCullingMask;
    }


    /// <summary>
    /// Refreshes the button by asking the server; OnLoadKingDefenceResponse applies visibility and
    /// the tip state when the reply arrives.
    /// </summary>
    public void UpDataKingDefBtn()
    {
        SendKingDefenceLoad();
    }

    public void OnKingDefBtnClick(GameObject obj, PointerEventData eventData)
    {
        
    }

    public void OnKingDefBtnDown(GameObject obj, PointerEventData eventData)
    {
        mKingDefBtnEffect.SetActive(true);
    }

    public void OnKingDefBtnUp(GameObject obj, PointerEventData eventData)
    {
        mKingDefBtnEffect.SetActive(false);
    }

    /// <summary>
    /// The reply handler is added just before sending, and OnLoadKingDefenceResponse removes it
    /// after any result, so it handles one reply per request.
    /// </summary>
    private void SendKingDefenceLoad()
    {
        msg_c2g_kingdefence_load req = new msg_c2g_kingdefence_load();
        req.charguid = PlayerManager.GetInstance().guid;

        NetMsgQueue.AddHandler(21405, OnLoadKingDefenceResponse);
        NetController.Send(11405, req);
    }

    /// <summary>
    /// On success, the is_open flag is stored and sets the button's visibility. The remaining
    /// cooldown then decides the tip, and the level and difficulty ids are kept for the getters.
    /// </summary>
    private void OnLoadKingDefenceResponse(object Sender, System.EventArgs Pack)
    {
        msg_g2c_kingdefence_load response = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_load>();
        if (response.result == msg_g2c_kingdefence_load.status.r_success)
        {
            MonoSingleton<MapDataManager>.GetInstance().isopen = response.is_open;
            if (response.is_open)
            {
                mKingDefBtn.SetActive(true);
              
            }
            else
            {
                mKingDefBtn.SetActive(false);
            }
            MonoSingleton<MapDataManager>.GetInstance().king_cd = (int)response.cd_tm;
            // The cooldown length is read from shareconfigTable row 100109 as a string, and
            // int.Parse throws FormatException if that string is not an integer. Server time is in
            // milliseconds, so it is divided by 1000 to match king_cd's unit.
            int tmpCdTm = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100109, "value"));
            int tmpServerTm = (int)(ServerTimer.GetInstance().GetServerTime() / 1000);
            // Example: a length of 3600, king_cd 1000 and now 2000 leave 2600, so the tip stays
            // hidden. At now 5000 the value is negative, so it is clamped to 0 and the tip shows.
            int tmpTm = tmpCdTm - (tmpServerTm - MonoSingleton<MapDataManager>.GetInstance().king_cd);
            tmpTm = System.Math.Max(tmpTm, 0);
            if (tmpTm >= 1)
            {
                if (mKingDefTip != null)
                {
                    mKingDefTip.SetActive(false);
                }
            }
            else
            {
                if (mKingDefTip != null)
                {
                    mKingDefTip.SetActive(true);
                }
            }
            mCurKingDefenseLevelID = (int)response.level_id;
            mCurKingDefenseDifficultID = (int)response.diff_id;

            MonoSingleton<MapDataManager>.GetInstance().RefreshSelfPointEventIcon();
        }
        NetMsgQueue.RemoveHandler(21405, OnLoadKingDefenceResponse);
    }

    /// <summary>
    /// Shows the PVE button only when the base building level reaches the startlevel in
    /// activitypointTable row 100005. It then loads quietly, so the badge is filled without opening
    /// the panel.
    /// </summary>
    public void UpDataPveBtn()
    {
        if (Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >= Common.Base.Singleton<TableDataManager>.GetInstance().activitypointTable.GetInt(100005, "startlevel"))
        {
            mPveBtn.SetActive(true);
            SendLoadPveactBase(false);
        }
        else
        {
            mPveBtn.SetActive(false);
        }
       
    }

    /// <summary>
    /// Stores whether the reply should open the panel, then registers the one-shot handler before
    /// sending.
    /// </summary>
    private void SendLoadPveactBase(bool b = false)
    {
        pveisopen = b;
        msg_c2g_pveact_load_base req = new msg_c2g_pveact_load_base();
        req.guid = PlayerManager.GetInstance().guid;
        NetMsgQueue.AddHandler(21417, OnLoadPveactBaseResponse);
        NetController.Send(11417, req);
    }

    /// <summary>
    /// The badge shows the remaining attempts when there are more than 0. Level ids, purchases and
    /// remaining attempts go into PveActivityManager before the panel opens, so the panel reads the
    /// new values. The handler is removed after any result.
    /// </summary>
    private void OnLoadPveactBaseResponse(object Sender, System.EventArgs Pack)
    {
        msg_g2c_pveact_load_base response = new msg_g2c_pveact_load_base();
        response = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_pveact_load_base>();
        if (response.result == msg_g2c_pveact_load_base.status.success)
        {
            if (response.remain_times > 0)
            {
                mPveBtnTip.SetActive(true);
                mPveBtnTipNum.GetComponent<Text>().text = (response.remain_times).ToString();
                
            }
            else
            {
                mPveBtnTip.SetActive(false);
            }
            Common.Base.Singleton<PveActivityManager>.GetInstance().SetLevelIds(response.level_ids);
            Common.Base.Singleton<PveActivityManager>.GetInstance().SetBuyNum((int)response.buy_times);
            Common.Base.Singleton<PveActivityManager>.GetInstance().SetAttNum((int)response.remain_times);

            if (pveisopen)
            {
                PveActivityPanel.GetComponent<PveActivityPanel>().OpenPanel(null);
            }
        }
        NetMsgQueue.RemoveHandler(21417, OnLoadPveactBaseResponse);
    }
    public void OnPveBtnClick(GameObject obj, PointerEventData eventData)
    {

    }

    public void OnPveBtnDown(GameObject obj, PointerEventData eventData)
    {
        mPveActiveBtnEffect.SetActive(true);
    }

    public void OnPveBtnUp(GameObject obj, PointerEventData eventData)
    {
        mPveActiveBtnEffect.SetActive(false);
    }

    /// <summary>
    /// Same gating as UpDataPveBtn, but it uses activitypointTable row 100004 and the throne load.
    /// </summary>
    public void UpDataPvpBtn()
    {
        if (Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >= Common.Base.Singleton<TableDataManager>.GetInstance().activitypointTable.GetInt(100004, "startlevel"))
        {
            mPvpBtn.SetActive(true);
            SendThroneLoadBase(false);

        }
        else
        {
            mPvpBtn.SetActive(false);
        }
        
    }

    /// <summary>
    /// Public, so other code can reload PVP data; b decides whether the reply opens PvpGroupPanel.
    /// </summary>
    public void SendThroneLoadBase(bool b = false)
    {
        ispvpopen = b;
        msg_c2g_throne_load_base req = new msg_c2g_throne_load_base();
        req.guid = PlayerManager.GetInstance().guid;
        NetMsgQueue.AddHandler(22200, OnThroneLoadBaseResponse);
        NetController.Send(12200, req);
    }

    /// <summary>
    /// Removes itself first, then resets GroupType to 1 and IsGetBox to 0 before parsing. Those
    /// defaults stay in place when the result is neither success nor no_open.
    /// </summary>
    public void OnThroneLoadBaseResponse(object Sender, System.EventArgs Pack)
    {
        NetMsgQueue.RemoveHandler(22200, OnThroneLoadBaseResponse);
        Common.Base.Singleton<PvpGroupManager>.GetInstance().GroupType = 1;
        Common.Base.Singleton<PvpGroupManager>.GetInstance().IsGetBox = 0;
        // When there is no tip object, the method returns here, before parsing and before
        // REFRESH_ACT_POINT is broadcast.
        if (mPvpBtnTip != null)
        {
            mPvpBtnTip.SetActive(false);
        }
        else
        {
            return;
        }
        msg_g2c_throne_load_base response = new msg_g2c_throne_load_base();
        response = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_throne_load_base>();
        if (response.result == msg_g2c_throne_load_base.status.r_success)
        {
            // Copies power, purchases, mark, honor, the previous ranking, group type, award state,
            // battle cooldown and rank data into PvpGroupManager, and syncs the server clock.
            Common.Base.Singleton<PvpGroupManager>.GetInstance().SetPower((int)response.power);
            Common.Base.Singleton<PvpGroupManager>.GetInstance().BuyPower = (int)response.buy_times;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().SelfMark = (int)response.mark;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().SelfHonor = (int)response.honor;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().YestertodayRang = (int)response.last_sort;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().GroupType = (int)response.group_type;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().IsGetBox = (int)response.award_state;
            Common.Base.Singleton<PvpGroupManager>.GetInstance().CD = response.battle_cd;
            ServerTimer.GetInstance().UpdateTime(response.server_timestampms);
            Common.Base.Singleton<PvpGroupManager>.GetInstance().IsOpen = true;
			Common.Base.Singleton<PvpGroupManager>.GetInstance().SetRankData(response.user_data);
            // The badge reappears only with a positive power count; it was hidden above for every
            // reply.
            if (response.power > 0)
            {
                mPvpBtnTip.SetActive(true);
                mPvpBtnTimNum.GetComponent<Text>().text = (response.power).ToString();
            }
            if (ispvpopen)
            {
                PvpGroupPanel.GetComponent<PvpGroupPanel>().OpenPanel(null);
            }
           
        }
        else if (response.result == msg_g2c_throne_load_base.status.no_open)
        {
            // Marks PVP as closed, but still opens the panel when the request came from a click or
            // SHOW_ACTIVITY_PANEL.
            Common.Base.Singleton<PvpGroupManager>.GetInstance().IsOpen = false;
            if (ispvpopen)
            {
                PvpGroupPanel.GetComponent<PvpGroupPanel>().OpenPanel(null);
            }
        }
        // Sent for success, no_open and any other result, as long as the tip object exists.
        Messenger.Broadcast("REFRESH_ACT_POINT");
    }

    public int GetCurKingDefenseLevelID()
    {
        return mCurKingDefenseLevelID;
    }

    /// <summary>
    /// The first position for an id wins; a repeated id is skipped rather than letting
    /// Dictionary.Add throw.
    /// </summary>
    public void AddCurCanOpenCloud(int id, Vector3 pos)
    {
        if (mCurCanOpenCloud.ContainsKey(id))
            return;
        mCurCanOpenCloud.Add(id, pos);
    }

    /// <summary>
    /// Same rule as AddCurCanOpenCloud: the first position stored for a boss point id is kept.
    /// </summary>
    public void AddCurCanAttackBossPoint(int bossPointID, Vector3 pos)
    {
        if (mCurCanAttackBossPoint.ContainsKey(bossPointID))
            return;
        mCurCanAttackBossPoint.Add(bossPointID, pos);
    }

    /// <summary>
    /// Returns the position of the lowest boss point id. If no boss point settles, it uses the
    /// lowest cloud id. A collection counts only when the id its scan settles on is positive.
    /// Example: bosses {7, 3} give boss 3's position, while no bosses and clouds {12, 4} give cloud
    /// 4's position.
    /// </summary>
    public Vector3 GetCameraTarPosWhenEnterScene()
    {
        var attEnu = mCurCanAttackBossPoint.GetEnumerator();

        int minAttId = -1;
        while (attEnu.MoveNext())
        {
            if (minAttId < 0 || (minAttId > 0 && attEnu.Current.Key < minAttId))
            {
                minAttId = attEnu.Current.Key;
            }
        }

        if (minAttId > 0)
        {
            return mCurCanAttackBossPoint[minAttId];
        }

        minAttId = -1;
        var openEnu = mCurCanOpenCloud.GetEnumerator();
        while (openEnu.MoveNext())
        {
            if (minAttId >= 0 && (openEnu.Current.Key >= minAttId || minAttId <= 0))
                continue;
            minAttId = openEnu.Current.Key;
        }

        if (minAttId > 0)
        {
            return mCurCanOpenCloud[minAttId];
        }

        // Returned when neither scan settles on a positive id, including when both collections are
        // empty.
        return Vector3.one;
    }

    public int GetCurKingDefenseDifficultID()
    {
        return mCurKingDefenseDifficultID;
    }
    public void OnPvpBtnDown(GameObject obj, PointerEventData eventData)
    {
        mPvpBtnBtnEffect.SetActive(true);
    }

    public void OnPvpBtnUp(GameObject obj, PointerEventData eventData)
    {
        mPvpBtnBtnEffect.SetActive(false);
    }
}
