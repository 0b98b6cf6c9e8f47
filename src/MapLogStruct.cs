/*
 * Defines the sort orders for map logs. MapLogStruct compares records by log_id and MapLogComparer
 * compares ulong values, and both put larger values first.
 */
using System.Collections;
using System.Collections.Generic;
using NetProto;
using System;

public class MapLogStruct : System.IComparable
{
    public ulong Time;
    public msg_LogInfos MapLogInfo;

    /// <summary>
    /// Returns 1 when the other log_id is larger, so with ids 5 and 8, id 8 sorts ahead.
    /// </summary>
    public int CompareTo(object obj)
    {
        MapLogStruct a = obj as MapLogStruct;
        if (a.MapLogInfo.log_id > this.MapLogInfo.log_id)
        {
            return 1;
        }

        if (a.MapLogInfo.log_id == this.MapLogInfo.log_id)
        {
            return 0;
        }

        return -1;
    }
}

public class MapLogComparer : IComparer<ulong>
{
    public int Compare(ulong x, ulong y)
    {
        if (x > y)
        {
            return -1;
        }

        if (x == y)
        {
            return 0;
        }

        if (x < y)
        {
            return 1;
        }

        return 0;
    }
}
