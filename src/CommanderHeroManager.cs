/*
 * Keeps the client-side roster of captains. The constructor derives base captain ids from the
 * captain table, and each later load builds or updates one CommanderHeroData per base id, in table
 * order. A captain data id holds the base id above its last two digits and a level in those two
 * digits, so lookups divide by 100 and level checks take the remainder. Server messages rebuild
 * the list, patch single entries or revive dead captains. CaptainReliveTimeTask waits out a death
 * timer and asks the server to finish the revival, and the reply comes back to
 * OnGGetCaptainReliveBack. The newbie guide can swap the list for table-driven fake captains and
 * later reload the real ones from the server.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class CommanderHeroManager : Singleton<CommanderHeroManager>
{
    /// <summary>
    /// Raw ids from the captain table, in the order the table returns them; each id divided by 100
    /// gives its base captain id.
    /// </summary>
    public List<int> IDlist;
    private List<int> TotalCaptainIDList;  //小于9000才是可显示的将领ID，大于9000的都是用来在战报中占位的角色

    /// <summary>
    /// After a server load this holds one entry per base captain id, owned or not; SetGuideFaleData
    /// replaces it with guide rows.
    /// </summary>
    private List<CommanderHeroData> mCommandersList = new List<CommanderHeroData>();
    public CommanderHeroManager()
    {
		TableInfo captainTableInfo = TableDataManager.GetInstance().captainTable;
        IDlist = captainTableInfo.GetIDList();
		TotalCaptainIDList = new List<int>();
		// Integer division strips the two-digit level, so table ids 10301 and 10302 both give 103.
		// Contains keeps one base id per captain, and its first appearance decides its position.
		for (int i = 0,iMax = IDlist.Count;i < iMax; i++)
		{
			int tempTotalCaptainID = IDlist[i]/100;
			if (!TotalCaptainIDList.Contains(tempTotalCaptainID) && tempTotalCaptainID < 9000)
				TotalCaptainIDList.Add(tempTotalCaptainID);
		}

        // Registered for the manager's whole life, because a revival reply can arrive any time
        // after a CaptainReliveTimeTask has sent its request.
        NetMsgQueue.AddHandler((int)NETWORK_EVENT.PKT_G2C_CAPTAIN_RECOVER_COMPLETE, OnGGetCaptainReliveBack);
    }

    internal readonly int MaxLevel = 20;

    /// <summary>
    /// Handles the server's answer to a revival request; a nonzero result leaves the captain dead
    /// and sends no broadcasts.
    /// </summary>
    public void OnGGetCaptainReliveBack(object sender, System.EventArgs pk)
    {
        NetProto.msg_g2c_captain_recover_complete msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_captain_recover_complete>();
        if (msg.result == 0)
        {
            // The reply's dataid may carry any level, since the lookup compares only the base id.
            CommanderHeroData curCaptain = GetSpecialCaptainByDataId((int)msg.dataid);
            curCaptain.ifAlive = true;  //站在这里的时候必须要是死亡状态，因为活着的时候不会出现定时器相关的行为
            curCaptain.diedTime = 0;
            Messenger.Broadcast<int>("CAPTAIN_RELIVE_COMPETE", (int)msg.dataid);
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
    }

    public int GetTotalCaptainIDListCount()
	{
		return TotalCaptainIDList.Count;
	}

    /// <summary>
    /// Returns the last entry flagged ifBattle, or null; GetIsBattleCommander returns the first, so
    /// the two differ only when several entries are flagged.
    /// </summary>
    public CommanderHeroData GetCurBattleCommander()
    {
        CommanderHeroData commander = null;
        foreach (CommanderHeroData i in mCommandersList)
        {
            if (i.ifBattle)
                commander = i;
        }
        return commander;
    }

    public List<CommanderHeroData> GetCommandersLists()
    {
        return mCommandersList;

    }

    public void SetCommanderDataEmpty()
    {
    }
    
    public override void OnUninitSingleton()
    {
    }

    public CommanderHeroData GetIsBattleCommander()
    {
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            if (mCommandersList[i].ifBattle)
            {
                return mCommandersList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Rebuilds the list from a full server load: each base id from the table gets an entry, and
    /// owned captains are filled from the matching server record.
    /// </summary>
    public void GetCaptainDatasFromServer(NetProto.msg_g2c_captain_load msgG2CCaptain)
    {
        if (mCommandersList != null)
        {
            mCommandersList.Clear();
        }
		
		int captainTotalCount = TotalCaptainIDList.Count;
		int capSevCount = msgG2CCaptain.captain_array.Count;
		
		//把从表中收获的数据添加进去
		for (int i = 0; i < captainTotalCount; i++)
		{
			int tempCaptainID = TotalCaptainIDList[i];
            CommanderHeroData captain = new CommanderHeroData();
			captain.ifHave = false;
            //比对检查是否有对应武将
			NetProto.msg_Captain capSev = null;
            // Compares base ids without breaking, so if the server sends two records for the same
            // captain, the later one wins.
            for (int j = 0; j < capSevCount; j++)
            {
                int tempSevCaptainID = (int)msgG2CCaptain.captain_array[j].dataid / 100;
                if (tempSevCaptainID == tempCaptainID)
                {
                    captain.ifHave = true;
                    capSev = msgG2CCaptain.captain_array[j];
                }
            }
			if (captain.ifHave)
			{
				// The list index i becomes the entry's id, which AddCaptainDatasFromServer and
				// RefreshBattleCommanderInfo pass back in when they reinitialise an entry.
				captain.InitById(i, (int)capSev.dataid);
                // A zero recover_tm means alive; a nonzero value means dead and is passed to the
                // relive task as its begin time.
                captain.ifAlive = (capSev.recover_tm == 0);
                captain.diedTime = (long)capSev.recover_tm;
                captain.curSkill = (int)capSev.skill_step;
                captain.curExp = (int)capSev.exp;
                captain.ifBattle = (capSev.state == 1);

                // Each dead captain gets a relive task of RecoverTime queued on TimeTaskManager;
                // its Excute sends the revival request.
                if (captain.diedTime != 0)
                {
                    CaptainReliveTimeTask task = new CaptainReliveTimeTask(captain.RecoverTime, (ulong)captain.diedTime, captain.heroID);
                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(task);
                }
			}
			else
			{
				// Unowned captains are built at level 1: base id 103 becomes data id 10301, not
				// alive and not in battle.
				captain.InitById(i, tempCaptainID * 100 + 1);
				captain.ifAlive = false;
                captain.diedTime = 0;
                captain.curSkill = 1;
                captain.curExp = 0;
                captain.ifBattle = false;
			}
            mCommandersList.Add(captain);
        }
    }

    /// <summary>
    /// Applies newly gained captains to existing entries in place. It adds no entries, so the list
    /// must already hold each base id from an earlier full load.
    /// </summary>
    public void AddCaptainDatasFromServer(List<NetProto.msg_Captain> captain_array, string reason)
    {
        if (mCommandersList != null)
        {
            int count = captain_array.Count;
            //比对检查是否有对应武将
            for (int j = 0; j < count; j++)
            {
                // Matched by base id, so a record at any level finds the entry built for that
                // captain.
                CommanderHeroData captain = GetSpecialCaptainByDataId((int)captain_array[j].dataid);
                captain.InitById(captain.id, (int)captain_array[j].dataid);
                captain.ifHave = true;
                captain.ifAlive = (captain_array[j].recover_tm == 0);
                captain.diedTime = (long)captain_array[j].recover_tm;
                captain.curSkill = (int)captain_array[j].skill_step;
                captain.curExp = (int)captain_array[j].exp;
                captain.ifBattle = (captain_array[j].state == 1);
                CaptainReliveTimeTask task;
                // As in the full load, a dead record queues a relive task.
                if (captain.diedTime != 0)
                {
                    task = new CaptainReliveTimeTask(captain.RecoverTime, (ulong)captain.diedTime, captain.heroID);
                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(task);
                }
                //各种原因导致以获得武将统计
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic[FirebaseAnalytics.Param.DATA_ID] = captain.heroID.ToString();
                dic[FirebaseAnalytics.Param.REASON] = reason;
                // Logs one analytics event per captain, tagged with the caller's reason. The
                // broadcasts wait until the loop ends, so listeners see the whole batch.
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.DRAGONS_GET, LitJson.JsonMapper.ToJson(dic));
            }
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
            Messenger.Broadcast("CAPTAIN_GET_NEW_CAPTAIN");
        }   
    }

    /// <summary>
    /// Linear scan matching on dataid / 100, so 10307 finds the entry whose heroID is 10301.
    /// Returns the last match, or null when nothing matches.
    /// </summary>
    public CommanderHeroData GetSpecialCaptainByDataId(int dataid)
    {
        CommanderHeroData result = null;
        foreach (CommanderHeroData items in mCommandersList)
        {
            if ((items.heroID / 100) == (dataid / 100))
            {
                result = items;
            }
        }
        return result;
    }

    /// <summary>
    /// Applies a server update for one captain, whether or not it is in battle, and leaves ifHave
    /// and ifBattle as they were.
    /// </summary>
    public void RefreshBattleCommanderInfo(NetProto.msg_Captain commander)
    {
        CommanderHeroData battleCommander = GetSpecialCaptainByDataId((int)commander.dataid);
        NetProto.msg_Captain captain = commander;
        if (battleCommander != null)
        {
            // The last two digits are the level. With stored 10304 and incoming 10305 they differ,
            // so a level-up event with level 5 is logged before the entry takes the new id.
            if(battleCommander.heroID%100 != commander.dataid%100)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data[FirebaseAnalytics.Param.DATA_ID] = battleCommander.heroID.ToString();
                data[FirebaseAnalytics.Param.LEVEL] = (commander.dataid%100).ToString();
                data[FirebaseAnalytics.Param.UNIX_TIME] = Util.GetTimeStamp();
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.DRAGONS_LVUP, LitJson.JsonMapper.ToJson(data));
            }
            battleCommander.InitById(battleCommander.id, (int)captain.dataid);
            battleCommander.ifAlive = (captain.recover_tm == 0);
            battleCommander.diedTime = (long)captain.recover_tm;
            battleCommander.curSkill = (int)captain.skill_step;
            battleCommander.curExp = (int)captain.exp;

            CaptainReliveTimeTask task;
            if (battleCommander.diedTime != 0)
            {
                task = new CaptainReliveTimeTask(battleCommander.RecoverTime, (ulong)battleCommander.diedTime, battleCommander.heroID);
                MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(task);
            }
        }
        //同步通知等级和等级都有改变都有可能引起战报比例发生变化
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    /// <summary>
    /// Marks purchased captains as owned, alive and at skill step 1; entries already owned are left
    /// untouched. InitById isn't called, so heroID keeps its current value.
    /// </summary>
    public void UnlockCommander(List<uint> commanders)
    {
        for (int i = 0; i < commanders.Count; i++)
        {
            CommanderHeroData commander = GetSpecialCaptainByDataId((int)commanders[i]);
            if(!commander.ifHave)
            {
                commander.ifHave = true;
                commander.diedTime = 0;
                commander.ifAlive = true;
                commander.curSkill = 1;
                commander.curExp = 0;
                commander.ifBattle = false;
                //各种原因导致以获得武将统计
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic[FirebaseAnalytics.Param.DATA_ID] = commander.heroID.ToString();
                dic[FirebaseAnalytics.Param.REASON] = FirebaseAnalytics.Param.captain_buy;
                SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.DRAGONS_GET, LitJson.JsonMapper.ToJson(dic));
            }
        }

        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        Messenger.Broadcast("CAPTAIN_GET_NEW_CAPTAIN");
    }


    /// <summary>
    /// v should be the base id, because GetNewGetCaptain and HaveShow read the same guid#baseId
    /// key; writing 1 marks that captain as seen.
    /// </summary>
    public void SetCommanderRead(int v)
    {
        PlayerPrefs.SetInt(string.Format("{0}#{1}", PlayerManager.GetInstance().guid, v), 1);
    }

    /// <summary>
    /// Returns the first owned captain, in list order, whose seen flag was never written, so the
    /// read falls back to 0.
    /// </summary>
    public CommanderHeroData GetNewGetCaptain()
    {
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            int reading = PlayerPrefs.GetInt(string.Format("{0}#{1}", PlayerManager.GetInstance().guid, mCommandersList[i].heroID/100), 0);	//0代表新领悟 1代表已查看但仍然是新武将，目前哪里的新武将说法就是没入选的　２代表老武将
            if (reading == 0 && mCommandersList[i].ifHave == true)
            {
                return mCommandersList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when any entry's stored flag equals 1, owned or not; flag itself stays false.
    /// </summary>
    public bool HaveShow()
    {
        bool flag = false;
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            int reading = PlayerPrefs.GetInt(string.Format("{0}#{1}", PlayerManager.GetInstance().guid, mCommandersList[i].heroID / 100), 0);	//0代表新领悟 1代表已查看但仍然是新武将，目前哪里的新武将说法就是没入选的　２代表老武将
            if (reading == 1)
            {
                return true;
            }
        }
        return flag;
    }

    //新手引导夺宝区所需要的数据
    public bool ifGuideFaleData = false;
    /// <summary>
    /// Discards the real roster and fills it with guide-table rows whose type column is 3, each
    /// owned, alive, in battle and at skill step 2.
    /// </summary>
    public void SetGuideFaleData()
    {
        ifGuideFaleData = true;
        TableInfo tableInfo = TableDataManager.GetInstance().userguidefaledata;
        List<int> idList = tableInfo.GetIDList();
        int myBattleState = 3;
        mCommandersList.Clear();
        for(int i = 0; i < idList.Count; i++)
        {
            int battleState = tableInfo.GetInt(idList[i], "type");
          
            if(battleState == myBattleState  )
            {
                CommanderHeroData captain = new CommanderHeroData();
                captain.ifHave = true;
                int dataId = tableInfo.GetInt(idList[i], "dataid");
                // id is the guide-table row index, so rows skipped by the type filter leave gaps
                // in the ids.
                captain.InitById(i, dataId);
                captain.ifAlive = true;
                captain.diedTime = 0;
                captain.curSkill = 2;
                captain.curExp = 0;
                captain.ifBattle = true;
                mCommandersList.Add(captain);
            }        	
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    /// <summary>
    /// Ends guide mode and asks the server for the real roster. The handler is registered before
    /// the request is sent, so the reply cannot arrive with no handler.
    /// </summary>
    public void CleanGuideFaleData()
    {
        ifGuideFaleData = false;
        NetMsgQueue.AddHandler((int)NETWORK_EVENT.PKT_G2C_CAPTAIN_LOAD, OnGGetCaptains);
        NetProto.msg_c2g_captain_load msgC2GCaptain = new NetProto.msg_c2g_captain_load();
        msgC2GCaptain.guid = PlayerManager.GetInstance().guid;
        NetController.Send<NetProto.msg_c2g_captain_load>((int)NETWORK_EVENT.PKT_C2G_CAPTAIN_LOAD,msgC2GCaptain);//获得玩家拥有的统帅
    }

    private void OnGGetCaptains(object sender, System.EventArgs Pack)
    {
        // Removes itself first, making this a one-shot handler for each CleanGuideFaleData call.
        NetMsgQueue.RemoveHandler((int)NETWORK_EVENT.PKT_G2C_CAPTAIN_LOAD, OnGGetCaptains);
        NetProto.msg_g2c_captain_load msgG2C = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_captain_load>();
        GetCaptainDatasFromServer(msgG2C);
    }
}






//time task class

public class CaptainReliveTimeTask : TimeTask
{
    /// <summary>
    /// Holds the captain's full data id; the lookup uses only its base part.
    /// </summary>
    int mCaptainDataID;
    public CaptainReliveTimeTask(int taskDuration, ulong taskBeginTime, int id) :
        base(taskDuration, taskBeginTime)
    {
        mCaptainDataID = id;
    }

    /// <summary>
    /// Runs when the countdown ends. A missing or already revived captain sends nothing, so extra
    /// tasks queued for the same captain do nothing once the revival has been applied.
    /// </summary>
    public override void Excute()
    {
        //统帅复活
        CommanderHeroData tempCom = CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(mCaptainDataID);
        if (tempCom == null || tempCom.ifAlive == true)
            return;
        NetProto.msg_c2g_captain_recover_complete msgCReliveTime = new NetProto.msg_c2g_captain_recover_complete();
        msgCReliveTime.guid = PlayerManager.GetInstance().guid;
        msgCReliveTime.dataid = (uint)mCaptainDataID;
        NetController.Send<NetProto.msg_c2g_captain_recover_complete>((int)NETWORK_EVENT.PKT_C2G_CAPTAIN_RECOVER_COMPLETE, msgCReliveTime);
    }
}
