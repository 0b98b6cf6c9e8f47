/*
 * Shows the chat history with one friend, sends new messages and adds incoming ones while the
 * panel is open. InitData takes the FriendData from the dialog arguments, OnOpenPanel builds one
 * list item per stored chat, and OnClosePanel saves the chats, clears the unread flag, tells
 * listeners the panel closed and destroys the items. A send stores and shows the chat at once in
 * the Sending state, then sends it with the chat ID in param. The server reply is passed on as a
 * FRIEND_SEND_CHAT_RESULT broadcast carrying that ID and a success flag. OnDestroy unregisters the
 * handlers Start adds.
 */
using Common.Utils;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using System;
using Common.Tools;
using NetProto;
using Common.Base;
using EventType = Common.Base.EventType;
using Type = System.Type;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//a friend chat panel
public class FriendChatsPanel : UIPanel
{
    public Button ButtonClose;

    public RectTransform ChatRootContainer;

    public RectTransform ChatsContainer;

    private GameObject mChatFrdListItem;

    private GameObject mChatSeltListItem;

    public InputField InputFieldChat;//聊天内容输入框

    public Text TextFrdChatTitle;

    public Button ButtonSendChat;//发送聊天按钮

    private FriendData mFriendData;

    public Text TextNowSizePerAll;

    public Scrollbar goScrollbar;

    private float timer = 0f;

