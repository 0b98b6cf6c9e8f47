/*
 * Runs a hero list screen with four tabs (hero details, level up, grade up, repatriate) and six
 * job-type filter buttons. Every tab or filter click goes through RefreshList. RefreshList
 * destroys the current list items and starts a coroutine that creates one HeroListItem per
 * matching hero, 0.01 seconds apart. Item clicks arrive through Messenger, and each is sent by
 * item type to a sub-panel or to the level-up request. The level-up reply comes to the net handler
 * registered in Start and animates the experience pool bar. The cached job type and item type let
 * the done events rebuild the same view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Base;
using DG.Tweening;

public class HerosListBasePanel : UIPanel
{
    public Button CloseBtn;

    public GameObject ListContainer;

    public Text CurOwnAndTotalHerosCount;

    public Button BtnHero;
    public Button BtnUpLevel;
    public Image ImageExpPoolRedPoint;
    public Button BtnUpGrade;
    public Image ImageUpgradeRedPoint;
    public Button BtnRepatriate;
    public Button btAll, btBubing, btGongjianshou, btZhongjiabing, btQibing, btFashi;
    public HeroUpgradeSurePanel MHeroUpgradeSurePanel;
    public HeroUpgradeSuccessPanel MHeroUpgradeSuccessPanel;
    public HeroInformationTopPanel MHeroInformationTopPanel;
    public HeroRepatriatePanel MHeroRepatriatePanel;

    public GameObject goHeroPart, goUplevelPart, goUpgradePart, goRepatriatePart;
    public Slider SliderExpPool;
    public Image ImageExpPoolFill, ImageExpPoolFale;
    public Text TextExpPoolNowHavePerLimit;
    public Button ButtonExpPoolDetails;
    /// <summary>
    /// Job-type filter last passed to RefreshList: 0 shows every hero, and 1 to 5 must equal
    /// ArmyHeroData.type. The five filter buttons set these values, and closing the panel resets
    /// the filter to 0.
    /// </summary>
    private int mCacheJobType;
    /// <summary>
    /// Tab mode of the current list. The filter buttons pass it back to RefreshList, so changing
    /// the filter keeps the active tab.
    /// </summary>
    private HeroListItemType mCacheHeroItemType;

    private int minLimitShowItemNum = 8;

    //存储上一次操作英雄信息
    private ArmyHeroData mSelectArmyHeroData;

    /// <summary>
    /// Hero whose level-up request is waiting for a reply. It is set just before sending, and a
    /// successful reply reads it and then clears it.
    /// </summary>
    private ArmyHeroData curSelectArmyHeroDataForUpLevel;
    private ArmyHeroData curSelectArmyHeroDataForrepatriatePanel;

    private int curBeforeUplevelHaveExp;

    void Start()
    {
        // The reply handler is added here and removed only in OnDestroy, not when the panel
        // closes.
        NetMsgQueue.AddHandler(20203, OnUpLevelResponse);

    }

    /// <summary>
    /// Binds every button and Messenger listener. RemoveEventHandlers undoes each binding with null
    /// or the same delegate, so any change here must be mirrored there.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btAll.gameObject, OnBtAllClick);
        EventTriggerManager.SetClickHandler(btBubing.gameObject, OnbtBubingClick);
        EventTriggerManager.SetClickHandler(btGongjianshou.gameObject, OnbtGongjianshouClick);
        EventTriggerManager.SetClickHandler(btQibing.gameObject, OnbtQibingClick);
        EventTriggerManager.SetClickHandler(btZhongjiabing.gameObject, OnbtZhongjiabingClick);
        EventTriggerManager.SetClickHandler(btFashi.gameObject, OnbtFashiClick);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnHero.gameObject, OnBtnHeroBaseClick);
        EventTriggerManager.SetClickHandler(BtnUpLevel.gameObject, OnBtnUpLevelClick);
        EventTriggerManager.SetClickHandler(BtnUpGrade.gameObject, OnBtnUpGradeClick);
        EventTriggerManager.SetClickHandler(BtnRepatriate.gameObject, OnBtnRepatriateClick);
        EventTriggerManager.SetClickHandler(ButtonExpPoolDetails.gameObject, OnButtonExpPoolDetailsClick);
        Messenger.AddListener<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", OnListItemClick);
        Messenger.AddListener<ArmyHeroData, HeroListItemType>("HERO_Base_Select", OnHeroListItemSelect);

        Messenger.AddListener("HERO_UPGRADE_DONE", OnHeroUpgradeDone);
        Messenger.AddListener<int>("HERO_REPATRIATE_DONE", OnRepatriateDone);
    }

    /// <summary>
    /// A null hero is ignored and leaves the previous selection in place. Otherwise the hero is
    /// remembered, its id is rebroadcast, and the projected experience cost is redrawn.
    /// </summary>
    private void OnHeroListItemSelect(ArmyHeroData arg1, HeroListItemType arg2)
    {
        if (arg1 != null)
        {
            mSelectArmyHeroData = arg1;
            Messenger.Broadcast("HERO_Base_Seclet_For_Sure", arg1.id);
            SetExpPoolFill();
        }
    }

    /// <summary>
    /// 设置当前经验池的预计扣减幅度
    /// </summary>
    /// 
    void SetExpPoolFill()
    {
        // Fraction of the pool left after paying the selected hero's cost. For example, a balance
        // of 1000 and a cost of 300 give (1000 - 300) / 1000 = 0.7. With no selection, or a cost
        // above the balance, it stays 1.
        float nowVa = 0;

        if (mSelectArmyHeroData == null)
        {
            nowVa = 1;
        }
        else
        {
            if (mSelectArmyHeroData.upLevelCostExp <= PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP))
            {
                nowVa = (PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP) - mSelectArmyHeroData.upLevelCostExp) * 1.0f / PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP);
            }
            else
            {
                nowVa = 1;
            }
        }

        // The overlay width is that fraction of the fill image's width, so 0.7 on a 200-unit bar
        // gives 140 units.
        ImageExpPoolFale.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, nowVa * ImageExpPoolFill.GetComponent<RectTransform>().rect.width);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btAll.gameObject, null);
        EventTriggerManager.SetClickHandler(btBubing.gameObject, null);
        EventTriggerManager.SetClickHandler(btGongjianshou.gameObject, null);
        EventTriggerManager.SetClickHandler(btQibing.gameObject, null);
        EventTriggerManager.SetClickHandler(btZhongjiabing.gameObject, null);
        EventTriggerManager.SetClickHandler(btFashi.gameObject, null);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnHero.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnUpLevel.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnUpGrade.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnRepatriate.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonExpPoolDetails.gameObject, null);
        Messenger.RemoveListener<ArmyHeroData, HeroListItemType>("HERO_Base_Select", OnHeroListItemSelect);

        Messenger.RemoveListener<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", OnListItemClick);
        Messenger.RemoveListener("HERO_UPGRADE_DONE", OnHeroUpgradeDone);
        Messenger.RemoveListener<int>("HERO_REPATRIATE_DONE", OnRepatriateDone);
    }

    protected override void OnOpenPanel()
    {
        ImageExpPoolRedPoint.gameObject.SetActive(ArmyHeroManager.GetInstance().GetIfHeroExpPoolFull());
        ImageUpgradeRedPoint.gameObject.SetActive(ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0);
        // Opening always lands on the hero tab with filter 0.
        OnBtnHeroBaseClick(null, null);
    }

    //需要停止协程并销毁
    protected override void OnClosePanel()
    {
        var items = ListContainer.GetComponentsInChildren<HeroListItem>();

        // Stops any list load still in progress, so no item is added after the existing ones are
        // destroyed.
        StopAllCoroutines();

        for (int i = 0; i < items.Length; i++)
        {
            DestroyImmediate(items[i].gameObject);
        }

        // Only the job filter resets; mCacheHeroItemType keeps the last tab.
        mCacheJobType = 0;

        // Delay01 is looked up by name through Invoke and sends its two broadcasts 0.2 seconds
        // later, so renaming Delay01 breaks this call without a compile error.
        Invoke("Delay01", 0.2f);
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_CLOSE_HERO_PANEL");
        Messenger.Broadcast("RED_POINT_HERO_CHANGE");
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20203, OnUpLevelResponse);
        RemoveEventHandlers();

    }

    /// <summary>
    /// 点击主界面的时候全部类别按钮的刷新
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    void OnBtnHeroBaseClick(GameObject go, PointerEventData eventData)
    {
        // Each tab handler shows only its own part, rebuilds the list with filter 0, and
        // highlights btAll to match.
        goHeroPart.gameObject.SetActive(true);
        goUplevelPart.gameObject.SetActive(false);

        goUpgradePart.gameObject.SetActive(false);

        goRepatriatePart.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Hero);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    //点击后打开经验池祭祀

    void OnBtnUpLevelClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(true);

        goUpgradePart.gameObject.SetActive(false);

        goRepatriatePart.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Uplevel);

        var cur = PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP);

        var max = PlayerManager.GetInstance().GetMoneyMax(SourceType.Hero_EXP);

        // Balance over cap as a float, which avoids integer division. For example, 450 of 1000
        // gives 0.45 and the label "450/1000".
        SliderExpPool.value = cur * 1.0f / max;

        TextExpPoolNowHavePerLimit.text = string.Format("{0}/{1}", cur, max);

        // RefreshList has just cleared the selection, so the overlay is drawn at full width here.
        SetExpPoolFill();

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    void OnBtnUpGradeClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(false);

        goUpgradePart.gameObject.SetActive(true);

        goRepatriatePart.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Upgrade);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    void OnBtnRepatriateClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(false);

        goUpgradePart.gameObject.SetActive(false);

        goRepatriatePart.gameObject.SetActive(true);

        RefreshList(0, HeroListItemType.Repatriate);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// 依照枚举分类刷新英雄数据
    /// </summary>
    private void OnBtAllClick(GameObject go, PointerEventData eventData)
    {
        // The filter buttons pass job types 0 to 5 and keep whichever tab is active.
        RefreshList(0, mCacheHeroItemType);
    }

    private void OnbtBubingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(1, mCacheHeroItemType);
    }

    private void OnbtGongjianshouClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(2, mCacheHeroItemType);
    }

    private void OnbtZhongjiabingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(3, mCacheHeroItemType);
    }

    private void OnbtQibingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(4, mCacheHeroItemType);
    }
    private void OnbtFashiClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(5, mCacheHeroItemType);
    }


    /// <summary>
    /// Refreshs the list. type = 0 show all
    /// itemType = 0 common 1 uplevel 2 upgrade 3 repatriate
    /// </summary>
    /// <param name="type"></param>
    public void RefreshList(int type, HeroListItemType itemType)
    {
        //item的类型用于刷新完毕后执行特殊的逻辑
        mCacheJobType = type;
        mCacheHeroItemType = itemType;

        // The selection is dropped on every rebuild, so the experience overlay never refers to a
        // hero from the previous list.
        mSelectArmyHeroData = null;

        var newlist = ArmyHeroManager.GetInstance().GetHeros();

        // Owned heroes are ordered by grade, then level, then type, with each key's flag passed
        // alongside it. Unrecruited heroes get the same ordering below.
        var scripts = Util.AutoSort(newlist, new MemberInfoStringBool("grade", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("type", false));

        var temps = Util.LoadResource<GameObject>("Prefab/Control/HeroListItem");

        CurOwnAndTotalHerosCount.text = string.Format("{0}/{1}", ArmyHeroManager.GetInstance().CurHerosCount, ArmyHeroManager.GetInstance().GetTotalHeroCount());

        // With no heroes owned, a prompt is shown while the list still builds. Its answer goes to
        // GotoPub, which closes this panel either way.
        if (ArmyHeroManager.GetInstance().CurHerosCount == 0)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(211801), GotoPub, Lang.GetUIString(211802));
        }

        //所有未招募的类型
        var unget = ArmyHeroManager.GetInstance().mUnGetHeroList;

        var newlist2 = Util.AutoSort(unget, new MemberInfoStringBool("grade", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("type", false));

        var lstHeroItem = ListContainer.GetComponentsInChildren<HeroListItem>();

        // Stopping coroutines before destroying items cancels an earlier load that is still
        // creating items, so two loads never fill the container at once.
        StopAllCoroutines();

        for (int i = 0; i < lstHeroItem.Length; i++)
        {
            DestroyImmediate(lstHeroItem[i].gameObject);
        }

        // The true broadcast marks the start of a load. The coroutine sends the same message with
        // false after its last item.
        Messenger.Broadcast("NOTIFY_OPEN_HEROLIST_PANEL", mCacheHeroItemType, true);

        StartCoroutine(IEHeroListLoadForBase(type, scripts, temps, newlist2));
    }

    /// <summary>
    /// Builds items for the current tab only, waiting 0.01 seconds before each one so the list
    /// fills gradually; type 0 matches every hero. Only the hero tab appends unrecruited heroes
    /// after the owned ones, using InitNotHaveData.
    /// </summary>
    IEnumerator IEHeroListLoadForBase(int type, List<ArmyHeroData> newlist, GameObject temps, List<ArmyHeroData> unget = null)
    {
        if (mCacheHeroItemType == HeroListItemType.Hero)
        {
            //刷新英雄显示
            foreach (var pair in newlist)
            {
                if (pair.type == type || type == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                    var go = Instantiate(temps);
                    go.GetComponent<HeroListItem>().InitHaveData(pair, mCacheHeroItemType);
                    go.transform.SetParent(ListContainer.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.name = "HeroListItem" + pair.heroID;
                }
            }

            //刷新尚未招募的显示
            foreach (var pair in unget)
            {
                if (pair.type == type || type == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                    var go = Instantiate(temps);
                    go.GetComponent<HeroListItem>().InitNotHaveData(pair);
                    go.transform.SetParent(ListContainer.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.name = "HeroListItem" + pair.heroID;
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Uplevel)
        {
            foreach (var pair in newlist)
            {
                if (pair.type == type || type == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                    var go = Instantiate(temps);
                    go.GetComponent<HeroListItem>().InitHaveData(pair, mCacheHeroItemType);
                    go.transform.SetParent(ListContainer.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.name = "HeroListItem" + pair.heroID;
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Upgrade)
        {
            foreach (var pair in newlist)
            {
                if (pair.type == type || type == 0)
                {
                    // The grade-up tab lists only heroes whose CheckIfUpGradeEnable returns true.
                    // Skipped heroes add no wait.
                    if (!pair.CheckIfUpGradeEnable())
                    {
                        continue;
                    }
                    yield return new WaitForSeconds(0.01f);
                    var go = Instantiate(temps);
                    go.GetComponent<HeroListItem>().InitHaveData(pair, mCacheHeroItemType);
                    go.transform.SetParent(ListContainer.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.name = "HeroListItem" + pair.heroID;
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Repatriate)
        {
            // The repatriate tab walks the sorted list backwards, reversing its order. It leaves
            // out heroes that are in defence or in battle.
            for (int i = newlist.Count - 1; i >= 0; i--)
            {
                if (newlist[i].type == type || type == 0)
                {
                    if (newlist[i].ifInDefence || newlist[i].ifInBattle)
                    {
                        continue;
                    }
                    yield return new WaitForSeconds(0.01f);
                    var go = Instantiate(temps);
                    go.GetComponent<HeroListItem>().InitHaveData(newlist[i], mCacheHeroItemType);
                    go.transform.SetParent(ListContainer.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.name = "HeroListItem" + newlist[i].heroID;
                }
            }
        }

        Messenger.Broadcast("NOTIFY_OPEN_HEROLIST_PANEL", mCacheHeroItemType, false);
    }

    /// <summary>
    /// A true answer opens the Pub panel, and this panel closes in both cases.
    /// </summary>
    private void GotoPub(bool ok)
    {
        if (ok)
        {
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub, null);
        }

        ClosePanel(null, null);
    }

    private void OnButtonExpPoolDetailsClick(GameObject go, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Each tab's item click goes to its own action: the info panel, a direct level-up request,
    /// grade-up confirmation or repatriate confirmation. Each sub-panel is opened before it is
    /// filled with the hero.
    /// </summary>
    void OnListItemClick(ArmyHeroData arg1, HeroListItemType itemType)
    {
        if (itemType == HeroListItemType.Hero)
        {
            MHeroInformationTopPanel.OpenPanel(null);
            MHeroInformationTopPanel.InitHeroData(arg1, 0);
        }

        if (itemType == HeroListItemType.Uplevel)
        {
            UpLevelAHero(arg1);
        }

        if (itemType == HeroListItemType.Upgrade)
        {
            MHeroUpgradeSurePanel.OpenPanel(null);
            MHeroUpgradeSurePanel.InitHeroUpgradeSurePanel(arg1);
        }

        if (itemType == HeroListItemType.Repatriate)
        {
            MHeroRepatriatePanel.OpenPanel(null);
            MHeroRepatriatePanel.InitHeroRepatriatePanel(arg1);
        }
    }

    /// <summary>
    /// Checks locally before contacting the server. A hero at its level cap, or one costing more
    /// than the experience balance, gets an alert and no request. Otherwise the hero is stored for
    /// the reply handler, the request is sent, and the screen locks until OnUpLevelResponse unlocks
    /// it.
    /// </summary>
    void UpLevelAHero(ArmyHeroData arg1)
    {
        //1.先进性一些本地的判定
        if (arg1.level == arg1.GetUpLevelLimitLv())
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211803), MessageAlertType.CENTRE);
            return;
        }

        if (arg1.upLevelCostExp > PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP))
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211804), MessageAlertType.CENTRE);
            return;
        }

        //2.发送升级请求
        var msg = new msg_c2g_hero_levelup();
        // Kept so the reply handler knows which hero object to update with the server's data.
        curSelectArmyHeroDataForUpLevel = arg1;
        msg.guid = PlayerManager.GetInstance().guid;
        msg.heroid = (uint)arg1.id;

        NetController.Send(10203, msg, true);

        LockCanvasManager.GetInstance().LockScreen(true);
    }

    public void OnUpLevelResponse(object sender, EventArgs pk)
    {
        // Unlocking first means a failed result still frees the screen.
        LockCanvasManager.GetInstance().UnlockScreen();

        var proto = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_hero_levelup>();

        if (proto.result == msg_g2c_hero_levelup.status.success)
        {
            // Captures the balance before SetMoney replaces it with the server's value.
            curBeforeUplevelHaveExp = PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP);
            PlayerManager.GetInstance().SetMoney(proto.money, FirebaseAnalytics.Param.hero_lvup, (int)proto.hero.dataid);
            // Re-initialises the stored hero object from the ids in the reply.
            curSelectArmyHeroDataForUpLevel.InitById((int)proto.hero.id, (int)proto.hero.dataid);
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_hero_up");
            Messenger.Broadcast<int>("HERO_UPLEVEL_DONE", curSelectArmyHeroDataForUpLevel.id);
            Messenger.Broadcast("NOTIFY_HERO_UPLEVEL_DONE");

            curSelectArmyHeroDataForUpLevel = null;


            var maxHp = PlayerManager.GetInstance().GetMoneyMax(SourceType.Hero_EXP);
            // The slider tweens to the new balance over 0.5 seconds. SetExpPoolFill runs only once
            // that tween completes.
            SliderExpPool.DOValue(PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP) * 1.0f / maxHp, 0.5f).OnComplete(SetExpPoolFill);

            TextExpPoolNowHavePerLimit.DOText(string.Format("{0}/{1}", PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP), maxHp), 0.5f);
        }
		// The red point and the server clock update on every reply, whether it succeeded or not.
		ImageExpPoolRedPoint.gameObject.SetActive(ArmyHeroManager.GetInstance().GetIfHeroExpPoolFull());
		ServerTimer.GetInstance().UpdateTime(proto.server_timestamps);
    }

    void OnHeroUpgradeDone()
    {
        // Rebuilds with the cached filter and tab, so the view returns to the state the player
        // left it in. Then the grade-up red point is recomputed.
        RefreshList(mCacheJobType, mCacheHeroItemType);
        ImageUpgradeRedPoint.gameObject.SetActive(ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0);
    }

    void OnRepatriateDone(int arg1)
    {
        // After a repatriation, the repatriate tab is rebuilt from scratch with filter 0.
        OnBtnRepatriateClick(null, null);
    }

}
