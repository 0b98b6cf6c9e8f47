/*
 * Keeps the offset between local UTC time and server time, both counted in milliseconds since the
 * Unix epoch. It applies that offset to the local clock to estimate the current server time, and
 * returns local time until UpdateTime has been called.
 */
using System;
using Common.Base;
using UnityEngine;

/// <summary>
/// 以服务器时间为标准的系统
/// </summary>
public class ServerTimer : Singleton<ServerTimer>
{
    private long mSCTimeSub = 0;

    /// <summary>
    /// 更新服务器时间
    /// </summary>
    /// <param name="servertime"></param>
    public void UpdateTime(ulong servertime)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Stores local minus server, e.g. local 1000 and server 900 store 100, so later reads come
        // out 100 ms behind local time.
        mSCTimeSub = (long)(ts.TotalMilliseconds - servertime);
    }

    /// <summary>
    /// 得到当前的服务器时间  
    /// </summary>
    /// <returns></returns>
    public ulong GetServerTime()
    {
        return (ulong)(((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds - mSCTimeSub));
    }

    public override void OnUninitSingleton()
    {

    }
}
