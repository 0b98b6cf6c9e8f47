/*
 * Popup that offers to revive a commander hero at an item cost. Init shows the required amount and
 * a "required/owned" count. Click and network response handlers are set in OnEnable and cleared in
 * OnDisable, so the panel listens only while it is shown. The revive button sends the player guid
 * and hero id. On a zero result the response marks the captain alive, deducts the items locally
 * and broadcasts the change. Every response closes this popup and the captain panel.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Base;

public class ResurrectionCommandPanel : MonoBehaviour
{
    public GameObject mCloseBtn;
    public GameObject mResurrectBtn;

    public Text mValueText;
    public Text mNumText;
    private CommanderHeroData mCaptainData;
    void Start()
    {
    }
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, CloseBtnClick);
        EventTriggerManager.SetClickHandler(mResurrectBtn, mResurrectBtnClick);

        // Responses arrive through NetMsgQueue under a different id than the one SendResurrect
        // sends with.
        NetMsgQueue.AddHandler(20903, OnReliveCallBack);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mResurrectBtn, null);

        NetMsgQueue.RemoveHandler(20903, OnReliveCallBack);
    }
    void Update()
    {

    }

    public void Init(CommanderHeroData data)
    {
        mCaptainData = data;
        mValueText.text = string.Format(Lang.GetUIString(211211), mCaptainData.RebornCostItemAmount);
        // Shows required before owned; a cost of 3 with 5 owned reads 3/5.
        mNumText.text = string.Format("{0}/{1}", mCaptainData.RebornCostItemAmount, ItemManager.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID).GetItemCount());

    }

    public void CloseBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        this.gameObject.SetActive(false);
    }

    public void mResurrectBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SendResurrect();
    }

    public void SendResurrect()
    {
        msg_c2g_captain_recover_speed msg = new msg_c2g_captain_recover_speed();
        msg.guid = PlayerManager.GetInstance().guid;
        // The hero id is narrowed to uint for the message field.
        msg.dataid = (uint)mCaptainData.heroID;
        NetController.Send(10903, msg, true);
    }

    void OnReliveCallBack(object sender, System.EventArgs pk)
    {
        msg_g2c_captain_recover_speed result = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_captain_recover_speed>();
        // Only a zero result changes local data; other results skip to the closing steps below.
        if (result.result == 0) {
            mCaptainData.ifAlive = true;
            // A diedTime of 0 goes with ifAlive true for a revived captain.
            mCaptainData.diedTime = 0;
            ItemData mItemCost = ItemManager.GetInstance().GetSpecialItem(mCaptainData.RebornCostItemID);
            // The local item count drops by the same amount shown in Init, not by a figure from
            // the response.
            mItemCost.ReduceItemCount(mCaptainData.RebornCostItemAmount);
            CloseBtnClick(null, null);
            Messenger.Broadcast<int>("CAPTAIN_DATA_CHANGE", mCaptainData.heroID);
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
        CloseBtnClick(null, null);
        // Closing the captain panel through the squad canvas broadcast runs on both success and
        // failure.
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.OnClose);
    } 
}
