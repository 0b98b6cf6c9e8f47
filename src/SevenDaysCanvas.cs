/*
 * Runs the seven-days task window. Opening binds the close and progress buttons, subscribes to the
 * load reply and the change message, and then requests the task data. The reply fills
 * SevenDaysManager; the window then draws the header, five day tabs and the task list of the first
 * day to show. Tab clicks reload the list for their day, and the change message broadcast by
 * claimed rows refreshes the badges and the box tip. Closing unbinds all of these.
 */
using Common.Base;
using Common.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SevenDaysCanvas : UIPanel 
{
	public Text LastDays;
	public Text CompletionDegreeText;
    public GameObject mHelpBtn;
    public GameObject mCloseBtn;
	public GameObject mGetBtn;
	public GameObject mGetBtnTip;
    public GameObject mGrid;
	public UIButtonsTopParent mTopParent;
	public GameObject[] mTabBtn;
	public Image[] mTableLocImg;
	public Text[] mTableText;
	public  GameObject[] TipObj;
	public Text[] mNum;
	public CompletionDegreePanel mCompletionDegreePanel;


	private int mDays = -1;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
		
	private void OnG2CNewTaskLoad(object sender, System.EventArgs pk)
	{
		EventArgsNetPackage package = (EventArgsNetPackage)pk;
		NetProto.msg_g2c_new_task_load pak = package.package.GetProtoData<NetProto.msg_g2c_new_task_load>();
		// Only a zero result updates the manager and the view; on failure the window keeps what it
		// already showed.
		if (pak.result == 0)
		{
			// All setters run before UpdataTaskInfo and UpdataList because both read their data
			// back from SevenDaysManager.
			Singleton<SevenDaysManager>.GetInstance().SetNewtargetData(pak.new_task_arr);
			Singleton<SevenDaysManager>.GetInstance().SetDoneNum((int)pak.done_n);
			Singleton<SevenDaysManager>.GetInstance().SetNowDays((int)pak.now_day_num);
			Singleton<SevenDaysManager>.GetInstance().SetLastTime((int) pak.remain_tm);
			Singleton<SevenDaysManager>.GetInstance().SetNewProGressData(pak.box_arr);
			UpdataTaskInfo();
			
			//select panel
			var showDay = Singleton<SevenDaysManager>.GetInstance().GetFristShowDays();
			UpdataList(showDay);
		}
	}

	/// <summary>
	/// 打开面板时执行
	/// </summary>
	protected override void OnOpenPanel()
	{
		base.OnOpenPanel();
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
		EventTriggerManager.SetClickHandler(mGetBtn, ShowComPanel);
        // The handler and the listener are registered before the request goes out so the load
        // reply is handled.
        NetMsgQueue.AddHandler(21810, OnG2CNewTaskLoad);
		Messenger.AddListener("RED_SEVENT_DAYS_CHANGE",UpDataSevenDSaysData);
		
		var msg = new NetProto.msg_c2g_new_task_load();
		msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(11810, msg, true);
	}

	/// <summary>
	/// 关闭面板时执行
	/// </summary>
	protected override void OnClosePanel()
	{
		base.OnClosePanel();
        EventTriggerManager.SetClickHandler(mCloseBtn,null);
		// Clears tabs 0 to 4, the same five that UpDataSevenDSaysData binds; mTabBtn needs at
		// least five entries.
		for (int i = 0; i < 5; i++)
		{
			EventTriggerManager.SetClickHandler(mTabBtn[i],null);
		}
		EventTriggerManager.SetClickHandler(mGetBtn,null);
		Messenger.RemoveListener("RED_SEVENT_DAYS_CHANGE",UpDataSevenDSaysData);
        NetMsgQueue.RemoveHandler(21810, OnG2CNewTaskLoad);
    }
	/// <summary>
	/// 更新界面信息
	/// </summary>
	public void UpdataTaskInfo()
	{
		if (Singleton<SevenDaysManager>.GetInstance().GetLastTime() > 0)
		{
			// The value is cast to ulong and then multiplied by 1000, so 3600 is passed on as
			// 3600000.
			LastDays.text = string.Format(Lang.GetUIString(17402), Util.GetNeedTimeStr((ulong)Singleton<SevenDaysManager>.GetInstance().GetLastTime()*1000));
		}
		else
		{
			// A remaining time of zero or less is shown as 0 instead of going through the time
			// formatter.
			LastDays.text = string.Format(Lang.GetUIString(17402), 0);
		}
		CompletionDegreeText.text = string.Format(Lang.GetUIString(17403), Singleton<SevenDaysManager>.GetInstance().GetComoletionNum());
		UpDataSevenDSaysData();
	}
	private void TabBtnClick(GameObject go, PointerEventData eventData)
	{

		// The clicked object is matched against the tab array, and its index maps to a 1-based
		// day: the third tab loads day 3.
		for (int i = 0; i < 5; i++)
		{
			if (mTabBtn[i] == go)
			{
				UpdataList(i+1);
			}
		}
	}

	private void ShowComPanel(GameObject go, PointerEventData eventData)
    {
		mCompletionDegreePanel.gameObject.SetActive(true);
		mCompletionDegreePanel.OpenPanel();
	}
	public void ClearGrid()
	{
		for (int index = mGrid.transform.childCount - 1; index >=0; index--)
			Object.Destroy(mGrid.transform.GetChild(index).gameObject);
	}

	public void UpdataList(int days)
	{
		ClearGrid();
		var dic = Singleton<SevenDaysManager>.GetInstance().GetDic();
		List<NewtargetData> data = new List<NewtargetData>();
		foreach (var d in dic)
		{
			if (d.Value.days == days)
			{
				// Tasks with type 0 stay out of the list even when their day matches.
				if (d.Value.type != 0)
				{
					data.Add(d.Value);
				}
			}
		}
		// Stops a load that may still be filling the grid for an earlier day, so tasks of two days
		// do not mix after ClearGrid.
		StopAllCoroutines();
		var item= Util.LoadResource<GameObject>("Prefab/Control/SevenDaysItem");
		StartCoroutine(IELoadList(data,item));
		// Tab indices are 0-based while days are 1-based, so day 1 opens index 0.
		mTopParent.OpenIndex = days - 1;

		// Turning the object off and on runs its Unity disable and enable callbacks again after
		// OpenIndex has changed.
		mTopParent.gameObject.SetActive(false);
		mTopParent.gameObject.SetActive(true);
	}

	private IEnumerator IELoadList(List<NewtargetData> data, GameObject temp)
	{
		for (int i = 0; i < data.Count; i++)
		{
			// A zero-second wait still yields, so one item is created per step and the items are
			// spread over frames.
			yield return new WaitForSeconds(0f);
			var obj = GameObject.Instantiate<GameObject>(temp);
			var item = obj.GetComponent<SevenDaysItem>();
			item.Init(data[i]);
			item.transform.SetParent(mGrid.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
		}
	}

	private void UpDataSevenDSaysData()
	{
		int days = Singleton<SevenDaysManager>.GetInstance().GetNowDays();
		int doneNum = Singleton<SevenDaysManager>.GetInstance().GetDoneNum();

		for (int i = 0; i < 5; i++)
		{
			// Tabs below the current day count are unlocked: on day 3, tabs 0 to 2 are bound and
			// the others stay locked.
			if (i < days)
			{
				EventTriggerManager.SetClickHandler(mTabBtn[i], TabBtnClick);
				mTableLocImg[i].gameObject.SetActive(false);
				mTableText[i].color = new Color(255,255,255,255);
				int num = Singleton<SevenDaysManager>.GetInstance().GetCanGetNumByDay(i+1);
				if (num > 0)
				{
					TipObj[i].SetActive(true);
					// Counts above 9 show "..." in place of the number, so 12 shows "..." while 3
					// shows "3".
					if (num > 9)
					{
						mNum[i].text = "...";
					}
					else
					{
						mNum[i].text = num.ToString();
					}
				}
				else
				{
					TipObj[i].SetActive(false);
				}
			}
		    else
			{
				// A locked tab loses its UIButtonSignal component, shows its lock image and hides
				// its badge.
				Destroy(mTabBtn[i].GetComponent<UIButtonSignal>());
				mTableLocImg[i].gameObject.SetActive(true);
				TipObj[i].SetActive(false);
			}
		}
		//每日领取提示
		if (Singleton<SevenDaysManager>.GetInstance().GetAllCanGetBoxNum() > 0)
		{
			// The progress button's tip shows while any box can be claimed.
			mGetBtnTip.SetActive(true);
		}
		else
		{
			mGetBtnTip.SetActive(false);
		}
	}

}
