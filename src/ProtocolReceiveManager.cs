/*
 * Registers handlers for a fixed set of server-pushed game messages when the component starts, and
 * removes the same set when it is destroyed. Each handler takes the protobuf payload out of the
 * EventArgsNetPackage, and most act only when its result is err_no. They write the new state into
 * the matching singleton manager (tasks, seven-day targets, friends, player money and level,
 * resource buildings) and then broadcast a Messenger event so listeners can refresh. The component
 * keeps no fields of its own; all shared state lives in those singletons. The network-error push
 * closes the connection and shows a two-button box whose answer goes to OnDisconnectAlert.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 名字有点问题，这部份也处理一些客户端相关的时间协议数据
/// </summary>
public class ProtocolReceiveManager : MonoSingleton<ProtocolReceiveManager>
{
    /// <summary>
    /// Handlers are attached in Start rather than in a constructor, so pushes that arrive before
    /// this component starts are not routed here.
    /// </summary>
    void Start()
    {
        NetMsgQueue.AddHandler((int)NetProto.G2C.TRAP_TOTEM_LVUP_COM, new EventHandler(OnTrapTotemLevelUpComplete));
        NetMsgQueue.AddHandler((int)NetProto.G2C.QUEST_COMPLETED, new EventHandler(OnQuestComleted));
        NetMsgQueue.AddHandler((int)NetProto.G2C.ROE_QUEST_COMPLETED, new EventHandler(OnSevenDsysComleted));
        //好友连接
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_REQ_ADD_PUSH, new EventHandler(OnFriendReqAddPushCome));
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_DEAL_REQ_PUSH, new EventHandler(OnFriendDealReqPushCome));
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_DELETE_PUSH, new EventHandler(OnFriendDeletePushCome));
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_CHAT_PUSH, new EventHandler(OnFriendSendChatPushCome));
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_SEND_POWER_PUSH, new EventHandler(OnFriendSendPowerPushCome));
        NetMsgQueue.AddHandler((int)NetProto.G2C.FRIEND_UPDATE_INFO_PUSH, new EventHandler(OnFriendDataChange));

        NetMsgQueue.AddHandler((int)NetProto.G2C.MAP_RES_LEVELUP_COM, new EventHandler(OnRsBuildingSlowUpLevelDone));
        NetMsgQueue.AddHandler((int)NetProto.G2C.NET_ERR_PUSH, new EventHandler(OnNetGetErrPush));
        NetMsgQueue.AddHandler((int)NetProto.G2C.DEADLINE_REWARD_LOAD, new EventHandler(OnDeadLineRewardLoad));
    }

    /// <summary>
    /// Mirrors the registrations in Start message for message; a handler added there without a
    /// matching removal here stays registered after destroy.
    /// </summary>
    void OnDestroy()
    {
        // A fresh delegate is built for each removal; it wraps the same method on the same
        // instance as the one added in Start.
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.TRAP_TOTEM_LVUP_COM, new EventHandler(OnTrapTotemLevelUpComplete));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.QUEST_COMPLETED, new EventHandler(OnQuestComleted));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.ROE_QUEST_COMPLETED, new EventHandler(OnSevenDsysComleted));
        //好友连接
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_REQ_ADD_PUSH, new EventHandler(OnFriendReqAddPushCome));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_DEAL_REQ_PUSH, new EventHandler(OnFriendDealReqPushCome));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_DELETE_PUSH, new EventHandler(OnFriendDeletePushCome));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_CHAT_PUSH, new EventHandler(OnFriendSendChatPushCome));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_SEND_POWER_PUSH, new EventHandler(OnFriendSendPowerPushCome));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.FRIEND_UPDATE_INFO_PUSH, new EventHandler(OnFriendDataChange));

        NetMsgQueue.RemoveHandler((int)NetProto.G2C.MAP_RES_LEVELUP_COM, new EventHandler(OnRsBuildingSlowUpLevelDone));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.NET_ERR_PUSH, new EventHandler(OnNetGetErrPush));
        NetMsgQueue.RemoveHandler((int)NetProto.G2C.DEADLINE_REWARD_LOAD, new EventHandler(OnDeadLineRewardLoad));
    }

    /// <summary>
    /// Handles a forced disconnect pushed by the server and has no result check. Only other_login
    /// and gm_operate pick a reason text; for any other status disconnectReason stays empty and the
    /// box shows no reason.
    /// </summary>
    private void OnNetGetErrPush(object Sender, EventArgs Pack)
    {
        msg_g2c_net_err_push message = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_net_err_push>();
        string disconnectReason = string.Empty;
        string confirmText = string.Empty;
        string confirmText2 = string.Empty;

        try {
            if (message.result == msg_g2c_net_err_push.status.other_login) {
                disconnectReason = Common.Base.Lang.GetUIString(10120);
            }
            else if (message.result == msg_g2c_net_err_push.status.gm_operate) {
                disconnectReason = Common.Base.Lang.GetUIString(10121);
            }
            confirmText = Common.Base.Lang.GetUIString(14503);
            confirmText2 = Common.Base.Lang.GetUIString(14504);
        }
        catch {
            disconnectReason = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(14513, "helpremarks");
            confirmText2 = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(14513, "10003");
            confirmText = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString(14513, "10004");
        }
        // All connections are closed before the dialog opens, and any open box is closed first so
        // this one is not stacked under an older one.
        Singleton<NetController>.GetInstance().CloseAll();
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(disconnectReason, OnDisconnectAlert, confirmText, confirmText2, true);
    }

    /// <summary>
    /// Callback for the disconnect dialog: true goes to ZhuXiaoHandler(true), false to
    /// DoQuitGameHandler, so every answer leaves the current session.
    /// </summary>
    public void OnDisconnectAlert(bool ret)
    {
        if (ret)
        {
            MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(true);
        }
        else
        {
            MonoSingleton<VersionManager>.GetInstance().DoQuitGameHandler(null);
        }
    }

    /// <summary>
    /// On success the completed quest is added through TaskManager, and the returned TaskData is
    /// broadcast with false as the second argument; any other result is dropped silently.
    /// </summary>
    private void OnQuestComleted(object Sender, EventArgs Pack)
    {
        // The new instance is replaced on the next line by the deserialized message.
        msg_g2c_quest_completed message = new msg_g2c_quest_completed();
        message = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_completed>();

        if (message.result != msg_g2c_quest_completed.status.err_no)
        {
            return;
        }

        TaskData _td = Singleton<TaskManager>.GetInstance().AddTask(message.completed);
        Messenger.Broadcast(TaskEvent.TASK_UPDATA_DATA, _td, false);
    }

    /// <summary>
    /// Updates the seven-day progress: the done count first, then the completed target data, and
    /// then the red-point change event.
    /// </summary>
    private void OnSevenDsysComleted(object Sender, EventArgs Pack)
    {
        msg_g2c_new_task_completed message = new msg_g2c_new_task_completed();
        message = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_new_task_completed>();

        if (message.result != msg_g2c_new_task_completed.status.err_no)
        {
            return;
        }

        Singleton<SevenDaysManager>.GetInstance().SetDoneNum((int)message.done_n);
        Singleton<SevenDaysManager>.GetInstance().SetNewtargetData(message.completed);
        Messenger.Broadcast(Events.RED_SEVENT_DAYS_CHANGE);
    }

    /// <summary>
    /// Result of a client request to finish a trap or totem upgrade.
    /// </summary>
    private void OnTrapTotemLevelUpComplete(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_lvup_com message = new msg_g2c_trap_totem_lvup_com();
        message = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_lvup_com>();

        // Server time is synced before the result is checked, so even a failed reply corrects the
        // clock used by the retry timer below.
        Singleton<ServerTimer>.GetInstance().UpdateTime(message.server_timestamps);

        if (message.result == msg_g2c_trap_totem_lvup_com.status.err_no)
        {
            UITechupgradeCanvas.TrapTotemLevelUpComplete((int)message.id);
            Singleton<PlayerManager>.GetInstance().SetMoney(message.money, FirebaseAnalytics.Param.trap_totem_lvup, (int)message.id);
            Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)message.user_level);
        }
        else if (message.result == msg_g2c_trap_totem_lvup_com.status.err_time_not_arrive)
        {
            // Traps are checked first. When the id is a trap whose LevelUPTime is 0, nothing is
            // scheduled and totems are not looked at.
            if (Singleton<PlayerData>.GetInstance().GetMyAllPitfall().ContainsKey((int)message.id))
            {
                // A LevelUPTime of 0 means no upgrade is running for that item, so no retry is
                // queued.
                if (Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)message.id].LevelUPTime > 0)
                {
                    TrapTotemLevelUPTimeTask ttLevelUPTimeTask = new TrapTotemLevelUPTimeTask(Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)message.id].NeedTimeForLevelUP, Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)message.id].LevelUPTime, (int)message.id);
                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(ttLevelUPTimeTask);
                }
            }
            else
            {
                if (Singleton<PlayerData>.GetInstance().GetMyAllTotem().ContainsKey((int)message.id))
                {
                    if (Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)message.id].LevelUPTime > 0)
                    {
                        TrapTotemLevelUPTimeTask ttLevelUPTimeTask = new TrapTotemLevelUPTimeTask(Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)message.id].NeedTimeForLevelUP, Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)message.id].LevelUPTime, (int)message.id);
                        MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(ttLevelUPTimeTask);
                    }
                }
            }
        }
    }



    /// <summary>
    /// A new friend request is stored under the sender's guid. A guid already in the request
    /// dictionary is left as it is and its event is not fired again.
    /// </summary>
    private void OnFriendReqAddPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_req_add_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_req_add_push>();

        if (message.result == msg_g2c_friend_req_add_push.status.err_no)
        {
            FriendData data = new FriendData();
            data.InitFriendDataFromServer(message.data, FriendState.Request);
            Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetRequestFrdDic();
            if (!friendsDic.ContainsKey(data.guid))
            {
                friendsDic[data.guid] = data;
                Messenger.Broadcast<ulong>(FriendEvent.FRIEND_REQ_ADD_PUSH_COME, data.guid);
            }
        }

        // Fired for every push, including failed ones and duplicates, so the friend-request red
        // point is recomputed each time.
        Messenger.Broadcast(Events.RED_POINT_FRD_REQ_CHANGE);
    }
    /// <summary>
    /// An accepted request adds the other player to the friends dictionary with state Friend. The
    /// request dictionary is not touched here.
    /// </summary>
    private void OnFriendDealReqPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_deal_req_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_deal_req_push>();
        if (message.result == msg_g2c_friend_deal_req_push.status.err_no)
        {
            FriendData data = new FriendData();
            Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetFriendsDic();
            data.InitFriendDataFromServer(message.data, FriendState.Friend);
            if (!friendsDic.ContainsKey(data.guid))
            {
                friendsDic[data.guid] = data;
                Messenger.Broadcast<ulong>(FriendEvent.FRIEND_DEAL_REQ_PUSH_COME, data.guid);
            }
        }
    }
    /// <summary>
    /// The other player removed this user. Stored chats are cleared before the entry is dropped,
    /// because after Remove the FriendData can no longer be reached through the dictionary.
    /// </summary>
    private void OnFriendDeletePushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_delete_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_delete_push>();
        if (message.result == msg_g2c_friend_delete_push.status.err_no)
        {
            Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetFriendsDic();
            if (friendsDic.ContainsKey(message.tar_guid))
            {
                friendsDic[message.tar_guid].CleanAllChats();
                friendsDic.Remove(message.tar_guid);
                Messenger.Broadcast<ulong>(FriendEvent.FRIEND_DELETE_ME_PUSH_COME, message.tar_guid);
            }
        }
    }
    /// <summary>
    /// Chat pushes take two paths. A batch of two or more messages is added in memory, then every
    /// friend's chats are sorted and saved. A single message is saved on its own with
    /// SaveOneChatToLocal. An empty list changes nothing.
    /// </summary>
    private void OnFriendSendChatPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_chat_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_chat_push>();
        Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetFriendsDic();
        if (message.result == msg_g2c_friend_chat_push.status.err_no)
        {
            if (message.chat_msg.Count > 1)
            {
                foreach (var chat in message.chat_msg)
                {
                    // Messages from guids that are not current friends are skipped.
                    if (friendsDic.ContainsKey(chat.guid))
                    {
                        FrdChatData _chatData = new FrdChatData();
                        // The local chat ID is cut from the decimal string of the server time:
                        // Substring(3, 9) keeps 9 digits starting at the fourth. For example,
                        // 1234567890123 gives "456789012", which is 456789012. The string needs at
                        // least 12 digits or Substring throws, and messages handled in the same
                        // server tick get the same ID.
                        ulong _ID = Singleton<ServerTimer>.GetInstance().GetServerTime();
                        _ID = ulong.Parse(_ID.ToString().Substring(3, 9));
                        _chatData.ID = _ID;
                        _chatData.ChatState = FrdChatState.Success;
                        _chatData.speekFrom = FrdChatFrom.Friend;
                        _chatData.sentence = chat.chat_msg;
                        _chatData.speekTime = chat.send_tm;
                        friendsDic[chat.guid].AddAChat(_chatData);
                        friendsDic[chat.guid].ifHaveNotReadChat = true;
                        Messenger.Broadcast<ulong, FrdChatData>(FriendEvent.FRIEND_SEND_CHAT_PUSH_COME, chat.guid, _chatData);
                    }
                }

                // Saving happens once after the loop rather than per message. Every friend is
                // re-sorted and saved, not only those who sent something in this batch.
                foreach (var item in friendsDic)
                {
                    item.Value.SortAllChats();
                    item.Value.SaveAllChatsToLocal();
                }
            }
            else if (message.chat_msg.Count == 1)
            {
                // Same steps as one pass of the batch loop, but it saves just this chat instead of
                // re-sorting and saving every friend.
                if (friendsDic.ContainsKey(message.chat_msg[0].guid))
                {
                    FrdChatData _chatData = new FrdChatData();
                    ulong _ID = Singleton<ServerTimer>.GetInstance().GetServerTime();
                    _ID = ulong.Parse(_ID.ToString().Substring(3, 9));
                    _chatData.ID = _ID;
                    _chatData.ChatState = FrdChatState.Success;
                    _chatData.speekFrom = FrdChatFrom.Friend;
                    _chatData.sentence = message.chat_msg[0].chat_msg;
                    _chatData.speekTime = message.chat_msg[0].send_tm;
                    friendsDic[message.chat_msg[0].guid].AddAChat(_chatData);
                    friendsDic[message.chat_msg[0].guid].SaveOneChatToLocal(_chatData);
                    friendsDic[message.chat_msg[0].guid].ifHaveNotReadChat = true;
                    Messenger.Broadcast<ulong, FrdChatData>(FriendEvent.FRIEND_SEND_CHAT_PUSH_COME, message.chat_msg[0].guid, _chatData);
                }
            }
        }
        Messenger.Broadcast(Events.RED_POINT_FRD_REQ_CHANGE);
    }
    /// <summary>
    /// recv_times is stored even when the sender is not in the friends dictionary. The power amount
    /// is applied only for a known friend, and the event is broadcast for any successful push.
    /// </summary>
    private void OnFriendSendPowerPushCome(object sender, EventArgs pk)
    {
        msg_g2c_friend_send_power_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_send_power_push>();
        if (message.result == msg_g2c_friend_send_power_push.status.err_no)
        {
            Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetFriendsDic();
            Singleton<FriendsManager>.GetInstance().HaveGiveMePowerNum = (int)message.recv_times;
            if (friendsDic.ContainsKey(message.tar_guid))
            {
                friendsDic[message.tar_guid].ifGiveMePower = true;
                Singleton<PlayerManager>.GetInstance().SetMoney(SourceType.POWER, message.power, "Friend");
            }
            Messenger.Broadcast<ulong>(FriendEvent.FRIEND_SEND_POWER_PUSH_COME, message.tar_guid);
        }
    }
    /// <summary>
    /// Overwrites the cached profile fields of a known friend in place with the pushed data;
    /// unknown guids are ignored. The guid assignment writes back the same value used as the key,
    /// so the dictionary stays consistent.
    /// </summary>
    private void OnFriendDataChange(object sender, EventArgs pk)
    {
        msg_g2c_friend_update_info_push message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_update_info_push>();
        if (message.result == msg_g2c_friend_update_info_push.status.err_no)
        {
            Dictionary<ulong, FriendData> friendsDic = Singleton<FriendsManager>.GetInstance().GetFriendsDic();
            if (friendsDic.ContainsKey(message.data.guid))
            {
                friendsDic[message.data.guid].guid = message.data.guid;
                friendsDic[message.data.guid].name = message.data.name;
                friendsDic[message.data.guid].headID = (int)message.data.photo_id;
                friendsDic[message.data.guid].unionID = message.data.partyid;
                friendsDic[message.data.guid].level = (int)message.data.user_lv;
                friendsDic[message.data.guid].unionName = message.data.party_name;
                friendsDic[message.data.guid].honorNum = (int)message.data.cup_num;
                friendsDic[message.data.guid].unionFlagID = message.data.party_ph;
                friendsDic[message.data.guid].ifGiveMePower = message.data.is_recv;
                friendsDic[message.data.guid].ifIGivePower = message.data.is_send;
                Messenger.Broadcast<ulong>(FriendEvent.FRIEND_FRD_DATA_CHANGE_PUSH, message.data.guid);
            }
        }
    }


    /// <summary>
    /// The server confirms that a resource building upgrade has finished.
    /// </summary>
    public void OnRsBuildingSlowUpLevelDone(object sender, EventArgs pk)
    {
        NetProto.msg_g2c_map_res_levelup_completed message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_map_res_levelup_completed>();

        if (message.result == msg_g2c_map_res_levelup_completed.status.err_no)
        {
            // The order matters: the pushed info first replaces the map point, then the cached
            // building is re-read from it, then the whole cache is rebuilt from map data. A
            // rebuild done before SendMapData would still see the old levelTM.
            Singleton<ResourceBuildingManager>.GetInstance().SendMapData(message.res_info);
            Singleton<ResourceBuildingManager>.GetInstance().ReSetResourceBuildingData(message.res_info);
            //处理升级队列
            Singleton<ResourceBuildingManager>.GetInstance().ReGetResourceBuildingData();
            Singleton<PlayerManager>.GetInstance().SetMoney(message.money, FirebaseAnalytics.Param.map_res_lvup, (int)message.pos);
            Singleton<PlayerManager>.GetInstance().SetMoneyMax(message.money_bound);
            Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)message.user_level);
            // GetResourceUpLevelQueue rebuilds the queue before returning it, so this Clear
            // empties whatever the rebuild put back.
            Singleton<ResourceBuildingManager>.GetInstance().GetResourceUpLevelQueue().Clear();
            Messenger.Broadcast(RsBuildingEvent.RSBUILDING_UPLEVEL_TIME_OVER, message.res_info.pos);
            Messenger.Broadcast("ShowTipChange");
        }
        else
        {
            print("Fuck sadgsdag");
        }

        // The main-queue refresh is broadcast whether or not the upgrade succeeded.
        Messenger.Broadcast<MainQueueType>(Events.MAIN_QUEUE, MainQueueType.INTERIOR_QUEUE);
    }


    /// <summary>
    /// Maps the server's deadline_status onto two cached fields. 0 gives status 0 and begin time 0.
    /// 1 gives status 0 and begin time 1. Any larger value gives status 2 and stores the value
    /// itself as begin time, so 5 becomes status 2 and begin time 5.
    /// </summary>
    private void OnDeadLineRewardLoad(object sender, EventArgs pk)
    {
        msg_g2c_deadline_reward_load message = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_deadline_reward_load>();

        if (message.result == msg_g2c_deadline_reward_load.status.err_no)
        {
            //缓存到本地上
            if (message.deadline_status == 0)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 0;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = 0;
            }
            if (message.deadline_status == 1)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 0;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = 1;
            }
            if (message.deadline_status > 1)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 2;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = message.deadline_status;
            }
            Messenger.Broadcast(Events.Save_Dragon_Change);
        }
    }


    /// <summary>
    /// Nothing to release: handlers are removed in OnDestroy.
    /// </summary>
    public override void OnUninitSingleton()
    {

    }
}