    // Use this for initialization
    void Start ()
    {
        mChatFrdListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatFrdListItem");
        mChatSeltListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatSeltListItem");
        

        // Every reply to a chat send, from OnSendChatClick or ResendChat, arrives in
        // OnSendChatRespongse.
        NetMsgQueue.AddHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_CHAT, OnSendChatRespongse);


        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, OnSendChatClick);

        // The scrollbar is shown only while the chat list is being dragged and is hidden again
        // when the drag ends.
        EventTriggerManager.SetBeginDragHandler(ChatsContainer.gameObject, OnStartDrag);
        EventTriggerManager.SetEndDragHandler(ChatsContainer.gameObject, OnEndDrag);

        Messenger.AddListener<FrdChatData>("FRIEND_RESEND_CHAT", ResendChat);
        Messenger.AddListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.AddListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);

    }

    void OnEndDrag(GameObject go,PointerEventData eventData)
    {
        goScrollbar.gameObject.SetActive(false);
    }
    void OnStartDrag(GameObject go, PointerEventData eventData)
    {
        goScrollbar.gameObject.SetActive(true);
    }

    void OnSendChatPushCome(ulong frdGuid, FrdChatData pChatsData)
    {
        // Pushes for other friends, or those arriving while the panel is hidden, are dropped; the
        // friend's data is left to other listeners.
        if (gameObject.activeSelf && mFriendData != null && mFriendData.guid == frdGuid)
        {
            AddAChat(pChatsData);
        }
    }

    /// <summary>
    /// Unregisters from the shared dispatchers so their callbacks stop reaching this destroyed
    /// panel.
    /// </summary>
    void OnDestroy()
    {
        
        mChatFrdListItem = null;
        mChatSeltListItem = null;

        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, null);
        Messenger.RemoveListener<FrdChatData>("FRIEND_RESEND_CHAT", ResendChat);

        EventTriggerManager.SetBeginDragHandler(ChatsContainer.gameObject, null);
        EventTriggerManager.SetEndDragHandler(ChatsContainer.gameObject, null);

        NetMsgQueue.RemoveHandler((int)NetProto.MsgType.MSG_G2C_FRIEND_CHAT, OnSendChatRespongse);

        Messenger.RemoveListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.RemoveListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);
    }

    protected override void OnOpenPanel()
    {
        // InitChats reads mFriendData, so InitData must have supplied a FriendData before the
        // panel opens.
        InitChats();
    }

    protected override void OnClosePanel()
    {
        mFriendData.SaveAllChatsToLocal();
        mFriendData.ifHaveNotReadChat = false;
        // The guid is broadcast before mFriendData is cleared; friend list rows use it to refresh
        // their red point from the flag cleared just above.
        Messenger.Broadcast("FRIEND_I_CLOSE_CHATPANEL", mFriendData.guid);
        mFriendData = null;
        CleanChats();
        InputFieldChat.text = string.Empty;

        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }

    protected override void InitData(DialogData data)
    {
        // Only a single argument is accepted; with any other count mFriendData keeps its old
        // value, which is null after a close.
        if (data.Data.Length == 1)
        {
            mFriendData = data.Data[0] as FriendData;
        }
    }

    void InitChats()
    {
        TextFrdChatTitle.text = string.Format(Lang.GetInterfaceString(217002), mFriendData.name);
        List<FrdChatData> pList = mFriendData.GetChats();
        mChatFrdListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatFrdListItem");
        mChatSeltListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatSeltListItem");

        foreach (var item in pList)
        {
            AddAChat(item);
        }

        // Re-runs the pivot check 0.2 seconds later, when the container's height may have grown
        // from the items just added.
        Invoke("SetChatsContainerPivot", 0.2f);

        // The counter shows UTF-8 bytes, not characters, against the limit: typing two Chinese
        // characters counts as 6, since each takes 3 bytes.
        TextNowSizePerAll.text = string.Format("{0}/{1}", System.Text.Encoding.UTF8.GetByteCount(InputFieldChat.text), Singleton<FriendsManager>.GetInstance().ChatSizeLimit);

    }

    void SetChatsContainerPivot()
    {
        // A container shorter than the visible area is pinned by its top edge (pivot y 1) so chats
        // start at the top; otherwise it is pinned by its bottom edge (pivot y 0).
        var ifChange = ChatRootContainer.rect.height > ChatsContainer.rect.height;
        if (ifChange)
        {
            ChatsContainer.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            ChatsContainer.pivot = new Vector2(0.5f, 0);
        }
    }

    void CleanChats()
    {
        // Without an argument, GetComponentsInChildren finds only active items; DestroyImmediate
        // removes them at once, before the next open adds new ones.
        var pFriendChats = ChatsContainer.GetComponentsInChildren<ChatFrdListItem>();
        var pSelftChats = ChatsContainer.GetComponentsInChildren<ChatSeltListItem>();

        foreach (var item in pFriendChats)
        {
            DestroyImmediate(item.gameObject);
        }
        foreach (var item in pSelftChats)
        {
            DestroyImmediate(item.gameObject);
        }
    }

    public void OnInputFieldWritingWords()
    {
        // Re-trims the text through Util.CutStringByte with the byte limit from FriendsManager,
        // then refreshes the byte counter.
        InputFieldChat.text =Util.CutStringByte(InputFieldChat.text,0, Singleton<FriendsManager>.GetInstance().ChatSizeLimit);
        TextNowSizePerAll.text = string.Format("{0}/{1}", System.Text.Encoding.UTF8.GetByteCount(InputFieldChat.text), Singleton<FriendsManager>.GetInstance().ChatSizeLimit);
    }

    public void OnInputFIeldEndWords()
    {
        //输入结束
        InputFieldChat.text = Util.CutStringByte(InputFieldChat.text, 0, Singleton<FriendsManager>.GetInstance().ChatSizeLimit);
        TextNowSizePerAll.text = string.Format("{0}/{1}", System.Text.Encoding.UTF8.GetByteCount(InputFieldChat.text), Singleton<FriendsManager>.GetInstance().ChatSizeLimit);
    }


    void OnSendChatClick(GameObject go, PointerEventData eventData)
    {
        // Empty input sends nothing and does not start the one-second throttle.
        if (InputFieldChat.text == string.Empty)
        {
            return;
        }

        // Allows at most one send per second: after a send at 10.0 s, a click at 10.6 s is ignored
        // and one at 11.0 s goes through.
        if (Time.time < timer + 1)
        {
            return;
        }
        timer = Time.time;

        FrdChatData speekData = new FrdChatData();

        speekData.sentence = InputFieldChat.text;
        speekData.speekFrom = FrdChatFrom.Self;
        speekData.ChatState = FrdChatState.Sending;
        // Server time is in milliseconds; dividing by 1000 stores the chat time in seconds.
        speekData.speekTime = Singleton<ServerTimer>.GetInstance().GetServerTime()/1000;

        ulong pCount = Singleton<ServerTimer>.GetInstance().GetServerTime();
        // The ID is the nine digits starting at the fourth digit of the millisecond time, e.g.
        // 1234567890123 gives 456789012; the time needs at least 12 digits or Substring throws.
        pCount = ulong.Parse(pCount.ToString().Substring(3, 9));

        speekData.ID = pCount;

        speekData.ChatState = FrdChatState.Sending;

        // The chat is stored, saved and shown before the server answers; its Sending state is what
        // a later result for this ID refers to.
        mFriendData.AddAChat(speekData);
        mFriendData.SaveOneChatToLocal(speekData);

        AddAChat(speekData);

        msg_c2g_friend_chat pMsgToServer = new NetProto.msg_c2g_friend_chat();
        pMsgToServer.guid = Singleton<PlayerManager>.GetInstance().guid;
        pMsgToServer.tar_guid = mFriendData.guid;
        // The cast to uint loses nothing, because a nine-digit ID is at most 999,999,999.
        pMsgToServer.param = (uint)(speekData.ID);
        // The input text is read here, before it is cleared below.
        pMsgToServer.chat_msg = InputFieldChat.text;

        NetController.Send<msg_c2g_friend_chat>((int)NetProto.MsgType.MSG_C2G_FRIEND_CHAT, pMsgToServer, true);

        InputFieldChat.text = string.Empty;
    }

    void OnSendChatRespongse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_friend_chat pMsg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_chat>();
        ulong pChangeID = 0;
        // The server echoes the sent ID in param, so the broadcast result can be matched to the
        // chat with that ID.
        pChangeID = pMsg.param;
        bool ifScucess = true;
        // A result of 0 means success; any other value is reported as a failure.
        if (pMsg.result == 0)
        {
            ifScucess = true;
        }
        else
        {
            ifScucess = false;
        }
        // Each reply also resynchronises the shared server clock.
        Singleton<ServerTimer>.GetInstance().UpdateTime(pMsg.server_timestampms);
        Messenger.Broadcast("FRIEND_SEND_CHAT_RESULT", pChangeID, ifScucess);
    }

    /// <summary>
    /// Builds the row for one chat, using the friend or self prefab by speaker; other speaker
    /// values add no row but still recompute the pivot.
    /// </summary>
    void AddAChat(FrdChatData pChat)
    {
        if (pChat.speekFrom == FrdChatFrom.Friend)
        {
            GameObject pFriendChatItem = GameObject.Instantiate(mChatFrdListItem);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset to fit the new item into the container.
            pFriendChatItem.transform.SetParent(ChatsContainer.transform);
            pFriendChatItem.transform.localScale = Vector3.one;
            pFriendChatItem.transform.localPosition = Vector3.zero;
            // Friend rows also get the friend's head ID; self rows are built from the chat alone.
            pFriendChatItem.GetComponent<ChatFrdListItem>().InitChatData(pChat, mFriendData.headID);
        }
        else if (pChat.speekFrom == FrdChatFrom.Self)
        {
            GameObject pSelfChatItem = GameObject.Instantiate(mChatSeltListItem);
            pSelfChatItem.transform.SetParent(ChatsContainer.transform);
            pSelfChatItem.transform.localScale = Vector3.one;
            pSelfChatItem.transform.localPosition = Vector3.zero;
            pSelfChatItem.GetComponent<ChatSeltListItem>().InitChatData(pChat);
        }

        // Same pivot rule as SetChatsContainerPivot, applied after each new row.
        var ifChange = ChatRootContainer.rect.height > ChatsContainer.rect.height;
        if (ifChange)
        {
            ChatsContainer.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            ChatsContainer.pivot = new Vector2(0.5f, 0);
        }
      
    }

    void ResendChat(FrdChatData pChat)
    {
        // Sends the stored chat again with its original ID and text, adding no new row; it is
        // triggered by the FRIEND_RESEND_CHAT broadcast.
        msg_c2g_friend_chat pMsgToServer = new NetProto.msg_c2g_friend_chat();
        pMsgToServer.guid = Singleton<PlayerManager>.GetInstance().guid;
        pMsgToServer.tar_guid = mFriendData.guid;
        pMsgToServer.param = (uint)(pChat.ID);
        pMsgToServer.chat_msg = pChat.sentence;

        NetController.Send<msg_c2g_friend_chat>((int)NetProto.MsgType.MSG_C2G_FRIEND_CHAT, pMsgToServer, true);
    }

    void OnFriendDeleteMeCome(ulong arg1)
    {
        // When the open friend removes the player, an alert is shown and the panel closes through
        // the same path as the close button.
        if (gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217004), MessageAlertType.CENTRE);
            ClosePanel(null, null);
        }
    }
}
