using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导白名单：while the list holds anything, only the objects in it take clicks and taps.
/// Adding null leaves a list that allows nothing extra.
/// </summary>
public static class UserGuideWhiteList
{
    public static List<GameObject> WhiteList = new List<GameObject>();
    /// <summary>已完成的引导章节（服务器下发）</summary>
    public static List<uint> guideDoneIDs = new List<uint>();
    /// <summary>是否执行新手引导: off unless the login screen's debug toggle turns it on</summary>
    public static bool IfExcuteGuide = false;
    public static bool IsNowInGuide;
    public static bool IfCanTouchLand = true;
    public static bool IsArrowAmongDrogon = true;
    public static bool IsItemChild = true;
    public static int OpenCreateBuildingPanelChoose;
    /// <summary>引导中要领取的任务Id: the first achievement (task table), the hall that the guide has built</summary>
    public static int guideTaskID = 1001;

    public static void AddWhiteList(GameObject go)
    {
        WhiteList.Add(go);
    }

    public static void ClearWhiteList()
    {
        WhiteList.Clear();
    }

    /// <summary>
    /// True when no guide list is active or the object is in it.
    /// </summary>
    public static bool IfCanClick(GameObject go)
    {
        return WhiteList.Count == 0 || WhiteList.Contains(go);
    }
}
