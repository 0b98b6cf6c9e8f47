/*
 * Holds event-log entries in a dictionary keyed by integer id, created empty by the constructor,
 * and exposes the whole map or one entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class EventLogData
{
    public int id;
    public int dataId;
    public string name;
    public int eventtype;
}



public class EventLogManager :Singleton<EventLogManager>
{
    public EventLogManager()
    {
        mEventLogList = new Dictionary<int, EventLogData>();
    }

    public Dictionary<int, EventLogData> GetEventLogs()
    {
        return mEventLogList;
    }

    /// <summary>
    /// Returns null rather than throwing when the id is absent.
    /// </summary>
    public EventLogData GetEventLog(int id)
    {
        if (mEventLogList.ContainsKey(id))
            return mEventLogList[id];
        else
            return null;
    }
    private Dictionary<int, EventLogData> mEventLogList;
    public List<int> IDlist;
}
