/*
 * Drives the level-up view for one trap or totem record. Init stores the record and fills the
 * labels, the costs and a preview of next-level attributes, and Update refreshes the countdown
 * about once a second while an upgrade runs. Button clicks check building levels and resources and
 * confirm diamond spending through message boxes, then send a level-up or speed-up request and
 * lock the screen until the reply. Replies either finish the upgrade at once or queue a
 * TrapTotemLevelUPTimeTask that asks the server to complete it later. Handlers are bound in
 * OnEnable and unbound in OnDisable, so this panel only handles replies while enabled.
 */
using UnityEngine;
using Common.Tools;
using System;
using Common.Base;
using UnityEngine.UI;
using NetProto;
using EventHandler = System.EventHandler;
using EventArgs = System.EventArgs;


public class UplevelPanel : MonoBehaviour
{
    public UnityEngine.UI.Text mitemNameText;
    public UnityEngine.UI.Text mItemLevelText;
    public UnityEngine.UI.Text mAfterItemLevelText;
    public GameObject mImmediateleBtn;          //立即建造
    public UnityEngine.UI.Text mImDiamondNumText;
    public Image mImDiamondImg;
    public UnityEngine.UI.Text ImmediatelyBtnText;
    public GameObject mUpLevelBtn;                 //建造按钮

    public GameObject mUplevelDiaImg;
    public UnityEngine.UI.Text mUplevelTimeText;
    public UnityEngine.UI.Text mUplevelDiamondNumText;
    public UnityEngine.UI.Text mUpLevelBtnText;
    public GameObject AttributeGrid;

    
    public Text mMaxLevelLabel;
    public GameObject mResCostObj;
    public Text mMaxLevelText;
    public Text[] mConsumeText;
    public AtlasImage[] mConsumeImg;
    public GameObject[] mConsumeObj;
    private int effectLength;
    /// <summary>
    /// Way sent with the level-up request: 1 from the upgrade-button paths, 2 from the immediate
    /// button; NetLevelUP marks only value 2 as immediate.
    /// </summary>
    int upleveltype = 1;
    private TrapAndStatueBase mData = null;

    /// <summary>
    /// Set when an immediate request is sent and read by OnLevelUpResponse; Init resets it, and
    /// every reply handler calls Init.
    /// </summary>
    private bool mIsImUpLevel = false;

    void Start ()
    {
    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mImmediateleBtn.gameObject, OnImmediateleBtnClick);
        EventTriggerManager.SetClickHandler(mUpLevelBtn.gameObject, OnUplevelBtnClick);
        NetMsgQueue.AddHandler((int)MSG_ID.MSG_G2C_TRAP_TOTEM_LEVEL_UP, OnLevelUpResponse);
        NetMsgQueue.AddHandler((int)MSG_ID.MSG_G2C_TRAP_TOTEM_SPEED_LEVELUP, OnSpeedLevelUpResponse);

