/*
 * Shows a captain the player does not own and, when its access type is purchase, lets the player
 * buy it with diamonds. InitCaptainData stores the captain and shows either the how-to-get hint or
 * the buy block priced from accessindex[0]. A buy click passes through a confirmation box and a
 * diamond check, then sends a request with the screen locked. A successful reply sets money, marks
 * the captain owned and alive, closes the panel and broadcasts CAPTAIN_DATA_CHANGE. Opening and
 * closing slide the background and broadcast CAPTAIN_CANVAS_PANEL_CONTROL.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Utils;
using Common.Tools;
using DG.Tweening;

public class CaptainInformationPaneNotHave : UIPanel
{
    public RectTransform TfBg;
    public Text TextCaptainName;

    public Text TextCaptainDes;

    [Header("获取途径提示")]
    public Text TextCaptainGetPath;

    public GameObject GoCaptainGetPathPromt;

    [Header("获取途径:购买")]
    public GameObject GoCaptainBuyPath;

    public Text TextBuyCostValue;

    public Button ButtonBuy;

    /// <summary>
    /// Set by InitCaptainData and read by every click and reply handler, so InitCaptainData must
    /// run before the buy button can be used.
    /// </summary>
    CommanderHeroData mCaptainData;

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, OnBuyCaptainClick);
        NetMsgQueue.AddHandler((int)UdpCmd.msg_g2c_captain_buy, OnBuyCaptainCallBack);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, null);
        NetMsgQueue.RemoveHandler((int)UdpCmd.msg_g2c_captain_buy, OnBuyCaptainCallBack);
    }

    /// <summary>
    /// Unhooks the click and network handlers so they are not left pointing at a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    public void InitCaptainData(CommanderHeroData captainData)
    {
        mCaptainData = captainData;
        TextCaptainName.text = mCaptainData.name;
        TextCaptainDes.text = mCaptainData.Introduction;
        TextCaptainGetPath.text = mCaptainData.GetWay;

        // Any access value other than Purchase shows the hint and hides the price; only Purchase
        // reads accessindex[0] as a diamond price.
        if (mCaptainData.access != (int)CaptainAccess.Purchase)
        {
            GoCaptainGetPathPromt.SetActive(true);
            TextCaptainGetPath.text = mCaptainData.GetWay;
            GoCaptainBuyPath.SetActive(false);
        }
        else
        {
            GoCaptainGetPathPromt.SetActive(false);
            // For example, accessindex {300, ...} shows "300".
            TextBuyCostValue.text = mCaptainData.accessindex[0].ToString();
            GoCaptainBuyPath.SetActive(true);
        }
    }

    private void OnBuyCaptainClick(GameObject go, PointerEventData eventData)
    {
        // Reads the same price again, so accessindex must hold at least one entry.
        int needDiamond = mCaptainData.accessindex[0];

        Singleton<MessageBoxManager>.GetInstance().
                ShowMessageBoxSelectAddIcon(Lang.GetUIString(211512), OnSureUseDiamondBuyCaptain, SourceType.Diamond, needDiamond);
    }

    private void SendBuyCaptainMsg()
    {
        msg_c2g_captain_buy msg = new msg_c2g_captain_buy();
        // The lock is released only in OnBuyCaptainCallBack, which unlocks whether or not the
        // result is ERR_OK.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.dataid = (uint)mCaptainData.heroID;
        NetController.Send<msg_c2g_captain_buy>((int)UdpCmd.msg_c2g_captain_buy, msg);
    }

    private void OnBuyCaptainCallBack(object sender, EventArgs pk)
    {
        msg_g2c_captain_buy msgData = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_captain_buy>();
        // On failure the captain data stays unchanged; only the server time update and the unlock
        // below run.
        if (msgData.result == ErrorCode.ERR_OK)
        {
            // Money is set to the server's returned total rather than reduced locally.
            Singleton<PlayerManager>.GetInstance().SetMoney(msgData.money, FirebaseAnalytics.Param.captain_buy, (int)msgData.dataid);
            mCaptainData.ifHave = true;
            mCaptainData.ifAlive = true;
            // Closing starts the slide-out; the close broadcast is sent later from OnMoveAndClose.
            ClosePanel(null);
            //刷新Panel
            Messenger.Broadcast<int>("CAPTAIN_DATA_CHANGE", mCaptainData.heroID);
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgData.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    void OnSureUseDiamondBuyCaptain(bool pk)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        if (pk)
        {
            // The diamond balance is checked here, after confirmation, against the same
            // accessindex[0] price.
            int needDiamond = mCaptainData.accessindex[0];
            //直接购买
            if (needDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendBuyCaptainMsg();
            }
            //元宝不足弹窗提示充值
            else
            {
                // Not enough diamonds: a second box asks whether to go top up, answered by
                // OnIfGoMoreDiamondClick.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoMoreDiamondClick, Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    void OnIfGoMoreDiamondClick(bool arg1)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    protected override void OnOpenPanel()
    {
        // Resets the background to x 410.6 each time, then tweens it to -23.51 in 0.2 s; closing
        // tweens back to 410.6.
        TfBg.anchoredPosition = new Vector2(410.6f, -15);
        TfBg.DOLocalMoveX(-23.51f, 0.2f);
        // Open passes null data with true; close passes the current captain with false.
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainNotHave, null, true);
    }

    protected override void OnClosePanel()
    {
        // The close broadcast waits for the tween to finish through OnComplete.
        TfBg.DOLocalMoveX(410.6f, 0.2f).OnComplete(OnMoveAndClose);
    }

    void OnMoveAndClose()
    {
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainNotHave, mCaptainData, false);
    }
}
