/*
 * Shows an owned but dead captain with a revive countdown and a one-tap revive paid with an item.
 * InitCaptainData stores the captain, shows its level and compares the held count of
 * RebornCostItemID with RebornCostItemAmount to enable the revive button. Update refreshes the
 * countdown about once a second from diedTime, RecoverTime and the server clock. The panel closes
 * and broadcasts CAPTAIN_DATA_CHANGE when the server accepts a revive or when
 * CAPTAIN_RELIVE_COMPETE names the same captain.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using System;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Utils;
using DG.Tweening;

public class CaptainInformationPanelDead : UIPanel
{
    public RectTransform TfBg;
    public Text TextCaptainName;

    public Text TextCaptainDes;

    [Header("复活状态")]
    public Text TextCaptainLevel;

    public Slider SliderReliveStatus;

    public Text TextReliveNeedTime;

    public Text TextRediamondAllPerNeed;

    public Button ButtonRelive;//一键复活

    public ItemSlot itemSlot;

    CommanderHeroData mCaptainData;

    /// <summary>
    /// Set only in InitCaptainData, so it is not recomputed if the item count changes while the
    /// panel is open.
    /// </summary>
    bool buttonReliveToggle = false;

    /// <summary>
    /// Update refreshes once realtimeSinceStartup exceeds timer + 1, so the first refresh comes
    /// after 2 s of runtime, then roughly every second.
    /// </summary>
    float timer = 1.0f;

    void Start()
    {
        itemSlot.InitItem(100004, false, 0, transform.parent);
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonRelive.gameObject, OnBtnReliveClick);
        NetMsgQueue.AddHandler((int)UdpCmd.msg_g2c_captain_recover_speed, OnReliveCallBack);
        Messenger.AddListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonRelive.gameObject, null);
        NetMsgQueue.RemoveHandler((int)UdpCmd.msg_g2c_captain_recover_speed, OnReliveCallBack);
        Messenger.RemoveListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    private void OnCaptainReliveComplete(int arg1)
    {
        // Dividing by 100 drops the level part, so 1203 and 1207 match as the same captain at
        // different levels.
        if (mCaptainData.heroID / 100 == arg1 / 100)
        {
            ClosePanel(null);

            Messenger.Broadcast<int>("CAPTAIN_DATA_CHANGE", mCaptainData.heroID);
        }
    }

    private void OnReliveCallBack(object sender, EventArgs pk)
    {
        msg_g2c_captain_recover_speed msgData = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_captain_recover_speed>();
        // On failure nothing happens; no screen lock is used for this request.
        if (msgData.result == ErrorCode.ERR_OK)
        {
            // Local state is updated to match the server, and the item count is reduced locally by
            // the revive cost instead of being read back.
            mCaptainData.ifAlive = true;
            mCaptainData.diedTime = 0;
            ItemData itemData = Singleton<ItemManager>.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID);
            itemData.ReduceItemCount(mCaptainData.RebornCostItemAmount);
            ClosePanel(null);
            Messenger.Broadcast<int>("CAPTAIN_DATA_CHANGE", mCaptainData.heroID);
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
    }

    void OnBtnReliveClick(GameObject go, PointerEventData eventData)
    {
        // When the player lacks enough revive items, the click is ignored without any message.
        if (buttonReliveToggle)
        {
            msg_c2g_captain_recover_speed msg = new msg_c2g_captain_recover_speed();
            msg.guid = Singleton<PlayerManager>.GetInstance().guid;
            msg.dataid = (uint)mCaptainData.heroID;
            NetController.Send<msg_c2g_captain_recover_speed>((int)UdpCmd.msg_c2g_captain_recover_speed, msg);
        }

    }

    void Update()
    {
        if (Time.realtimeSinceStartup > timer + 1f)
        {
            timer = Time.realtimeSinceStartup;
            SetRelivePart();
        }
    }

    public void InitCaptainData(CommanderHeroData captainData)
    {
        mCaptainData = captainData;

        TextCaptainName.text = captainData.name;
        TextCaptainDes.text = captainData.Introduction;
        // The last two digits of heroID are the level, e.g. 1207 shows "Lv.7".
        TextCaptainLevel.text = string.Format("Lv.{0}", mCaptainData.heroID % 100);

        buttonReliveToggle = Singleton<ItemManager>.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID).GetItemCount()
            >= mCaptainData.RebornCostItemAmount;
        // Shows held versus required items, e.g. "2/3".
        TextRediamondAllPerNeed.text = string.Format("{0}/{1}", 
            Singleton<ItemManager>.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID).GetItemCount(), mCaptainData.RebornCostItemAmount);

    }

    void SetRelivePart()
    {
        long diedTime = mCaptainData.diedTime;
        long reliveTimeAll = mCaptainData.RecoverTime;

        long endTime = diedTime + reliveTimeAll;
        // Example: diedTime 1000, RecoverTime 600, server time 1300 gives endTime 1600, 300
        // remaining and a slider value of 1 - 300/600 = 0.5.
        long curNeedTimeNums = endTime - (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
        SliderReliveStatus.value = 1 - curNeedTimeNums * 1.0f / reliveTimeAll;
        TextReliveNeedTime.text = Util.GetNeedTimeStr((ulong)curNeedTimeNums);
    }

    protected override void OnOpenPanel()
    {
        TfBg.anchoredPosition = new Vector2(410.5f, -20);
        TfBg.DOLocalMoveX(-34.4f, 0.2f);
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainDead, null, true);
    }

    protected override void OnClosePanel()
    {
        // Unlike the not-owned panel, the close broadcast is sent at once with no slide-out tween.
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainDead, mCaptainData, false);
    }
}
