/*
 * Keeps the main-screen display of the player's name, portrait, currency counts, storage caps,
 * experience, work queues and red-point badges in step with the player, table and feature
 * managers. Start subscribes to messenger events and draws the first state, and each event handler
 * re-reads only the values it affects; OnSingletonDestroy removes the same subscriptions. Resource
 * and experience bars animate with DOTween, and the experience bar fills in two passes when the
 * shown level is behind the real one. A level-up banner is shown once per newly reached level,
 * tracked per player guid in PlayerPrefs, and is hidden by click, by timer or on destroy. Click
 * handlers spawn popup prefabs as children and keep the latest one in Current so it can be closed.
 */
using System;
using Common.Utils;
using Common.Base;
using UnityEngine.UI;
using NetProto;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;

/// <summary>
/// Scene singleton for the main screen; the public fields are assigned in the scene and are
/// expected to be set before Start runs.
/// </summary>
public class UIMainUpdateDatas : MonoSceneSingleton<UIMainUpdateDatas>
{
    private msg_c2g_get_role UIMainData;
    public Text playerName;
    //玩家头像
    public AtlasImage ImagePlayerHead;
    //玩家钻石数量
    public Text TextDiamondCount;
    //玩家金币数量
    public Text TextGoldCount;
    //玩家木材数量
    public Text TextWoodCount;
    //玩家怪物结晶数量
    public Text TextMonsterCrystalCount;
    //玩家石头数量
    public Text TextStoneCount;
    //玩家军币数量
    public Text TextplayerJbCount;
    //玩家经验条
    public Slider SliderExp;
    /// <summary>
    /// Holds the level currently shown. ComputeExpSlider parses it as an int, so it must contain a
    /// plain number. It can lag behind the real level until SecondMoveExpSlider updates it.
    /// </summary>
    public Text playerLv;
    //金币进度条
    public GameObject goGold;
    //木头进度条
    public GameObject goWood;
    //石头进度条
    public GameObject goStone;
    //结晶进度条
    public GameObject goMonsterCrystal;
    //队列流动父容器
    public GameObject MainQueueGrid;

    // 玩家资源容量
    public Text PlayerMonsterCrystalLimtTxt;
    /// <summary>
    /// These labels hold the "/max" text written next to each resource count in
    /// GetDataFromPlayerManager.
    /// </summary>
    public Text PlayerStoneLimtTxt;
    public Text PlayerWoodLimtTxt;
    public Text PlayerGoldLimtTxt;


    /// <summary>
    /// 红点提示图片集合
    /// </summary>
    public Image ImageSquadNumBg;//将士兵图片
    /// <summary>
    /// Shown only while the map count is above zero; TextMapNum then carries that count.
    /// </summary>
    public Image ImageMapNumBg;//地图遣散红点
    public Text TextMapNum;//设置地图遣散红点数量 
    public Image ImageBuildNumBg;//可升级建筑红点

    /// <summary>
    /// Filled only while the upgradable-building count is above zero.
    /// </summary>
    public Text TextBuildRedNum;//设置建筑红点数量
    public Image ImageBagNumBg;//背包图片红点
    /// <summary>
    /// Aggregate badge on the expand button, recomputed by JudgeShowPoint from several feature
    /// states.
    /// </summary>
    public Image ImageShowBtnRedPoint;//展开按钮图片红点
    public Image ImageMailNumBg;//邮箱图片红点
    public Image ImageSignNumBg;//签到图片红点
    public Image ImageFrdNumBg;//好友图片红点
    public Image ImageHeroRedPoint;// 武将图标红点

    public Slider sliderGold;
    public Slider sliderWood;
    public Slider sliderStone;
    public Slider sliderMonsterCrystal;

    /// <summary>
    /// Level-up banner. OnPlayerLevelChange shows it and OnClickGoLevelupTeXiao hides it; txtCurLv
    /// and txtNextLv show the old and new level, and txtClickPmt is the blinking prompt.
    /// </summary>
    public Button goLevelupTeXiao;
    public Text txtCurLv;
    public Text txtNextLv;
    public Text txtClickPmt;

    /// <summary>
    /// Id of the pending auto-hide timer for the banner. 0 means no timer is pending, which stops
    /// repeated level-ups from stacking timers.
    /// </summary>
    private uint mTimerId;


