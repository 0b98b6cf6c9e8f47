/*
 * Shows the three adventure buildings with the remaining counts the server sent. Each building is
 * open only on weekdays listed in the adventure table and at or above a player level from share
 * config. Show builds the items on its first call and later only updates counts. It also writes
 * the sum of the open buildings' counts to PlayerManager.ActivityAdTimes. Clicks open
 * AdventureChooseView for one chapter type, and help and close go back to ActivityCanvas through
 * OPEN_ACTIVITY_HELP_VIEW.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.Utils;
using Common.Base;

public class AdventureView : MonoBehaviour
{
    public GameObject goClose;
    public GameObject goHelp;
    public Transform tfGrid;
    List<AdventureViewItem> mCacheList;
    /// <summary>
    /// Open state of each building, captured when the items are built and reused by later Show
    /// calls to sum counts.
    /// </summary>
    bool mHeroOpen, mTrapOpen, mTreaOpen;
    public AdventureChooseView adventureChooseView;
    public void Show(uint hero_times, uint trea_times, uint trap_times,ulong time)
    {
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        EventTriggerManager.SetClickHandler(goHelp, OnHelp);
        uint totalTimes = 0;
        // The weekday and level checks run only when the items are built. A later Show on an open
        // view updates only the counts and takes totalTimes from the open state kept at build time.
        if (mCacheList == null)
        {
            ShowList();
            // The weekday comes from the server time, not the device clock. DayOfWeek gives 0 for
            // Sunday, which matches GetTime.
            System.DateTime date1 = Util.GetDateTimeFromServerTimeStamps((long)time);
            int week = (int)date1.DayOfWeek;

            AdventureViewItemVo heroVo = new AdventureViewItemVo();
            heroVo.BuildingIcon = "image_hd_hlb_01";
            heroVo.Title = "搜索兵营";
            heroVo.GainDesc = "可以获得英雄";
            heroVo.Chaptertype = 1;
            List<string> lst = GetOpenTimeList(heroVo.Chaptertype); 
            // Open only if today's weekday name is in this building's open list and the configured
            // level is at or below the player's. For example, on Monday with a list of Monday and
            // Wednesday, config 8 and player level 10, the result is true.
            heroVo.RightTime = lst.Contains(GetTime(week)) && int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100069, "value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            if(heroVo.RightTime)
            {
                totalTimes += hero_times;
            }
            heroVo.OpenTime = string.Join("、", lst.ToArray());
            heroVo.CallBack = OnClickItem;
            mCacheList[0].Init(heroVo);
            //陷阱
            AdventureViewItemVo trapVo = new AdventureViewItemVo();
            trapVo.BuildingIcon = "image_hd_hlb_02";
            trapVo.Title = "搜索军备库";
            trapVo.GainDesc = "可以获得陷阱和雕像";
            trapVo.Chaptertype = 2;
            lst.Clear();
            lst = GetOpenTimeList(trapVo.Chaptertype);
            trapVo.RightTime = lst.Contains(GetTime(week)) && int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100071, "value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            if (trapVo.RightTime)
            {
                totalTimes += trap_times;
            }
            trapVo.OpenTime = string.Join("、", lst.ToArray());
            trapVo.CallBack = OnClickItem;
            mCacheList[1].Init(trapVo);

            //宝物
            AdventureViewItemVo goldVo = new AdventureViewItemVo();
            goldVo.BuildingIcon = "image_hd_hlb_03";
            goldVo.Title = "搜索藏宝库";
            goldVo.GainDesc = "可以获得宝物";
            goldVo.Chaptertype = 3;

            lst.Clear();
            lst = GetOpenTimeList(goldVo.Chaptertype);
            goldVo.RightTime = lst.Contains(GetTime(week)) && int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100070, "value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            goldVo.OpenTime = string.Join("、", lst.ToArray());
            if (goldVo.RightTime)
            {
                totalTimes += trea_times;
            }
            goldVo.CallBack = OnClickItem;
            mCacheList[2].Init(goldVo);
            mHeroOpen = heroVo.RightTime;
            mTrapOpen = trapVo.RightTime;
            mTreaOpen = goldVo.RightTime;
        }
        else
        {
            // For example, with hero and treasure open and trap closed, counts of hero 2, trea 4
            // and trap 1 give 2 + 4 = 6.
            totalTimes = (mHeroOpen ? hero_times : 0u) + (mTrapOpen ? trap_times : 0u) + (mTreaOpen ? trea_times : 0u);
        }
        // Slot order is hero, trap, treasure, matching chapter types 1, 2, 3, so trap_times goes
        // to slot 1 and trea_times to slot 2.
        mCacheList[0].Init((int)hero_times); 
        mCacheList[1].Init((int)trap_times);
        mCacheList[2].Init((int)trea_times);
        Common.Base.Singleton<PlayerManager>.GetInstance().ActivityAdTimes = totalTimes;
    }

    private void OnClickItem(AdventureViewItemVo vo)
    {
        // Passes the clicked building's chapter type and its Times value to the choose view.
        adventureChooseView.Show(vo.Chaptertype, vo.Times);
    }

    private void ShowList()
    {
        GameObject go = Util.LoadResource<GameObject>("Prefab/Control/AdventureViewItem");
        AdventureViewItem item = go.GetComponent<AdventureViewItem>();
        mCacheList = new List<AdventureViewItem>();
        // Exactly three items, one per building slot that Show fills by index 0 to 2.
        int count = 3;
        for (int i = 0; i < count; i++)
        {
            AdventureViewItem go1 = GameObject.Instantiate<AdventureViewItem>(item);
            go1.transform.SetParent(tfGrid);
            go1.transform.localPosition = Vector3.zero;
            go1.transform.localScale = Vector3.one;
            mCacheList.Add(go1);
        }
        item = null;
        go = null;
    }

    /// <summary>
    /// Uses only the first table row of the given chapter type; other rows of that type are
    /// ignored. Each index j of its period array whose value is 1 adds the weekday name for j, so
    /// [0,1,0,1,0,0,0] gives Monday and Wednesday.
    /// </summary>
    private List<string> GetOpenTimeList(int type)
    {
        List<string> openTimeList = new List<string>();
        TableInfo info = Singleton<TableDataManager>.GetInstance().adventureTable;
        List<int> lst = Singleton<TableDataManager>.GetInstance().adventureTable.GetIDList();
        int count = lst.Count;
        for (int i = 0; i < count; i++)
        {
            int chapersType = info.GetInt(lst[i], "chaptertype");

            if (chapersType == type)
            {
                int[] timeIns = info.GetIntArray(lst[i], "period");
                int timeCount = timeIns.Length;
                for (int j = 0; j < timeCount; j++)
                {
                    if (timeIns[j] == 1)
                    {
                        openTimeList.Add(GetTime(j));
                    }
                }
                break;
            }
        }
        return openTimeList;
    }

    /// <summary>
    /// Maps 0 to 6 to Sunday through Saturday as DayOfWeek numbers them; any other value gives an
    /// empty string.
    /// </summary>
    private string GetTime(int week)
    {
        switch (week)
        {
            case 0:
                return "星期日";
            case 1:
                return "星期一";
            case 2:
                return "星期二";
            case 3:
                return "星期三";
            case 4:
                return "星期四";
            case 5:
                return "星期五";
            case 6:
                return "星期六";
            default:
                return string.Empty;
        }
    }

    private void OnHelp(GameObject go,UnityEngine.EventSystems.PointerEventData data)
    {
        // ActivityCanvas shows this text in its help view.
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.HELP, Singleton<TableDataManager>.GetInstance().jiemianwenziTable.GetString(15391, "tips"));
    }

    private void OnClose(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        Clear();
        // MIAN with null data makes ActivityCanvas show its main list again and refresh the item
        // counts.
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.MIAN, null);
    }

    private void Clear()
    {
        gameObject.SetActive(false);
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(goHelp, null);
        OnDipose();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Nulls the list so the next Show rebuilds the items and rechecks weekday and level, and
    /// disposes the choose view as well.
    /// </summary>
    public void OnDipose()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDipsoe();
                GameObject.Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
        adventureChooseView.OnDispse();
    }
}
