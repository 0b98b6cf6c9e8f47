using System.Collections.Generic;
using Common;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 成就
/// </summary>
public class TaskShortcut : MonoBehaviour
{
    /// <summary>
    /// 成就图标
    /// </summary>
    public AtlasImage imgIcon;
    /// <summary>
    /// 提交标识
    /// </summary>
    public AtlasImage imgMark;
    /// <summary>
    /// 目标描述
    /// </summary>
    public Text txtDesc;
    /// <summary>
    /// 目标数量
    /// </summary>
    public Text txtNum;
    /// <summary>
    /// 奖励
    /// </summary>
    public Transform mGrid;
    /// <summary>
    /// 提示
    /// </summary>
    public Text txtTips;
    /// <summary>
    /// Moved to last sibling when the finished tip shows, so it draws above its siblings.
    /// </summary>
    public RectTransform rtTips;
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject goTeXiao;

    /// <summary>
    /// Current task of group 1001; null means the display is rebuilt on the next enable.
    /// </summary>
    private TaskData mTaskData;
    /// <summary>
    /// Slots made by CreateItem, kept so Dispose can destroy them before awards are redrawn.
    /// </summary>
    private readonly List<ItemSlot> mCacheList = new List<ItemSlot>();
    /// <summary>
    /// Counts the steps of one wobble sequence in DoRotate and returns to 0 after the fifth call.
    /// </summary>
    private int mTimes;
    /// <summary>
    /// Id from TimerManager; 0 means no wobble timer is registered.
    /// </summary>
    private uint mTimerId;
    private Transform mTfMark;
    private Vector3 mRotate = Vector3.zero;

    #region MONO

    /// <summary>
    /// Registers three message handlers; OnDestroy removes the same three with matching type
    /// arguments.
    /// </summary>
    void Start()
    {
        Messenger.AddListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        Messenger.AddListener("TASK_UPDATA_HANDLER", OnUpdateTaskData);
        Messenger.AddListener<bool>("TASK_PANEL_CONTROL", OnTaskPanelControl);
    }

    /// <summary>
    /// Hides the effect object whatever the flag says.
    /// </summary>
    void OnTaskPanelControl(bool show)
    {
        goTeXiao.SetActive(false);
    }

    /// <summary>
    /// Re-reads the task only when mTaskData was cleared, so re-enabling an up-to-date shortcut
    /// does no work.
    /// </summary>
    void OnEnable()
    {
        //防止任务界面不刷新
        if (mTaskData == null) Show();
    }

    /// <summary>
    /// Clearing the task makes the next OnEnable call Show.
    /// </summary>
    void OnUpdateTaskData()
    {
        mTaskData = null;
    }
    /// <summary>
    /// A null task is ignored; the broadcast after a reward passes null, which is why OnQuestReward
    /// calls Show itself.
    /// </summary>
    private void OnTaskUpdataItem(TaskData data, bool isDestroy = false)
    {
        if (data == null) return;
        Show();
        goTeXiao.SetActive(true);
    }

    #endregion

    #region PRIVATE METHOD

    /// <summary>
    /// Reads the group 1001 task and either draws it or hides the shortcut. UN_FINISHED shows the
    /// exclamation sprite with no tip; any other non-DONE state shows the check sprite, a localized
    /// tip that fades in and out, and the effect. A missing or DONE task disables the object,
    /// clears its press handler and award slots, stops tweens and removes the timer.
    /// </summary>
    private void Show()
    {
        mTaskData = TaskManager.GetInstance().GetTaskByGroup(1001);
        if (mTaskData != null && mTaskData.State != (int)TaskState.DONE)
        {
            if (!gameObject.activeSelf) gameObject.SetActive(true);

            OnDisplayAward();
            imgIcon.spriteName = mTaskData.Icon;
            if (mTaskData.State == (int)TaskState.UN_FINISHED)
            {
                imgMark.spriteName = "image_tanhao01";
                txtTips.text = string.Empty;
                // Killing the tween stops a blink loop left from an earlier finished state.
                txtTips.DOKill(false);
            }
            else
            {
                imgMark.spriteName = "image_duihao01";
                txtTips.text = Lang.GetUIString(210136);
                txtTips.DOFade(0f, 0.9f).OnComplete(DoFlicker);
                rtTips.SetAsLastSibling();
                goTeXiao.SetActive(true);
            }
            // The wobble timer is created once; later calls reuse it while mTimerId is nonzero.
            if (mTimerId == 0)
            {
                mTfMark = imgMark.transform;
                mTimerId = TimerManager.AddTimer(3000, 10000, DoRotate);
            }
            txtDesc.text = mTaskData.Desc;
            // Every drawn state rebinds the press handler, so a shortcut hidden earlier becomes
            // clickable again.
            EventTriggerManager.SetDownHandler(gameObject, OnClickThis);
        }
        else
        {
            if (gameObject.activeSelf)
            {
                EventTriggerManager.SetDownHandler(gameObject, null);
                gameObject.SetActive(false);
                Dispose();
            }
            txtTips.DOKill(false);
            if (mTimerId > 0)
            {
                TimerManager.DelTimer(mTimerId);
                mTimerId = 0;
            }
            mTfMark.DOKill(false);
            mTfMark = null;
        }
    }