    /// <summary>
    /// Last popup created by a click handler. Each click overwrites it, so OnClickPlayerInformation
    /// can close only the most recent popup.
    /// </summary>
    private GameObject Current = null;
    


    // Use this for initialization
    void Start()
    {
        // The experience bar is removed in map-editor scenes.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            Destroy(SliderExp.gameObject);
        }

        //监听
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", GetDataFromPlayerManager);
        // Every subscription here has a matching RemoveListener in OnSingletonDestroy. A new
        // handler needs its removal added there too, with the same generic argument type.
        Messenger.AddListener("CHANGE_NAME_OR_PHOTO", OnChangeNameOrPhoto);
        Messenger.AddListener("RED_POINT_SQUAD_CHANGE", OnSquadRedPointChange);
        Messenger.AddListener("RED_POINT_MAP_CHANGE", OnMapRedPointChange);
        Messenger.AddListener<MapBuildingCreateableType>("NOTIFY_UPLEVEL_BUILDING_DONE", OnUpLevelBuildingDone);
        Messenger.AddListener<MapBuildingCreateableType>("NOTIFY_CREATE_BUILDING_DONE", OnCreateBuildingDone);
        Messenger.AddListener("RED_POINT_BUILD_CHANGE", OnBuildRedPointChange);
        Messenger.AddListener("RED_POINT_BAG_CHANGE", OnBagRedPointChange);
        Messenger.AddListener("RED_POINT_SIGN_CHANGE", OnSignRedPointChange);
        Messenger.AddListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
        Messenger.AddListener("RED_POINT_HERO_CHANGE", OnHeroRedPointChange);
        Messenger.AddListener("RED_POINT_MAIL_CHANGE", OnMailPointChange);
        Messenger.AddListener<int>("BUILDING_CREATE", UpdataQueueGrid);
        Messenger.AddListener<int>("ON_PLAYER_LEVEL_CHANGE", OnPlayerLevelChange);
        Messenger.AddListener<int>("FlYING_EXP_POINT_DESTROY", OnFlyingExpPointDestroy);

