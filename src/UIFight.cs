/*
 * Drives the in-battle HUD: hero and commander buttons, skill buttons with their power counter,
 * the speed-up toggle, the exit flow and the king-defence panel. Start decides by the map entry
 * mode whether the HUD runs at all, then subscribes to Messenger events, builds armies and hero
 * buttons, prepares skill buttons and pre-caches their effects and summon armies. Battle code then
 * reaches back through events or public calls such as ArrangeHeroButtons, ShowSkillBtn and
 * SkillPowerPointTextDoMove. Speed-up is shared state: mFightIsSpeedUp must match Time.timeScale,
 * because toggling multiplies or divides the current scale. OnDestroy removes the subscriptions
 * that Start made.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using NetProto;

public class UIFight : MonoBehaviour
{
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    List<FightHeroPanel> nowHaveHeroPanels = new List<FightHeroPanel>();
    /// <summary>
    /// Hero buttons keyed by army id, filled by InitArmyButtons and shrunk by ArrangeHeroButtons;
    /// several methods take the first enumerated entry as the button to select.
    /// </summary>
    Dictionary<int, FightHeroPanel> mHeroButtons = new Dictionary<int, FightHeroPanel>();
    public GameObject SkillArea;
    public GameObject GameRemainTime;
    public GameObject ActivityKingDefenseUI;
    public GameObject EnemyCanvas;
    public Button RevivalCommander;
    public Text RevivalCommanderCount;
    public GameObject HeroPanel;

    public Text SkillPowerPoint;
    public GameObject[] SkillButtons;
    public GameObject Timer;

    public Text PlayerName;
    public Text PlayerLevel;

    public Transform herosContainer;

    public GameObject SuccessCanves;
    public GameObject FailedCanves;

    public GameObject goButtonGoRight;
    public GameObject goButtonGoLeft;

    //拖出上部界面部分容器
    public Transform ContainerRoot;

    //主动技能描述
    public FightSkillDetail FightSkillDetailTip;

    /// <summary>
    /// Despite the name, CalSkillPowerEffectTargetScreenPos stores a 0..1 normalized position here,
    /// not pixels.
    /// </summary>
    private Vector2 mSkillPowerEffectTargetScreenPos = new Vector2();

    //主将技能可以拖拽的对象。
    public GameObject[] CaptainSkillImage;

    public GameObject goArmyHeroButtonAreas;

    float timerMid = 0;

    public GameObject effects_ui_fightwin;
    public GameObject effects_ui_fighttime;
    public AtlasImage FightSpeedUpButton;
    public GameObject FightSpeedUpText;
    public GameObject FightSpeedUpPmt;

    /// <summary>
    /// True while Time.timeScale carries the speed-up multiplier, so every stop path has to clear
    /// it together with the scale.
    /// </summary>
    bool mFightIsSpeedUp;
    public Button BtnExit;

    /// <summary>
    /// Stays Vector3.one until the end of Start, where the counter's real scale is captured as the
    /// base for the pulse tween.
    /// </summary>
    private Vector3 mSkillPowerPointOriginScale = Vector3.one;
    private float mSkillPowerPointScale = 1.2f;
    private float mSkillPowerPointExpandTime = 0.1f;
    private float mSkillPowerPointShrinkTime = 0.07f;

    /// <summary>
    /// The whole HUD object is destroyed unless the ShowDefenceFight guide group is already
    /// completed.
    /// </summary>
    void Awake()
    {
        if (!Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
        {
            Object.Destroy(gameObject);
        }
    }

    void Start()
    {
        DOTween.Init();
        // The player name and level are filled only in these four entry modes; in other modes they
        // keep whatever text they already had.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.NONE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE
            ) 
        {
            PlayerName.text = PlayerManager.GetInstance().Name;
            PlayerLevel.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
        }

        GameObject UIPanel = gameObject.transform.FindChild("UIPanel").gameObject;

        // 探索战斗，活动探索精英战斗特殊处理
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            UIPanel.SetActive(false);
            ActivityKingDefenseUI.SetActive(false);
            return;
        }

        Messenger.AddListener<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", OnShowSkillDetailTip);
        Messenger.AddListener<int>("NOTIFY_ARMY_SELECT", OnArmySelectForUserGuide);
        Messenger.AddListener<bool>("NOTIFY_SKILLBTN_TOGGLE", OnSkillBtnToggle);
        Messenger.AddListener<bool>("NOTIFY_SHOW_EXIT_BTN", OnShowExitBtn);
        Messenger.AddListener<bool>("NOTIFY_SHOW_SKILL_AREA", OnShowSkillArea);
        Messenger.AddListener("GAMEOVER", OnGameOver);
        Messenger.AddListener("KINGDEF_NWXT_WAVE", UpdataKingDefenseUI);
        Messenger.AddListener("STOP_FIGHT_SPEED_UP", OnStopFightSpeedUp);
        EventTriggerManager.SetClickHandler(FightSpeedUpButton.gameObject, FightSpeedUpBtnClick);
        EventTriggerManager.SetClickHandler(BtnExit.gameObject, ExitButton);
        Messenger.AddListener("COMMANDERPLACE", OnCommanderPlace);
        Messenger.AddListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", CheckIfEnableRevivalCommanderBtn);
        Messenger.AddListener<bool>("SHOW_SKILLBTNS", ShowSkillBtn);

        UIPanel.SetActive(true);
        effects_ui_fightwin.SetActive(true);

        // The power manager gets this instance first, so the counter text and the skill-button
        // affordability checks below read an initialized value.
        MonoSceneSingleton<FightSkillPowerManager>.GetInstance().InitSkillPower(this);
        SkillPowerPoint.text = MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower().ToString();

        #region 主将技能框相关

        // Armies and commander data must exist before InitHeroContainer, which reads GetArmyDatas
        // to build the buttons.
        MonoSceneSingleton<FightManager>.GetInstance().CreateArmys(MonoSingleton<MapDataManager>.GetInstance().GetAttendBattleHeroList());
        MonoSceneSingleton<FightManager>.GetInstance().CreateCommanderData();

        InitHeroContainer();
        // With neither a commander icon nor hero buttons there is nothing to place, so the
        // speed-up button is shown at once.
        if (mCommanderFightIcon == null && mHeroButtons.Count == 0)
        {
            ShowFightSpeedUpButton();      
        }
        //初始化主将技能能量槽状态
        InitSkillButtons(Common.Base.Singleton<SkillManager>.GetInstance().GetSkills());

        goArmyHeroButtonAreas.SetActive(true);
        // Invoke finds DelayFunc01 by name on this component and calls it after 0.1 seconds.
        Invoke("DelayFunc01", 0.1f);
        #endregion

        #region 战斗背景
        effects_ui_fighttime.SetActive(true);
        #endregion

        //一进战斗界面就自动选取第一个英雄头像
        if (mHeroButtons.Count > 0)
        {
            // Only the first enumerated key is taken; the loop breaks at once, so this selects
            // whichever button enumeration yields first.
            int tempKey = 0;
            Dictionary<int, FightHeroPanel>.Enumerator it = mHeroButtons.GetEnumerator();
            while (it.MoveNext())
            {
                tempKey = it.Current.Key;
                break;
            }
            mHeroButtons[tempKey].ArmySelect(null, null);
        }

        CalSkillPowerEffectTargetScreenPos();

        UpdataKingDefenseUI();

        // Captured last, after layout, so the pulse tween scales relative to the counter's
        // authored scale.
        mSkillPowerPointOriginScale = SkillPowerPoint.gameObject.transform.localScale;
    }

    void OnDestroy()
    {
        // Each subscription made in Start is removed here; Messenger would otherwise keep calling
        // into a destroyed object.
        Messenger.RemoveListener<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", OnShowSkillDetailTip);
        Messenger.RemoveListener<int>("NOTIFY_ARMY_SELECT", OnArmySelectForUserGuide);
        Messenger.RemoveListener<bool>("NOTIFY_SKILLBTN_TOGGLE", OnSkillBtnToggle);
        Messenger.RemoveListener("GAMEOVER", OnGameOver);

        EventTriggerManager.SetClickHandler(RevivalCommander.gameObject, null);
        EventTriggerManager.SetClickHandler(FightSpeedUpButton.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnExit.gameObject, null);
        Messenger.RemoveListener("COMMANDERPLACE", OnCommanderPlace);
        Messenger.RemoveListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", CheckIfEnableRevivalCommanderBtn);
        Messenger.RemoveListener<bool>("SHOW_SKILLBTNS", ShowSkillBtn);
        Messenger.RemoveListener("KINGDEF_NWXT_WAVE", UpdataKingDefenseUI);
        Messenger.RemoveListener<bool>("NOTIFY_SHOW_EXIT_BTN", OnShowExitBtn);
        Messenger.RemoveListener<bool>("NOTIFY_SHOW_SKILL_AREA", OnShowSkillArea);
        Messenger.RemoveListener("STOP_FIGHT_SPEED_UP", OnStopFightSpeedUp);
    }

    void OnShowSkillDetailTip(SkillBaseData data)
    {
        // A null skill means hide the tip; the tip is not touched further.
        if (data == null)
        {
            if (FightSkillDetailTip.gameObject.activeSelf)
                FightSkillDetailTip.gameObject.SetActive(false);
            return;
        }

        FightSkillDetailTip.Init(data);
        if (!FightSkillDetailTip.gameObject.activeSelf)
            FightSkillDetailTip.gameObject.SetActive(true);

        Vector3 tooltipPos = FightSkillDetailTip.gameObject.transform.localPosition;
        // Each skill id gets its own row of height 95: id 0 puts the tip at y 55 and id 2 at 55 +
        // 190 = 245.
        tooltipPos.y = 55 + 95 * data.Id;
        FightSkillDetailTip.gameObject.transform.localPosition = tooltipPos;
    }

    void OnArmySelectForUserGuide(int armyID)
    {    
        // Finds the smallest army id among the buttons, e.g. keys {3, 1, 7} give 1. With no
        // buttons the lookup of 1000000 throws KeyNotFoundException.
        int theMinArmyID = 1000000;
        Dictionary<int, FightHeroPanel>.Enumerator it = mHeroButtons.GetEnumerator();
        while(it.MoveNext())
        {
            if(it.Current.Key < theMinArmyID)
                theMinArmyID = it.Current.Key;
        }
        mHeroButtons[theMinArmyID].ArmySelect(null, null);
    }

    void OnSkillBtnToggle(bool bToggle)
    {
        // Only true adds the skill buttons to the EventTriggerManager white list; false changes
        // nothing.
        if (bToggle == true)
        {
            for (int i = 0; i < SkillButtons.Length; i++)
            {
                EventTriggerManager.AddWhiteList(SkillButtons[i]);
            }
        }
    }

    void OnShowExitBtn(bool bShow)
    {
        BtnExit.gameObject.SetActive(bShow);
    }

    void OnShowSkillArea(bool bShow)
    {
        SkillArea.SetActive(bShow);
    }
    void OnStopFightSpeedUp()
    {
        // Unlike FightSpeedUpStop, this resets the scale straight to 1 and runs whether or not
        // speed-up was on.
        mFightIsSpeedUp = false;
        FightSpeedUpButton.spriteName = "button_js01";
        Time.timeScale = 1;
    }

    /// <summary>
    /// Runs once from Start and again on every KINGDEF_NWXT_WAVE event, so each wave re-applies the
    /// panel state from scratch.
    /// </summary>
    void UpdataKingDefenseUI()
    {
        EnemyCanvas.SetActive(true);
        ActivityKingDefenseUI.SetActive(false);

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE
            )
        {
            EnemyCanvas.SetActive(false);
            GameRemainTime.SetActive(false);
            ActivityKingDefenseUI.SetActive(true);
            ActivityKingDefenseUI.GetComponent<KingDefenseCanvas>().OpenPanel(null);

            // Without an attending commander the revive button is hidden; with one it starts
            // non-interactive with the Materials/ImageGray material until
            // CheckIfEnableRevivalCommanderBtn turns it back on.
            if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
            {
                RevivalCommander.gameObject.SetActive(false);
            }
            else
            {
                RevivalCommander.interactable = false;
                RevivalCommander.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            }
        }
    }

    void CheckIfEnableRevivalCommanderBtn(GameObject obj)
    {
        // Only the two king-defence modes go on to the revive code below.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }

        // The dead commander's world position is stored before the revive count check, so it is
        // recorded even when no revive is left.
        MonoSceneSingleton<FightManager>.GetInstance().SetCommanderDeadpos(obj.transform.position);

        if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurHasCommanderReviveCount() > 0)
        {
            RevivalCommander.interactable = true;
            // Clearing the material puts back the Image's default material, undoing the one set in
            // UpdataKingDefenseUI.
            RevivalCommander.GetComponent<Image>().material = null;
        }
    }

    //主将放置后，选中最早出现的新兵进行派遣，派遣成功后显示
    void OnCommanderPlace()
    {
        // Same first-entry pick as in Start; with no hero buttons left the speed-up button appears
        // instead, except during the ShowFight guide group.
        if (mHeroButtons.Count > 0)
        {
            int tempKey = 0;
            Dictionary<int, FightHeroPanel>.Enumerator it = mHeroButtons.GetEnumerator();
            while (it.MoveNext())
            {
                tempKey = it.Current.Key;
                break;
            }
            mHeroButtons[tempKey].ArmySelect(null, null);
        }

        else if (UserGuideManager.GetInstance().GetGuideStepInfo().Group != GuideGroupEnum.ShowFight)
        {
            ShowFightSpeedUpButton();   
        }
    }

    void OnGameOver()
    {
        // The time scale is only restored when speed-up is active, so game over leaves a normal
        // scale untouched.
        if (!mFightIsSpeedUp)
            return;

        FightSpeedUpStop();
    }

    void FightSpeedUpBtnClick(GameObject go, PointerEventData data)
    {   
        
        // The scale is multiplied and divided rather than set, so mFightIsSpeedUp must match the
        // current state: with a multiple of 2, a scale of 1 goes to 2 and back to 1.
        if (mFightIsSpeedUp)
        {
            mFightIsSpeedUp = false;
            FightSpeedUpButton.spriteName = "button_js01";
            Time.timeScale /= GlobalConfig.GetInstance().FightSpeedUpmultiple;
        }
        else
        {
            mFightIsSpeedUp = true;
            FightSpeedUpButton.spriteName = "button_js02";
            Time.timeScale *= GlobalConfig.GetInstance().FightSpeedUpmultiple;
        }
    }

    void FightSpeedUpStop()
    {
        // The guard keeps a second call from dividing the scale again; ExitButton, OnGameOver and
        // ShowSkillBtn all rely on it.
        if (!mFightIsSpeedUp)
            return;

        mFightIsSpeedUp = false;
        FightSpeedUpButton.spriteName = "button_js01";
        Time.timeScale /= GlobalConfig.GetInstance().FightSpeedUpmultiple;
    }

    void CalSkillPowerEffectTargetScreenPos()
    {
        Camera fightCamera = MonoSceneSingleton<UICamera>.GetInstance().GetCamera();

        // Converts the counter's world position to a local point on this canvas through the UI
        // camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<Canvas>().transform as RectTransform,
                                                                fightCamera.WorldToScreenPoint(SkillPowerPoint.gameObject.transform.position),
                                                                fightCamera,
                                                                out mSkillPowerEffectTargetScreenPos);

        float WindowWidth,WindowHeight,scaleX,scaleY,scale;

        // Takes the CanvasScaler reference size and the larger of the two reference-to-screen
        // ratios, e.g. 1280x720 on 1920x1080 gives 0.667 for both.
        WindowWidth = GetComponent<CanvasScaler>().referenceResolution.x;
        WindowHeight =  GetComponent<CanvasScaler>().referenceResolution.y;

        scaleX = WindowWidth / Screen.width;
        scaleY = WindowHeight / Screen.height;

        scale = scaleX>scaleY?scaleX:scaleY;

        // Shifts from a centre origin to a bottom-left origin in canvas units; Screen.width/2 is
        // integer division, so an odd width loses half a pixel.
        mSkillPowerEffectTargetScreenPos.x += (Screen.width/2)*scale;
        mSkillPowerEffectTargetScreenPos.y += (Screen.height / 2) * scale;

        // Divides by the canvas size in those units to give 0..1; with the canvas pivot at its
        // centre, a local (0,0) becomes 960*0.667 / (1920*0.667) = 0.5.
        mSkillPowerEffectTargetScreenPos.x = mSkillPowerEffectTargetScreenPos.x/(Screen.width * scale);
        mSkillPowerEffectTargetScreenPos.y = mSkillPowerEffectTargetScreenPos.y / (Screen.height * scale);   
    }

    public Vector2 GetSkillPowerEffectTargetViewPos()
    {
        return mSkillPowerEffectTargetScreenPos;
    }

    void OnCaptainSkillImageDown(GameObject go, PointerEventData eventData)
    {
    }

    void OnCaptainSkillImageUP(GameObject go, PointerEventData eventData)
    {
        // TempFunc01 is looked up by name and called after 0.05 seconds.
        Invoke("TempFunc01", 0.05f);
        
    }

    #region 四个武将头像加入武将队列

    void Update()
    {
        // Pressing S prints the current guide group and step to the console.
        if (Input.GetKeyDown(KeyCode.S))
        {
            print(UserGuideManager.GetInstance().GetGuideStepInfo().Group + "ags" + UserGuideManager.GetInstance().GetGuideStepInfo().Step);
        }
    }

    /// <summary>
    /// Called with the army whose button goes away; the button is dropped from mHeroButtons first
    /// so the search below only sees the remaining ones.
    /// </summary>
    public void ArrangeHeroButtons(ArmyData data)
    {
        mHeroButtons.Remove(data.id);

        // theMaxKey ends up as the nearest remaining key below data.id, and theMinKey as the first
        // enumerated key not below it. With keys 1, 2, 4, 5 and id 3 the choice is 4; with keys 1,
        // 2, 4 and id 5 it is 4 through theMaxKey. Keys 1000 or more below data.id are never taken
        // as theMaxKey.
        int theMinKey = -1;
        int minKeyDvalue = 1000;
        int theMaxKey = -1;
        Dictionary<int, FightHeroPanel>.Enumerator it = mHeroButtons.GetEnumerator();
        while(it.MoveNext())
        {
            if (it.Current.Key < data.id)
            {
                if (data.id - it.Current.Key < minKeyDvalue)
                {
                    theMaxKey = it.Current.Key;
                    minKeyDvalue = data.id - it.Current.Key;
                }
            }
            else
            {
                theMinKey = it.Current.Key;
                // The break assumes that keys come in ascending order when enumerated, which holds
                // if the buttons were added by ascending id.
                break;
            }
        }

        if(theMinKey > -1)
        {
            mHeroButtons[theMinKey].ArmySelect(null, null);
        }
        else if(theMaxKey > -1)
        {
            mHeroButtons[theMaxKey].ArmySelect(null, null);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() != null && mCommanderFightIcon != null)
        {
            MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas().Count - 1, mCommanderArmyButtonAnimator);
            mCommanderArmyButtonAnimator.GetButtonAnimator().SetBool("IsSelected", true);
        }
        else if (UserGuideManager.GetInstance().GetGuideStepInfo().Group != GuideGroupEnum.ShowFight)
        {
            ShowFightSpeedUpButton();
        }
    }

    private void ShowFightSpeedUpButton()
    {
        FightSpeedUpButton.gameObject.SetActive(true);
    }

    public void PlaceAArmyWhenBattle(ArmyData data)
    {
        // Finds the button by the name InitArmyButtons gave it; mHeroButtons is not changed here.
        Destroy(GameObject.Find("ArmyButton" + data.hero.id.ToString()));
    }

    public void ExitButton(GameObject go, PointerEventData eventData)
    {
        // In king-defence modes exit happens at once, with no confirmation; other modes ask first
        // and end through OnExit.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;

            // Speed-up is stopped before the scene load so the next scene does not start with the
            // multiplied time scale.
            FightSpeedUpStop();

            // The mode is read before being reset to NONE because the target scene depends on it.
            EnterMapModle theEnterMapModle = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();

            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);

            if (theEnterMapModle == EnterMapModle.ACTIVITY_KING_DEFENSE)
                SceneManager.GetInstance().LoadScene("map");
            else
                SceneManager.GetInstance().LoadScene("fight_base_grassland_new");
        }
        else
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Common.Base.Lang.GetUIString(213802), new Callback<bool>(OnExit), Common.Base.Lang.GetUIString(213801));
        }
    }

    public void RemoveAFightHeroPanel(FightHeroPanel tempPanel)
    {
    }

    void OnExit(bool Tempb)
    {
        // Only a confirmed choice ends the fight, and it ends as EFightResult.Fail.
        if (Tempb == false)
            return;
        MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.Fail);
    }

    public void SetFightTime(float time)
    {
        Timer.GetComponent<Text>().text = Util.FormatTimeMMSS(time);
    }

    public void Restart()
    {
        SceneManager.GetInstance().LoadScene(GlobalConfig.GetInstance().MainSceneName);
    }

    public void ShowSuccessCanves(List<msg_MapFightHeroes> fightHeroList)
    {
        // The panel is filled before activation so it shows the given heroes on its first frame.
        SuccessCanves.GetComponent<FightSuccess>().InitPanel(fightHeroList);
        SuccessCanves.SetActive(true);
    }

    public void ShowFailedCanves(List<msg_MapFightHeroes> fightHeroList)
    {
        FailedCanves.GetComponent<FightFailed>().InitPanel(fightHeroList);
        FailedCanves.SetActive(true);
    }
    
    void InitHeroContainer()
    {
        // Old buttons are cleared first; the commander icon is skipped during the ShowFight guide
        // group.
        ClearHeroContainer();

        if (UserGuideManager.GetInstance().GetGuideStepInfo().Group != GuideGroupEnum.ShowFight)
        {
            InitCommanderIcon();      
        }
        
        InitArmyButtons(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas());
    }

    public void KingDefInitHeroContainer()
    {
        InitHeroContainer();
    }

    void ClearHeroContainer()
    {
        // Destroy is deferred to the end of the frame, so these children still count under
        // herosContainer until then.
        for (int i = herosContainer.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(herosContainer.transform.GetChild(i).gameObject);
        }
    }

    GameObject mCommanderFightIcon;
    FightArmyButtonAnimator mCommanderArmyButtonAnimator;

	void InitCommanderIcon()
	{
        if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
        {
            return;
        }
        // Only built when commander info exists; mCommanderFightIcon stays null otherwise, which
        // Start and ArrangeHeroButtons test.
        mCommanderFightIcon = Instantiate(Util.LoadResource<GameObject>("Prefab/UIFight/ImageCommandIconKuang"));

        mCommanderFightIcon.transform.SetParent(herosContainer.transform);
        // SetParent keeps the world position by default, so local position and scale are reset to
        // sit cleanly in the container layout.
        mCommanderFightIcon.transform.localPosition = Vector3.zero;
        mCommanderFightIcon.transform.localScale = Vector3.one;

        mCommanderArmyButtonAnimator = mCommanderFightIcon.GetComponent<FightArmyButtonAnimator>();
	}

    //初始化武将头像
    public void InitArmyButtons(List<ArmyData> armys)
    {
        // Defence and king-defence modes get no hero buttons, so mHeroButtons stays empty there.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE
            )
            return;

        // With a commander attending, the last army is the commander and gets no button: four
        // armies give three buttons.
        int armynum = MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null ? armys.Count : armys.Count - 1;

		for (int i = 0; i < armynum; i++)
		{
			GameObject AButton = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ArmyButton"));
			// This name is what PlaceAArmyWhenBattle searches for later.
			AButton.name = "ArmyButton" + armys[i].hero.id.ToString();
            FightHeroPanel Apanel = AButton.GetComponent<FightHeroPanel>();
            Apanel.InitHeroPanel(armys[i]);
			AButton.transform.SetParent(herosContainer.transform);
            AButton.transform.localPosition = Vector3.zero;
            AButton.transform.localScale = Vector3.one;
            AButton.SetActive(true);
            // Dictionary.Add throws on a repeated army id.
            mHeroButtons.Add(armys[i].id, Apanel);
		}
    }

    #endregion

    #region 技能

    public void InitSkillButtons(SkillTreasureData[] skills)
    {
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i] == null)
            {
                continue;
            }
            // Only ids inside the SkillButtons range bind to a button; null entries and
            // out-of-range ids are skipped with no caching.
            if (skills[i].Id < SkillButtons.Length && skills[i].Id >= 0)
            {
                SkillButtons[skills[i].Id].gameObject.SetActive(true);
                SkillButtons[skills[i].Id].GetComponent<FightSkillPanelHandler>().Init(skills[i]);
                FightSkillPanel tempFightSkillPanel = SkillButtons[skills[i].Id].GetComponent<FightSkillPanel>();
                tempFightSkillPanel.InitSkillPanel(skills[i]);
                tempFightSkillPanel.SetNeedPowerPointTextValue(skills[i].SkillNeedPowerBase);
                // Skills already affordable with the current power show their usable effect right
                // away.
                if (skills[i].SkillNeedPowerBase <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
                {
                    tempFightSkillPanel.ShowCanUseEffect();
                }
                
                MonoSceneSingleton<FightManager>.GetInstance().AddSkillButtonAnimator(skills[i].Id, SkillButtons[skills[i].Id].GetComponent<Animator>());
                MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddUseSkillCountInfo(skills[i].Id);

                if (skills[i].Kind == SkillKind.SummonSkill)
                {
                    CacheSummonArmy(skills[i] as SkillSummonData, MonoSceneSingleton<FightManager>.GetInstance().GetMyArmySide());

                    MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache((skills[i] as SkillSummonData).sound);

                    // An empty string or "-1" means no effect; otherwise nine inactive instances
                    // are pooled under the prefab path.
                    if ((skills[i] as SkillSummonData).effects.Length > 0 && (skills[i] as SkillSummonData).effects != "-1")
                    {
                        string skillEffectsPath = "Prefab/Skills/" + (skills[i] as SkillSummonData).effects;
                        GameObject effect = Util.LoadResource<GameObject>(skillEffectsPath);
                        for (int j = 0; j < 9; j++)
                        {
                            GameObject effectInstance = GameObject.Instantiate(effect);
                            effectInstance.SetActive(false);
                            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(skillEffectsPath, effectInstance);
                        }
                    }
                }
                else if (skills[i].Kind == SkillKind.NormalSkill)
                {
                    // Normal skills cache their main effect and audio up front; a pre-effect from
                    // Prefab/Skills/halo/ is pooled nine times like summon effects.
                    MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddSkillGameObjectCache("Prefab/Skills/" + (skills[i] as SkillNormalData).effect);
                    MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache((skills[i] as SkillNormalData).effectAudio);
                    
                    if ((skills[i] as SkillNormalData).PreEffect.Length > 0 && (skills[i] as SkillNormalData).PreEffect != "-1")
                    {
                        string skillEffectsPath = "Prefab/Skills/halo/" + (skills[i] as SkillNormalData).PreEffect;
                        GameObject effect = Util.LoadResource<GameObject>(skillEffectsPath);
                        for (int j = 0; j < 9; j++)
                        {
                            GameObject effectInstance = GameObject.Instantiate(effect);
                            effectInstance.SetActive(false);
                            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(skillEffectsPath, effectInstance);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Caches seven armies for one summon skill: the template plus six deep copies, each with its
    /// own generated id, all registered under the skill id.
    /// </summary>
    void CacheSummonArmy(SkillSummonData summonData, ArmySide side)
    {
        ArmyData summonArmyData = Singleton<SkillManager>.GetInstance().MakeSummonArmyData(summonData);
        summonArmyData.mSide = side;
        summonArmyData.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(summonArmyData.mSide);
        MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(summonArmyData);
        MonoSceneSingleton<FightManager>.GetInstance().AddInitiativeSummonSkillArmyID(summonData.Id, summonArmyData.id);

        for (int i = 0; i < 6; i ++)
        {   
            // Deep copies keep the cached armies from sharing mutable data with the template.
            ArmyData copyArmyData = Util.DeepCopy<ArmyData>(summonArmyData);
            copyArmyData.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(copyArmyData.mSide);
            MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(copyArmyData);
            MonoSceneSingleton<FightManager>.GetInstance().AddInitiativeSummonSkillArmyID(summonData.Id, copyArmyData.id);
        }
    }

    public void OnCaptainSkillImageDragEnd(GameObject obj, PointerEventData eventData)
    {
        // The drag previews are hidden first, so they disappear even when the drop is refused.
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();

        // Releasing over UI or with the skill unavailable cancels the drop.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }

        // Util.LandTrace runs while the state is CAPTAIN_SKILL_DROP, and the state returns to
        // READY right after.
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DROP);
        Util.LandTrace();
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
    }

    void ShowSkillBtn(bool b)
    {
        if (b)
        {
            // Use counts and summoned armies are cleared before InitSkillButtons runs again, since
            // that call registers counts and caches summon armies anew.
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().ClearAllUseSkillCount();

            MonoSceneSingleton<FightManager>.GetInstance().KingDefenseClearSummonArmy();

            InitSkillButtons(Common.Base.Singleton<SkillManager>.GetInstance().GetSkills());
        }
        else
        {
            for (int i = 0; i < SkillButtons.Length; i++)
            {
                SkillButtons[i].SetActive(false);
            }
        }
        HeroPanel.SetActive(b);

        if (b)
        {
            ClearHeroContainer();
        }

        // Speed-up is always stopped and its button hidden; it reappears only when the buttons are
        // shown and no commander attends.
        FightSpeedUpStop();
        FightSpeedUpButton.gameObject.SetActive(false);
        if (b && MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
        {
            FightSpeedUpButton.gameObject.SetActive(true);
        }
    }

    //体力值抖动
    public void SkillPowerPointTextDoMove()
    {
        SkillPowerPoint.gameObject.transform.DOKill();
        // Duration scales with the distance left to the peak: with origin 1, peak factor 1.2 and
        // 0.1 s, a scale of 1 takes 0.1 s and 1.1 takes 0.05 s.
        float needTime = (mSkillPowerPointOriginScale.x * mSkillPowerPointScale - SkillPowerPoint.gameObject.transform.localScale.x) / (mSkillPowerPointOriginScale.x * (mSkillPowerPointScale - 1)) * mSkillPowerPointExpandTime;
        // DOKill above stops an unfinished pulse, so repeated calls restart from the current scale
        // instead of stacking tweens.
        SkillPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale * mSkillPowerPointScale, needTime).OnComplete(SkillPowerPointTextDoMove2);
    }

    public void SkillPowerPointTextDoMove2()
    {
        // The shrink back to the captured base scale always takes the fixed 0.07 s.
        SkillPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale, mSkillPowerPointShrinkTime).SetEase(Ease.OutQuint);
    }

    #endregion
}
