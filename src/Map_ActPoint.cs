/*
 * Shows one activity point on the map, with its icon, caption and behaviour taken from the
 * activity-point table row named by the point's dataid and its pointtype. Init,
 * ReSetPointPanelInfo and the REFRESH_ACT_POINT message all rebuild the panel through
 * InitInfoPanel. For PVP points (type 2), Update re-runs RefreshNameText about once a second to
 * count down to the configured daily opening hour. When that window starts, it sets the shared
 * PvpGroupManager.IsOpen flag. A click either opens a stronghold panel or broadcasts
 * SHOW_ACTIVITY_PANEL with the point type.
 */
using System;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class Map_ActPoint : MonoBehaviour
{
	private ActPointStruct FightPoint;
	public AtlasImage mIcon;
	public AtlasImage mIcon1;
	public Text mName;
	private uint MapID;
	private uint LevelID;

	private int pos;
	public int type;


	/// <summary>
	/// Time.time of the last countdown refresh; Update compares against it so RefreshNameText runs
	/// at most once per second.
	/// </summary>
	private float mLaseRefreshTime;

	private void Start()
	{
		Messenger.AddListener("REFRESH_ACT_POINT", this.OnRefreshPoint);
	}

	private void Update()
	{
		if (Time.time - mLaseRefreshTime > 1)
		{
			mLaseRefreshTime = Time.time;
			RefreshNameText();
		}
	}

	private void OnRefreshPoint()
	{
		InitInfoPanel();
	}

	private void SetNameText(int totalSeconds)
	{
		// Splits the seconds into hours, minutes and seconds and drops leading zero units: 3725
		// gives 1h2m5s, 125 gives 2m5s and 7 gives 7s.
		int hour = totalSeconds / 3600;
		int min = (totalSeconds - hour * 3600) / 60;
		int seconds = totalSeconds - hour * 3600 - min * 60;

		if (hour > 0)
		{
			mName.text = string.Format("{0}h{1}m{2}s", hour, min, seconds);
		}
		else if (min > 0)
		{
			mName.text = string.Format("{0}m{1}s", min, seconds);
		}
		else
		{
			mName.text = string.Format("{0}s", seconds);
		}
	}

	private void RefreshNameText()
	{
		// Only PVP points show a countdown.
		if (type != 2)
		{
			return;
		}

		DateTime now = Util.GetUTCFromServerTimeStamps((long)Singleton<ServerTimer>.GetInstance().GetServerTime());
		// Config entry 100117 holds the opening and closing hours as start|end, compared with the
		// hour of the server time converted to UTC.
		string times = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100117, "value");
		string[] TimeArr = times.Split('|');
		int startTimes = int.Parse(TimeArr[0]);
		int endTimes = int.Parse(TimeArr[1]);

		// When start is below end the window lies inside one day; otherwise it wraps past
		// midnight.
		if(startTimes < endTimes)
		{
			if(now.Hour >= startTimes && now.Hour < endTimes)
			{
				// IsOpen is set only on the closed-to-open edge, so the open icon and remarks
				// caption are written once, not every second.
				if (Singleton<PvpGroupManager>.GetInstance().IsOpen == false)
				{
					Singleton<PvpGroupManager>.GetInstance().IsOpen = true;
					mIcon1.spriteName = "d_pvp";
					mName.text = Singleton<TableDataManager>.GetInstance().activitypointTable.GetString((int)FightPoint.Info.dataid, "remarks");
				}
			}
			else if(now.Hour < startTimes)
			{
				DateTime now1 = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
				DateTime time = new DateTime(now.Year, now.Month, now.Day, startTimes, 0, 0, 0);
				TimeSpan c = time - now1;
				int totalSeconds = (int)c.TotalSeconds;
				SetNameText(totalSeconds);
				// The icon returns to the closed sprite only if it currently shows the open one;
				// IsOpen itself is not cleared here.
				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
			else
			{
				DateTime now1 = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
				DateTime time = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 0);
				TimeSpan c = time - now1;
				// After today's window the target is tomorrow's start: seconds to 23:59:59, plus 1
				// to reach midnight, plus start hours. With start 20 and now 23:00:00 that is 3599
				// + 1 + 72000 = 75600, shown as 21h0m0s.
				int totalSeconds = (int)c.TotalSeconds + 1 + 3600*startTimes;
				SetNameText(totalSeconds);
				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
		}
		else
		{
			// In a wrapped window such as 22|2, hours 22 to 1 are open. When start equals end,
			// every hour passes this test.
			if(now.Hour < endTimes || now.Hour >= startTimes)
			{
				if (Singleton<PvpGroupManager>.GetInstance().IsOpen == false)
				{
					Singleton<PvpGroupManager>.GetInstance().IsOpen = true;
					mIcon1.spriteName = "d_pvp";
					mName.text = Singleton<TableDataManager>.GetInstance().activitypointTable.GetString((int)FightPoint.Info.dataid, "remarks");
				}
			}
			else
			{
				DateTime now1 = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
				// Outside a wrapped window the hour is always before start, so the target is
				// today's start hour.
				DateTime time = new DateTime(now.Year, now.Month, now.Day, startTimes, 0, 0, 0);
				TimeSpan c = time - now1;
				int totalSeconds = (int)c.TotalSeconds;
				SetNameText(totalSeconds);
				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
		}
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("REFRESH_ACT_POINT", this.OnRefreshPoint);
	}

	public void Init(ActPointStruct TempFP, int point)
	{
		FightPoint = TempFP;
		pos = point;
		SetMapID();
		InitInfoPanel();
	}


	/***
	 * 重新计算数据并刷新界面
	 */
	public void ReSetPointPanelInfo()
	{
		SetMapID();
		InitInfoPanel();
	}

	void SetMapID()
	{
		// param_1 is kept as the level and param_2 as the map id; OnClick passes param_1 again as
		// the dataid.
		LevelID = FightPoint.Info.param_1;
		MapID = FightPoint.Info.param_2;
	}

	/// <summary>
	/// 初始化据点信息面板
	/// </summary>
	void InitInfoPanel()
	{
		mIcon.spriteName = Singleton<TableDataManager>.GetInstance().activitypointTable.GetString((int)FightPoint.Info.dataid, "pointpicture");
		type = Singleton<TableDataManager>.GetInstance().activitypointTable.GetInt((int)FightPoint.Info.dataid, "pointtype");
		// Hiding does not end the method, so the point is still configured and positioned.
		if(type == 3)
		{
			gameObject.SetActive(false);
		}
		//3是切磋无需显示item
		if (type == 1)
		{
			mIcon1.spriteName = "d_sk";
			mName.text = Singleton<TableDataManager>.GetInstance().mapidTable.GetString((int)MapID, "name");
		}
		else if(type == 2)
		{
			//PVP界面显示是否开启的状态 Distinguish
			if (Singleton<PvpGroupManager>.GetInstance().IsOpen == true)
			{
				mIcon1.spriteName = "d_pvp";
				mName.text = Singleton<TableDataManager>.GetInstance().activitypointTable.GetString((int)FightPoint.Info.dataid, "remarks");
			}
			else
			{
				mIcon1.spriteName = "d_pvp01";
				// A closed PVP point gets its countdown caption at once instead of waiting for the
				// next Update tick.
				RefreshNameText();
			}
		}
		else
		{
			mIcon1.spriteName = "d_pvp";
			mName.text = Singleton<TableDataManager>.GetInstance().activitypointTable.GetString((int)FightPoint.Info.dataid, "remarks");
		}

		Util.SetMapPointPos(gameObject, pos);

		// Only type 4 points keep their GuideAgentController; all other types have it removed.
		if (type != 4)
		{
			GuideAgentController controller = GetComponent<GuideAgentController>();
			if (controller != null)
			{
				GameObject.Destroy(controller);
			}
		}
	}

	public void OnClick()
	{
		// A press that ended a map drag does not count as a click.
		if (MapCameraController.IsDraggedInCurClick)
		{
			return;
		}

		if (type == 1)
		{
			ShwoStrongholdPanelForAct(true, (int)MapID, pos, (int)FightPoint.Info.param_1, gameObject);
		}
		else
		{
			Messenger.Broadcast<int>("SHOW_ACTIVITY_PANEL", type);
		}
	}

	static public void ShwoStrongholdPanelForAct(bool bIsViewed, int TempMapID, int TempPos, int dataid, GameObject PointGO)
	{
		GameObject obj = null;
		// When bIsViewed is false, nothing is created or positioned.
		if (bIsViewed)
		{
			int[] tempInt = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(TempMapID, "gainitems");
			obj = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Enemyhelunbao")) as GameObject;
			if (obj == null)
			{
				return;
			}
			Enemyhelunbao tempSC = obj.GetComponent<Enemyhelunbao>();
			if (tempSC != null)
			{
				tempSC.Init(TempMapID, TempPos, dataid);
			}
		}
		if (obj != null)
		{
			float width, height, itemWidth, itemHeight;
			Rect rect = obj.GetComponent<RectTransform>().rect;
			width = rect.width;
			Rect rect1 = obj.GetComponent<RectTransform>().rect;
			height = rect1.height;
			Rect rect2 = PointGO.GetComponent<RectTransform>().rect;
			itemWidth = rect2.width;
			itemHeight = PointGO.GetComponent<RectTransform>().rect.height;
			// Places the panel beside the point, using the point's viewport position and the sizes
			// of both rectangles.
			Util.SetStrongholdPos(obj, Camera.main.WorldToViewportPoint(PointGO.transform.position), width, height, itemWidth, itemHeight);
		}
	}
}
