/*
 * Runs the activity panel. Depending on the dialog data it opens with, it either shows a main list
 * of three activity entries or jumps straight to one activity. Every request sent here locks the
 * screen, and each response handler here unlocks it before checking the result. AdventureView
 * reaches back into this panel through the OPEN_ACTIVITY_HELP_VIEW message, both to show help text
 * and to return to the main list. List items are cached until the panel closes.
 */
using UnityEngine;
using System;
using Common;
using NetProto;
using Common.Base;
using System.Collections.Generic;
using Common.Utils;

public class ActivityCanvas : UIPanel
{
    /// <summary>
    /// These values are also the int codes read from dialog data: EXPEDITION is 0, DEFENCE 1,
    /// ADVENTURE 2, HELP 3, DEFENCE_OVER 4 and MIAN 5.
    /// </summary>
    public enum ActivityView
    {
        NONE=-1,
        EXPEDITION,//远征
        DEFENCE,//御敌
        ADVENTURE,//历练
        HELP,//帮助
        DEFENCE_OVER,//御敌总结
        MIAN,//主界面
    }

    public GameObject goMainView;
    public GameObject goClose;
    public Transform trans;
    public ExpeditionView expeditionView;//远征
    public KingdefenceView kingdefenceView;//御敌
    public AdventureView adventureView;//历练
    public CombatOverView combatOverView;//战报
    public ActivityHelpView activityHelpView;//帮助

    /// <summary>
    /// Entry items are built on the first MIAN open. Null means they are not built yet, and
    /// OnClosePanel sets it back to null so the next open rebuilds them.
    /// </summary>
    List<ActivityCanvasItem> mCacheLIst = null;

    /// <summary>
    /// Null opens the main list, one element names a view, and two elements add data for that view.
    /// </summary>
    private object[] mViewData;
    protected override void InitData(DialogData data)
    {
        if(data!=null&&data.Data!=null)
        {
            mViewData = data.Data;
        }
        else
        {
            mViewData = null;
        }
    }

    protected override void OnOpenPanel()
    {
        if (mViewData == null)
        {
            OpenView(ActivityView.MIAN);
        }
        else if (mViewData.Length==1)
        {
            // Element 0 is unboxed as int and cast to ActivityView, so { 2 } calls
            // OpenView(ADVENTURE) and sends the adventure load request. An array of any other
            // length opens nothing.
            OpenView((ActivityView)((int)mViewData[0]));
        }
        else if(mViewData.Length==2)
        {
            OpenView((ActivityView)((int)mViewData[0]), mViewData[1]);
        }
    }

