/*
 * Shows the player's achievement and daily task lists in a two-tab panel, loads task data from the
 * server on open and handles the replies for loading, claiming a task reward and claiming a
 * liveness box. Opening locks the screen and sends a load request; the load reply fills
 * TaskManager, updates the red-point counters and picks a tab. Switching tabs goes through
 * ChangeHandler, which caches each tab's list in mDic and passes it to ShowList, where rows are
 * taken from a pool and rebuilt. The first list shown after a load is built one row per frame by a
 * coroutine; later lists are built at once.
 */
using Common.Base;
using Common.Utils;
using NetProto;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class TasksCanvas : UIPanel
{
    /// <summary>
    /// Tab ids; the value is also cast to int and passed to TaskManager.GetListByType, so
    /// ACHIEVEMENT is 1 and TASK is 2.
    /// </summary>
    public enum TasksCanvasTab
    {
        NONE,
        ACHIEVEMENT,
        TASK
    }

    #region Open With Data

    public GameObject goClose;
    /// <summary>  红点  </summary>
    public GameObject[] goRedPoints;
    /// <summary>  红点文本  </summary>
    public Text[] txtPointNums;
    public RectTransform rectScrollRect;
    public GridLayoutGroup grid;
    public TasksLiveness tasksLiveness;
    public Button BtnAchievement;
    public Button BtnTask;

    /// <summary>
    /// Runs with the open arguments; when given, Data[0] holds the tab to select, otherwise mCurTab
    /// keeps its ACHIEVEMENT default. mDic is created here, so this must run before ChangeHandler
    /// reads it. Both red points stay hidden until the load reply sets their counts.
    /// </summary>
    protected override void InitData(DialogData data)
    {
        if (data != null)
        {
            mCurTab = (TasksCanvasTab)data.Data[0];
        }

        if (mCurTab == TasksCanvasTab.ACHIEVEMENT)
        {
            //成就任务
            BtnAchievement.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        else if (mCurTab == TasksCanvasTab.TASK)
        {
            //日常任务
            BtnTask.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        mDic = new Dictionary<TasksCanvasTab, List<TaskData>>();
        goRedPoints[0].SetActive(false);
        goRedPoints[1].SetActive(false);
    }

    /// <summary>
    /// The screen stays locked until OnLoadTaskInfosResponse, registered on 21800, unlocks it when
    /// the reply arrives.
    /// </summary>
    protected override void OnOpenPanel()
    {
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_quest_load pkg = new msg_c2g_quest_load()
        {
            guid = PlayerManager.GetInstance().guid,
        };
        NetController.Send(11800, pkg);
    }

    #endregion

    #region Private Field

    /// <summary>
    /// Row pool, created lazily by the first RemoveItem call with Create and Clear as its factory
    /// and disposer.
    /// </summary>
    private ObjectPool<TasksCanvasItem> mPool;
    private TasksCanvasItem mTasksCanvasItem;
    /// <summary>
    /// Rows currently placed in the grid, in the order they were added; created together with the
    /// pools in RemoveItem.
    /// </summary>
    private List<TasksCanvasItem> mCacheList;
    /// <summary>
    /// Reward slot pool shared by every row and passed into each TasksCanvasItem.Init.
    /// </summary>
    private ObjectPool<ItemSlot> mAwardItemPool;
    private ItemSlot mItemSlot;
    /// <summary>
    /// Selected tab, defaulting to ACHIEVEMENT; ChangeHandler and OnQuestReward read it to choose
    /// which list to rebuild.
    /// </summary>
    private TasksCanvasTab mCurTab = TasksCanvasTab.ACHIEVEMENT;
    /// <summary>
    /// Per-tab list cache filled the first time a tab is viewed; ChangeHandler reuses an existing
    /// entry and OnQuestReward replaces the current tab's entry.
    /// </summary>
    private Dictionary<TasksCanvasTab, List<TaskData>> mDic;
    /// <summary>
    /// Set by the load reply so the next ShowList builds its rows through the ShowListHandler
    /// coroutine; ShowList clears it on that run.
    /// </summary>
    private bool mFirst;
    /// <summary>
    /// Building level the task tab requires, parsed from the value column of shared config row
    /// 100081.
    /// </summary>
    private int mTaskOpenLevelLimit;
    #endregion

    #region  Event Handler

    /// <summary>
    /// The three network handlers take the replies to the load, task reward and box reward requests
    /// this panel sends as 11800, 11801 and 11802.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);

        EventTriggerManager.SetClickHandler(BtnAchievement.gameObject, OnBtnAchievementClick);

        EventTriggerManager.SetClickHandler(BtnTask.gameObject, OnBtnTaskClick);

        Messenger.AddListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);

        NetMsgQueue.AddHandler(21801, OnQuestReward);
        NetMsgQueue.AddHandler(21802, OnQuestRewardAct);

        NetMsgQueue.AddHandler(21800, OnLoadTaskInfosResponse);
    }

    /// <summary>
    /// Detaches the close click, the task update listener and the three network handlers.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);

        Messenger.RemoveListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);

        NetMsgQueue.RemoveHandler(21801, OnQuestReward);

        NetMsgQueue.RemoveHandler(21802, OnQuestRewardAct);

        NetMsgQueue.RemoveHandler(21800, OnLoadTaskInfosResponse);
    }

    private void OnClickTaskTab(GameObject go, PointerEventData eventData)
    {
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210106), mTaskOpenLevelLimit), MessageAlertType.CENTRE);
    }

    //任务信息回包
    private void OnLoadTaskInfosResponse(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so a failed load still frees the screen.
        LockCanvasManager.GetInstance().UnlockScreen();
        EventArgsNetPackage p = pk as EventArgsNetPackage;
        msg_g2c_quest_load package = p.package.GetProtoData<msg_g2c_quest_load>();
        if (package.result == 0)
        {
            TaskManager task = TaskManager.GetInstance();
            task.AddTasks(package.quest_arr);
            task.ActBoxArr = package.act_box_arr;
            PlayerManager.GetInstance().SetMoney(package.money, FirebaseAnalytics.Param.every_day_tasks_get);
            RefreshRedPoint();
            // Marks the tab switch below as the first list shown after loading, so ShowList builds
            // it with the coroutine.
            mFirst = true;
            int count = TaskManager.GetInstance().GetComplteteNum(TasksCanvasTab.ACHIEVEMENT);
            mTaskOpenLevelLimit = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100081, "value"));
            // With no completed achievements the task tab is tried first, and OnBtnTaskClick falls
            // back to the achievement tab when the building level is below the limit. Example: 0
            // completed achievements, limit 5 and building level 3 show the alert and then the
            // achievement list.
            if (count == 0)
            {
                OnBtnTaskClick(null, null);
            }
            else
            {
                OnBtnAchievementClick(null, null);
                // The tab switch does not mark the button itself, so the achievement button is
                // selected here as well.
                BtnAchievement.GetComponent<UIButtonSignal>().OnSelectThisOne();
            }
        }
    }
    /// <summary>
    /// Recounts completed tasks per tab from TaskManager; index 0 of both arrays is the achievement
    /// tab and index 1 the task tab. A count of 3 shows red point 0 with the text 3; a count of 0
    /// hides it.
    /// </summary>
    private void RefreshRedPoint()
    {
        goRedPoints[1].SetActive(false);
        TaskManager task = TaskManager.GetInstance();
        int count = task.GetComplteteNum(TasksCanvasTab.ACHIEVEMENT);
        if (count > 0)
        {
            goRedPoints[0].SetActive(true);
            txtPointNums[0].text = count.ToString();
        }
        else
        {
            goRedPoints[0].SetActive(false);
        }

        count = task.GetComplteteNum(TasksCanvasTab.TASK);
        if (count > 0)
        {
            goRedPoints[1].SetActive(true);
            txtPointNums[1].text = count.ToString();
        }
        else
        {
            goRedPoints[1].SetActive(false);
        }
    }

    /// <summary>
    /// Called through Invoke by name from ShowListHandler, 0.1 seconds after the last row is built.
    /// </summary>
    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_TASKS");
    }

    /// <summary>
    /// Reply to a liveness box claim sent by OnGetActivityBox. On success the box id joins
    /// ActBoxArr, which tasksLiveness.Show receives, and then the liveness panel and red points
    /// refresh. The reward popup opens only when an item came back.
    /// </summary>
    private void OnQuestRewardAct(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        EventArgsNetPackage p = pk as EventArgsNetPackage;
        msg_g2c_quest_reward_act package = p.package.GetProtoData<msg_g2c_quest_reward_act>();
        if (package.result == 0)
        {
            ItemManager.GetInstance().SetItemFormServer(package.reward_item, true, "每日任务");
            TaskManager.GetInstance().ActBoxArr.Add(package.act_id);
            tasksLiveness.Updata(package.act_id);
            RefreshRedPoint();
            if (package.reward_item != null)
            {
                var ls = new List<msg_item>();
                ls.Add(package.reward_item);
                var result = UIHellper.GetDataQueue(ls);
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(result);
            }
        }
    }

    /// <summary>
    /// Reply to a task reward claim sent by OnClickItem. The rewards are applied to the player, and
    /// the claimed task is either replaced by its follow-up or kept as claimed. The current tab's
    /// list is then rebuilt from TaskManager, and the reward popup and analytics event are sent.
    /// </summary>
    private void OnQuestReward(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        EventArgsNetPackage p = pk as EventArgsNetPackage;
        msg_g2c_quest_reward package = p.package.GetProtoData<msg_g2c_quest_reward>();
        if (package.result == 0)
        {
            TaskManager task = TaskManager.GetInstance();

            ReceiveAttachmentHandler(
                package.money,
                package.reward_hero,
                package.reward_item,
                package.reward_trap_totem,
                package.reward_treasure);

            TaskData data = task.GetTask(package.data_id);

            // A follow-up task exists: it is added, the claimed task is removed and its row goes
            // back to the pool, and the unlock of the follow-up is logged with its id.
            if (package.next != null && data.Post != -1)
            {
                task.AddTask(package.next);
                task.RemoveTask(package.data_id);
                OnTaskUpdataItem(data, true);

                var dic = new Dictionary<string, string>();
                dic[FirebaseAnalytics.Param.DATA_ID] = package.next.ToString();
                dic[FirebaseAnalytics.Param.UNIX_TIME] = Util.GetTimeStamp();
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.MISSION_UNLOCK, JsonMapper.ToJson(dic));
            }
            else
            {
                // No follow-up: state 3 marks the task as claimed, so its row shows the grayed,
                // unclickable button, and the task is stored back in TaskManager.
                data.State = 3;
                task.AddTask(data);
                OnTaskUpdataItem(data);
            }

            // Reloads the current tab from TaskManager and overwrites its mDic entry, so ShowList
            // reflects the add or remove above; the other tab's entry stays as cached.
            List<TaskData> ls = task.GetListByType((int)mCurTab);
            mDic[mCurTab] = ls;
            ShowList(mDic[mCurTab]);
            if (mCurTab == TasksCanvasTab.TASK)
            {
                // The liveness value may have changed with the reward, so the panel is redrawn
                // while the task tab is showing.
                tasksLiveness.Show(PlayerManager.GetInstance().GetMoney(SourceType.LIVENESS), TaskManager.GetInstance().ActBoxArr, OnGetActivityBox);
            }
            Messenger.Broadcast("NOTIFY_QUWST_REWARD");
            RefreshRedPoint();
            var result = UIHellper.GetDataQueue(package.reward_res, package.reward_hero, package.reward_item, package.reward_trap_totem, package.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(result);
            Messenger.Broadcast("TASK_UPDATA_HANDLER");
            var dic1 = new Dictionary<string, string>();
            dic1[FirebaseAnalytics.Param.DATA_ID] = package.data_id.ToString();
            dic1[FirebaseAnalytics.Param.UNIX_TIME] = Util.GetTimeStamp();
            SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.MISSION_COMPLETE, JsonMapper.ToJson(dic1));
        }
    }

    //领取道具
    private void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero, List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        if (money != null && money.Count > 0)
        {
            PlayerManager.GetInstance().SetMoney(money, FirebaseAnalytics.Param.achievement_task_get);
        }
        if (hero != null && hero.Count > 0)
        {
            ArmyHeroManager.GetInstance().AddHero(hero, FirebaseAnalytics.Param.achievement_task_get);
        }
        if (item != null && item.Count > 0)
        {
            ItemManager.GetInstance().SetItemsFormServer(item, true, "成就任务");
        }
        if (trap != null && trap.Count > 0)
        {
            PlayerData.GetInstance().SetData(trap, "成就任务");
        }
        if (treasure != null && treasure.Count > 0)
        {
            TreasureManager.GetInstance().SetTreasuresFormServer(treasure, "成就任务");
        }
    }

    /// <summary>
    /// Finds the first row whose ID equals data.DataId. With isDestroy false it re-inits that row
    /// and moves it to the top of the grid when its state is 2. With isDestroy true it disposes the
    /// row, returns it to the pool and drops it from mCacheList. Null data, as broadcast on close,
    /// returns at once.
    /// </summary>
    private void OnTaskUpdataItem(TaskData data, bool isDestroy = false)
    {
        if (data == null)
            return;
        int len = mCacheList.Count;
        for (int i = 0; i < len; i++)
        {
            if (mCacheList[i].ID == data.DataId)
            {
                if (!isDestroy)
                {
                    mCacheList[i].Init(data);
                    if (mCacheList[i].State == 2)
                    {
                        mCacheList[i].Trans.SetAsFirstSibling();
                    }
                }
                else
                {
                    mCacheList[i].OnDispose();
                    mCacheList[i].gameObject.SetActive(false);
                    mPool.DisposeObject(mCacheList[i]);
                    mCacheList.RemoveAt(i);
                }
                // Leaving right after RemoveAt keeps the loop from reading past the shortened list
                // with the old len.
                break;
            }
        }
    }

    private void OnBtnAchievementClick(GameObject obj, PointerEventData eventData)
    {
        mCurTab = TasksCanvasTab.ACHIEVEMENT;
        ChangeHandler();
    }

    /// <summary>
    /// Gates the task tab on the base building level. Example: with limit 5, level 5 opens the tab;
    /// level 4 shows the alert formatted with 5, reselects the achievement button and shows the
    /// achievement list.
    /// </summary>
    private void OnBtnTaskClick(GameObject obj, PointerEventData eventData)
    {
        mTaskOpenLevelLimit = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100081, "value"));
        if (mTaskOpenLevelLimit <= PlayerData.GetInstance().GetBaseBuildingLevel())
        {
            mCurTab = TasksCanvasTab.TASK;
            ChangeHandler();
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210106), mTaskOpenLevelLimit), MessageAlertType.CENTRE);
            BtnAchievement.gameObject.GetComponent<UIButtonSignal>().OnSelectThisOne();
            mCurTab = TasksCanvasTab.ACHIEVEMENT;
            ChangeHandler();
        }
    }

    /// <summary>
    /// Resizes the scroll view for the selected tab and shows or hides the liveness panel. It then
    /// shows the tab's list, fetching it from TaskManager only when mDic has no entry yet.
    /// </summary>
    private void ChangeHandler()
    {
        if (mCurTab == TasksCanvasTab.ACHIEVEMENT)
        {
            rectScrollRect.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 506);
            tasksLiveness.Hide();
        }
        else if (mCurTab == TasksCanvasTab.TASK)
        {
            // The liveness panel appears only on this tab, together with the shorter 421 height.
            rectScrollRect.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 421);
            tasksLiveness.Show(PlayerManager.GetInstance().GetMoney(SourceType.LIVENESS), TaskManager.GetInstance().ActBoxArr, OnGetActivityBox);
        }
        List<TaskData> ls;
        if (!mDic.TryGetValue(mCurTab, out ls))
        {
            mDic[mCurTab] = ls = TaskManager.GetInstance().GetListByType((int)mCurTab);
        }
        ShowList(ls);
    }

    /// <summary>
    /// Callback passed to tasksLiveness.Show for claiming a box. id is turned into text and parsed
    /// as uint, and the screen stays locked until OnQuestRewardAct replies.
    /// </summary>
    private void OnGetActivityBox(ItemSlot.SlotType type, object obj, object id)
    {
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_quest_reward_act pkg = new msg_c2g_quest_reward_act()
        {
            guid = PlayerManager.GetInstance().guid,
            act_id = uint.Parse(id.ToString())
        };
        NetController.Send(11802, pkg);
    }

    /// <summary>
    /// Returns the current rows to the pool and stops a running ShowListHandler before building.
    /// Normally every row is built within this call; right after a load the list goes to the
    /// coroutine instead.
    /// </summary>
    private void ShowList(List<TaskData> list)
    {
        RemoveItem();
        StopCoroutine("ShowListHandler");
        if (!mFirst)
        {
            int len = list.Count;
            for (int i = 0; i < len; i++)
            {
                TasksCanvasItem item = mPool.GetObject();
                item.Init(list[i], OnClickItem, mAwardItemPool, transform);
                item.gameObject.SetActive(true);
                item.transform.SetParent(grid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localPosition = Vector3.zero;
                // On this path the guide marker is attached to the guide task's row when its state
                // is 2.
                if (list[i].State == 2 && list[i].DataId == UserGuideWhiteList.guideTaskID)
                {
                    GuideAgentController controller = item.goBtn.GetComponent<GuideAgentController>();
                    if (controller == null)
                    {
                        controller = item.goBtn.AddComponent<GuideAgentController>();
                    }
                    GuideStepInfo tempStepInfo = new GuideStepInfo();
                    tempStepInfo.Group = GuideGroupEnum.GetAchievement;
                    tempStepInfo.Step = 3;
                    // An existing guide controller on the button is reused, and its step list is
                    // replaced.
                    controller.Ids = new GuideStepInfo[] { tempStepInfo };
                    controller.ObjectType = BelongToObjectType.UIRect;
                }
                mCacheList.Add(item);
            }
        }
        else
        {
            mFirst = false;
            // The string overload of StopCoroutine only stops coroutines started by that name.
            // StartCoroutine here is given the name, so an earlier run is stopped.
            StopCoroutine("ShowListHandler");
            Messenger.Broadcast("NOTIFY_HIDE_FINGER");
            StartCoroutine("ShowListHandler", list);
        }
    }

    /// <summary>
    /// Builds one row per loop pass and waits between rows, so a long list spreads over several
    /// frames. On this path the guide marker goes on the guide task's row when its state is 1.
    /// </summary>
    private IEnumerator ShowListHandler(List<TaskData> list)
    {
        int len = list.Count;
        for (int i = 0; i < len; i++)
        {
            TasksCanvasItem item = mPool.GetObject();
            item.Init(list[i], OnClickItem, mAwardItemPool, transform);
            item.gameObject.SetActive(true);
            item.transform.SetParent(grid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;

            if (list[i].State == 1 && list[i].DataId == UserGuideWhiteList.guideTaskID)
            {
                GuideAgentController controller = item.goBtn.GetComponent<GuideAgentController>();
                if (controller == null)
                {
                    controller = item.goBtn.AddComponent<GuideAgentController>();
                }
                GuideStepInfo tempStepInfo = new GuideStepInfo();
                tempStepInfo.Group = GuideGroupEnum.GetAchievement;
                tempStepInfo.Step = 3;
                controller.Ids = new GuideStepInfo[] { tempStepInfo };
                controller.ObjectType = BelongToObjectType.UIRect;
            }

            mCacheList.Add(item);
            // A zero-second wait still resumes no earlier than the next frame.
            yield return new WaitForSeconds(0.0f);
        }
        Invoke("Delay01", 0.1f);
        yield return null;
    }

    /// <summary>
    /// State 1 requests the reward and locks the screen until OnQuestReward replies; state 2 closes
    /// the panel and starts the task's guide; other states do nothing.
    /// </summary>
    private void OnClickItem(TaskData data)
    {
        if (data.State == 1)
        {
            LockCanvasManager.GetInstance().LockScreen();
            msg_c2g_quest_reward pkg = new msg_c2g_quest_reward
            {
                guid = PlayerManager.GetInstance().guid,
                data_id = (uint)data.DataId
            };
            NetController.Send(11801, pkg);
        }
        else if (data.State == 2)
        {
            ClosePanel(null, null);
            TaskGuideHandler.GetInstance().Show(data);
        }
    }

    /// <summary>
    /// The first call creates the row pool, the row list and the reward slot pool from their
    /// prefabs, so ShowList can take rows afterwards. Later calls dispose each cached row, detach
    /// it from the grid, hide it and return it to the pool.
    /// </summary>
    private void RemoveItem()
    {
        if (mPool == null)
        {
            GameObject ins = Util.LoadResource<GameObject>("Prefab/Control/TasksCanvasItem");
            mTasksCanvasItem = ins.GetComponent<TasksCanvasItem>();
            mPool = new ObjectPool<TasksCanvasItem>(Create, Clear);
            mCacheList = new List<TasksCanvasItem>();

            //奖励物品池
            ins = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");
            mItemSlot = ins.GetComponent<ItemSlot>();
            mAwardItemPool = new ObjectPool<ItemSlot>(CreateAwardItem, ClearAwardItem);
        }
        else
        {
            int len = mCacheList.Count;
            for (int i = 0; i < len; i++)
            {
                mCacheList[i].OnDispose();
                mCacheList[i].Trans.SetParent(null);
                mCacheList[i].gameObject.SetActive(false);
                mPool.DisposeObject(mCacheList[i]);
            }
            mCacheList.Clear();
        }
    }

    #region 奖励池

    /// <summary>
    /// Factory for the reward slot pool, cloning the ItemSlot prefab loaded in RemoveItem.
    /// </summary>
    private ItemSlot CreateAwardItem()
    {
        ItemSlot item = (ItemSlot)GameObject.Instantiate(mItemSlot, Vector3.zero, Quaternion.identity);
        return item;
    }

    private void ClearAwardItem(ItemSlot item)
    {
        GameObject.Destroy(item.gameObject);
        item = null;
    }

    #endregion

    /// <summary>
    /// Factory for the row pool, cloning the TasksCanvasItem prefab loaded in RemoveItem.
    /// </summary>
    private TasksCanvasItem Create()
    {
        TasksCanvasItem item = (TasksCanvasItem)GameObject.Instantiate(mTasksCanvasItem, Vector3.zero, Quaternion.identity);
        return item;
    }

    /// <summary>
    /// Disposer used by the row pool: releases the row's slots and handlers before destroying it.
    /// </summary>
    private void Clear(TasksCanvasItem item)
    {
        item.OnDispose();
        GameObject.Destroy(item.gameObject);
        item = null;
    }

    /// <summary>
    /// Stops the row coroutine, clears both pools and the list cache, and disposes the liveness
    /// panel. The null guards let a second call, such as the one from OnDestroy, pass over what is
    /// already released.
    /// </summary>
    protected override void OnClosePanel()
    {
        StopCoroutine("ShowListHandler");
        mTasksCanvasItem = null;
        mItemSlot = null;
        if (mCacheList != null)
        {
            mCacheList.Clear();
        }
        mCacheList = null;
        if (mPool != null)
        {
            mPool.Clear();
            mPool = null;
        }
        if (mAwardItemPool != null)
        {
            mAwardItemPool.Clear();
            mAwardItemPool = null;
        }
        tasksLiveness.OnDispose();
        // OnTaskUpdataItem returns at once on this null data.
        Messenger.Broadcast<TaskData,bool>("TASK_UPDATA_DATA", null,false);
        if (mDic != null)
        {
            mDic.Clear();
            mDic = null;
        }
        Messenger.Broadcast("NOTIFY_CLOSE_TASKS");
    }

    private void OnDestroy()
    {
        OnClosePanel();
    }
    #endregion
}
