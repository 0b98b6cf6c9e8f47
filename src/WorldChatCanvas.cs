/*
 * Runs the world chat panel. StartLoadingChats opens it and asks the server for chats; the reply
 * is stored in WorldChatsManager, and InitChats binds it to a fixed pool of ChatWorldListItem
 * views held in tempLinkedList. Dragging moves the whole container, and the views call back
 * through GoingOne so that GoUp and GoDown rebind the view at one end with the neighbouring chat
 * and move it to the other end of both the list and the sibling order. Update reloads every 15
 * seconds unless a view is in scroll state 1 or 2. Tapping a view opens MoreContainer, whose
 * buttons act on the tapped chat.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class WorldChatCanvas : MonoBehaviour
{
    /// <summary>
    /// 按下按钮按住不放隐藏的按钮
    /// </summary>
    public GameObject ImageBgFront;

    /// <summary>
    /// 按钮1:公共的
    /// </summary>
    public Button ButtonPublic;
    /// <summary>
    /// 按钮2:家族的
    /// </summary>
    public Button ButtonFamily;

    public InputField InputFieldChat;//输入的文本
    public Button ButtonSendChat;//发送文本的按钮

    /// <summary>
    /// 隐藏的额外操作容器
    /// </summary>
    public GameObject MoreContainer;
    /// <summary>
    /// 隐藏的额外操作容器上的3个按钮
    /// </summary>
    public Button ButtonCheckBase, ButtonCheckFamily, ButtonAddFriend;


    public Transform ChatGroupsContainer;
    /// <summary>
    /// Start copies these views into tempLinkedList in array order, and InitChats binds them in
    /// that order.
    /// </summary>
    public ChatWorldListItem[] ChatListPool;

    public Transform PrefabPool;

    public Transform RootTestPosUp;
    public Transform RootTestPosDown;

    /// <summary>
    /// 关闭面板的按钮
    /// </summary>
    public Button BtTalk;

    #region
    /// <summary>
    /// Last pointer position applied by Drag; it changes only when a move is actually applied.
    /// </summary>
    private Vector2 Pos;
    /// <summary>
    /// 当前方向 0向上 1向下
    /// </summary>
    private int direction;

    /// <summary>
    /// From head to tail the views hold consecutive chats: GoUp reads the head's chat index and
    /// GoDown the tail's, so the head shows the lowest index.
    /// </summary>
    private LinkedList<ChatWorldListItem> tempLinkedList = new LinkedList<ChatWorldListItem>();
    #endregion

    /// <summary>
    /// This is an absolute realtimeSinceStartup deadline rather than a countdown, so it ignores
    /// Time.timeScale.
    /// </summary>
    private float Timer;//计时器15秒去刷新一次

    /// <summary>
    /// 聊天窗口逻辑上的关闭后执行的函数
    /// </summary>
    private Callback mCloseFunc;

    /// <summary>
    /// The chat behind the open MoreContainer, set by OnItemClick and read by OnBtnAddFriendClick.
    /// </summary>
    private WordChatData mClickWordData;

    void Start()
    {
        // The first automatic reload comes 15 seconds after Start.
        Timer = Time.realtimeSinceStartup + 15f;

        EventTriggerManager.SetClickHandler(gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ImageBgFront.gameObject, OnImageBgFrontClick);
        EventTriggerManager.SetClickHandler(ButtonPublic.gameObject, OnButtonPublicClick);
        EventTriggerManager.SetClickHandler(ButtonFamily.gameObject, OnButtonFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, OnButtonSendChatClick);
        EventTriggerManager.SetDragHandler(ChatGroupsContainer.gameObject, Drag);
        EventTriggerManager.SetBeginDragHandler(ChatGroupsContainer.gameObject, BeginDrag);
        EventTriggerManager.SetEndDragHandler(ChatGroupsContainer.gameObject, EndDrag);


        // Network handlers are registered here and removed only in OnDestroy, so replies still
        // arrive while the panel is inactive.
        NetMsgQueue.AddHandler(22000, OnSendChatResponse);
        NetMsgQueue.AddHandler(22001, OnLoadingChatsResponse);

        NetMsgQueue.AddHandler(22101, OnAddFrdRespongse);


        EventTriggerManager.SetClickHandler(ButtonCheckBase.gameObject, OnBtnCheckBaseClick);
        EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, OnBtnCheckFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonAddFriend.gameObject, OnBtnAddFriendClick);


        EventTriggerManager.SetClickHandler(BtTalk.gameObject, ClosePanel);//点击关闭面板

        for (int i = 0; i < ChatListPool.Length; i++)
        {
            tempLinkedList.AddLast(ChatListPool[i]);
        }


    }

    /// <summary>
    /// Releases the screen lock taken by OnBtnAddFriendClick; the only use of the reply's content
    /// is syncing the server clock.
    /// </summary>
    private void OnAddFrdRespongse(object sender, EventArgs pk)
    {

        LockCanvasManager.GetInstance().UnlockScreen();

        NetProto.msg_g2c_friend_req_add value = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_friend_req_add>();
        ServerTimer.GetInstance().UpdateTime(value.server_timestampms);



    }



    void OnDestroy()
    {

        EventTriggerManager.SetClickHandler(gameObject, null);
        EventTriggerManager.SetClickHandler(ImageBgFront.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonPublic.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonCheckBase.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAddFriend.gameObject, null);

        NetMsgQueue.RemoveHandler(22000, OnSendChatResponse);
        NetMsgQueue.RemoveHandler(22001, OnLoadingChatsResponse);

        NetMsgQueue.RemoveHandler(22101, OnAddFrdRespongse);




        EventTriggerManager.SetClickHandler(BtTalk.gameObject, null);

    }




    /// <summary>
    /// Binds chats to the views in list order, at most 10. With 25 chats the first ten views get
    /// datas[0] to datas[9]; with 4 chats, the fifth view onward gets null.
    /// </summary>
    private void InitChats()
    {
        List<WordChatData> datas = WorldChatsManager.GetInstance().GetChatDatas();

        int min = 0;

        //这里有个特别牛逼的bug 刷新的时候 显示有少许问题 需要按位移下。直接设了localPosition为0正好弥补这个错误
        //猜想这是因为每一帧的错误造成的。如果手动置零就不会有显著影响

        if (datas.Count > 10)
        {
            min = 10;
        }
        else
        {
            min = datas.Count;
        }

        LinkedList<ChatWorldListItem>.Enumerator temp = tempLinkedList.GetEnumerator();
        int index = 0;
        while (temp.MoveNext())
        {
            if (index < min)
            {
                temp.Current.InitData(datas[index], RootTestPosUp, RootTestPosDown, GoingOne, OnItemClick);
            }
            else
            {
                temp.Current.InitData(null, RootTestPosUp, RootTestPosDown, GoingOne, OnItemClick);
            }

            index++;
        }

        // The layout group is switched on only to stack the views, and the container is put back
        // at the origin. Delay01 switches the group off 0.1 seconds later, because while it is on
        // it sets the children's positions and would undo the placement done by GoUp and GoDown.
        ChatGroupsContainer.GetComponent<VerticalLayoutGroup>().enabled = true;
        ChatGroupsContainer.transform.localPosition = Vector3.zero;

        Invoke("Delay01", 0.1f);

        // Rebinding changes which chat each view shows, so the open menu and its chat are dropped.
        if (MoreContainer.activeSelf)
        {
            MoreContainer.gameObject.SetActive(false);
            mClickWordData = null;
        }
    }

    private void Delay01()
    {
        ChatGroupsContainer.GetComponent<VerticalLayoutGroup>().enabled = false;
    }

    /// <summary>
    /// 子条目请求向上或向下滚动一条
    /// </summary>
    private void GoingOne(bool ifUp)
    {
        // Handed to every view through InitData: true recycles toward earlier chats with GoUp,
        // false toward later ones with GoDown.
        if (ifUp)
        {
            GoUp();
        }
        else
        {
            GoDown();
        }
    }
    private void EndDrag(GameObject go, PointerEventData eventData)
    {
    }
    private void BeginDrag(GameObject go, PointerEventData eventData)
    {
        // Start point for the per-event delta applied in Drag; it is advanced after every applied
        // move.
        Pos = eventData.position;

        if (MoreContainer.activeSelf)
        {
            MoreContainer.gameObject.SetActive(false);
            mClickWordData = null;
        }
    }
    /// <summary>
    /// Direction comes from the y change since Pos, and no change counts as down. A blocked move
    /// returns before Pos is updated, so the next applied move carries the whole distance since the
    /// last applied one. Example: Pos.y 100 and event y 130 give direction 0; if some view is in
    /// state 4, the container rises by 30 and Pos.y becomes 130.
    /// </summary>
    private void Drag(GameObject go, PointerEventData eventData)
    {
        Vector2 temp = eventData.position;
        if (temp.y > Pos.y)
        {
            // The direction is broadcast only when it flips, not on every drag event.
            if (direction != 0)
            {
                direction = 0;
                //发送消息改变玩家的输入框
                Messenger.Broadcast<int>("ChangeWorldChatScrollDirection", direction);
            }

        }
        else
        {
            if (direction != 1)
            {
                direction = 1;
                Messenger.Broadcast<int>("ChangeWorldChatScrollDirection", direction);
            }
        }
        // Downward drags stop while the head view is in state 3.
        if (direction == 1 && tempLinkedList.First.Value.ScrollState == 3)
        {//如果是下拉视图 且副窗口处在最底部位置
            return;
        }

        else
        {
            //若没有任何一个item处在状态4 则向上拖动无反应
            bool ifReturn = false;
            LinkedList<ChatWorldListItem>.Enumerator temp1 = tempLinkedList.GetEnumerator();
            while (temp1.MoveNext())
            {
                if (temp1.Current.ScrollState == 4)
                {
                    ifReturn = true;
                    break;
                }

            }
            // Upward drags need at least one view in state 4.
            if (direction == 0 && !ifReturn)
            {
                return;
            }
            Vector3 tempPosChatGroups = ChatGroupsContainer.transform.localPosition;
            tempPosChatGroups.y = tempPosChatGroups.y + (temp.y - Pos.y);
            ChatGroupsContainer.transform.localPosition = tempPosChatGroups;

            Pos = temp;
        }

    }

    /// <summary>
    /// 每15秒刷新一次 如果有条目处在滚动中则不刷新
    /// </summary>
    void Update()
    {
        // The deadline restarts even when the reload is skipped, so a blocked refresh waits a full
        // 15 seconds more.
        if (Time.realtimeSinceStartup > Timer)
        {
            Timer = Time.realtimeSinceStartup + 15f;
            bool ifLoad = false;
            LinkedList<ChatWorldListItem>.Enumerator temp1 = tempLinkedList.GetEnumerator();
            while (temp1.MoveNext())
            {
                if (temp1.Current.ScrollState == 1 || temp1.Current.ScrollState == 2)
                {//表示在该处就不能刷新了
                    ifLoad = true;
                    break;
                }

            }
            if (!ifLoad)
            {
                LoadChats();
            }

        }

    }

    /// <summary>
    /// 上 (把最底部的条目移到顶部 显示前一条数据)
    /// </summary>
    private void GoUp()
    {
        //找到最后一个 
        ChatWorldListItem temp = tempLinkedList.Last.Value;
        //找到第一个的index
        List<WordChatData> Datas = WorldChatsManager.GetInstance().GetChatDatas();
        // Example: if the head shows Datas[7], the tail view is rebound to Datas[6] and moved to
        // the front of both the sibling order and the list. Nothing happens when the head is at
        // index 0, or unless some view is in state 5.
        int IndexOfbest = Datas.IndexOf(tempLinkedList.First.Value.GetWordChatData());
        if (IndexOfbest == 0)
        {//如果是第一个 则直接return
            return;
        }

        //若没有滚动状态为5的条目 则返回
        bool ifFJMZ = false;
        LinkedList<ChatWorldListItem>.Enumerator temp2 = tempLinkedList.GetEnumerator();
        while (temp2.MoveNext())
        {
            if (temp2.Current.ScrollState == 5)
            {//
                ifFJMZ = true;
                break;
            }
        }
        if (!ifFJMZ)
        {
            return;
        }
        temp.InitData(Datas[IndexOfbest - 1], RootTestPosUp, RootTestPosDown, GoingOne, OnItemClick);

        // The new head is placed by SetDownYPos from the old head's local y, read before the list
        // changes.
        float xuYao = tempLinkedList.First.Value.transform.localPosition.y;
        temp.SetDownYPos(xuYao);

        temp.transform.SetAsFirstSibling();

        tempLinkedList.RemoveLast();
        tempLinkedList.AddFirst(temp);
    }
    /// <summary>
    /// 下 (把最顶部的条目移到底部 显示后一条数据)
    /// </summary>
    private void GoDown()
    {
        ChatWorldListItem temp = tempLinkedList.First.Value;
        List<WordChatData> Datas = WorldChatsManager.GetInstance().GetChatDatas();
        // This runs only when the tail is not on the last chat, some view is in state 1 and none
        // is in state 5. Example: with 25 chats and the tail on Datas[9], the head view is rebound
        // to Datas[10].
        int IndexOfWorst = Datas.IndexOf(tempLinkedList.Last.Value.GetWordChatData());
        if (IndexOfWorst == Datas.Count - 1)
        {
            return;
        }
        //若没有滚动状态为1的条目 则返回
        bool ifReturn = false;
        LinkedList<ChatWorldListItem>.Enumerator temp1 = tempLinkedList.GetEnumerator();
        while (temp1.MoveNext())
        {
            if (temp1.Current.ScrollState == 1)
            {//
                ifReturn = true;
                break;
            }

        }
        if (!ifReturn)
        {
            return;
        }
        //若有滚动状态为5的条目 则返回
        bool hasScrollState5 = false;
        LinkedList<ChatWorldListItem>.Enumerator temp2 = tempLinkedList.GetEnumerator();
        while (temp2.MoveNext())
        {
            if (temp2.Current.ScrollState == 5)
            {//
                hasScrollState5 = true;
                break;
            }
        }
        if (hasScrollState5)
        {
            return;
        }
        temp.InitData(Datas[IndexOfWorst + 1], RootTestPosUp, RootTestPosDown, GoingOne, OnItemClick);

        // The recycled view is placed just below the tail; a tail at y 300 with height 80 gives
        // 220.
        float xuYao = tempLinkedList.Last.Value.transform.localPosition.y - tempLinkedList.Last.Value.GetItemHeight();
        temp.SetUpYPos(xuYao);

        temp.transform.SetAsLastSibling();

        tempLinkedList.RemoveFirst();
        tempLinkedList.AddLast(temp);
    }

    /// <summary>
    /// 关闭聊天窗口的方法
    /// </summary>
    void ClosePanel(GameObject go, PointerEventData eventData)
    {
        // This balances the increment in StartLoadingChats, and the close callback runs before the
        // panel is deactivated.
        UIPanel.IfNotMainPanelOpen--;
        if (mCloseFunc != null)
        {
            mCloseFunc();
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 滚动时隐藏额外信息面板
    /// </summary>
    public void OnScrolling()
    {
        MoreContainer.gameObject.SetActive(false);
    }


    /// <summary>
    /// 点击空白之处来隐藏额外操作容器
    /// </summary>
    private void OnImageBgFrontClick(GameObject go, PointerEventData eventData)
    {
        // This hides the menu but leaves mClickWordData set.
        MoreContainer.gameObject.SetActive(false);
    }
    /// <summary>
    /// 打开聊天窗口并加载聊天
    /// </summary>
    public void StartLoadingChats(Callback CloseFunc)
    {
        mCloseFunc = CloseFunc;
        // The counter is raised on every call, so each open needs exactly one ClosePanel to bring
        // it back.
        UIPanel.IfNotMainPanelOpen++;
        gameObject.SetActive(true);

        LoadChats();
    }


    private void LoadChats()
    {
        // The screen stays locked until OnLoadingChatsResponse unlocks it, whatever the result.
        // Update also calls this method, so each automatic reload locks the screen too.
        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_chat_world_request claimData = new msg_c2g_chat_world_request();
        claimData.guid = PlayerManager.GetInstance().guid;
        NetController.Send(12001, claimData, true);
    }

    /// <summary>
    /// 22001
    /// </summary>
    private void OnLoadingChatsResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_chat_world_request Data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_chat_world_request>();
        // On a failed result, the stored chats and the views stay as they were.
        if (Data.result == msg_chat_result.msg_chat_result_ok)
        {
            WorldChatsManager.GetInstance().SerLoadChatsFromSever(Data.data);

            InitChats();
        }
    }

    private void OnButtonFamilyClick(GameObject go, PointerEventData eventData)
    {
        // No channel state changes here: the public button is reselected, and interface string
        // 210010 is shown.
        ButtonPublic.GetComponent<UIButtonSignal>().OnSelectThisOne();

        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(210010), MessageAlertType.CENTRE);

        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
    }
    private void OnButtonPublicClick(GameObject go, PointerEventData eventData)
    {
    }
    /// <summary>
    /// 发送聊天文字的按钮  
    /// </summary>
    private void OnButtonSendChatClick(GameObject go, PointerEventData eventData)
    {
        // Only a fully empty string is skipped; text made only of whitespace is still sent.
        if (InputFieldChat.text == string.Empty) { return; }

        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_chat_world_send claimData = new msg_c2g_chat_world_send();
        claimData.guid = PlayerManager.GetInstance().guid;
        claimData.photo = PlayerManager.GetInstance().PhotoID;
        claimData.lv = PlayerManager.GetInstance().GetPlayerLevel();
        claimData.name = PlayerManager.GetInstance().Name;
        claimData.msg = InputFieldChat.text;

        NetController.Send(12000, claimData, true);
    }
    /// <summary>
    /// 22000
    /// </summary>
    private void OnSendChatResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_chat_world_send Data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_chat_world_send>();
        if (Data.result == msg_chat_result.msg_chat_result_ok)
        {
            LoadChats();
        }
        // The input is cleared whatever the result, and only a success triggers a reload.
        InputFieldChat.text = string.Empty;
    }




    /// <summary>
    /// 子窗口按下，额外信息界面在其下方120处弹出
    /// </summary>
    private void OnItemClick(WordChatData wordChatData, Vector3 posVector3)
    {
        MoreContainer.gameObject.SetActive(true);
        Vector3 temp = MoreContainer.transform.position;
        // Example: a view at world y 500 puts the menu at y 380, and x stays where the menu
        // already was.
        temp.y = posVector3.y - 120;
        MoreContainer.transform.position = temp;
        mClickWordData = wordChatData;
    }
    /// <summary>
    /// 额外操作菜单的按钮 1 添加好友 
    /// </summary>
    private void OnBtnAddFriendClick(GameObject go, PointerEventData eventData)
    {
        MoreContainer.gameObject.SetActive(false);

        msg_c2g_friend_req_add pk = new msg_c2g_friend_req_add();
        pk.guid = PlayerManager.GetInstance().guid;
        // mClickWordData must have been set by OnItemClick since the menu was last closed.
        pk.tar_guid = mClickWordData.guid;
        NetController.Send(12101, pk, true);
        LockCanvasManager.GetInstance().LockScreen(true);
        mClickWordData = null;
    }
    /// <summary>
    /// 额外操作菜单的按钮 2 查看家族信息
    /// </summary>
    private void OnBtnCheckFamilyClick(GameObject go, PointerEventData eventData)
    {

        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(210010), MessageAlertType.CENTRE);

        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
    }
    /// <summary>
    /// 额外操作菜单的按钮 3 查看基地信息
    /// </summary>
    private void OnBtnCheckBaseClick(GameObject go, PointerEventData eventData)
    {
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(210010), MessageAlertType.CENTRE);

        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
    }

    /// <summary>
    /// 输入框限制字数
    /// </summary>
    public void OnInputFieldWritingWords()
    {
        // Each call trims the text with Util.CutStringByte, from position 0 up to FriendsManager's
        // ChatSizeLimit.
        InputFieldChat.text = Util.CutStringByte(InputFieldChat.text, 0, FriendsManager.GetInstance().ChatSizeLimit);

    }

    /// <summary>
    /// 编辑结束的时候
    /// </summary>
    public void OnInputFIeldEndWords()
    {
        // The same trim is repeated once editing ends.
        InputFieldChat.text = Util.CutStringByte(InputFieldChat.text, 0, FriendsManager.GetInstance().ChatSizeLimit);
    }
}