    /// <summary>
    /// Each fade picks its target from the current alpha, 0 going to 1 and anything else to 0, and
    /// chains itself, giving an endless blink until DOKill.
    /// </summary>
    private void DoFlicker()
    {
        txtTips.DOFade(txtTips.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
    /// <summary>
    /// Each timer tick starts a short chain: with the mark at 0 the calls tween to 60, 0, 60 and 0
    /// degrees in 0.15 s steps, each chaining the next, and the fifth call resets mTimes and the
    /// rotation instead of tweening.
    /// </summary>
    private void DoRotate()
    {
        mTimes++;
        if (mTimes < 5)
        {
            if (mTfMark.rotation.eulerAngles.z == 0)
                mRotate.Set(0f, 0f, 60f);
            else
                mRotate = Vector3.zero;
            imgMark.transform.DOLocalRotate(mRotate, 0.15f).OnComplete(DoRotate);
        }
        else
        {
            mTimes = 0;
            mTfMark.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// A press on a finished task requests its reward from the server and locks the screen until
    /// the reply; a press on an unfinished task hides the effect and opens its guide. Other states
    /// do nothing.
    /// </summary>
    private void OnClickThis(GameObject go, PointerEventData data)
    {
        if (null != mTaskData)
        {
            if (mTaskData.State == (int)TaskState.FINISHED)
            {
                LockCanvasManager.GetInstance().LockScreen(true);
                // The reply handler is registered before sending and removes itself on arrival, so
                // each request handles one reply.
                NetMsgQueue.AddHandler((int)S2C_MSG_ID.MSG_QUEST_REWARD, OnQuestReward);
                msg_c2g_quest_reward protoData = new msg_c2g_quest_reward();
                protoData.guid = PlayerManager.GetInstance().guid;
                protoData.data_id = (uint)mTaskData.DataId;
                NetController.Send((int)C2G_MSG_ID.C2G_QUEST_REWARD, protoData, true);
            }
            else if (mTaskData.State == (int)TaskState.UN_FINISHED)
            {
                goTeXiao.SetActive(false);
                TaskGuideHandler.GetInstance().Show(mTaskData);
            }
        }
    }

    /// <summary>
    /// Unlocks and unregisters first, so a failed result still frees the screen; only ERR_SUCCEED
    /// applies rewards and advances the task.
    /// </summary>
    private void OnQuestReward(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((int)S2C_MSG_ID.MSG_QUEST_REWARD, OnQuestReward);

        var p = ((EventArgsNetPackage)pk).package;
        msg_g2c_quest_reward protoData = p.GetProtoData<msg_g2c_quest_reward>();

        if (protoData.result == ErrorCode.ERR_SUCCEED)
        {
            TaskManager taskMgr= TaskManager.GetInstance();
            ReceiveAttachmentHandler(protoData.money, protoData.reward_hero, protoData.reward_item, protoData.reward_trap_totem, protoData.reward_treasure);
            // When the server sends a next task and this one's Post is not -1, the next task
            // replaces it; otherwise this task is kept and marked DONE, which makes Show hide the
            // shortcut unless group 1001 yields another task.
            TaskData taskData = taskMgr.GetTask(protoData.data_id);
            //领取成功之后还需要根据是否还有下个任务,来刷新
            if (protoData.next != null && taskData.Post != -1)
            {
                taskMgr.AddTask(protoData.next);
                taskMgr.RemoveTask(protoData.data_id);
            }
            else
            {
                taskData.State = (int)TaskState.DONE;
                taskMgr.AddTask(taskData);
            }

            Messenger.Broadcast("NOTIFY_QUWST_REWARD");

            Queue<GetObj> getObjQueue = UIHellper.GetDataQueue(protoData.reward_res, protoData.reward_hero, protoData.reward_item, protoData.reward_trap_totem, protoData.reward_treasure);


            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getObjQueue, null);
            
            //显示下个任务
            Messenger.Broadcast<TaskData, bool>("TASK_UPDATA_DATA", null, true);
            Show();
            goTeXiao.SetActive(true);
        }
    }

    /// <summary>
    /// 领取附件
    /// </summary>
    /// <param name="money"></param>
    /// <param name="hero"></param>
    /// <param name="item"></param>
    /// <param name="trap"></param>
    /// <param name="treasure"></param>
    private void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero, List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        // Each reward list is applied to its manager only when it is non-null and non-empty.
        if (money != null && money.Count > 0)
        {
            PlayerManager.GetInstance().SetMoney(money, FirebaseAnalytics.Param.achievement_task_get, 0);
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
    /// 显示任务的奖励信息
    /// </summary>
    private void OnDisplayAward()
    {
        // Clears old slots, then adds one slot per reward entry in the order resources, items,
        // treasures, heroes, triggers. A first id of -1 marks a kind as empty; otherwise the id at
        // index i pairs with the count at the same index, so each count array must be at least as
        // long as its id array. The loaded prefab serves only as the template that CreateItem
        // clones.
        GameObject go = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");
        ItemSlot itemSlot = go.GetComponent<ItemSlot>();
        Dispose();
        if (mTaskData.ResourceId[0] != -1)
        {
            for (int i = 0; i < mTaskData.ResourceId.Length; ++i)
            {
                ItemSlot slot = CreateItem(itemSlot);
                slot.InitResourse((SourceType)(mTaskData.ResourceId[i]), mTaskData.ResourceNum[i]);
            }
        }
        if (mTaskData.ItemId[0] != -1)
        {
            for (int i = 0; i < mTaskData.ItemId.Length; ++i)
            {
                ItemSlot slot = CreateItem(itemSlot);
                slot.InitItem(mTaskData.ItemId[i], true, mTaskData.ItemNum[i]);
            }
        }
        if (mTaskData.TreasureId[0] != -1)
        {
            for (int i = 0; i < mTaskData.TreasureId.Length; ++i)
            {
                ItemSlot slot = CreateItem(itemSlot);
                slot.InitTreasure(mTaskData.TreasureId[i], mTaskData.TreasureNum[i]);
            }
        }
        if (mTaskData.HeroId[0] != -1)
        {
            for (int i = 0; i < mTaskData.HeroId.Length; ++i)
            {
                ItemSlot slot = CreateItem(itemSlot);
                slot.InitHero(mTaskData.HeroId[i], mTaskData.HeroNum[i]);
            }
        }
        if (mTaskData.TriggerId[0] != -1)
        {
            for (int i = 0; i < mTaskData.TriggerId.Length; ++i)
            {
                ItemSlot slot = CreateItem(itemSlot);
                slot.InitTrigger(mTaskData.TriggerId[i], mTaskData.TriggerNum[i]);
            }
        }
    }

    /// <summary>
    /// Clones the template under mGrid with a reset transform, fixes its layout size at 31 by 31,
    /// turns off its mouse events and records it for Dispose.
    /// </summary>
    private ItemSlot CreateItem(ItemSlot itemSlot)
    {
        ItemSlot slot = Instantiate(itemSlot) as ItemSlot;
        slot.transform.SetParent(mGrid);
        slot.transform.localScale = Vector3.one;
        slot.transform.localPosition = Vector3.zero;
        slot.transform.localRotation = Quaternion.identity;
        slot.gameObject.SetActive(true);
        slot.txtNum.fontSize = 10;
        slot.AddMouseEvent = false;
        LayoutElement element = slot.gameObject.AddComponent<LayoutElement>();
        float size = 31f;
        element.preferredHeight = size;
        element.preferredWidth = size;
        mCacheList.Add(slot);
        return slot;
    }

    /// <summary>
    /// Destroys every cached slot object and empties the list, so a second call finds nothing to
    /// destroy.
    /// </summary>
    private void Dispose()
    {
        for (int i = 0; i < mCacheList.Count; i++)
        {
            Destroy(mCacheList[i].gameObject);
        }
        mCacheList.Clear();
    }

    #endregion


    /// <summary>
    /// Removes the timer, stops tweens on the mark and tip, and unsubscribes the three handlers
    /// added in Start.
    /// </summary>
    void OnDestroy()
    {
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
            mTimerId = 0;
        }
        mTfMark.DOKill(false);
        mTfMark = null;
        Messenger.RemoveListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        Messenger.RemoveListener("TASK_UPDATA_HANDLER", OnUpdateTaskData);
        Messenger.RemoveListener<bool>("TASK_PANEL_CONTROL", OnTaskPanelControl);
        txtTips.DOKill(false);
    }
}
