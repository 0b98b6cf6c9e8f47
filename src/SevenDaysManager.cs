/*
 * A singleton that, on first construction, loads every row of the new-target and progress tables
 * into two dictionaries keyed by id. Server state then arrives through the setters. Target entries
 * take their type and step counts from msg_NewTask messages, while progress entries are marked 3
 * by id. The done count feeds the completion percentage that ProgressData.Type compares against.
 * The counting methods scan these dictionaries to total the entries of type 2.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using Common.Utils;

public class SevenDaysManager : Singleton<SevenDaysManager>
{
    public Dictionary<int, NewtargetData> mInfoDic = new Dictionary<int, NewtargetData>();
    public Dictionary<int,ProgressData> mProgressDic = new Dictionary<int, ProgressData>();
    public int mDone ;
    public int mDay;
    public int remain_tm;

    public SevenDaysManager()
    {
        TableInfo info = TableDataManager.GetInstance ().newtargetTable;
        List<int> idAry = info.GetIDList();
        for (int i = 0; i < idAry.Count; i++)
        {
            NewtargetData data = new NewtargetData();
            data.Init(idAry[i]);
            // Because this is an indexer assignment, a repeated id keeps the last data built.
            mInfoDic[idAry[i]] = data;
        }
        TableInfo Pinfo = TableDataManager.GetInstance().newprogressTable;
        List<int> pAry  = Pinfo.GetIDList();
        for (int i = 0; i < pAry.Count; i++)
        {
            ProgressData data = new ProgressData();
            data.Init(pAry[i]);
            mProgressDic[pAry[i]] = data;
        }
    }
    public NewtargetData GetListById(int id)
    {
        if (mInfoDic.ContainsKey(id))
        {
            return mInfoDic[id];
        }
        return null;
    }

    public Dictionary<int, NewtargetData> GetDic()
    {
        return mInfoDic;
    }

    public Dictionary<int, ProgressData> GetProDic()
    {
        return mProgressDic;
    }

    public int GetInfoCount()
    { 
        return mInfoDic.Count ;
    }

    public void SetDoneNum(int done)
    {
        mDone = done;
    }
    public int GetDoneNum()
    {
        return mDone;
    }

    public int GetComoletionNum()
    {
        // Integer percentage of done targets over all targets: 7 done of 28 gives 70000/2800 = 25.
        // The target table must not be empty, or the division throws.
        return (mDone * 10000)/(GetInfoCount() * 100);
    }
    public int GetNowDays()
    {
        return mDay;
    }
    public void SetNowDays(int days)
    {
        mDay = days;
    }

    public int GetCanGetNumByDay(int day)
    {
        int count = 0;
        foreach (var item in mInfoDic)
        {
            if (item.Value.days == day)
            {
                if (item.Value.type == 2)
                    count++;
            }
        }
        return count;
    }
    public int GetAllCanGetNum()
    {
        int count = 0;
        foreach (var item in mInfoDic)
        {
            if (item.Value.type == 2)
                count++;
        }
        return count;
    }

    public int GetAllCanGetBoxNum()
    {
        int count = 0;
        foreach (var item in mProgressDic)
        {
            // Uses the computed Type, so an entry reaches 2 when completion passes its threshold,
            // not only through server data.
            if (item.Value.Type == 2)
                count++;
        }
        return count;
    }

    public void SetNewtargetData(List<NetProto.msg_NewTask> msg )
    {
        for (int i = 0; i < msg.Count ;i++ )
        {
            int id = (int)msg[i].data_id;
          
            // Ids missing from the table are ignored.
            if ( mInfoDic.ContainsKey(id))
            {
                mInfoDic[id].type = (int)msg[i].state ;
                mInfoDic[id].curr_step = (int)msg[i].curr_step;
                mInfoDic[id].total_step = (int)msg[i].total_step;
            }
        }
    }

    public void SetNewtargetData(NetProto.msg_NewTask msg)
    {
        int id = (int)msg.data_id;
        if (mInfoDic.ContainsKey(id))
        {
            mInfoDic[id].type = (int)msg.state;
            mInfoDic[id].curr_step = (int)msg.curr_step;
            mInfoDic[id].total_step = (int)msg.total_step;
        }
       
    }

    public void SetNewProGressData(List<uint> msg)
    {
        for (int i = 0; i < msg.Count; i++)
        {
            int id = (int)msg[i];
            if (mProgressDic.ContainsKey(id))
            {
                // Marks each listed progress id as 3, which the Type getter then returns
                // regardless of completion.
                mProgressDic[id].Type = 3;
            }
        }
    }

    public void SetLastTime(int time)
    {
        remain_tm = time;
    }

    public int GetLastTime()
    {
        return remain_tm;
    }
    public int GetFristShowDays()
    {
        // Starts at mDay and takes the days of a type-2 entry earlier than mDay. With several such
        // entries, the last one met in enumeration order wins. The result is capped at 5.
        int days= mDay;
        foreach (var item in mInfoDic)
        {
            if (item.Value.type == 2)
            {
                if (item.Value.days < mDay)
                    days = item.Value.days;
            }
        }



        return Mathf.Min(5, days);
    }

}