    /// <summary>
    /// Views 0 to 2 without data go to the same handler the entry buttons use; with data they go to
    /// RequestResultInfo. HELP shows the data's text, so it needs non-null data.
    /// </summary>
    private void OpenView(ActivityView view, object data=null)
    {
        switch (view)
        {
            case ActivityView.EXPEDITION:
            case ActivityView.DEFENCE:
            case ActivityView.ADVENTURE:
                if (data == null)
                {
                    OnClickItemHandler(view);
                }
                else 
                {
                    RequestResultInfo(view,data);
                }
                break;
            case ActivityView.HELP:
                activityHelpView.Show(data.ToString());
                break;
            case ActivityView.MIAN:
                // The server activity data is requested only until OnActivityBaseLoad marks it
                // loaded in PlayerManager. The list below is still built or refreshed at once, and
                // the reply refreshes the counts again.
                if (!PlayerManager.GetInstance().ActivityHasTimes)
                {
                    LockCanvasManager.GetInstance().LockScreen(true);
                    msg_c2g_activity_base_load send = new msg_c2g_activity_base_load();
                    send.charguid = PlayerManager.GetInstance().guid;
                    NetController.Send((ushort)Protocol.CMSG_BASE_ACTIVITY_BASE_SINFO_LOAD, send, true);
                }


                if (!goMainView.activeSelf)
                {                   
                    goMainView.SetActive(true);
                }
                // On the first open, one item per GetData entry is cloned under trans with zero
                // local position and unit scale, so the parent layout places it. Later opens keep
                // the items and only refresh their counts.
                if (mCacheLIst == null)
                {
                    GameObject goItem = Util.LoadResource<GameObject>("Prefab/Control/ActivityCanvasItem");
                    ActivityCanvasItem item = goItem.GetComponent<ActivityCanvasItem>();
                    mCacheLIst = new List<ActivityCanvasItem>();
                    List<ActivityCanvasItemVo> list = GetData();
                    int count = list.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ActivityCanvasItem go = GameObject.Instantiate<ActivityCanvasItem>(item);
                        go.transform.SetParent(trans);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        go.Init(list[i]);
                        mCacheLIst.Add(go);
                    }
                    //消耗
                    goItem = null;
                    item = null;
                }
                else
                {
                    for (int i = 0; i < mCacheLIst.Count; i++)
                    {
                        mCacheLIst[i].SetTimes();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Only DEFENCE sends a request here, for the defence battle record; other views send nothing.
    /// </summary>
    private void RequestResultInfo(ActivityView v,object obj)
    {
        if (v == ActivityView.DEFENCE)
        {
            LockCanvasManager.GetInstance().LockScreen(true);
            msg_c2g_kingdefence_result send = new msg_c2g_kingdefence_result();
            send.charguid = PlayerManager.GetInstance().guid;
            NetController.Send((ushort)Protocol.CMSG_KIGN_DEFENCE_BATTLE_RECORD,
                send,
                true);
        }
    }

    /// <summary>
    /// Builds the entries in display order: expedition, defence, adventure. Text rows get the
    /// literal two-character "/n" turned into a newline. Unlock levels are parsed with int.Parse,
    /// which throws if a config value isn't an integer.
    /// </summary>
    private List<ActivityCanvasItemVo> GetData()
    {
        //远征
        ActivityCanvasItemVo expeditionVo = new ActivityCanvasItemVo();
        expeditionVo.Type = ActivityView.EXPEDITION;
        expeditionVo.Icon = "bg_hd_chose01";
        expeditionVo.ItemDesc = Singleton<TableDataManager>.GetInstance().jiemianwenziTable.GetString(15011, "tips").Replace("/n", "\n");
        expeditionVo.OpenLevel = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100054, "value"));
        expeditionVo.CallBack = OnClickItemHandler;
        //御敌
        ActivityCanvasItemVo defenceVo = new ActivityCanvasItemVo();
        defenceVo.Type = ActivityView.DEFENCE;
        defenceVo.Icon = "bg_hd_chose02";
        defenceVo.ItemDesc = Singleton<TableDataManager>.GetInstance().jiemianwenziTable.GetString(15012, "tips").Replace("/n","\n");
        defenceVo.OpenLevel = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100057, "value"));
        defenceVo.CallBack = OnClickItemHandler;
        //历练
        ActivityCanvasItemVo adventureVo = new ActivityCanvasItemVo();
        adventureVo.Type = ActivityView.ADVENTURE;
        adventureVo.Icon = "bg_hd_chose03";
        adventureVo.ItemDesc = Singleton<TableDataManager>.GetInstance().jiemianwenziTable.GetString(15013, "tips").Replace("/n", "\n");
        adventureVo.OpenLevel = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100063, "value"));
        adventureVo.CallBack = OnClickItemHandler;

        List<ActivityCanvasItemVo> list = new List<ActivityCanvasItemVo>();
        list.Add(expeditionVo);
        list.Add(defenceVo);
        list.Add(adventureVo);

        return list;
    }

    /// <summary>
    /// Shared by entry clicks and OpenView. DEFENCE and ADVENTURE each send their load request and
    /// stay locked until the matching response handler runs; EXPEDITION sends nothing here.
    /// </summary>
    private void OnClickItemHandler(ActivityView v)
    {
        if (v == ActivityView.DEFENCE)
        {
            LockCanvasManager.GetInstance().LockScreen(true);
            msg_c2g_kingdefence_load send = new msg_c2g_kingdefence_load();
            send.charguid = PlayerManager.GetInstance().guid;
            NetController.Send((ushort)Protocol.CMSG_KIGN_DEFENCE_LOAD_INFO,
                send,
                true);
        }
        else if (v == ActivityView.ADVENTURE)
        {
            LockCanvasManager.GetInstance().LockScreen(true);
            msg_c2g_adventure_load send = new msg_c2g_adventure_load();
            send.charguid = PlayerManager.GetInstance().guid;
            NetController.Send((ushort)Protocol.CMSG_ADVENTURE_LOAD_INFO,
                send,
                true);
        }
    }

    /// <summary>
    /// Every handler added here is removed in RemoveEventHandlers with the same delegate, so the
    /// two lists must change together.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
        NetMsgQueue.AddHandler(Protocol.SMSG_KIGN_DEFENCE_LOAD_INFO, OnKingdefenceLoadResponse);
        NetMsgQueue.AddHandler(Protocol.SMSG_ADVENTURE_LOAD_INFO, OnAdventureLoadResponse);
        // AdventureView broadcasts this message both for help text (HELP) and for going back to
        // the main list (MIAN with null data).
        Messenger.AddListener<ActivityView,object>("OPEN_ACTIVITY_HELP_VIEW", OnHelpShow);
        NetMsgQueue.AddHandler(Protocol.SMSG_BASE_ACTIVITY_BASE_INFO_LOAD, OnActivityBaseLoad);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        NetMsgQueue.RemoveHandler(Protocol.SMSG_KIGN_DEFENCE_LOAD_INFO, OnKingdefenceLoadResponse);
        NetMsgQueue.RemoveHandler(Protocol.SMSG_ADVENTURE_LOAD_INFO, OnAdventureLoadResponse);
        Messenger.RemoveListener<ActivityView,object>("OPEN_ACTIVITY_HELP_VIEW", OnHelpShow);
        NetMsgQueue.RemoveHandler(Protocol.SMSG_BASE_ACTIVITY_BASE_INFO_LOAD, OnActivityBaseLoad);
    }

    //刷新
    private void OnActivityBaseLoad(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so a failed reply doesn't leave the screen locked.
        // Only result 0 stores the count and sets the flag that stops OpenView from asking again.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_activity_base_load data = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_activity_base_load>();
        if (data.result == 0)
        {
            PlayerManager.GetInstance().ActivityAdTimes = data.ad_times;
            PlayerManager.GetInstance().ActivityHasTimes = true;
            for (int i = 0; i < mCacheLIst.Count; i++)
            {
                mCacheLIst[i].SetTimes();
            }
        }
    }

    private void OnHelpShow(ActivityView view,object data)
    {
        OpenView(view, data);
    }

    private void OnExpeditionLoadResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
    }

    private void OnKingdefenceLoadResponse(object sender, EventArgs pk)
    {
        // Unlocks whatever the result. Only result 0 hides the main list; otherwise the player
        // stays on it.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_kingdefence_load data = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_load>();
        if (data.result == 0)
        {
            goMainView.SetActive(false);
        }
    }

    private void OnAdventureLoadResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_adventure_load data = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_adventure_load>();
        if (data.result == 0)
        {
            // Passes the three remaining counts and the server time in milliseconds; AdventureView
            // uses that time to pick today's weekday.
            adventureView.Show(data.hero_times,data.trea_times,data.trap_times,data.server_timestampms);
            goMainView.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the cached items and nulls the list so the next open rebuilds them, then lets the
    /// three activity views dispose their own content.
    /// </summary>
    protected override void OnClosePanel()
    {       
        if (mCacheLIst != null)
        {
            for (int i = 0; i < mCacheLIst.Count; i++)
            {
                mCacheLIst[i].OnDispse();
                GameObject.Destroy(mCacheLIst[i].gameObject);
            }
            mCacheLIst.Clear();
            mCacheLIst = null;
        }
        adventureView.OnDipose();
        kingdefenceView.OnDispose();
        expeditionView.OnDispse();
    }

    private void OnDestroy()
    {
        // Destruction goes through ClosePanel, the same call the close button is wired to.
        ClosePanel(null, null);
    }
}