        // The real level is written before ComputeExpSlider runs because that method parses this
        // text. With the label already current, the first fill takes the single-pass branch.
        playerLv.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
        ComputeExpSlider();
        InitDatas();
        // Called with the default argument; the same method also serves as the handler for the
        // int-typed BUILDING_CREATE event.
        UpdataQueueGrid();
    }

    void OnFlyingExpPointDestroy(int key)
    {
        // Several flying experience points can be in flight at once. The bar is recomputed only
        // when the destroyed count has caught up with the created count, which happens when the
        // last point lands.
        if (FlyingExpPointControler.GetInstance().destroyNum == FlyingExpPointControler.GetInstance().createNum)
        {
            ComputeExpSlider();
        }
    }

    //析构函数
    protected override void OnSingletonDestroy()
    {
        // Mirrors the subscriptions made in Start so no handler fires on a destroyed object.
        Messenger.RemoveListener<MapBuildingCreateableType>("NOTIFY_UPLEVEL_BUILDING_DONE", OnUpLevelBuildingDone);
        Messenger.RemoveListener<MapBuildingCreateableType>("NOTIFY_CREATE_BUILDING_DONE", OnCreateBuildingDone);
        Messenger.RemoveListener("RED_POINT_MAP_CHANGE", OnMapRedPointChange);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", GetDataFromPlayerManager);
        Messenger.RemoveListener("CHANGE_NAME_OR_PHOTO", OnChangeNameOrPhoto);
        Messenger.RemoveListener("RED_POINT_SQUAD_CHANGE", OnSquadRedPointChange);
        Messenger.RemoveListener("RED_POINT_BUILD_CHANGE", OnBuildRedPointChange);
        Messenger.RemoveListener("RED_POINT_BAG_CHANGE", OnBagRedPointChange);
        Messenger.RemoveListener("RED_POINT_SIGN_CHANGE", OnSignRedPointChange);
        Messenger.RemoveListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
        Messenger.RemoveListener("RED_POINT_HERO_CHANGE", OnHeroRedPointChange);
        Messenger.RemoveListener("RED_POINT_MAIL_CHANGE", OnMailPointChange);
        Messenger.RemoveListener<int>("BUILDING_CREATE", UpdataQueueGrid);
        Messenger.RemoveListener<int>("ON_PLAYER_LEVEL_CHANGE", OnPlayerLevelChange);
        Messenger.RemoveListener<int>("FlYING_EXP_POINT_DESTROY", OnFlyingExpPointDestroy);

        // Reuses the banner close routine so a pending timer is deleted and the prompt tween is
        // killed before this object goes away.
        OnClickGoLevelupTeXiao();
    }

    //初始化获取玩家各种属性数据。
    private void InitDatas()
    {
        // Counts, bars and the portrait are drawn first; the badges below come from separate
        // managers.
        GetDataFromPlayerManager();
        ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        // A positive map count shows the badge, and the count is queried again for its label.
        if (RedPonitJudgement.GetInstance().JudgeMapRedPoint() > 0)
        {
            ImageMapNumBg.gameObject.SetActive(true);
            TextMapNum.text = RedPonitJudgement.GetInstance().JudgeMapRedPoint().ToString();
        }
        else
        {
            ImageMapNumBg.gameObject.SetActive(false);
        }
        if (RedPonitJudgement.GetInstance().JudgeAllBuildRedPoint() > 0)
        {
            ImageBuildNumBg.gameObject.SetActive(true);
            TextBuildRedNum.text = RedPonitJudgement.GetInstance().JudgeAllBuildRedPoint().ToString();
        }
        else
        {
            ImageBuildNumBg.gameObject.SetActive(false);
        }
        ImageBagNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeBagRedPoint());
        // The sign-in badge is on while today's flag is 0.
        ImageSignNumBg.gameObject.SetActive(SignInManager.GetInstance().TodayFlag == 0);
        ImageBagNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeBagRedPoint());
        ImageFrdNumBg.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
        ImageMailNumBg.gameObject.SetActive(PlayerData.GetInstance().GetUnReadMailCount() > 0);
        // Sets the hero badge and also runs JudgeShowPoint.
        OnHeroRedPointChange();
        // The expand-button badge is on if any of the bag, sign-in, friend-request, unread-mail or
        // hero conditions holds.
        ImageShowBtnRedPoint.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeBagRedPoint() || SignInManager.GetInstance().TodayFlag == 0
                                                                                                       || RedPonitJudgement.GetInstance().JudgeBagRedPoint()
                                                                                                       || FriendsManager.GetInstance().GetRequestFrdDic().Count > 0
                                                                                                       || PlayerData.GetInstance().GetUnReadMailCount() > 0
                                                                                                       || ArmyHeroManager.GetInstance().GetIfHeroExpPoolFull()
                                                                                                       || ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0);
        // Running the level check at startup shows the banner for a level gained since the last
        // stored record. On first run it only stores the level.
        OnPlayerLevelChange(PlayerManager.GetInstance().GetPlayerLevel());
    }

    /// <summary>
    /// Compares the level stored under PlayerLevelRecord with the new one. Example: stored 5 and
    /// new level 7 shows "Lv.5" and "Lv.7", then stores 7, so the banner appears once per rise. A
    /// level at or below the stored one does nothing, and a missing key just stores the level with
    /// no banner.
    /// </summary>
    private void OnPlayerLevelChange(int level)
    {
        if (PlayerPrefs.HasKey(PlayerLevelRecord))
        {
            int value = PlayerPrefs.GetInt(PlayerLevelRecord);
            if (value < level)
            {
                txtCurLv.text = String.Format("Lv.{0}", value);
                txtNextLv.text = String.Format("Lv.{0}", level);
                goLevelupTeXiao.gameObject.SetActive(true);
                PlayerPrefs.SetInt(PlayerLevelRecord, level);

                // The listener is added each time the banner opens. OnClickGoLevelupTeXiao removes
                // it, which keeps at most one registration per showing.
                goLevelupTeXiao.onClick.AddListener(OnClickGoLevelupTeXiao);
                // Fades the prompt to transparent over 0.9 seconds, then hands control to
                // DoFlicker to keep it blinking.
                DG.Tweening.ShortcutExtensions46.DOFade(this.txtClickPmt, 0, 0.9F).OnComplete(DoFlicker);
                // An auto-hide timer is scheduled only when none is pending, so a second level-up
                // while the banner is open reuses the first timer.
                if (mTimerId == 0)
                {
                    mTimerId = TimerManager.AddTimer(3000, 0, OnClickGoLevelupTeXiao);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt(PlayerLevelRecord, level);
        }
    }

    void DoFlicker()
    {
        // Fades toward 1 if alpha is exactly 0, otherwise toward 0, and chains itself on
        // completion. The loop runs until DOKill stops it.
        DG.Tweening.ShortcutExtensions46.DOFade(this.txtClickPmt, this.txtClickPmt.color.a == 0 ? 1 : 0, 0.9F).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

    void OnClickGoLevelupTeXiao()
    {
        // The timer is deleted only when one is pending. Resetting the id to 0 lets the next
        // level-up schedule a fresh one.
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
            mTimerId = 0;

        }
        // Kills the prompt tween without completing it, so its OnComplete does not restart
        // DoFlicker.
        this.txtClickPmt.DOKill(false);
        this.goLevelupTeXiao.onClick.RemoveListener(OnClickGoLevelupTeXiao);
        this.goLevelupTeXiao.gameObject.SetActive(false);
    }

    /// <summary>
    /// The key includes the player guid, so each account on the same device keeps its own
    /// last-shown level.
    /// </summary>
    private string PlayerLevelRecord
    {
        get { return String.Format("PLAYER_LEVEL_TE_XIAO_SHOW_RECORD_{0}", PlayerManager.GetInstance().guid); }
    }

    /// <summary>
    /// 清空
    /// </summary>
    private void ClearQueueGrid()
    {
        // Walks the children from last to first and destroys each queue item before the grid is
        // rebuilt.
        for (int i = MainQueueGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(MainQueueGrid.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// The int parameter only matches the BUILDING_CREATE event signature; the grid is rebuilt from
    /// player data either way.
    /// </summary>
    public void UpdataQueueGrid(int i =0)
    {
        ClearQueueGrid();
        // One prefab is loaded and instantiated once per queue shown.
        GameObject obj = Util.LoadResource<GameObject>("Prefab/Control/MainQueueItem");

        GameObject Obj_Building = GameObject.Instantiate(obj) as GameObject;
        MainQueueItem building = Obj_Building.GetComponent<MainQueueItem>();
        // The building queue item is always added. The interior and blacksmith items below depend
        // on the player owning the matching building.
        building.AddShow(MainQueueType.BUILDING_QUEUE);
        building.transform.SetParent(MainQueueGrid.transform);
        // SetParent keeps the world transform by default, so local scale and position are reset to
        // let the grid place the item.
        building.transform.localScale = Vector3.one;
        building.transform.localPosition = Vector3.zero;

        if (PlayerData.GetInstance().HasBuildingType((int)MapBuildingSubtype.MinJuXueTang))
        {
            GameObject Obj_InTeriro = GameObject.Instantiate(obj) as GameObject;
            MainQueueItem inTeriro = Obj_InTeriro.GetComponent<MainQueueItem>();
            inTeriro.AddShow(MainQueueType.INTERIOR_QUEUE);
            inTeriro.transform.SetParent(MainQueueGrid.transform);
            inTeriro.transform.localScale = Vector3.one;
            inTeriro.transform.localPosition = Vector3.zero;
        }

        if (PlayerData.GetInstance().HasBuildingType((int)MapBuildingSubtype.TieJiangPu))
        {
            GameObject Obj_BlacksmithShop = GameObject.Instantiate(obj) as GameObject;
            MainQueueItem blacksmithShop = Obj_BlacksmithShop.GetComponent<MainQueueItem>();
            blacksmithShop.AddShow(MainQueueType.BLACKSMITH_SHOP_QUEUE);
            blacksmithShop.transform.SetParent(MainQueueGrid.transform);
            blacksmithShop.transform.localScale = Vector3.one;
            blacksmithShop.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 数据更新
    /// </summary>
	private void  GetDataFromPlayerManager()
	{
		//玩家姓名
		playerName.text = PlayerManager.GetInstance().Name;
		//头像部分
		ImagePlayerHead.spriteName = PlayerManager.GetInstance ().PhotosDic [PlayerManager.GetInstance ().PhotoID];
		//钻石数据显示
		TextDiamondCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
		//金币数据显示
		TextGoldCount.text = PlayerManager.GetInstance ().GetMoney (SourceType.Gold).ToString();
        //木头数据显示
        TextWoodCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Wood).ToString();
        //怪物结晶数据显示
        TextMonsterCrystalCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Obsidian).ToString();
        //石头数据显示
        TextStoneCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Stone).ToString();
        //军币数据显示
        TextplayerJbCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Resource_Medal).ToString();

       // 金币滑动容器
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold) == 0)
        {
            // A zero cap hides the whole gold bar group, which also keeps the division below from
            // running with a zero divisor.
            goGold.SetActive(false);
        }
        else
        {
            goGold.SetActive(true);
            float num;
            // Multiplying by 1.0f makes this float division. Example: 300 gold with cap 1000 gives
            // 0.3, and the slider tweens there over 0.5 seconds.
            num = (1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Gold)) / (PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold));
            sliderGold.DOValue(num, 0.5f);
            // The label reads like "/1000" beside the count text.
            PlayerGoldLimtTxt.text = "/" + PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold);
        }

        // 木头滑动容器
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood) == 0)
        {
            goWood.SetActive(false);
        }
        else
        {
            goWood.SetActive(true);
            float num;
            // Same rule as gold: the fill fraction is current wood over its cap, and the group is
            // hidden on a zero cap.
            num = (1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Wood)) / (PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood));
            sliderWood.DOValue(num, 0.5f);
            PlayerWoodLimtTxt.text = "/" + PlayerManager.GetInstance().GetMoneyMax(SourceType.Wood);
        }

        // 石头滑动容器
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone) == 0)
        {
            goStone.SetActive(false);
        }
        else
        {
            goStone.SetActive(true);
            float num;
            // Same rule as gold, applied to stone.
            num = (1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Stone)) / (PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone));
            sliderStone.DOValue(num, 0.5f);
            PlayerStoneLimtTxt.text = "/" + PlayerManager.GetInstance().GetMoneyMax(SourceType.Stone);
        }

        // 怪物结晶滑动容器
        if (PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian) == 0)
        {
            goMonsterCrystal.SetActive(false);
        }
        else
        {
            goMonsterCrystal.SetActive(true);
            float num;
            // Same rule as gold, applied to the crystal resource.
            num = (1.0f * PlayerManager.GetInstance().GetMoney(SourceType.Obsidian)) / (PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian));
            sliderMonsterCrystal.DOValue(num, 0.5f);
            PlayerMonsterCrystalLimtTxt.text = "/" + PlayerManager.GetInstance().GetMoneyMax(SourceType.Obsidian);
        }

    }

    private void ComputeExpSlider()
	{
        // The level shown on the label, which can differ from the manager's level while a two-pass
        // fill is in progress.
        int nowPlayerLevel = int.Parse(playerLv.text);
        int allExp = 0;
		int maxLevelID;
		//目前等级小于配置表的总个数，说明还有升级的空间；
		if((PlayerManager.GetInstance().GetPlayerLevel()+1) < TableDataManager.GetInstance().characterTable.GetIDList().Count)
		{
			// While another level exists in the table, maxLevelID is the row for the next level.
			// Example: level 3 gives row 100004.
			maxLevelID = PlayerManager.GetInstance ().GetPlayerLevel ()+100001;
		}
		//此时玩家已经等于配置文件等级的最大值
		else
		{
			// At the top of the table, maxLevelID is 100000 plus the row count.
			maxLevelID = 100000 + TableDataManager.GetInstance ().characterTable.GetIDList ().Count;
		}

		//计算经验数据
		for(int i = 100001; i < maxLevelID; i++)
        {
			// Sums the exp of every row below maxLevelID and subtracts that from the cumulative
			// player experience. Example: rows of 100, 200, 300 and 400 at level 3 with 650 total
			// give allExp 600 and a fraction of (650 − 600) / 400 = 0.125.
			allExp +=  TableDataManager.GetInstance().characterTable.GetInt (i, "exp");
        }
        //后端返回的经验值不重置不随等级变化而变化 计算升级所需经验百分比值
        float num = ((1.0F * PlayerManager.GetInstance().GetMoney(SourceType.Player_EXP)) - allExp) / (1.0F *TableDataManager.GetInstance().characterTable.GetInt(maxLevelID,"exp"));
        //此处判断，如果需要升二级，那么怕页面最后不能显示成一半的效果，就把经验条满一下，再继续填数据DoTween下方法
        if (nowPlayerLevel < PlayerManager.GetInstance().GetPlayerLevel()) 
		{
			// When the shown level is lower than the real one, the bar first fills to 1.
			// SecondMoveExpSlider then restarts it from 0 at the new level.
			SliderExp.DOValue(1, 0.5F).OnComplete(SecondMoveExpSlider);
        }
        else
        {
            // Tweens to the fraction of the current level's requirement already earned.
            SliderExp.DOValue(num, 0.5F);
        }
    }

    private void SecondMoveExpSlider()
    {
        // The bar snaps to empty and the label catches up before recomputing. Because the label
        // then matches the real level, the next call takes the single-pass branch and the chain
        // ends.
        SliderExp.value = 0.0f;
        playerLv.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
        ComputeExpSlider();
    }

    /// <summary>
    /// 红点
    /// </summary>
    //邮箱红点数量
    void OnMailPointChange()
    {
        ImageMailNumBg.gameObject.SetActive(PlayerData.GetInstance().GetUnReadMailCount() > 0);
        // Each single-badge handler below that calls JudgeShowPoint also refreshes the
        // expand-button badge from every source.
        JudgeShowPoint();
    }

    void JudgeShowPoint()
    {
        // Re-queries every source each call; this version also counts unread friend chats.
        ImageShowBtnRedPoint.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeBagRedPoint() || SignInManager.GetInstance().TodayFlag == 0
            || RedPonitJudgement.GetInstance().JudgeBagRedPoint() || FriendsManager.GetInstance().GetRequestFrdDic().Count > 0 || PlayerData.GetInstance().GetUnReadMailCount() > 0
            || ArmyHeroManager.GetInstance().GetIfHeroExpPoolFull() || ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0
            || FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());
    }

    //武将红点提示
    void OnHeroRedPointChange()
    {
        bool ifHeroExpPoolFull = ArmyHeroManager.GetInstance().GetIfHeroExpPoolFull();
        bool ifCanUpGrade = ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0;
        // The non-short-circuit | still yields true if either hero condition holds.
        ImageHeroRedPoint.gameObject.SetActive(ifHeroExpPoolFull | ifCanUpGrade);
        JudgeShowPoint();
    }

    //背包红点显示提示
    void OnBagRedPointChange()
    {
        ImageBagNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeBagRedPoint());
        JudgeShowPoint();
    }

    //好友请求红点显示提示
    void OnFrdReqRedPointChange()
    {
        // The friend badge is also on when any friend has an unread chat, not just for pending
        // requests.
        ImageFrdNumBg.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0 || FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());
        JudgeShowPoint();
    }

    //签到界面的红点
    void OnSignRedPointChange()
    {
        // On while today's sign-in flag is 0.
        ImageSignNumBg.gameObject.SetActive(SignInManager.GetInstance().TodayFlag == 0);
        JudgeShowPoint();
    }

    void Update()
    {

    }
    void OnBuildRedPointChange()//建筑红点
    {
        // A positive count shows the badge and writes the count again into its label.
        if (RedPonitJudgement.GetInstance().JudgeAllBuildRedPoint() > 0)
        {
            ImageBuildNumBg.gameObject.SetActive(true);
            TextBuildRedNum.text = RedPonitJudgement.GetInstance().JudgeAllBuildRedPoint().ToString();
        }
        else
        {
            ImageBuildNumBg.gameObject.SetActive(false);
        }
    }
    void OnMapRedPointChange()//返回地图红点数量
    {
        // Same rule as the build badge, using the map count.
        if (RedPonitJudgement.GetInstance().JudgeMapRedPoint() > 0)
        {
            ImageMapNumBg.gameObject.SetActive(true);
            TextMapNum.text = RedPonitJudgement.GetInstance().JudgeMapRedPoint().ToString();
        }
        else
        {
            ImageMapNumBg.gameObject.SetActive(false);
        }
    }
    void OnCreateBuildingDone(MapBuildingCreateableType arg1)
    {
        // Creating either of these two building types changes the squad badge state, so it is
        // recomputed.
        if (arg1 == MapBuildingCreateableType.QiShiDaTing)//骑士大厅
        {
            ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        }
        if (arg1 == MapBuildingCreateableType.XueShiTa)//学士塔
        {
            ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        }
        // Any created building triggers the build-badge event, which this class handles itself
        // through OnBuildRedPointChange.
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }
    void OnUpLevelBuildingDone(MapBuildingCreateableType arg1)
    {
        if (arg1 == MapBuildingCreateableType.QiShiDaTing)//骑士大厅
        {
            ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        }
        if (arg1 == MapBuildingCreateableType.XueShiTa)//学士塔
        {
            ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        }
        // On upgrades, the build-badge event fires only for these two building types.
        if (arg1 == MapBuildingCreateableType.TieJiangPu)
        {
            Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
        }
        if (arg1 == MapBuildingCreateableType.ZhuJidi)
        {
            Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
        }
    }
    void OnSquadRedPointChange()
    {
        // Recomputes the squad badge and then the expand-button badge.
        ImageSquadNumBg.gameObject.SetActive(RedPonitJudgement.GetInstance().JudgeSquadRedPoint());
        JudgeShowPoint();
    }

    void OnChangeNameOrPhoto()
    {
        playerName.text = PlayerManager.GetInstance().Name;
        //头像部分
        ImagePlayerHead.spriteName = PlayerManager.GetInstance().PhotosDic[PlayerManager.GetInstance().PhotoID];
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    public void ClickPlayer()
    {
        // Loads the player info popup, sets it to the experience source type and parents it under
        // this object at a fixed local offset.
        GameObject ClickPlayerPerfab = Util.LoadResource<GameObject>("Prefab/Control/PlayerInformationPopup");
        //图片创建在父容器下
        Current = UnityEngine.Object.Instantiate(ClickPlayerPerfab) as GameObject;
        Current.GetComponent<PlayerInfomationPopup>().InitPlayerSourceType((int)(SourceType.Player_EXP));
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(-375, -146, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0,0,0,0);
    }

    #region 点击资源类型
    //金币
    public void ClickGold()
    {
        // The resource popups share one prefab and differ only in source type and x offset: 382,
        // 243, 100 and -38.6, all at y -75.
        GameObject ClickResourcePerfab = Util.LoadResource<GameObject>("Prefab/Control/ResourcesInformationPopup");
        Current = UnityEngine.Object.Instantiate(ClickResourcePerfab) as GameObject;
        Current.GetComponent<ResouceInfomationPopup>().InitPlayerSourceType((int)(SourceType.Gold));
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(382.0F, -75, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }
    //木头
    public void ClickWood()
    {
        // Wood popup: same prefab as gold, with the wood source type.
        GameObject ClickResourcePerfab = Util.LoadResource<GameObject>("Prefab/Control/ResourcesInformationPopup");
        Current = UnityEngine.Object.Instantiate(ClickResourcePerfab) as GameObject;
        Current.GetComponent<ResouceInfomationPopup>().InitPlayerSourceType((int)(SourceType.Wood));
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(243.0F, -75, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }
    //石头
    public void ClickStone()
    {
        // Stone popup: same prefab as gold, with the stone source type.
        GameObject ClickResourcePerfab = Util.LoadResource<GameObject>("Prefab/Control/ResourcesInformationPopup");
        Current = UnityEngine.Object.Instantiate(ClickResourcePerfab) as GameObject;
        Current.GetComponent<ResouceInfomationPopup>().InitPlayerSourceType((int)(SourceType.Stone));
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(100, -75, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }
    //怪物结晶
    public void ClickMagic()
    {
        // Crystal popup: same prefab as gold, with the crystal source type.
        GameObject ClickResourcePerfab = Util.LoadResource<GameObject>("Prefab/Control/ResourcesInformationPopup");
        Current = UnityEngine.Object.Instantiate(ClickResourcePerfab) as GameObject;
        Current.GetComponent<ResouceInfomationPopup>().InitPlayerSourceType((int)(SourceType.Obsidian));
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(-38.6F, -75, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }
    #endregion

    #region 加号
    //石匠铺加号
    public void ClickMasonryAdd()
    {
        // This panel gets no source-type setup call and is placed at its own fixed offset.
        GameObject ClickMasonP = Util.LoadResource<GameObject>("Prefab/Control/ResourcesNOPanel");
        //图片创建在父容器下
        Current = UnityEngine.Object.Instantiate(ClickMasonP) as GameObject;
        Current.transform.SetParent(transform);
        Current.transform.localPosition = new Vector3(280.0F, -190, 0);
        Current.transform.localScale = Vector3.one;
        Current.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }
    #endregion

    /// <summary>
    /// Destroys the tracked popup and clears the reference, so a repeat call with nothing open does
    /// nothing. The type argument is not read.
    /// </summary>
    public void OnClickPlayerInformation(int type)
    {
        if (Current != null)
        {
            GameObject.Destroy(Current);
            Current = null;
        }
    }
}
