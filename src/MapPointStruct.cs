/*
 * Pairs each kind of map point's network message with its scene object and groups them by kind in
 * MapPoints. Also defines a timed task that ends a dig.
 */
using UnityEngine;
using NetProto;
using System.Collections.Generic;
using Common.Base;
using System;

public class BoxPointStruct
{
    public msg_BoxPoint Info;
    public GameObject PointGameObject;
}

public class DigPointStruct
{
    public msg_DigPoint Info;
    public GameObject PointGameObject;
}

public class PvpPointStruct
{
    public msg_PvpPoint Info;
    public GameObject PointGameObject;
}

public class BossPointStruct
{
    public msg_BossPoint Info;
    public GameObject PointGameObject;
}

public class RobPointStruct
{
    public msg_RobPoint Info;
    public GameObject PointGameObject;
}

public class ResPointStruct
{
    public msg_ResPoint Info;
    public GameObject PointGameObject;
}

public class DefensePointStruct
{
    public msg_DefensePoint Info;
    public GameObject PointGameObject;
}


/// <summary>
/// Each kind of point has its own int-keyed dictionary, so the same key can appear in several
/// kinds.
/// </summary>
public class MapPoints
{
    public Dictionary<int, BoxPointStruct> BoxPoints = new Dictionary<int, BoxPointStruct>();
    public Dictionary<int, DigPointStruct> DigPoints = new Dictionary<int, DigPointStruct>();
    public Dictionary<int, PvpPointStruct> PvpPoints = new Dictionary<int, PvpPointStruct>();
    public Dictionary<int, BossPointStruct> BossPoints = new Dictionary<int, BossPointStruct>();
    public Dictionary<int, RobPointStruct> RobPoints = new Dictionary<int, RobPointStruct>();
    public Dictionary<int, ResPointStruct> ResPoints = new Dictionary<int, ResPointStruct>();
    public Dictionary<int, DefensePointStruct> DefensePoints = new Dictionary<int, DefensePointStruct>();
    public Dictionary<int, ActPointStruct> ActPoints = new Dictionary<int, ActPointStruct>();
}

public class DigTimeTask : TimeTask
{
    msg_DigPoint mDigPoint;
    /// <summary>
    /// Duration and begin time go to the TimeTask base. The dig point message is kept so Excute can
    /// change it.
    /// </summary>
    public DigTimeTask(int taskDuration, UInt64 taskBeginTime, msg_DigPoint digPoint)
        : base(taskDuration, taskBeginTime)
    {
        mDigPoint = digPoint;
    }

    /// <summary>
    /// When run, clears digtm on the stored dig point message and broadcasts DIG_END with no
    /// argument.
    /// </summary>
    public override void Excute()
    {
        mDigPoint.digtm = 0;

        Messenger.Broadcast("DIG_END");
    }
}

public class BossPointPreCacheInfo
{
    public int CloudID;
    public int Position;
}
