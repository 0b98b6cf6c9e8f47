/*
 * Keeps the world chat history newest first and capped at WorldChatNumLimit entries. Own messages
 * are built from PlayerManager with ChatFrom 0, and server messages are copied with ChatFrom 1.
 * The oldest entries are trimmed from the tail.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Utils;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldChatsManager : Singleton<WorldChatsManager>
{
    public readonly int WorldChatNumLimit = 100;
    private List<WordChatData> chatsList = new List<WordChatData>();
    public void AddMyChatToList(string _chatMsg)
    {
        WordChatData newMsg = new WordChatData();
        newMsg.msg = _chatMsg;
        newMsg.send_tm = ServerTimer.GetInstance().GetServerTime();
        newMsg.photo = (uint)PlayerManager.GetInstance().PhotoID;
        newMsg.name = PlayerManager.GetInstance().Name;
        newMsg.ChatFrom = 0;
        newMsg.lv = (uint)PlayerManager.GetInstance().GetPlayerLevel();
        newMsg.guid = PlayerManager.GetInstance().guid;
        // The new message goes to the front. Since at most one entry is added per call, removing
        // one from the tail keeps the count at 100.
        chatsList.Insert(0, newMsg);
        if (chatsList.Count > WorldChatNumLimit)
        {
            chatsList.RemoveAt(chatsList.Count - 1);
        }
    }
    public void SerLoadChatsFromSever(List<NetProto.chat_msg> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            WordChatData newMsg = new WordChatData();
            newMsg.msg = data[i].msg;
            // Keeps the upper 32 bits only: a value of 5 * 2^32 + 7 becomes 5.
            newMsg.send_tm = data[i].send_tm >> 32;//需要把低位去掉
            newMsg.photo = data[i].photo;
            newMsg.name = data[i].name;
            newMsg.ChatFrom = 1;
            newMsg.lv=data[i].lv;
            newMsg.guid = data[i].guid;
            // Each server message is inserted at the front, so the last message in data ends up
            // first.
            chatsList.Insert(0, newMsg);
        }
        if (chatsList.Count > WorldChatNumLimit)
        {
            // Example: 98 stored plus 5 new gives 103, so the loop removes the 3 oldest entries
            // from the tail.
            for(int i=chatsList.Count-WorldChatNumLimit;i>0;i--)
            {
                chatsList.RemoveAt(chatsList.Count - 1);
            }
        }
    }

    /// <summary>
    /// Returns the live list, so the next add or trim changes what callers hold.
    /// </summary>
    public List<WordChatData> GetChatDatas()
    {
        return chatsList;
    }
}
public class WordChatData
{
    public ulong guid;
    public string name;
    public uint photo;
    public uint lv;
    public string msg;
    public ulong send_tm;
    public int ChatFrom;
}
