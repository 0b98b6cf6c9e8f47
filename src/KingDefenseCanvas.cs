/*
 * Drives the setup screen and result screens of a defense battle, talking to the game server and
 * to shared scene managers. When opened, it hooks click handlers, a handler for network message
 * 21407 and messenger listeners, then takes one of three setup paths. One resumes from values kept
 * in MapDataManager, one starts a first wave or an intrusion fight, and one asks the server for
 * the next fight. The server reply rebuilds the fight data and places direction arrows read from
 * the guard table. Pressing start unhooks the panel and places the commander, and the settlement
 * listener later shows a win or a failure panel.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// “活动地堡战”使用（侵略模式）有所改动
/// </summary>
public class KingDefenseCanvas : UIPanel
{
    /// <summary>
    /// Shown again on every open and hidden once the defense starts.
    /// </summary>
    public GameObject mStarDefBtn;
    public GameObject mBattleSettingsBtn;
    public GameObject mAttackingSideInfoBtn;
    public GameObject mMagicAdditionBtn;
    public GameObject mSelcetBg;
    /// <summary>
    /// Filled by Updata with the current and maximum defense level.
    /// </summary>
    public Text ActivityKingDefenseAttackLevel;

    // 詳細資訊（屬性、格挡）
    public GameObject mAttackingSideInfoPanel;
    /// <summary>
    /// Opened automatically after setup in the non-intrusion paths; null-checked before use, so it
    /// may be left unassigned.
    /// </summary>
    public GameObject mMagicAdditionPanel;

    // 結算介面
    public GameObject mSettlemenPanel;
    // 結算介面
    public GameObject mSettlemenFaildPanel;
    /// <summary>
    /// Its handler is wired in every mode, unlike the info, magic and reward buttons.
    /// </summary>
    public GameObject FaildOkBtn;
    public GameObject RewardBtn;
    /// <summary>
    /// Null-checked in OnRewardInfoPanel, so a scene may leave it unassigned.
    /// </summary>
    public GameObject DefenseRewardPanel;

    #region 内部变量

    public UISquadCanvas SquadCanvas;
    #endregion

    /// <summary>
    /// Arrow instances created by ShowArrow, kept so ClearArrow can destroy them when an activity
    /// defense starts.
    /// </summary>
    private List<GameObject> mArrList = new List<GameObject>();
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Picks a setup path from MapDataManager state: resume a half-finished defense, start a first
    /// wave or intrusion fight, or otherwise ask the server for the next fight.
    /// </summary>
    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        mStarDefBtn.SetActive(true);
        mBattleSettingsBtn.SetActive(true);
        mSelcetBg.SetActive(true);
        EventTriggerManager.SetClickHandler(mStarDefBtn, OnStarDefBtnClick);
        EventTriggerManager.SetClickHandler(mBattleSettingsBtn, OnBattleSettingsBtnClick);
        EventTriggerManager.SetClickHandler(FaildOkBtn, OnIntruFailedOkBtnClick);
        // In intrusion mode these four buttons get no click handler at all.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            EventTriggerManager.SetClickHandler(mAttackingSideInfoBtn, OnAttackingSideInfoBtnClick);
            EventTriggerManager.SetClickHandler(mMagicAdditionBtn, OnMagicAdditionBtnClick);
            EventTriggerManager.SetClickHandler(mAttackingSideInfoPanel, OnCloseAttackingSideInfoPanel);  // 關閉詳細資訊面板
            EventTriggerManager.SetClickHandler(RewardBtn, OnRewardInfoPanel);  // 收益信息
        }
        

        // Paired with request 11407 sent by SendStarAttack; removed again in OnClosePanel.
        NetMsgQueue.AddHandler(21407, OnKingdefenceResponse);
        Messenger.AddListener("KINGDEF_NWXT_WAVE", SendStarAttack);
        // Removing before adding keeps a reopened panel from holding two copies of the settlement
        // listener.
        Messenger.RemoveListener("SHOW_KING_SETELEMENT", ShowSettlementPanel);
        Messenger.AddListener("SHOW_KING_SETELEMENT", ShowSettlementPanel);
        // Resume path: level, magic, token and skill power come from values stored in
        // MapDataManager rather than from the server.
        if (MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef)
        {
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(MonoSingleton<MapDataManager>.GetInstance().level_id);
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetKingDefImpacks(MonoSingleton<MapDataManager>.GetInstance().magic_id);
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init(MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID());
            }
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(MonoSingleton<MapDataManager>.GetInstance().magic_coin);
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().SetCurSkillPower(MonoSingleton<MapDataManager>.GetInstance().skill_point);
            UpSoldierpos();
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
            Updata();
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                OnMagicAdditionBtnClick(null, null);
            }
            // Cleared so the next open does not restore the same saved state again.
            MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef = false;
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().isfristwava || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            MonoSingleton<MapDataManager>.GetInstance().isfristwava = false;
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init(MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID());
            }
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetMagicAdds(MonoSingleton<MapDataManager>.GetInstance().magic_uint_info);
                UpSoldierpos();
                // Only a fresh run at level 0 gets the starting token amount from share config
                // entry 100111. int.Parse throws if that text is not an integer.
                if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() == 0)
                {
                    int param = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100111, "value"));
                    MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(param);
                }
            }
            // In this path the level is forced to 1 after the data init, whatever the init left.
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(1);
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);

            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                OnMagicAdditionBtnClick(null, null);
            }
            Updata();
        }
        else
        {
            // The label is refreshed now with the current values and again when the 21407 reply
            // arrives.
            SendStarAttack();
            Updata();
        }

    }

    /// <summary>
    /// Also runs from OnDisable, OnDestroy and the start button, so it may run several times for
    /// one open.
    /// </summary>
    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        EventTriggerManager.SetClickHandler(mStarDefBtn, null);
        EventTriggerManager.SetClickHandler(mBattleSettingsBtn, null);
        EventTriggerManager.SetClickHandler(mAttackingSideInfoBtn, null);
        EventTriggerManager.SetClickHandler(mMagicAdditionBtn, null);
        EventTriggerManager.SetClickHandler(mAttackingSideInfoPanel, null);
        EventTriggerManager.SetClickHandler(mMagicAdditionBtn, null);
        NetMsgQueue.RemoveHandler(21407, OnKingdefenceResponse);
        Messenger.RemoveListener("KINGDEF_NWXT_WAVE", SendStarAttack);
    }

    /// <summary>
    /// OnOpenPanel replaces its earlier settlement listener; it is removed for good here, when the
    /// object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        OnClosePanel();
        Messenger.RemoveListener("SHOW_KING_SETELEMENT", ShowSettlementPanel);
    }

    private void OnDisable()
    {
        OnClosePanel();
    }
    /// <summary>
    /// Sends request 11407 carrying only the player guid. It runs on open in the fallback path and
    /// on each "KINGDEF_NWXT_WAVE" message while the panel is open.
    /// </summary>
    private void SendStarAttack()
    {
        msg_c2g_kingdefence_fight RequestInfo = new msg_c2g_kingdefence_fight();
        RequestInfo.charguid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send<msg_c2g_kingdefence_fight>(11407, RequestInfo, true);
    }
    /// <summary>
    /// A result of 0 rebuilds the fight for the returned defense id; any other result only
    /// refreshes the level label.
    /// </summary>
    private void OnKingdefenceResponse(object Sender, System.EventArgs Pack)
    {
        
        msg_g2c_kingdefence_fight respond = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_fight>();
        if (respond.result == 0)
        {
            // The mode is set to ACTIVITY_KING_DEFENSE with the returned defenc_id before any
            // fight data is rebuilt from it.
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(
                -1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)respond.defenc_id, true);
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init((int)respond.defenc_id);
            }
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetMagicAdds(respond.magic_ids);
            UpSoldierpos();
            // As in OnOpenPanel, a level of 0 gets the starting token from entry 100111. Here
            // level 1 is set only in that case.
            if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() == 0)
            {
                int param = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100111, "value"));
                MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(param);
                MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(1);
            }
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
            // Unlike the open paths, this call has no intrusion-mode check.
            OnMagicAdditionBtnClick(null, null);

        }
        Updata();
    }

    // 显示部队
    public void ShowSquad(SquadShowType type, Callback callback = null)
    {
        // The panel is opened before its show type and callback are set.
        SquadCanvas.OpenPanel();
        SquadCanvas.SetShowType(type, callback);
    }



    /// <summary>
    /// Reports the current skill power and token count to the server with request 11419, using
    /// buy_idx 999.
    /// </summary>
    public void SendBuyMagic()
    {
        msg_c2g_kingdefence_buy_magic RequestInfo = new msg_c2g_kingdefence_buy_magic();
        RequestInfo.charguid = Singleton<PlayerManager>.GetInstance().guid;
        RequestInfo.buy_idx = 999;
        RequestInfo.skill_point = (uint)MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower();
        RequestInfo.magic_coin = (uint)MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        // The reply handler is added just before sending and removes itself on reply, so each
        // request holds one registration.
        NetMsgQueue.AddHandler(21419, BuyMaginResponse);
        NetController.Send<msg_c2g_kingdefence_buy_magic>(11419, RequestInfo, true);
    }

    public void BuyMaginResponse(object Sender, System.EventArgs Pack)
    {
        // The decoded reply is not read further; the call only ends the handler registration.
        msg_g2c_kingdefence_buy_magic respond = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_buy_magic>();
        NetMsgQueue.RemoveHandler(21419, BuyMaginResponse);
    }
    // 开始防守
    private void OnStarDefBtnClick(GameObject go, PointerEventData eventData)
    {
        // The activity mode also clears the arrows, sends the buy request and adds building and
        // hero impacts. The other branch skips those steps but otherwise repeats the same start
        // steps.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState = KingDefState.Start;
            mStarDefBtn.SetActive(false);
            mSelcetBg.SetActive(false);
            ClearArrow();
            SendBuyMagic();
            // Unhooks the wave listener and 21407 handler, so later wave messages no longer send
            // fight requests from this panel.
            OnClosePanel();
            Singleton<PlayerData>.GetInstance().CloneKingDefBuildingDatas();
            Messenger.Broadcast("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA");
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().UpDataCommanderInfo();
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().AddBuildImpact();
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().AddHeroImpact();
            // The commander is placed at the position BuildingManager reports for building id
            // 10101.
            Vector3 pos = MonoSceneSingleton<BuildingManager>.GetInstance().GetBuildPos(10101);
            MonoSceneSingleton<FightManager>.GetInstance().PlaceCommander(null, pos);
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", true);
            Messenger.Broadcast("COMMANDERPLACE");
        }
        else
        {
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState = KingDefState.Start;
            mStarDefBtn.SetActive(false);
            mSelcetBg.SetActive(false);
            OnClosePanel();
            Singleton<PlayerData>.GetInstance().CloneKingDefBuildingDatas();
            Messenger.Broadcast("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA");
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().UpDataCommanderInfo();
            Vector3 pos = MonoSceneSingleton<BuildingManager>.GetInstance().GetBuildPos(10101);
            MonoSceneSingleton<FightManager>.GetInstance().PlaceCommander(null, pos);
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", true);
            Messenger.Broadcast("COMMANDERPLACE");
        }
       
    }

    private void OnBattleSettingsBtnClick(GameObject go, PointerEventData eventData)
    {
        ShowSquad(SquadShowType.Defense);
    }

    private void OnAttackingSideInfoBtnClick(GameObject go, PointerEventData eventData)
    {
        mAttackingSideInfoPanel.SetActive(true);
    }

    private void OnCloseAttackingSideInfoPanel(GameObject go, PointerEventData eventData)
    {
        mAttackingSideInfoPanel.SetActive(false);
    }

    /// <summary>
    /// The star count passed to the reward panel is the "grade" column of the guard table row for
    /// the current fight id.
    /// </summary>
    private void OnRewardInfoPanel(GameObject go, PointerEventData eventData)
    {
        if (DefenseRewardPanel != null)
        {
            DefenseRewardPanel.SetActive(true);
            int fightID = MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
            int stars = Singleton<TableDataManager>.GetInstance().guardTable.GetInt(fightID, "grade");
         	DefenseRewardPanel.GetComponent<DefenseRewardPanel>().Init(stars);
        }
    }

    private void OnMagicAdditionBtnClick(GameObject go, PointerEventData eventData)
    {
        if (mMagicAdditionPanel != null)
        {
            mMagicAdditionPanel.SetActive(true);
            mMagicAdditionPanel.GetComponent<MagicAdditionPanel>().Info();
        }
    }

    /// <summary>
    /// Leaves the failed fight: the view type and mode are reset before the scene load so the next
    /// scene reads them.
    /// </summary>
    private void OnIntruFailedOkBtnClick(GameObject go, PointerEventData eventData)
    {
        mSettlemenFaildPanel.SetActive(false);
        MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
        Singleton<SceneManager>.GetInstance().LoadScene("fight_base_grassland_new");
        
    }

    /// <summary>
    /// Restores the start button and background hidden by OnStarDefBtnClick, then refreshes the
    /// label.
    /// </summary>
    private void ShowSetInfo()
    {
        mStarDefBtn.SetActive(true);
        mSelcetBg.SetActive(true);
        Updata();
    }

    public void Updata()
    {
        // The localized format string 215451 receives the current level as argument 0 and the
        // maximum level as argument 1.
        ActivityKingDefenseAttackLevel.text = string.Format(Lang.GetUIString(215451), MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel(), MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetMaxDefenseLevel());
    }

    /// <summary>
    /// Reads the "soldierpos" column as flat x,y pairs and "arrowangle" as one angle per pair. For
    /// example, sdpos {3,5,8,2} and angle {90,180} give two arrows: (3,5) at 90 and (8,2) at 180.
    /// </summary>
    public void UpSoldierpos()
    {
        int fightID = MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
        int[] sdpos = Singleton<TableDataManager>.GetInstance().guardTable.GetIntArray(fightID, "soldierpos");
        int[] angle= Singleton<TableDataManager>.GetInstance().guardTable.GetIntArray(fightID, "arrowangle");
        KingDefenseSoldArrowPos[] temp = new KingDefenseSoldArrowPos[sdpos.Length / 2];
        for(int i = 0; i < sdpos.Length; i += 2)
        {
            int j = i / 2;
            temp[j].xPos = sdpos[i];
            temp[j].yPos = sdpos[i + 1];
            temp[j].angle= angle[j];
        }
        ShowArrow(temp);
    }

    private void ShowArrow(KingDefenseSoldArrowPos[] arrow)
    {
        // Looks the grid up by object name each call, so a scene without "GridPlane" throws here.
        GridPlane gridPlane = GameObject.Find("GridPlane").GetComponent<GridPlane>();

        for (int i = 0; i < arrow.Length; i++)
        {
            int width = 0, height = 0;
            float deltaX, deltaZ;
            Quaternion rot = Quaternion.identity;
            Vector3 pos = new Vector3();
            GridIndex faceIndex = new GridIndex(-1, -1);
            // Grid ratio from plane scale, building grid count and the two grid sizes; only deltaX
            // and deltaZ use it.
            float scale = gridPlane.gameObject.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / GlobalConfig.GetInstance().GridSizeForBuilding * GlobalConfig.GetInstance().GridSizeForPath;

            width = GlobalConfig.GetInstance().WidthForPlaceArmySide;
            height = GlobalConfig.GetInstance().HightForPlaceArmySide;

            deltaX = width * scale;
            deltaZ = height * scale;

            // The cell index shifts left by half the side width with integer division and one row
            // forward. With width 4 and xPos 10, XIndex is 10 - 3/2 = 9 and ZIndex is yPos + 1.
            faceIndex.XIndex = arrow[i].xPos - (width- 1) / 2;
            faceIndex.ZIndex = arrow[i].yPos + 1;
            pos = GridPlane.GetBuildingGridPosition(faceIndex);

            // The world position then shifts by the float half-width. With width 4 this is 1.5
            // path cells, so the arrow sits centered on the side area rather than on the index
            // cell.
            pos.x = pos.x - (width - 1) / 2f * GlobalConfig.GetInstance().GridSizeForPath;
            pos.y = GlobalConfig.GetInstance().BuildingGridPlaneYOffset;
            pos.z = pos.z + (height - 1) / 2f * GlobalConfig.GetInstance().GridSizeForPath;
            // The table angle becomes the Y rotation in degrees, applied after a fixed -90 on X.
            rot = Quaternion.Euler(-90, arrow[i].angle, 0);
            // Position and rotation are passed to the load call and then written again as local
            // values on the instance.
            GameObject gForceArea = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/DefArrow", pos, rot));
            Vector3 tempScale = Vector3.zero;
            tempScale.x = 1.5f;
            tempScale.y = 1f;
            tempScale.z = 1f;
            // Stretched by 1.5 along x only.
            gForceArea.transform.localScale = tempScale;
            gForceArea.transform.localPosition = pos;
            gForceArea.transform.localRotation = rot;
            mArrList.Add(gForceArea);
        }
    }

    /// <summary>
    /// Destroys every stored arrow; the list entries themselves are left in place.
    /// </summary>
    private void ClearArrow()
    {
        for (int i = 0; i < mArrList.Count; i++)
        {
            Destroy(mArrList[i]);
        }
    }
    private void ShowSettlementPanel()
    {
        // && binds tighter than ||, so the activity mode always reaches the success panel and the
        // intrusion mode does only when isWin is true. Any other mode, or an intrusion loss, goes
        // to the failure panel.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
           || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE
            && MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().isWin == true)

        {
            if (mSettlemenPanel != null)
            {
                mSettlemenPanel.SetActive(true);
                mSettlemenPanel.GetComponent<SettlementPanel>().Init();
            }
        }
        else
        {
            // Only the failure path unlocks the screen here.
            mSettlemenFaildPanel.SetActive(true);
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        }

    }

}
