/*
 * Drives one row of the friend lists: InitFriendData fills it from a FriendData and, by its State,
 * shows the friend controls (energy gift, chat, red point), the add button, or the agree and
 * disagree buttons. Each button sends a network request and locks the screen; each reply unlocks
 * it, and on result 0 with a matching target guid updates this row and FriendsManager and
 * broadcasts what changed. Every row registers for the same replies and pushes, so each handler
 * first checks the friend's guid. Row and chat clicks are passed to the callbacks given to
 * InitFriendData.
 */
using Common.Utils;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using System;
using Common.Tools;
using NetProto;
using Common.Base;
using UnityEngine.UI;
using EventType = Common.Base.EventType;
using Type = System.Type;
using UnityEngine.EventSystems;

//A item in the friend list by top panel
public class FriendListItem : MonoBehaviour
{
    public AtlasImage ImageFrdHeadIcon;

    public Text TextFrdLevel;

    public Text TextFrdName;

    public AtlasImage ImageFrdFamilyIcon;

    public Text TextFrdFamilyName;

    public Text TextFrdHonorNum;

    public GameObject BaseContainer;

    public GameObject TextAlreadyGivePmt;

    public Button ButtonGiveEnergy;

    public Image ImageHageGiveIconIcon;

    public Button ButtonChat;

    public Image ImageRedPoint;

    public GameObject AddContainer;
    public Button ButtonAdd;

    public GameObject ReqContainer;
    public Button ButtonAgree;
    public Button ButtonDisagree;
    
    private FriendData mFriendData;
    /// <summary>
    /// Index 0 handles a click on the whole row and index 1 the chat button, so the chat button
    /// needs at least two callbacks from InitFriendData.
    /// </summary>
    private Callback<GameObject, FriendData>[] funcs = null;

    /// <summary>
    /// Holds the choice from the last agree or disagree send; the reply handler uses it to settle
    /// the request and pick the broadcast.
    /// </summary>
    private bool ifAgreeCache = false;

