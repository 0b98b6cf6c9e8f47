/*
 * Drives the resource-building upgrade panel, which shows a filterable list of resource buildings,
 * a detail view for the selected one and the head of the upgrade queue. Opening the panel or
 * pressing a filter button runs SelectType, which rebuilds the list over several frames, refills
 * the totals header and redraws the queue view; the first listed building becomes the selection
 * that InitSelectRsBuilding draws. The upgrade and instant-finish buttons send
 * msg_c2g_map_res_levelup, and the queue's speed-up button sends msg_c2g_map_res_speed_levelup.
 * Each send locks the screen, and the matching response handler unlocks it, updates the shared
 * managers and broadcasts an event. Those events return through OnRsBuildingDataChange, which
 * redraws the queue and selection while the panel is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using NetProto;

/// <summary>
/// 建筑科技界面
/// </summary>
public class UIBuildingScience : UIPanel
{
    #region UI
    public Button ButtonClose;                                   //退出按紐
    public Text TextTotalSavetValue;                             //总存储值
    public Text TextTotalProductValue;                           //总产量值
    public Text TextRsBuildingTitle;                             //节点名称
    public AtlasImage ImageTotalSaveIcon;                        //总存储图标
    public AtlasImage ImageTotalProductIcon;                     //总产量图标
    public GameObject ResValuePanel;                         // 上方资源图标隐藏
    public GameObject BtAll;                                     //选择 全部
    public GameObject BtCreateGold;                              //选择 金
    public GameObject BtCreateWood;                              //选择 木
    public GameObject BtCreateStone;                             //选择 石
    public GameObject BtCreateObsidian;                          //选择 黑曜石
    public GameObject ListContainer;                         //列表索引
    public Text TextUpLevelLineEmptyPmt;                         //升级队列空闲提示
    public GameObject UpLevelLineContainer;                  //升级队列容器
    public AtlasImage ImageUpLevelLineIconBg;                    //升级队列信息图标背景
    public AtlasImage ImageUpLevelLineIcon;                      //升级队列信息图标
    public Slider SliderUpLevelLineUpLevel;                   //升级队列升级条
    public Text TextUpLevelLineLeftTime;                         //升级队列倒计时
    public Button ButtonUpLevelLineSpeedUp;                      //升级队列加速

    public GameObject SelectInfosContainer;                  //选中信息容器
    public AtlasImage ImageSelectRsBuildingIconBg;               //选中资源节点图标背景
    public AtlasImage ImageSelectRsBuildingIcon;                 //选中资源节点前图标
    public Text TextSelectRsBuildingName;                        //选中资源节点名称
    public Text TextSelectRsBuildingNowLevel;                    //选中资源节点等级
    public Text TextSelectRsBuildingAfterLevel;                  //选中资源节点升级等级
    public Text TextSelectRsBuildingSaveValue;                   //选中资源节点资源储存值
    public Text TextSelectRsBuildingSaveAdd;                     //选中资源节点资源加成
    public Text TextSelectRsBuildingProductValue;                //选中资源节点资源产量值
    public Text TextSelectRsBuildingProductAdd;                  //选中资源节点资源加成    
    public AtlasImage ImageSelectRsBuildingCostSourceIcon;       //选中资源节点花费资源Icon
    public Text TextSelectRsBuildingCostSourceNum;               //选中资源节点花费资源数目
    public Text TextSelectRsBuildingUpLevelTimePmt;              //选中资源节点升级提示
    public Text TextSelectRsBuildingUpLevelTime;                 //选中资源节点升级时间
    public Button ButtonSelectRsBuildingUpLevelSpeed;            //选中资源节点升级加速
    public Button ButtonSelectRsBuildingUpLevelTime;             //选中资源节点升级
    public Text TextNeedUplevelRsBuildingPmt;                    //无法升级提示文本    
    public Text TextMaxLimitLevelPmt;                    //已经达到最大等级
    #endregion

    #region UI变量
    /// <summary>
    /// Current filter: 0 shows every building, and 1 to 4 match producetype (gold, wood, stone and
    /// obsidian, per the filter buttons). It is kept across SelectType calls and reset to 0 on
    /// close, so each opening starts on the full list.
    /// </summary>
    private int cacheCurType = 0;                                 //一开始默认是全部，记录 
    /// <summary>
    /// Building shown in the detail area and the target of upgrade requests. It is null while a
    /// list rebuild has just started, or when the filter matches nothing.
    /// </summary>
    private ResourceBuildingData mRsSelectBuildingData = null;
    #endregion

    #region 函数
    /// <summary>
    /// Registers button clicks, the two network responses and four upgrade-state events. Each has a
    /// matching removal in OnDestroy that must be kept in step when a handler is added.
    /// Registration lasts for the object's lifetime, not only while the panel is open, which is why
    /// OnRsBuildingDataChange checks activeSelf itself.
    /// </summary>
    private void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtAll, OnBtAll);
        EventTriggerManager.SetClickHandler(BtCreateGold, OnBtCreateGold);
        EventTriggerManager.SetClickHandler(BtCreateWood, OnBtCreateWood);
        EventTriggerManager.SetClickHandler(BtCreateStone, OnBtCreateStone);
        EventTriggerManager.SetClickHandler(BtCreateObsidian, OnBtCreateObsidian);
        EventTriggerManager.SetClickHandler(ButtonUpLevelLineSpeedUp.gameObject, OnButtonUpLevelLineSpeedUpClick);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelSpeed.gameObject, OnButtonSelectRsBuildingUpLevelSpeedClick);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelTime.gameObject, OnButtonSelectRsBuildingUpLevelTimeClick);

        //监听
        Messenger.AddListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);
        NetMsgQueue.AddHandler((int)MSGID.MSG_G2C_MAP_RES_SPEED_LEVELUP, OnSpeedUpLevelResponse);
        NetMsgQueue.AddHandler((int)MSGID.MSG_G2C_MAP_RES_LEVELUP, OnStrengtheningResponse);
        // All four upgrade-state events go to the same redraw, and their int argument is not used
        // there.
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingDataChange);
    }

    //退出函数
    private void OnDestroy()
    {
        // Passing null clears each click handler registered in Start.
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAll, null);
        EventTriggerManager.SetClickHandler(BtCreateGold, null);
        EventTriggerManager.SetClickHandler(BtCreateWood, null);
        EventTriggerManager.SetClickHandler(BtCreateStone, null);
        EventTriggerManager.SetClickHandler(BtCreateObsidian, null);
        EventTriggerManager.SetClickHandler(ButtonUpLevelLineSpeedUp.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelSpeed.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelTime.gameObject, null);

        // Each removal uses the same message name or ID and the same method as its registration in
        // Start.
        Messenger.RemoveListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);
        NetMsgQueue.RemoveHandler((int)MSGID.MSG_G2C_MAP_RES_SPEED_LEVELUP, OnSpeedUpLevelResponse);
        NetMsgQueue.RemoveHandler((int)MSGID.MSG_G2C_MAP_RES_LEVELUP, OnStrengtheningResponse);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingDataChange);
    }

    /// <summary>
    /// Next realtimeSinceStartup at which Update may redraw the queue slider. It starts at 0, so
    /// the first Update after loading redraws.
    /// </summary>
    float timer = 0;
    void Update()
    {
        // Throttles the slider refresh to about once per real second, unaffected by
        // Time.timeScale.
        if (Time.realtimeSinceStartup > timer)
        {
            //更新升级队列
            if (ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue().Count > 0)
            {
                // Only the queue's first entry is drawn; InitUpLevelLine shows the same entry.
                ResourceBuildingData tempBuildingData = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue()[0];
                if (gameObject.activeSelf && tempBuildingData != null)
                {
                    ulong serverNow = ServerTimer.GetInstance().GetServerTime();
                    // Completion time is the start stamp plus the duration. When server time has
                    // passed it, leftTime is clamped to 0 instead of wrapping the unsigned
                    // subtraction.
                    ulong complateTime = tempBuildingData.levelTM + (ulong)tempBuildingData.requiretime;
                    uint leftTime = 0;
                    if (complateTime >= serverNow)
                    {
                        leftTime = (uint)(complateTime - serverNow);
                    }
                    else
                    {
                        leftTime = 0;
                    }
                    // Fraction done. For levelTM 1000, requiretime 600 and server time 1300,
                    // completion is 1600 and leftTime 300, so the slider reads 1 - 300/600 = 0.5.
                    SliderUpLevelLineUpLevel.value = 1.0f - (float)leftTime * 1.0f / tempBuildingData.requiretime;
                }
            }
            timer = Time.realtimeSinceStartup + 1.0f;
        }
    }

    //显示该界面
    protected override void OnOpenPanel()
    {
        // The title shows the home hall level, read from PlayerData on every open.
        TextRsBuildingTitle.text = string.Format(Lang.GetUIString(212101), PlayerData.GetInstance().GetHomeHallLevel());
        // Restores the previous filter, which OnClosePanel resets to 0.
        SelectType(cacheCurType);
        Messenger.Broadcast("NOTIFY_RESOURCEBUILDING_CANVAS_OPEN");
        // Invoke with zero delay repeats the same open broadcast from Unity's Invoke scheduling,
        // after this call has returned.
        Invoke("Delay01", 0);
    }
    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_RESOURCEBUILDING_CANVAS_OPEN");
    }

    /// <summary>
    /// Clears the selection and the filter, so the next opening starts from the full list with its
    /// first building selected.
    /// </summary>
    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE");
        Messenger.Broadcast("ShowTipChange");
        mRsSelectBuildingData = null;
        cacheCurType = 0;
    }
    /// <summary>
    /// Each filter button passes its type code to SelectType, then marks its own UIButtonSignal as
    /// the selected one.
    /// </summary>
    private void OnBtAll(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SelectType(0);
        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    private void OnBtCreateGold(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SelectType(1);
        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    private void OnBtCreateWood(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SelectType(2);
        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    private void OnBtCreateStone(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SelectType(3);
        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    private void OnBtCreateObsidian(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SelectType(4);
        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// RefreshList's coroutine runs right away until its first yield. As a result the selection is
    /// cleared now, but the first matching building is selected on a later frame. ShowAssets and
    /// InitUpLevelLine do not depend on the selection.
    /// </summary>
    private void SelectType(int type)
    {
        cacheCurType = type;
        RefreshList(type);
        ShowAssets(type);
        InitUpLevelLine();
    }
    //初始化升级队列展示
    private void InitUpLevelLine()
    {
        // The queue view follows the manager's list: an empty list shows the idle prompt,
        // otherwise entry 0's background, icon, countdown and progress are shown.
        List<ResourceBuildingData> tempUpLevelQueue = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
        if (tempUpLevelQueue.Count == 0)
        {
            TextUpLevelLineEmptyPmt.gameObject.SetActive(true);
            UpLevelLineContainer.gameObject.SetActive(false);
        }
        else
        {
            var tempUpLevelData = tempUpLevelQueue[0];
            TextUpLevelLineEmptyPmt.gameObject.SetActive(false);
            UpLevelLineContainer.gameObject.SetActive(true);
            ImageUpLevelLineIconBg.spriteName = UIHellper.GetStrRsBuildingBgNameOnType(tempUpLevelData.producetype);
            ImageUpLevelLineIcon.spriteName = tempUpLevelData.icon;
            ulong serverNow = ServerTimer.GetInstance().GetServerTime();
            ulong complateTime = tempUpLevelData.levelTM + (ulong)tempUpLevelData.requiretime;
            // Same remaining-time calculation as Update, clamped to 0 once the completion time has
            // passed.
            uint leftTime = complateTime >= serverNow ? (uint)(complateTime - serverNow) : 0;
            // The CountDown component advances the text itself; Update only moves the slider.
            TextUpLevelLineLeftTime.GetComponent<CountDown>().StartCountDown(leftTime, null);
            SliderUpLevelLineUpLevel.value = 1.0f - (float)leftTime * 1.0f / tempUpLevelData.requiretime;
        }
    }

    /// <summary>
    /// Type 0 hides the totals header. Types 1 to 4 show the manager's totals for that resource, so
    /// a stored 500 of a 2000 limit reads 500/2000 and a speed of 120 reads 120/h.
    /// </summary>
    private void ShowAssets(int type)
    {
        if (type == 0)
        {
            ResValuePanel.gameObject.SetActive(false);
            TextTotalSavetValue.text = string.Empty;
            ImageTotalSaveIcon.gameObject.SetActive(false);
            ImageTotalProductIcon.gameObject.SetActive(false);
            TextTotalProductValue.text = string.Empty;
        }
        else
        {
            ResValuePanel.gameObject.SetActive(true);
            ImageTotalSaveIcon.gameObject.SetActive(true);
            ImageTotalProductIcon.gameObject.SetActive(true);
            TextTotalProductValue.text =ResourceBuildingManager.GetInstance().GetTotalProductSpeed(type) + "/h";
            TextTotalSavetValue.text = ResourceBuildingManager.GetInstance().GetTotalProduct(type) + "/" + ResourceBuildingManager.GetInstance().GetTotalStorelimit(type);
        }
        // Each resource case sets both icons from the resource table row keyed by the type code.
        // Case 0 leaves the icons untouched, since they were hidden above.
        switch (type)
        {
            case 0:
                break;
            case 1:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 2:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 3:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 4:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
        }
    }
    private void RefreshList(int type)
    {
        // Stops any earlier list build so that two coroutines do not fill the container at once.
        StopAllCoroutines();
        for (int i = ListContainer.transform.childCount - 1; i >= 0; i--)
        {
            // Children are removed from the last index down; Unity defers Destroy to the end of
            // the frame.
            Destroy(ListContainer.transform.GetChild(i).gameObject);
        }
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/BuildingListItem");
        var ResBuildList = new List<ResourceBuildingData>();
        // Copies the manager's building dictionary values into a new list, so the coroutine
        // iterates its own list. The rows follow the order of the dictionary's Values.
        var sortedResBuildList = ResourceBuildingManager.GetInstance().GetBuildings();
        ResBuildList.AddRange(sortedResBuildList.Values);
        StartCoroutine(IELoadListData(type, ResBuildList, temps));
    }

    /// <summary>
    /// Builds one row per matching building and waits a frame before each one, so a long list is
    /// instantiated over several frames rather than all at once.
    /// </summary>
    private System.Collections.IEnumerator IELoadListData(int type, List<ResourceBuildingData> List, GameObject temps)
    {
        // Cleared first so that the first matching row becomes the selection.
        mRsSelectBuildingData = null;
        foreach (var pair in List)
        {
            // Type 0 matches every building; otherwise producetype must equal the filter code.
            if (type == 0 || pair.producetype == type)
            {
                yield return new WaitForSeconds(0);
                var BuildListItem = GameObject.Instantiate(temps) as GameObject;
                BuildListItem.transform.SetParent(ListContainer.transform);
                BuildListItem.transform.localScale = Vector3.one;
                // SetParent keeps world placement by default, so the local transform is reset to
                // place the row at the container's origin.
                BuildListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);
                BuildListItem.transform.localPosition = Vector3.zero;
                var itemScripts = BuildListItem.GetComponent<BuildingListItem>();
                BuildListItem.GetComponent<BuildingListItem>().ImageBeenSelected.gameObject.SetActive(false);
                itemScripts.InitBuildinglistItem(pair);
                // Only the first matching row gets the highlight and drives the detail view; later
                // rows start unhighlighted.
                if (mRsSelectBuildingData == null)
                {
                    mRsSelectBuildingData = pair;
                    InitSelectRsBuilding();
                    BuildListItem.GetComponent<BuildingListItem>().ImageBeenSelected.gameObject.SetActive(true);
                }
            }
        }
        // No building matched the filter, so the detail view is put into its empty state.
        if (mRsSelectBuildingData == null)
        {
            mRsSelectBuildingData = null;
            InitSelectRsBuilding();
        }
        yield return null;
    }

    /// <summary>
    /// Raised by list rows through RSBUILDING_ITEM_CLICK. A click on the position already selected
    /// is ignored; otherwise the detail view is redrawn for the new building.
    /// </summary>
    private void OnOneRsBuildingClick(ResourceBuildingData pBuildingData)
    {
        if(pBuildingData == null)
        {
            GLogger.LogErrInfo("kmr", "所选取为空");
            return;
        }
        if(pBuildingData.pos == mRsSelectBuildingData.pos)
        {
            return;
        }
        mRsSelectBuildingData = pBuildingData;
        InitSelectRsBuilding();
    }

    /// <summary>
    /// 初始化已经选择的单位
    /// </summary>
    private void InitSelectRsBuilding()
    {
        // Empty state: the detail container is hidden and both upgrade buttons are disabled and
        // drawn with the gray material.
        if(mRsSelectBuildingData == null)
        {
            TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(false);
            TextSelectRsBuildingCostSourceNum.text = "0";
            this.ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
            this.ButtonSelectRsBuildingUpLevelTime.interactable = false;
            ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
            ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
            SelectInfosContainer.gameObject.SetActive(false);
            TextUpLevelLineEmptyPmt.gameObject.SetActive(true);
            TextMaxLimitLevelPmt.gameObject.SetActive(false);
            TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);
        }
        else
        {
            SelectInfosContainer.gameObject.SetActive(true);
            this.ImageSelectRsBuildingIconBg.spriteName = UIHellper.GetStrRsBuildingBgNameOnType(mRsSelectBuildingData.producetype);
            this.ImageSelectRsBuildingIcon.spriteName = mRsSelectBuildingData.icon;
            this.TextSelectRsBuildingName.text = mRsSelectBuildingData.name;
            this.TextSelectRsBuildingNowLevel.text = "Lv." + mRsSelectBuildingData.level;
            TextSelectRsBuildingSaveValue.text = string.Format("{0}/{1}", mRsSelectBuildingData.production, mRsSelectBuildingData.storelimitation);
            TextSelectRsBuildingProductValue.text = string.Format("{0}/h", mRsSelectBuildingData.productSpeed);
            var tempResTable = TableDataManager.GetInstance().resource;
            ImageSelectRsBuildingCostSourceIcon.spriteName = tempResTable.GetString(mRsSelectBuildingData.upgradecosttype[0], "icon_bg");
            // The cost is shown in red markup when the first cost amount exceeds the player's
            // gold.
            if(mRsSelectBuildingData.upgradecostnumber[0] <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
            {
                TextSelectRsBuildingCostSourceNum.text = mRsSelectBuildingData.upgradecostnumber[0].ToString();
            }
            else
            {
                TextSelectRsBuildingCostSourceNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mRsSelectBuildingData.upgradecostnumber[0]);
            }
            TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(true);
            TextSelectRsBuildingUpLevelTime.text = Util.GetNeedTimeStr((ulong)mRsSelectBuildingData.requiretime);
            // Both buttons start disabled and gray. The branches below re-enable them only when
            // the building is below level 20, below the home hall level, and the upgrade queue has
            // room.
            ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
            ButtonSelectRsBuildingUpLevelTime.interactable = false;
            ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
            ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
            // Level 20 is treated as the cap, so the next-level text and both bonus fields are
            // hidden.
            if (mRsSelectBuildingData.level == 20)
            {
                TextMaxLimitLevelPmt.gameObject.SetActive(true);
                TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);
                TextSelectRsBuildingAfterLevel.gameObject.SetActive(false);
                TextSelectRsBuildingSaveAdd.gameObject.SetActive(false);
                TextSelectRsBuildingProductAdd.gameObject.SetActive(false);
            }
            else
            {
                TextSelectRsBuildingAfterLevel.gameObject.SetActive(true);
                TextSelectRsBuildingAfterLevel.text = "Lv." + (mRsSelectBuildingData.level + 1);
                TextSelectRsBuildingSaveAdd.gameObject.SetActive(true);
                TextSelectRsBuildingProductAdd.gameObject.SetActive(true);
                // Row dataID + 1 is read as the next level. The storage bonus is that row's limit
                // minus the current storelimitation. The production bonus is the difference
                // between the two table rows, so 3000 against 2500 shows +500.
                var tempLimitTableLevel = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID + 1, "storelimitation");
                var tempProductTableLevel = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID + 1, "production");
                var tempsProductTablePre = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID, "production");
                TextSelectRsBuildingSaveAdd.text = string.Format("+{0}", (tempLimitTableLevel - mRsSelectBuildingData.storelimitation));
                TextSelectRsBuildingProductAdd.text = string.Format("+{0}", (tempProductTableLevel - tempsProductTablePre));
                ButtonSelectRsBuildingUpLevelSpeed.interactable = true;
                ButtonSelectRsBuildingUpLevelTime.interactable = true;
                ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = null;
                ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = null;
                // A building at the home hall's level cannot go higher, so a prompt replaces the
                // time text and the buttons return to disabled.
                if (mRsSelectBuildingData.level == PlayerData.GetInstance().GetHomeHallLevel())
                {
                    TextMaxLimitLevelPmt.gameObject.SetActive(false);
                    TextNeedUplevelRsBuildingPmt.gameObject.SetActive(true);
                    TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(false);
                    ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
                    ButtonSelectRsBuildingUpLevelTime.interactable = false;
                    ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
                    ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
                }
                else
                {
                    TextMaxLimitLevelPmt.gameObject.SetActive(false);
                    TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);
                    //队列未满
                    if (ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue().Count < ResourceBuildingManager.GetInstance().upLevelQueueNumLimit)
                    {
                        ButtonSelectRsBuildingUpLevelSpeed.interactable = true;
                        ButtonSelectRsBuildingUpLevelTime.interactable = true;
                        ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = null;
                        ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = null;
                    }
                    else //队列已满
                    {
                        ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
                        ButtonSelectRsBuildingUpLevelTime.interactable = false;
                        ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
                        ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as UnityEngine.Material;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Normal upgrade. The home hall must first reach resourcemanagerlvl[0]. Then every cost type
    /// and amount pair is checked against the player's money, and a single shortfall routes to the
    /// resource message box instead of sending.
    /// </summary>
    private void OnButtonSelectRsBuildingUpLevelTimeClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (PlayerData.GetInstance().GetHomeHallLevel() >= mRsSelectBuildingData.resourcemanagerlvl[0])
        {
            bool ifAlert = true;
            for (int i = 0; i < mRsSelectBuildingData.upgradecosttype.Length; i++)
            {
                if (PlayerManager.GetInstance().GetMoney((SourceType)mRsSelectBuildingData.upgradecosttype[i]) < mRsSelectBuildingData.upgradecostnumber[i])
                {
                    ifAlert = false;
                    break;
                }
            }
            if (ifAlert)
            {
                //资源足够，直接升级
                GLogger.LogInformation(GLogType.GLOG_TO_CONSOLE, "KMR", "资源充足发包");
                SendUpLevelPackage(false);
            }
            else
            {
                // The box's answer arrives in OnSourcesNotEnoughFeedback, which still reads the
                // current selection.
                MessageBoxManager.GetInstance().ShowMessageBoxResources(OnSourcesNotEnoughFeedback, mRsSelectBuildingData.upgradecosttype, mRsSelectBuildingData.upgradecostnumber);
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212104), MessageAlertType.CENTRE);
        }
    }

    /// <summary>
    /// On confirmation, compares the diamond price for covering the costs with the player's
    /// diamonds. Enough diamonds sends the normal upgrade request; otherwise the diamond purchase
    /// prompt opens. A declined box does nothing.
    /// </summary>
    private void OnSourcesNotEnoughFeedback(bool pk)
    {
        if (pk)
        {
            if (DiamondManeger.GetInstance().GetNeedDiamondMultipleSources(mRsSelectBuildingData.upgradecosttype, mRsSelectBuildingData.upgradecostnumber, 1) <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendUpLevelPackage(false);
            }
            else
            {
                MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103) , string.Empty);
            }
        }
    }

    /// <summary>
    /// Instant finish is priced on the building's full requiretime, divided by 1000 and rounded up
    /// before the diamond lookup, so 90500 becomes 91. With enough diamonds a confirm box leads to
    /// OnIfImmediateCheck; otherwise the purchase prompt opens.
    /// </summary>
    private void OnButtonSelectRsBuildingUpLevelSpeedClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        bool ifAlert = true;
        int needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(
            Mathf.CeilToInt(mRsSelectBuildingData.requiretime / 1000.0f), SourceType.Time);
        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < needDiamond)
        {
            ifAlert = false;
        }
        if (ifAlert)
        {
            string containString = string.Format(Lang.GetUIString(211308), needDiamond);
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(containString, OnIfImmediateCheck, SourceType.Diamond, needDiamond);
        }
        else
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103), string.Empty);
        }
    }

    //确认立马完成
    private void OnIfImmediateCheck(bool arg1)
    {
        if (arg1)
        {
            SendUpLevelPackage(true);
        }
    }

    //发送升级包
    private void SendUpLevelPackage(bool pbool)
    {
        // The request targets the selected building by pos, and the flag chooses an immediate or a
        // normal upgrade.
        msg_c2g_map_res_levelup pk = new msg_c2g_map_res_levelup();
        pk.guid = PlayerManager.GetInstance().guid;
        pk.pos = mRsSelectBuildingData.pos;
        if (pbool)
        {
            pk.is_immediately = msg_c2g_map_res_levelup.opt.immediately;
        }
        else
        {
            pk.is_immediately = msg_c2g_map_res_levelup.opt.normal;
        }
        NetController.Send((int)MSGID.MSG_C2G_MAP_RES_LEVELUP, pk, true);
        // The screen stays locked until OnStrengtheningResponse unlocks it. The done broadcast
        // goes out at send time, before the server answers.
        LockCanvasManager.GetInstance().LockScreen(true);
        Messenger.Broadcast("NOTIFY_RB_UPLEVEL_DONE");
    }

    /// <summary>
    /// Unlocks first, so the screen is freed whatever the result. On result 0 it applies the
    /// returned building, money, money cap and player level to the managers.
    /// </summary>
    public void OnStrengtheningResponse(object sender,EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        var Package = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_map_res_levelup>();
        if (Package.result == 0)
        {
            ResourceBuildingManager.GetInstance().SendMapData(Package.res_info);
            PlayerManager.GetInstance().SetMoney(Package.money, FirebaseAnalytics.Param.map_res_lvup_res , Package.pos);
            PlayerManager.GetInstance().SetMoneyMax(Package.money_bound);
            PlayerManager.GetInstance().SetPlayerLevel((int)Package.user_level);
            //建造是通过升级队列来实现的
            ResourceBuildingManager.GetInstance().SendMapData(Package.res_info);
            ResourceBuildingManager.GetInstance().ReSetResourceBuildingData(Package.res_info);
            // A levelTM of 0 means the upgrade finished at once. Otherwise the queue is replaced
            // by the selected building, and a timer task is scheduled from requiretime, levelTM,
            // pos and level.
            if (Package.levelTM == 0)
            {
                Messenger.Broadcast("RSBUILDING_UPLEVEL_COMPETE_DONE", Package.res_info.pos);
            }
            else
            {
                var tempList = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
                // Cleared before the add, so afterwards the queue holds exactly this one entry. It
                // uses mRsSelectBuildingData and relies on the selection still being the building
                // that was sent.
                tempList.Clear();
                tempList.Add(mRsSelectBuildingData);
                var tempresLevelUpTimeTask = new ResLevelUpTimeTask(mRsSelectBuildingData.requiretime, Package.levelTM, (uint)mRsSelectBuildingData.pos, mRsSelectBuildingData.level);
                TimeTaskManager.GetInstance().AddCommand(tempresLevelUpTimeTask);
                // This panel listens for both of these broadcasts, so OnRsBuildingDataChange
                // redraws the queue and the detail view.
                Messenger.Broadcast("RSBUILDING_UPLEVEL_TIME_BACK_PACK", Package.res_info.pos);
            }
            Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.INTERIOR_QUEUE);
        }
    }

    //升级队列加速
    private void OnButtonUpLevelLineSpeedUpClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Speeds up the queue's first entry. The price comes from its remaining time, computed as
        // in Update and then divided by 1000 and rounded up, so an entry already past completion
        // is priced on a time of 0.
        bool ifAlert = true;
        List<ResourceBuildingData> tempUpLevelQueue =ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
        ResourceBuildingData tempUpLevelData = tempUpLevelQueue[0];
        ulong serverNow = ServerTimer.GetInstance().GetServerTime();
        ulong complateTime = tempUpLevelData.levelTM + (ulong)tempUpLevelData.requiretime;
        uint leftTime = complateTime >= serverNow ? (uint)(complateTime - serverNow) : 0;
        int needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(
            Mathf.CeilToInt(leftTime / 1000.0f), SourceType.Time);
        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < needDiamond)
        {
            ifAlert = false;
        }
        if (ifAlert)
        {
            string containString = string.Format(Lang.GetUIString(211308), needDiamond);
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(containString, OnIfSpeedUpCheck, SourceType.Diamond, needDiamond);
        }
        else
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103), string.Empty);
        }
    }
    /// <summary>
    /// Shared by every insufficient-diamond prompt; only a confirmed answer opens the purchase
    /// flow.
    /// </summary>
    private void OnIfGoToBuyDiamond(bool arg1)
    {
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    /// <summary>
    /// Re-reads the queue head at confirmation time, so the request targets whichever entry is
    /// first at that moment.
    /// </summary>
    private void OnIfSpeedUpCheck(bool arg1)
    {
        if (arg1)
        {
            List<ResourceBuildingData> tempUpLevelQueue = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
            ResourceBuildingData tempUpLevelData = tempUpLevelQueue[0];
            SendSpeedupMsg(tempUpLevelData);
        }
    }
    /// <summary>
    /// Static because it needs only the building's pos and the player's guid. It locks the screen
    /// until OnSpeedUpLevelResponse runs.
    /// </summary>
    private static void SendSpeedupMsg(ResourceBuildingData tempBuildingData)
    {
        msg_c2g_map_res_speed_levelup msg = new msg_c2g_map_res_speed_levelup();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.pos = (uint)tempBuildingData.pos;
        NetController.Send((int)MSGID.MSG_C2G_MAP_RES_SPEED_LEVELUP, msg, true);
        LockCanvasManager.GetInstance().LockScreen(true);
    }
    /// <summary>
    /// Unlocks before checking the result. On success it applies the returned building, money, cap
    /// and level, empties the queue and broadcasts the speed-up event that redraws this panel.
    /// </summary>
    public void OnSpeedUpLevelResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        List<ResourceBuildingData> tempUpLevelQueue = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
        ResourceBuildingData tempUpLevelData = tempUpLevelQueue[0];
        var Package = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_map_res_speed_levelup>();
        if (Package.result == msg_g2c_map_res_speed_levelup.status.success)
        {
            ResourceBuildingManager.GetInstance().SendMapData(Package.res_info);
            ResourceBuildingManager.GetInstance().ReSetResourceBuildingData(Package.res_info);
            PlayerManager.GetInstance().SetMoney(Package.money, FirebaseAnalytics.Param.map_res_lvup_res_speed , (int)Package.pos);
            PlayerManager.GetInstance().SetMoneyMax(Package.money_bound);
            PlayerManager.GetInstance().SetPlayerLevel((int)Package.user_level);
            tempUpLevelQueue.Clear();
            Messenger.Broadcast("RSBUILDING_UPLEVEL_TIME_SPEED_UP", Package.res_info.pos);
            Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.INTERIOR_QUEUE);
        }
    }

    /// <summary>
    /// The argument is not used. The panel redraws only while its object is active, because these
    /// listeners stay registered for the object's whole lifetime.
    /// </summary>
    private void OnRsBuildingDataChange(int arg1)
    {
        if (gameObject.activeSelf == true)
        {
            InitUpLevelLine();
            InitSelectRsBuilding();
        }
    }
    #endregion
}