        Messenger.AddListener<int,MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", OnTotemTrapLevelUpComplete);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mImmediateleBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mUpLevelBtn.gameObject, null);
        NetMsgQueue.RemoveHandler((int)MSG_ID.MSG_G2C_TRAP_TOTEM_LEVEL_UP, OnLevelUpResponse);
        NetMsgQueue.RemoveHandler((int)MSG_ID.MSG_G2C_TRAP_TOTEM_SPEED_LEVELUP, OnSpeedLevelUpResponse);
        Messenger.RemoveListener<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", OnTotemTrapLevelUpComplete);
    }

    /// <summary>
    /// Time.time of the last countdown refresh, used to limit Update to one refresh per second.
    /// </summary>
    float mLastRefreshTime = 0;
    void Update()
    {
        // Example: a refresh at Time.time 10.2 makes the next one run on the first frame at or
        // after 11.2, and only while the record has a non-zero LevelUPTime.
        if (mData != null && mData.LevelUPTime > 0uL && Time.time - mLastRefreshTime >= 1)
        {
            RefreshRemainTime();
        }
    }

    public void Init(TrapAndStatueBase data)
    {
        // mData is replaced even with null, so Update stops refreshing the previous record.
        mData = data;
        mIsImUpLevel = false;
        if (data == null)
            return;
        
        
        mitemNameText.gameObject.SetActive(true);
        mItemLevelText.gameObject.SetActive(true);
        mUplevelTimeText.gameObject.SetActive(true);
        mUplevelTimeText.gameObject.SetActive(true);

        mMaxLevelLabel.gameObject.SetActive(false);
        mResCostObj.SetActive(true);
        // IsMaxLevel 3 hides the time and the resource cost and shows the max-level label instead.
        if (data.IsMaxLevel == 3)
        {
            mUplevelTimeText.gameObject.SetActive(false);
            mMaxLevelLabel.gameObject.SetActive(true);
            mResCostObj.SetActive(false);
        }
        RefreshRemainTime();
        UpdataItemInfo();

    }
    private void OnFrameClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", OpenTrapListType.UPLEVELTRAP);
    }

    private void OnImmediateleBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mData == null)
            return;
        // The immediate upgrade compares the stored UpDiamond with the player's diamonds; when
        // short, the player is offered a way to buy diamonds, otherwise asked to confirm spending
        // UpDiamond.
        if (mData.UpDiamond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            upleveltype = 2;
            string temptext = string.Format(Lang.GetUIString(211308), mData.UpDiamond);
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(temptext, NetLevelUP, string.Empty, string.Empty);
        }
    }

    private void OnUplevelBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // IsMaxLevel 2 and 3 block this button entirely, so only other values can start or speed
        // up an upgrade.
        if (mData.IsMaxLevel == 3 || mData.IsMaxLevel == 2)
            return;
        //如果正在升级的话
        if (mData.LevelUPTime > 0uL)
        {
            int leavetime = 0, needdia = 0;
            // Remaining time is the required duration minus the time since LevelUPTime, clamped at
            // zero; e.g. 60000 needed with 15500 elapsed leaves 44500, which is divided by 1000
            // and rounded up to 45 before pricing.
            leavetime = mData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance().GetServerTime() - mData.LevelUPTime);
            leavetime = Math.Max(leavetime, 0);
            needdia = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(leavetime / 1000f), SourceType.Time);
            string temptext = string.Format(Lang.GetUIString(211308), mData.UpDiamond);
            // Confirming sends the speed-up request through NetSpeedLevelUP.
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(temptext, NetSpeedLevelUP, string.Empty, string.Empty);
        }
        else
        {
            // Funcbuildinglv holds two required levels: index 0 for the base building, index 1 for
            // the second building read here; either shortfall shows an alert and stops.
            if (PlayerData.GetInstance().GetBaseBuildingLevel() < mData.Funcbuildinglv[0])
            {
                AlertMessage.GetInstance().ShowAlert(string.Format(Lang.GetUIString(212810), mData.Funcbuildinglv[0]), MessageAlertType.CENTRE);
                return;
            }
            if (PlayerData.GetInstance().GetTieJiangPuBuildingLevel() < mData.Funcbuildinglv[1])
            {
                AlertMessage.GetInstance().ShowAlert(string.Format(Lang.GetUIString(212811), mData.Funcbuildinglv[1]), MessageAlertType.CENTRE);
                return;
            }
            int tempdiamond = 0;
            // Each cost resource the player lacks is converted to diamonds for its shortfall only;
            // e.g. a cost of 500 with 300 owned prices 200 of that resource.
            for (int i = 0; i < mData.UpCostresourceType.Length; ++i)
            {
                if (PlayerManager.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]) < mData.UpCostresourceAmount[i])
                    tempdiamond += DiamondManeger.GetInstance().GetNeedDiamondOneSource(mData.UpCostresourceAmount[i] - PlayerManager.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]), (SourceType)mData.UpCostresourceType[i]);
            }
            // Any shortfall asks the player to confirm covering it with diamonds;
            // OnDiamondLevelUpCheck recomputes the total on confirm.
            if (tempdiamond > 0)
            {
                string temptext = string.Format(Lang.GetUIString(214104), tempdiamond);
                MessageBoxManager.GetInstance().ShowMessageBoxSelect(temptext, OnDiamondLevelUpCheck, string.Empty, string.Empty);
                return;
            }
            upleveltype = 1;
            NetLevelUP();
        }
    }

    private void OnDiamondLevelUpCheck(bool tempb)
    {
        if (tempb == false)
            return;
        // The total is recomputed from current holdings at confirm time; if it exceeds the
        // player's diamonds, the buy-diamonds prompt replaces the upgrade.
        int tempdiamond = 0;
        for (int i = 0; i < mData.UpCostresourceType.Length; ++i)
        {
            if (PlayerManager.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]) < mData.UpCostresourceAmount[i])
                tempdiamond += DiamondManeger.GetInstance().GetNeedDiamondOneSource(mData.UpCostresourceAmount[i] - PlayerManager.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]), (SourceType)mData.UpCostresourceType[i]);
        }
        if (tempdiamond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
            return;
        }
        upleveltype = 1;
        NetLevelUP();
    }

    private void OnBuyDiamondCheck(bool tempb)
    {
        if (tempb == false)
            return;
        UIHellper.GoToBuyDiamond();
    }

    void NetLevelUP(bool b = true)
    {
        // Declining the confirmation box passes false, and nothing is sent.
        if (!b)
            return;
        msg_c2g_trap_totem_level_up msg = new msg_c2g_trap_totem_level_up();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.id = (uint)mData.OnlyId;
        msg.way = (uint)upleveltype;
        if (upleveltype == 2)
        {
            mIsImUpLevel = true;
        }
        // The screen stays locked until OnLevelUpResponse unlocks it.
        NetController.Send((int)MSG_ID.MSG_C2G_TRAP_TOTEM_LEVEL_UP, msg, true);
        LockCanvasManager.GetInstance().LockScreen(true);
    }
    void OnLevelUpResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_level_up msg = new msg_g2c_trap_totem_level_up();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_level_up>();
        // Result 0 is the only success path; every reply still syncs server time, unlocks the
        // screen, re-initialises the view and refreshes the blacksmith queue.
        if (msg.result == 0)
        {
            // An immediate upgrade completes at once; otherwise the server timestamp becomes the
            // upgrade start and a timed task is queued to request completion after
            // NeedTimeForLevelUP.
            if (mIsImUpLevel)
            {
                UITechupgradeCanvas.TrapTotemLevelUpComplete((int)msg.id);
            }
            else
            {
                mData.LevelUPTime = msg.server_timestamps;
                RefreshRemainTime();
                TrapTotemLevelUPTimeTask newTask = new TrapTotemLevelUPTimeTask(mData.NeedTimeForLevelUP, msg.server_timestamps, (int)msg.id);
                TimeTaskManager.GetInstance().AddCommand(newTask);
            }
            AudioPlayer.GetInstance().PlayAudio("snd_tt_up");

            // Money from the reply is written back with the analytics parameter and the record id.
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.trap_totem_lvup,(int) msg.id);
            
        }
       
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
        // Re-initialising also clears mIsImUpLevel before the next request.
        Init(mData);
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }

    private void RefreshRemainTime()
    {
        mLastRefreshTime = Time.time;
        if (mData == null)
            return;
        //如果正在升级的话
        if (mData.LevelUPTime > 0uL)
        {
            int leavetime, needdia;
            // Same remaining-time calculation as the upgrade click; the diamond price shown is for
            // that time divided by 1000 and rounded up.
            leavetime = mData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance().GetServerTime() - mData.LevelUPTime);
            leavetime = Math.Max(leavetime, 0);
            mUplevelTimeText.text = string.Format(Lang.GetUIString(212812), AttachmentRender.FormatTimeStr(leavetime));
            needdia = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(leavetime / 1000f), SourceType.Time);
            mUplevelDiamondNumText.text = needdia.ToString();
            mUplevelDiaImg.SetActive(true);
            mUplevelDiamondNumText.gameObject.SetActive(true);
            // While an upgrade runs, the immediate button is hidden and the upgrade button gets
            // another label beside its diamond cost.
            mImmediateleBtn.SetActive(false);
            mUpLevelBtnText.text = Lang.GetUIString(212813);

        }
        else
        {
            mImmediateleBtn.SetActive(true);
            mUplevelDiaImg.SetActive(false);
            mUplevelDiamondNumText.gameObject.SetActive(false);
            mUpLevelBtnText.gameObject.SetActive(true);
            mUpLevelBtnText.text = Lang.GetUIString(11363);
        }
    }

    void OnTotemTrapLevelUpComplete(int args, MapBuilding mapBuilding)
    {
        // Completion events for other records are ignored; a matching one re-initialises the view
        // from the broadcast record.
        if (mData.OnlyId != args)
            return;
        Init((TrapAndStatueBase)mapBuilding);
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }

    #region 瞬间建造

    private void NetSpeedLevelUP(bool b)
    {
        if (!b)
            return;

        // The speed-up request carries only the player guid and the record id.
        msg_c2g_trap_totem_speed_levelup msg = new msg_c2g_trap_totem_speed_levelup();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.id = (uint)mData.OnlyId;
        NetController.Send((int)MSG_ID.MSG_C2G_TRAP_TOTEM_SPEED_LEVELUP, msg, true);
        LockCanvasManager.GetInstance().LockScreen(true);
    }

    void OnSpeedLevelUpResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_speed_levelup msg = new msg_g2c_trap_totem_speed_levelup();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_speed_levelup>();
        if (msg.result == 0)
        {
            // Success completes the level-up locally without waiting for a timed task.
            UITechupgradeCanvas.TrapTotemLevelUpComplete((int)msg.id);
        }
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
        Init(mData);
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }
    #endregion end

    private void ClearAttGrid()
    {
        // Clears the attribute rows from the last child back to the first before new rows are
        // built.
        for (int i = AttributeGrid.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(AttributeGrid.transform.GetChild(i).gameObject);
        }
    }
    void UpdataItemInfo()
    {
        TrapAndStatueBase tempcreate = mData;
        mitemNameText.text = tempcreate.Name;

        string showleveltext = "Lv.{0}";
        mItemLevelText.text = string.Format(showleveltext, tempcreate.LevelNum);

        ClearAttGrid();

        // IsMaxLevel 3 shows only the max-level text and no next-level column.
        if (tempcreate.IsMaxLevel == 3)
        {
            mConsumeObj[0].SetActive(true);
            mConsumeObj[1].gameObject.SetActive(true);
            mConsumeObj[2].gameObject.SetActive(true);
            mAfterItemLevelText.gameObject.SetActive(false);
            mMaxLevelText.gameObject.SetActive(true);
            mMaxLevelText.text = Lang.GetUIString(212814);
        }
        else if (tempcreate.IsMaxLevel == 1 || tempcreate.IsMaxLevel == 2)
        {
            mAfterItemLevelText.gameObject.SetActive(true);
            // A throwaway record initialised at dataId + 100 supplies the next-level values shown
            // beside the current ones.
            TrapAndStatueBase next = new TrapAndStatueBase();
            next.Quality = mData.Quality;
            next.InitById(mData.id, mData.dataId + 100);
            next.type = mData.type;
            mAfterItemLevelText.text = string.Format(showleveltext, next.LevelNum);
            // One attribute row is made per type from the record's CreateableType, reset under
            // AttributeGrid and filled with current and next values; effectLength ends as the row
            // count.
            int[] arr = UIHellper.GetTypeArr(mData.CreateableType);
            effectLength = 0;
            GameObject ttrow = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
            for (int i = 0; i < arr.Length; ++i)
            {

                GameObject go = GameObject.Instantiate(ttrow) as GameObject;
                go.transform.SetParent(AttributeGrid.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                TrapAttributeItem item = go.GetComponent<TrapAttributeItem>();
                string nameshow = UIHellper.GetShowNameByType((BuildAttributeType)arr[i],mData);
                string iconshow = UIHellper.GetShowIconByType((BuildAttributeType)arr[i],mData);
                string showitem = UIHellper.GetShowValuesByBuildData((BuildAttributeType)arr[i], mData);
                string nextshowitem = UIHellper.GetShowValuesByBuildData((BuildAttributeType)arr[i], next);
                item.InitInfo(nameshow, showitem, nextshowitem, iconshow);
                effectLength++;
            }
            if (tempcreate.IsMaxLevel == 1)
            {
                mResCostObj.SetActive(true);
                mMaxLevelText.gameObject.SetActive(false);
                TableInfo resource = TableDataManager.GetInstance().resource;
                int i;
                // All three cost slots are filled: slots beyond the record's cost entries show 0
                // and keep their icon unchanged, and an amount the player cannot afford is wrapped
                // in a color tag.
                for (i = 0; i < 3; i++)
                {
                    if (i < tempcreate.UpCostresourceType.Length)
                    {
                        if (tempcreate.UpCostresourceAmount[i] <= PlayerManager.GetInstance().GetMoney((SourceType)tempcreate.UpCostresourceType[i]))
                        {
                            mConsumeText[i].text = tempcreate.UpCostresourceAmount[i].ToString();
                        }
                        else
                        {
                            mConsumeText[i].text = string.Format("<color=#DC0A0AFF>{0}</color>", tempcreate.UpCostresourceAmount[i]);
                        }
                    }
                    else
                    {
                        mConsumeText[i].text = "0";
                    }
                    mConsumeObj[i].SetActive(true);
                    if (i < tempcreate.UpCostresourceType.Length)
                        mConsumeImg[i].spriteName = resource.GetString(tempcreate.UpCostresourceType[i], "icon_bg");
                }

                // With no upgrade running, the full duration is shown.
                int leavetime = tempcreate.NeedTimeForLevelUP;
                mUplevelTimeText.text = string.Format(Lang.GetUIString(212812), AttachmentRender.FormatTimeStr(leavetime));


            }
            else if (tempcreate.IsMaxLevel == 2)
            {

                // IsMaxLevel 2 shows the attributes and the next level but no cost, with a
                // localized string in place of the costs.
                mResCostObj.SetActive(false);
                mMaxLevelText.gameObject.SetActive(true);
                mMaxLevelText.text = Lang.GetUIString(212815);

            }
        }

    }


}

/// <summary>
/// Timed task queued when a normal level-up is accepted; it holds only the record id.
/// </summary>
public class TrapTotemLevelUPTimeTask : TimeTask
{
    private int mTrapTotemID;
    public TrapTotemLevelUPTimeTask(int taskDuration, ulong taskBeginTime, int id) : base(taskDuration, taskBeginTime)
    {
        mTrapTotemID = id;
    }

    public override void Excute()
    {
        // Nothing is sent if the record is no longer among the player's pitfalls or totems;
        // otherwise the server is asked to complete the level-up.
        if (!PlayerData.GetInstance().GetMyAllPitfall().ContainsKey(mTrapTotemID) 
            && !PlayerData.GetInstance().GetMyAllTotem().ContainsKey(mTrapTotemID))
            return;
        msg_c2g_trap_totem_lvup_com msg = new msg_c2g_trap_totem_lvup_com();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.id = (uint)mTrapTotemID;
        NetController.Send((int)MSG_ID.MSG_C2G_TRAP_TOTEM_LVUP_COM, msg, true);
    }
}