    // Use this for initialization
    void Start ()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnThisItemClick);//按钮监听
        EventTriggerManager.SetClickHandler(ButtonGiveEnergy.gameObject, OnButtonGiveEnergyClick);//按钮监听
        EventTriggerManager.SetClickHandler(ButtonChat.gameObject, OnButtonChatClick);//按钮监听
        // All rows get this reply, so OnGivePowerRespongse acts only if the reply lists this row's
        // friend.
        NetMsgQueue.AddHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_SEND_POWER, OnGivePowerRespongse);

        Messenger.AddListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);
        Messenger.AddListener<ulong>("FRIEND_I_CLOSE_CHATPANEL", OnOverChat);
        Messenger.AddListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);

        Messenger.AddListener<ulong>("FRIEND_FRD_DATA_CHANGE_PUSH", OnFriendDataChangePushCome);

        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, OnButtonAddClick);
        NetMsgQueue.AddHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_REQ_ADD, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, OnButtonAgreeClick);
        EventTriggerManager.SetClickHandler(ButtonDisagree.gameObject, OnButtonDisAgreeClick);
        NetMsgQueue.AddHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_DEAL_REQ, OnDealReaRespongse);

    }

    /// <summary>
    /// Removes every handler Start added, so replies and pushes stop reaching a destroyed row.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGiveEnergy.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonChat.gameObject, null);
        NetMsgQueue.RemoveHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_SEND_POWER, OnGivePowerRespongse);

        Messenger.RemoveListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);

        Messenger.RemoveListener<ulong>("FRIEND_I_CLOSE_CHATPANEL", OnOverChat);
        Messenger.RemoveListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);

        Messenger.RemoveListener<ulong>("FRIEND_FRD_DATA_CHANGE_PUSH", OnFriendDataChangePushCome);

        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, null);
        NetMsgQueue.RemoveHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_REQ_ADD, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonDisagree.gameObject, null);
        NetMsgQueue.RemoveHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_DEAL_REQ, OnDealReaRespongse);
    }

    public ulong ReturnGuid()
    {
        // A row without data reports guid 0.
        if (mFriendData == null)
        {
            return 0;
        }

        return mFriendData.guid;
    }

    //关闭聊天界面推过来的消息
    void OnOverChat(ulong arg1)
    {
        if (gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            // The chat panel clears the unread flag before it broadcasts its close, so this hides
            // the red point for the friend just chatted with.
            ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
        }
    }

    //聊天推送过来的消息
    void OnSendChatPushCome(ulong arg1,FrdChatData arg2)
    {
        if (gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            // The dot follows the friend's unread flag, which this row reads but does not set.
            ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
        }
    }

    public void InitFriendData(FriendData mData, params Callback<GameObject,FriendData>[] pFuncs)
    {
        // A null argument changes nothing, not even the stored callbacks.
        if (mData!=null)
        {
            mFriendData = mData;

            ImageFrdHeadIcon.spriteName = mFriendData.HeadImg;
            // Level 12 shows as "Lv.12".
            TextFrdLevel.text = "Lv."+ mFriendData.level;
            TextFrdName.text = mFriendData.name;
            ImageFrdFamilyIcon.spriteName = mFriendData.UnionFlag;
            TextFrdFamilyName.text = mFriendData.unionName;
            TextFrdHonorNum.text = mFriendData.honorNum.ToString();

            //根据状态变化

            switch (mFriendData.State)
            {
                // Friend rows show the gift and chat controls; the other states each show one
                // container and hide the other two.
                case FriendState.Friend:
                    AddContainer.gameObject.SetActive(false);
                    BaseContainer.gameObject.SetActive(true);
                    ReqContainer.gameObject.SetActive(false);


                    // Shown when the friend has sent the player energy.
                    TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
                    //赠送体力
                    ImageHageGiveIconIcon.gameObject.SetActive(mFriendData.ifIGivePower);
                    // The gift button and the already-given icon are opposites, both driven by
                    // ifIGivePower.
                    ButtonGiveEnergy.gameObject.SetActive(!mFriendData.ifIGivePower);
                    //聊天
                    ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
                    break;

                // MayKnow and SearchResult share the add layout; OnAddFrdRespongse tells them
                // apart when it broadcasts.
                case FriendState.MayKnow:
                    AddContainer.gameObject.SetActive(true);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(false);
                    break;

                case FriendState.Request:
                    AddContainer.gameObject.SetActive(false);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(true);
                    break;

                case FriendState.SearchResult:
                    AddContainer.gameObject.SetActive(true);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(false);
                    break;
               
            }

            // Callbacks are kept only with valid data; the data-change push passes them back in
            // unchanged.
            funcs = pFuncs;


        }
    }

    void OnThisItemClick(GameObject go, PointerEventData eventData)
    {
        if (mFriendData != null)
        {
            // Needs at least one callback from InitFriendData.
            funcs[0](gameObject, mFriendData);
        }
    }

    //赠送体力
    void OnButtonGiveEnergyClick(GameObject go, PointerEventData eventData)
    {
        msg_c2g_friend_send_power pMsgToServer = new NetProto.msg_c2g_friend_send_power();
        pMsgToServer.guid = Singleton<PlayerManager>.GetInstance().guid;
        // The request carries a list of targets; a single row sends just its own friend.
        pMsgToServer.tar_guid.Add(mFriendData.guid);
        NetController.Send<msg_c2g_friend_send_power>((int)NetProto.MsgType.MSG_C2G_FRIEND_SEND_POWER, pMsgToServer, true);

        // The screen stays locked until OnGivePowerRespongse unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }
    void OnGivePowerRespongse(object sender, EventArgs pk)
    {
        // Unlocks first, on success or failure alike.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_friend_send_power pMsg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_send_power>();
        if (pMsg.result == 0)
        {
            //更改button状态
            if (mFriendData != null)
            {
                if (pMsg.tar_guid.Contains(mFriendData.guid))
                {
                    // Updates only on the first success for this friend, then shows the icon and
                    // hides the gift button.
                    if (!mFriendData.ifIGivePower)
                    {
                        mFriendData.ifIGivePower = true;
                        TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
                        ButtonGiveEnergy.gameObject.SetActive(!mFriendData.ifIGivePower);
                        ImageHageGiveIconIcon.gameObject.SetActive(mFriendData.ifIGivePower);
                    }
                }

            }
         
        }
        // The server clock is resynchronised whatever the result.
        Singleton<ServerTimer>.GetInstance().UpdateTime(pMsg.server_timestampms);
    }

    void OnButtonChatClick(GameObject go, PointerEventData eventData)
    {
        // Passes mFriendData even when it is null; the callback must cope.
        funcs[1](gameObject, mFriendData);
    }

    //监听好友的体力推送
    void OnFriendSendPowerCome(ulong arg1)
    {
        // The flag is read as it stands; this handler does not set it.
        if (gameObject.activeSelf && mFriendData != null && arg1 == mFriendData.guid)
        {
            //界面改变
            TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
        }
    }
    //好友资料修改推送
    void OnFriendDataChangePushCome(ulong arg1)
    {
        if (gameObject.activeSelf && mFriendData != null && arg1 == mFriendData.guid)
        {
            // Re-runs the whole setup with the same data and callbacks, refreshing every field and
            // the layout for the new State.
            InitFriendData(mFriendData, funcs);
        }
    }
    //添加好友
    void OnAddFrdRespongse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_friend_req_add pMsg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_req_add>();
        if (pMsg.result == 0)
        {
            if (mFriendData != null)
            {
                if (pMsg.tar_guid == mFriendData.guid)
                {
                    // A successful add removes the friend from the may-know and search-result sets
                    // kept by FriendsManager.
                    var pMayKnows = Singleton<FriendsManager>.GetInstance().mMayKnowFrdDic;
                    if (pMayKnows.ContainsKey(mFriendData.guid))
                    {
                        pMayKnows.Remove(mFriendData.guid);
                        if (mFriendData.State == FriendState.MayKnow)
                        {
                            // Broadcast only when this row is in the may-know state, so only that
                            // list is told to drop it.
                            Messenger.Broadcast<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", pMsg.tar_guid);
                        }
                    }

                    var pSearchResult = Singleton<FriendsManager>.GetInstance().mSearchResult;
                    if (pSearchResult.ContainsKey(mFriendData.guid))
                    {
                        pSearchResult.Remove(mFriendData.guid);
                        if (mFriendData.State== FriendState.SearchResult)
                        {
                            // Likewise only for a row showing a search result.
                            Messenger.Broadcast<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", pMsg.tar_guid);
                        }
                       
                    }
                }
            }
            
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(pMsg.server_timestampms);
    }
    void OnButtonAddClick(GameObject go, PointerEventData eventData)
    {
        msg_c2g_friend_req_add pMsgToServer = new NetProto.msg_c2g_friend_req_add();
        pMsgToServer.guid = Singleton<PlayerManager>.GetInstance().guid;
        pMsgToServer.tar_guid = mFriendData.guid;
        NetController.Send<msg_c2g_friend_req_add>((int)NetProto.MsgType.MSG_C2G_FRIEND_REQ_ADD, pMsgToServer, true);

        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    void OnDealReaRespongse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_friend_deal_req pMsg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_deal_req>();
        if (pMsg.result == 0)
        {
            if (mFriendData!=null)
            {
                if (pMsg.tar_guid == mFriendData.guid)
                {
                    // FriendsManager settles the request with the cached choice, not a value taken
                    // from the reply.
                    Singleton<FriendsManager>.GetInstance().DealRequest(mFriendData, ifAgreeCache);
                    if (ifAgreeCache)
                    {
                        Messenger.Broadcast<ulong>("FRIEND_I_AGREE_OTHER", pMsg.tar_guid);
                    }
                    else
                    {
                        Messenger.Broadcast<ulong>("FRIEND_I_DISAGREE_OTHER", pMsg.tar_guid);
                    }
                }
              
            }
           
        }
        // Sent after every reply, whatever its result or target, so the request red point is
        // always rechecked.
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
        Singleton<ServerTimer>.GetInstance().UpdateTime(pMsg.server_timestampms);
    }

    void OnButtonAgreeClick(GameObject go, PointerEventData eventData)
    {
        SendDealMsg(true);
    }
    void SendDealMsg(bool pIfAgree)
    {
        msg_c2g_friend_deal_req pMsgToServer = new NetProto.msg_c2g_friend_deal_req();
        pMsgToServer.guid = Singleton<PlayerManager>.GetInstance().guid;
        pMsgToServer.tar_guid = mFriendData.guid;
        pMsgToServer.is_agree = pIfAgree;

        // Cached before sending, because the reply handler reads it.
        ifAgreeCache = pIfAgree;

        NetController.Send<msg_c2g_friend_deal_req>((int)NetProto.MsgType.MSG_C2G_FRIEND_DEAL_REQ, pMsgToServer, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }
    void OnButtonDisAgreeClick(GameObject go, PointerEventData eventData)
    {
        SendDealMsg(false);
    }
}
