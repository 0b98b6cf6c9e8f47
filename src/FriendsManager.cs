/*
 * Holds the player's friend list and pending friend requests, both keyed by guid. Both maps are
 * refilled from the server's login data and edited as friends are deleted or requests answered.
 * Limits come from shared config rows at construction. FriendData carries each friend's profile
 * and a chat history. That history is kept in memory and mirrored to local storage as one string
 * per friend: records are split by '&', fields by '#', and the sentence is base64-encoded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common.Base;

public class FriendsManager : Singleton <FriendsManager>
{
    private Dictionary<ulong, FriendData> mFriendsDic = new Dictionary<ulong, FriendData>();
    private Dictionary<ulong, FriendData> mRequestFrdDic = new Dictionary<ulong, FriendData>();
    public Dictionary<ulong, FriendData> mMayKnowFrdDic = new Dictionary<ulong, FriendData>();
    public Dictionary<ulong, FriendData> mSearchResult = new Dictionary<ulong, FriendData>();

    public bool isMayKnowDataNew = false;
    private int mReceivePowerTimes;

    public int friendNumLimit = 50;
    public int ChatSizeLimit = 200;
    public int ChatsNumLimit = 100;
    public int GiveMePowerLimit = 20;

    public FriendsManager()
    {
        // int.Parse throws if a config value isn't a plain integer; friendNumLimit is not read
        // from config and stays 50.
        ChatSizeLimit = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100088, "value"));
        ChatsNumLimit = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100087, "value"));
        GiveMePowerLimit = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100096, "value"));
    }

    //登陆时候从服务器拿到的好友数据
    public void GetFriendsLoadDataFromServer(NetProto.msg_g2c_friend_load_info msg)
    {
        // Both maps are cleared first, so each login load fully replaces the previous lists.
        mFriendsDic.Clear();
        mRequestFrdDic.Clear();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
        foreach (NetProto.msg_friend_d frd in msg.list)
        {
            FriendData pNewFriend = new FriendData();
            pNewFriend.InitFriendDataFromServer(frd, FriendState.Friend);
            // A duplicate guid keeps the first record.
            if (!mFriendsDic.ContainsKey(pNewFriend.guid))
            {
                mFriendsDic[pNewFriend.guid] = pNewFriend;
            }
        }
        foreach (NetProto.msg_friend_d frd in msg.req)
        {
            FriendData pNewFriend = new FriendData();
            pNewFriend.InitFriendDataFromServer(frd, FriendState.Request);
            if (!mRequestFrdDic.ContainsKey(pNewFriend.guid))
            {
                mRequestFrdDic[pNewFriend.guid] = pNewFriend;
            }
        }

        mReceivePowerTimes = (int)msg.recv_times;
    }

    public int HaveGiveMePowerNum
    {
        get { return mReceivePowerTimes; }
        set { mReceivePowerTimes = value; }
    }

	public Dictionary<ulong, FriendData> GetFriendsDic()
    {
        return mFriendsDic;
    }

    public Dictionary<ulong, FriendData> GetRequestFrdDic()
    {
        return mRequestFrdDic;
    }

    /// <summary>
    /// Erases the friend's stored chats before removing the entry; an unknown guid does nothing.
    /// </summary>
    public void DeleteFriend(ulong tarGuid)
    {
        if (mFriendsDic.ContainsKey(tarGuid))
        {
            mFriendsDic[tarGuid].CleanAllChats();
            mFriendsDic.Remove(tarGuid);
        }
    }

    /// <summary>
    /// Accepting moves the request into the friends map and sets its state to Friend. If the guid
    /// is already a friend, the existing entry stays and pFrd is not changed. Rejecting only drops
    /// the request.
    /// </summary>
    public void DealRequest(FriendData pFrd,bool ifAgree)
    {
        if (ifAgree == true)
        {           
            if(mRequestFrdDic.ContainsKey(pFrd.guid))
            {
                mRequestFrdDic.Remove(pFrd.guid);
            }

            if (!mFriendsDic.ContainsKey(pFrd.guid))
            {
                mFriendsDic[pFrd.guid] = pFrd;
                pFrd.State = FriendState.Friend;
            }
        }
        if (ifAgree == false)
        {
            if (mRequestFrdDic.ContainsKey(pFrd.guid))
            {
                mRequestFrdDic.Remove(pFrd.guid);
            }
        }

    }

    public bool IfAnyFriendHaveNewChatNotRead()
    {
        bool isHaveNew = false;
        foreach(var pEachFrd in mFriendsDic)
        {
            if(pEachFrd.Value.ifHaveNotReadChat)
            {
                isHaveNew = true;
                break;
            }
        }
        return isHaveNew;
    }
}

/// <summary>
///  好友数据
/// </summary>
public class FriendData
{
    public ulong guid;
    public FriendState State;
    public string name;   
    public int headID;
    public int level;
    public uint unionID;
    public int honorNum;
    public string unionName;
    public uint unionFlagID;
    public bool ifGiveMePower;
    public bool ifIGivePower;
    public bool ifHaveNotReadChat;

    /// <summary>
    /// Resolved through PlayerManager on every read rather than cached.
    /// </summary>
    public string HeadImg
    {
        get { return PlayerManager.GetInstance().GetPhotoIconByID(headID); }
    }
    public string UnionFlag
    {
        get { return PlayerManager.GetInstance().GetFamilyIconByID((int)unionFlagID); }
    }

	private List<FrdChatData> mChats = new List<FrdChatData>();
    public FriendData()
    {
    }

    /// <summary>
    /// Only friends load stored chats; request entries start with an empty chat list.
    /// </summary>
    public void InitFriendDataFromServer(NetProto.msg_friend_d pfrd,FriendState pstate)
    {
        this.guid = pfrd.guid;
        State = pstate;
        name = pfrd.name;
        this.headID = (int)pfrd.photo_id;
        this.unionID = pfrd.partyid;
        this.level = (int)pfrd.user_lv;
        this.unionName = pfrd.party_name;
        this.honorNum = (int)pfrd.cup_num;    
        unionFlagID = pfrd.party_ph;
        ifGiveMePower = pfrd.is_recv;
        ifIGivePower = pfrd.is_send;

        if (State == FriendState.Friend)
            GetChatsFromLocal();
    }

    public List<FrdChatData> GetChats()
    {
        return mChats;
    }

    /// <summary>
    /// Adds to memory only; SaveOneChatToLocal or SaveAllChatsToLocal writes to storage.
    /// </summary>
    public void AddAChat(FrdChatData pChat)
    {
        mChats.Add(pChat);
    }

    /// <summary>
    /// Rebuilds mChats from storage; a missing key gives an empty list.
    /// </summary>
    private void GetChatsFromLocal()
    {
        mChats.Clear();
        string chatsInfo = LocalStorage.GetString(GetLocalKey(), string.Empty);
        if (chatsInfo == string.Empty)
        {
            return; 
        }
        string[] chatArray = chatsInfo.Split('&');
        foreach (string eachChatInfo in chatArray)
        {
            string[] chatAtrr = eachChatInfo.Split('#');
            // A record needs exactly five fields; anything else is logged and skipped. Malformed
            // numbers in a five-field record make Parse throw.
            if (chatAtrr.Length == 5)
            {
                FrdChatData pNewChat = new FrdChatData();
                pNewChat.ID = ulong.Parse(chatAtrr[0]);
                pNewChat.speekFrom = (FrdChatFrom)int.Parse(chatAtrr[1]);
                pNewChat.speekTime = ulong.Parse(chatAtrr[2]);
                pNewChat.ChatState = (FrdChatState)int.Parse(chatAtrr[3]);
                pNewChat.sentence = Util.GetStringFromBase64(chatAtrr[4]);
                mChats.Add(pNewChat);
            }
            else
            {
                Common.Base.GLogger.LogErrInfo("chat", "保存的聊天信息不正确");
            }
        }
    }

    public void SaveOneChatToLocal(FrdChatData pChat)
    {
        string chatsInfo = LocalStorage.GetString(GetLocalKey(), string.Empty);
        string sentence = Util.GetBase64FromString(pChat.sentence);
        // The leading '&' separates this record from what is already stored, so appending never
        // rewrites earlier records.
        string eachChatInfo = string.Format("&{0}#{1}#{2}#{3}#{4}", pChat.ID, (int)pChat.speekFrom, pChat.speekTime.ToString(), (int)pChat.ChatState, sentence);
        string sentenceAll = chatsInfo + eachChatInfo;
        LocalStorage.SetString(GetLocalKey(), sentenceAll);
    }

    public void SaveAllChatsToLocal()
    {
        string chatsInfo = string.Empty;
        for (int i = 0; i < mChats.Count; i++)
        {
            // Only indices above Count - ChatsNumLimit are written: with 120 chats and a limit of
            // 100, k is 20 and indices 21 to 119 are saved. The in-memory list is not trimmed.
            int k = mChats.Count - FriendsManager.GetInstance().ChatsNumLimit;
            if (k < i)
            {

                if (mChats[i].ChatState == FrdChatState.Sending) //保存时如一个消息处于“发送中”状态，默认为”失败“
                {
                    mChats[i].ChatState = FrdChatState.Failed;
                }

                string sentence = Util.GetBase64FromString(mChats[i].sentence);
                string eachChatInfo = string.Format("{0}#{1}#{2}#{3}#{4}", mChats[i].ID, (int)mChats[i].speekFrom, mChats[i].speekTime.ToString(), (int)mChats[i].ChatState, sentence);

                if (chatsInfo != string.Empty) //组成一条以“&”分割的字符串方便存储
                {
                    chatsInfo = chatsInfo + "&" + eachChatInfo;
                }
                else
                {
                    chatsInfo = eachChatInfo;
                }
            }
        }
        LocalStorage.SetString(GetLocalKey(), chatsInfo);
    }

    /// <summary>
    /// One storage key per friend guid keeps each friend's history separate.
    /// </summary>
    private string GetLocalKey()
    {
        return string.Format("FrdChatsKey_{0}", guid); 
    }

    //把自己所有和这个好友相关的聊天本地数据擦掉
    public void CleanAllChats()
    {
        LocalStorage.DeleteKey(GetLocalKey()); 
    }

    //排序聊天
    public void SortAllChats()
    {
        // Reassigns mChats with the result ordered by speekTime.
        mChats = Util.AutoSort<FrdChatData>(mChats, new MemberInfoStringBool[] {new MemberInfoStringBool("speekTime", false) });//排序方式{成员变量名，是否升序排列}
    }
}
