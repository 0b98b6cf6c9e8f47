/*
 * Drives the PVE activity panel: on enable it wires button and network handlers, rebuilds the
 * level list from PveActivityManager, and shows the next refresh time and the remaining attacks.
 * Selecting a level records its id and list index in MapDataManager and fills the name,
 * description, rare drop and four resource slots. A level is selected either automatically as the
 * first list entry or by a REFRESH_PVE_CUR_ACT message. Refresh and buy-attempt confirmations send
 * requests, and their replies update money and manager state before the display is redrawn. While
 * a fight cooldown runs, Update redraws the countdown each frame and the start button clears the
 * cooldown instead of opening the squad screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using DG.Tweening;

public class PveActivityPanel : UIPanel {
	
	public GameObject mCloseBtn;
	
	public GameObject mHowtoplayBtn;
	
	public GameObject mRefreshBtn;
	
	public GameObject mAddNumBtn;

	public GameObject mHelpBtn;
	public GameObject mHelpPanel;

	public GameObject mStartFughtBtn;
	
	public GameObject mCloseRefreshBtn;
	
	public GameObject mOkRefreshBtn;

	public GameObject mRefreshOKPanel;
	
	public GameObject mBuyNumOkBtn;
	
	public GameObject mBuyNumCloseBtn;

	public GameObject mBuyNumPanel;

	public GameObject mPveHowToPlayPanel;
	
	public GameObject mListGrid;

	public GameObject mDropGrid;
	
	public Text mRefreshTimeText;
	
	public Text mAttacksNumText;
	
	public Text mShowNameText;
	
	public Text mShowInfoText;
	
	public Text mRefreshOkText;
	
	public Text mBuyNumText;
	
	public Text mHowtoPlayText;

	public GameObject mBtnText;
	
	public Text mCDText;

	public AtlasImage mShowImg;
	
	public AtlasImage[] mResIconImg;

	public Text[] mResNameText;

	public Text[] mResNum;

    List<uint> mLevelIds;

	/// <summary>
	/// World point computed in OnEnable from the mouse position; DoMoveToTarget1 tweens the main
	/// camera to it.
	/// </summary>
	Vector3 mAttackTargetPos;
	
	/// <summary>
	/// Set by RefreshTime while a cooldown remains, so Update polls the cooldown only until it
	/// reaches zero.
	/// </summary>
	bool mRun;
	
	private void Start () {
		
	}

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
    }

    protected override void OnClosePanel() { }

	/// <summary>
	/// Handlers are attached here and detached in OnDisable, so they respond only while the panel
	/// is active.
	/// </summary>
	void OnEnable() {
		EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
		EventTriggerManager.SetClickHandler(mRefreshBtn, OnRefreshBtnClick);
		EventTriggerManager.SetClickHandler(mCloseRefreshBtn, OnCloseRefreshBtn);
		EventTriggerManager.SetClickHandler(mOkRefreshBtn, OnOkRefreshBtn);
		EventTriggerManager.SetClickHandler(mStartFughtBtn, OnStartFightBtn);
		EventTriggerManager.SetClickHandler(mHowtoplayBtn, OnHowToPlayBtn);
		EventTriggerManager.SetClickHandler(mPveHowToPlayPanel, OnCloseHowToPlayBtn);
        EventTriggerManager.SetClickHandler(mAddNumBtn, OnBuyBtn);
        EventTriggerManager.SetClickHandler(mBuyNumOkBtn, OnBuyOkBtn);
        EventTriggerManager.SetClickHandler(mBuyNumCloseBtn, OnBuyCloseBtn);
		EventTriggerManager.SetDownHandler (mHelpBtn, OnHelpBtnDown);
		EventTriggerManager.SetUpHandler (mHelpBtn, OnHelpBtnUp);
		NetMsgQueue.AddHandler(21414, OnRefreshResponse);
		NetMsgQueue.AddHandler(21413, OnBuyAttNumResponse);
		Messenger.AddListener<int,int>("REFRESH_PVE_CUR_ACT", SetItemClick);
		
		RefreshList();
		
		Messenger.Broadcast("NOTIFY_OPEN_GROUP_BATTLE_PANEL");
		
		// The distance from the camera passed as z is the camera's y position minus 200, placing
		// the point along the ray under the mouse.
		mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200));
	}

	/// <summary>
	/// Mirrors OnEnable one for one; a listener left registered would keep running SetItemClick and
	/// the reply handlers after the panel is hidden.
	/// </summary>
	void OnDisable() {
		EventTriggerManager.SetClickHandler(mCloseBtn, null);
		EventTriggerManager.SetClickHandler(mRefreshBtn, null);
		EventTriggerManager.SetClickHandler(mCloseRefreshBtn, null);
		EventTriggerManager.SetClickHandler(mOkRefreshBtn, null);
		EventTriggerManager.SetClickHandler(mStartFughtBtn, null);
		EventTriggerManager.SetClickHandler(mHowtoplayBtn, null);
		EventTriggerManager.SetClickHandler(mPveHowToPlayPanel, null);
		EventTriggerManager.SetClickHandler(mAddNumBtn, null);
		EventTriggerManager.SetClickHandler(mBuyNumOkBtn, null);
		EventTriggerManager.SetClickHandler(mBuyNumCloseBtn, null);
		EventTriggerManager.SetDownHandler (mHelpBtn, null);
		EventTriggerManager.SetUpHandler (mHelpBtn, null);
		NetMsgQueue.RemoveHandler(21414, OnRefreshResponse);
		NetMsgQueue.RemoveHandler(21413, OnBuyAttNumResponse);
		Messenger.RemoveListener<int,int>("REFRESH_PVE_CUR_ACT", SetItemClick);
		
	}
	
	void SendRefresh() {
		NetProto.msg_c2g_pveact_refresh call = new NetProto.msg_c2g_pveact_refresh();
		call.guid = PlayerManager.GetInstance().guid;
		NetController.Send<NetProto.msg_c2g_pveact_refresh>(11414, call, true);
	}
	
	/// <summary>
	/// A non-zero result is ignored, leaving money, level ids and the list unchanged.
	/// </summary>
	void OnRefreshResponse(object Sender, EventArgs Pack) {
		NetProto.msg_g2c_pveact_refresh call = new NetProto.msg_g2c_pveact_refresh();
		call = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_pveact_refresh>();
		if(call.result == 0) {
			PlayerManager.GetInstance().SetMoney(call.money, FirebaseAnalytics.Param.pveact_refresh, 0);
			// Level ids are stored in the manager first because RefreshList reads them back from
			// there.
			PveActivityManager.GetInstance().SetLevelIds(call.level_ids);	
			RefreshList();
		}
	}

	void SendStartFight() {
		NetProto.msg_c2g_pveact_fight call = new NetProto.msg_c2g_pveact_fight();
		call.guid = PlayerManager.GetInstance().guid;
		// index is the list position saved by SetItemClick and level_id is the selected level id,
		// so a level must have been selected first.
		call.index = (uint)(MapDataManager.GetInstance().GetPveActiveOnlyId());
		call.level_id = (uint)MapDataManager.GetInstance().GetPveActiveCurId();
		NetController.Send<NetProto.msg_c2g_pveact_fight>(11415, call, true);		
		ClosePanel(null, null);
	}

	/// <summary>
	/// Tweens the main camera to mAttackTargetPos over half a second and runs cb when the tween
	/// completes.
	/// </summary>
	void DoMoveToTarget1(DG.Tweening.TweenCallback cb) {
		Camera.main.transform.DOMove(mAttackTargetPos, 0.5f).OnComplete(cb);
	}

	void SendBuyAttNum() {
		NetProto.msg_c2g_pveact_buy_times call = new NetProto.msg_c2g_pveact_buy_times();
		call.guid = PlayerManager.GetInstance().guid;
		NetController.Send<NetProto.msg_c2g_pveact_buy_times>(11413, call, true);
	}
	
	void OnBuyAttNumResponse(object Sender, EventArgs Pack) {
		NetProto.msg_g2c_pveact_buy_times call = new NetProto.msg_g2c_pveact_buy_times();
		call = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_pveact_buy_times>();
		if(call.result == 0) {
			// Stores the server's purchase count, which OnBuyBtn uses as the exponent for the next
			// price.
			PveActivityManager.GetInstance().SetBuyNum((int)call.buy_times);
			PveActivityManager.GetInstance().SetAttNum((int)call.remain_times);
			PlayerManager.GetInstance().SetMoney(call.money, FirebaseAnalytics.Param.pveact_buy_times, 0);
			mAttacksNumText.text = string.Format(Lang.GetUIString(217202), call.remain_times);
		}
	}
	
	void ClearListGrid() {
		// Walks the children from last to first and destroys each; Unity applies Destroy at the
		// end of the frame.
		for(int i = mListGrid.transform.childCount - 1; i >= 0; i--) {
			GameObject.Destroy(mListGrid.transform.GetChild(i).gameObject);
		}
	}
	
	void ClearDorpGrid() {
		for(int i = mDropGrid.transform.childCount - 1; i >= 0; i--) {
			GameObject.Destroy(mDropGrid.transform.GetChild(i).gameObject);
		}
	}
	
	void Update () {
		if(mRun) {
			RefreshTime();
		}
	}
	
	public void RefreshList() {
		mRefreshTimeText.text = GetNowTime();
		mAttacksNumText.text = string.Format(Lang.GetUIString(217202), PveActivityManager.GetInstance().GetAttNum());
		// Stops any list load still running, so it cannot add items from the old id list to the
		// grid cleared next.
		StopAllCoroutines();
        ClearListGrid();
        GameObject mActivityItem = Util.LoadResource<GameObject>("Prefab/Control/ActivityItem");
		// The coroutine creates items over several frames; the first one also selects its level.
		StartCoroutine(IELoadActivityItem(PveActivityManager.GetInstance().GetLevelIds(), mActivityItem));	
		RefreshTime();
	}
	
	public void RefreshTime() {
		int time = PlayerData.GetInstance().GetCurFightCDTime();
		// A value of 0 means no cooldown: the button label shows and polling stops. Otherwise the
		// countdown shows and mRun keeps Update calling this each frame.
		if(time == 0) {
			mBtnText.SetActive(true);
			mCDText.gameObject.SetActive(false);
			mRun = false;
		} else {
			mBtnText.SetActive(false);
			mCDText.gameObject.SetActive(true);
			mRun = true;
			// The cooldown is scaled by Constant.S_TO_MS before formatting.
			mCDText.text = AttachmentRender.FormatTimeStr(time * Constant.S_TO_MS);
		}
	}
	
	IEnumerator IELoadActivityItem(List<uint> list, GameObject obj) {
		bool frist = true;
		for(int i = 0; i < list.Count; i++){
			// Yields once per item, spreading instantiation over successive frames.
			yield return new WaitForSeconds(0.0f);
			GameObject item = (GameObject)GameObject.Instantiate(obj);
			item.transform.SetParent(mListGrid.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.transform.localPosition = Vector3.zero;
		
			ActivityItem itemScripts = item.GetComponent<ActivityItem>();
            // Passes the level id, its list index and whether it is the first entry.
            itemScripts.Init((int)list[i], i, frist);
			
			if(frist) {
                // Only the first entry is selected automatically, so opening or refreshing the
                // list shows its details.
                SetItemClick((int)list[i], i);
			}
			frist = false;
		}
	}
	
	void OnRefreshBtnClick(GameObject go, PointerEventData eventData) {
		mRefreshOKPanel.SetActive(true);
		
		// Reads the refresh price from config 100105 as an integer string; int.Parse throws if the
		// value is not numeric.
		int price = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100105, "value"));
		mRefreshOkText.text = string.Format(Lang.GetUIString(217203), price);
	}
	
	void OnCloseRefreshBtn(GameObject go, PointerEventData eventData) {
		mRefreshOKPanel.SetActive(false);
	}
	
	void OnOkRefreshBtn(GameObject go, PointerEventData eventData) {
		SendRefresh();
		mRefreshOKPanel.SetActive(false);
	}
	
	/// <summary>
	/// Selection entry point, called for the first list item and by the REFRESH_PVE_CUR_ACT
	/// message. It stores id and onlyid in MapDataManager, where SendStartFight reads them.
	/// </summary>
	void SetItemClick(int id, int onlyid) {
		TableInfo table = TableDataManager.GetInstance().pveTable;
		TableInfo map = TableDataManager.GetInstance().mapidTable;
		TableInfo resoure = TableDataManager.GetInstance().resource;
		TableInfo itemstable = TableDataManager.GetInstance().itemsTable;
		
		MapDataManager.GetInstance().SetPveActiveCurId(id);
		MapDataManager.GetInstance().SetPveActiveOnlyId(onlyid);
		
		int mapid = table.GetInt(id, "mapid");
		int leveltype = table.GetInt(id, "leveltype");
		mShowNameText.text = map.GetString(mapid, "name");
		mShowInfoText.text = table.GetString(id, "levelinformation");
		int[] gaintype = map.GetIntArray(mapid, "gaintype");
		int[] gainamount = map.GetIntArray(mapid, "gainamount");
		
		ClearDorpGrid();
		// Level type 1 adds no drop item; type 2 adds one rare reward to the drop grid; any other
		// type also adds nothing.
		if(leveltype == 1) {
			
		} else if(leveltype == 2) {//2.rare item
			
			int rare_type = table.GetInt(id, "rarerewardtype");
			int item_id = table.GetInt(id, "rarerewarditemid");
			int grade = table.GetInt(id, "rarerewardgrade");
			// Stays -1 unless the reward is a goods item, the only case that reads a count.
			int num = -1;
			
			GameObject mActivityDropItem = Util.LoadResource<GameObject>("Prefab/Control/ActivityDropItem");
			string icon = string.Empty;
			string class_icon = string.Empty;
			// Types 101 and 103 use fixed icons with the grade from the level table; 102 takes its
			// icon and grade from the items table.
			if(rare_type == 101) {
				icon = "Treasure_suiji";
				class_icon = "Teasure";
			} else if(rare_type == 102) {
				icon = itemstable.GetString(item_id, "icon");
				class_icon = "Goods";
				grade = itemstable.GetInt(item_id, "quality");
				num = table.GetInt(id, "rarerewarditemnumber");
			} else if (rare_type == 103) {
				icon = "xj_suiji";
				class_icon = "Totemandtrap";
			}
			GameObject item = (GameObject)GameObject.Instantiate(mActivityDropItem);
			item.transform.SetParent(mDropGrid.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.transform.localPosition = Vector3.zero;
			
			ActivityDropItem itemScripts = item.GetComponent<ActivityDropItem>();
			itemScripts.Info(grade, icon, class_icon, num);
		}
		
		// Four fixed slots: a slot is shown only if gaintype has an entry at that index that is
		// not -1. A map with two gain types shows slots 0 and 1 and hides 2 and 3.
		for(int i = 0; i < 4; i++) {
			if(i < gaintype.Length && gaintype[i] != -1) {
				mResIconImg[i].gameObject.SetActive(true);
				mResNameText[i].gameObject.SetActive(true);
				mResNum[i].gameObject.SetActive(true);
				mResIconImg[i].spriteName = resoure.GetString(gaintype[i], "icon");
				mResNameText[i].text = resoure.GetString(gaintype[i], "name");
				mResNum[i].text = gainamount[i].ToString();
			} else {
				mResIconImg[i].gameObject.SetActive(false);
				mResNameText[i].gameObject.SetActive(false);
				mResNum[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void OnStartFightBtn(GameObject go, PointerEventData eventData) {
		
		// While a cooldown runs, a press goes to the cooldown-clearing flow instead of starting a
		// fight.
		if(PlayerData.GetInstance().GetCurFightCDTime() != 0) {
			PlayerData.GetInstance().OnClearFightCDClick();
			return;
		}
		
		// The squad screen gets MapDataManager.NetDoActivePveStartFight as its callback for
		// starting the fight.
		SquadUIBridge.GetInstance().ShowSquad(SquadShowType.Activity_pve, MapDataManager.GetInstance().NetDoActivePveStartFight, null);
		mRefreshOKPanel.SetActive(false);
	}
	
	void OnHowToPlayBtn(GameObject go, PointerEventData eventData) {
		mPveHowToPlayPanel.SetActive(true);
	}
	
	void OnCloseHowToPlayBtn(GameObject go, PointerEventData eventData) {
		mPveHowToPlayPanel.SetActive(false);
	}
	
	void OnBuyBtn(GameObject go, PointerEventData eventData) {
		mBuyNumPanel.SetActive(true);
		
		float price = 0;
		// The first purchase costs the base price from config 100102. After that, the base is
		// multiplied by (config 100103 / 100) raised to the purchase count. With a base of 50, a
		// 100103 value of 150 and two purchases: 50 * 1.5^2 = 112.5.
		if(PveActivityManager.GetInstance().GetBuyNum() == 0) {
			price = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100102, "value"));
		} else {
			price = (float)System.Math.Pow((double.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100103, "value")) / 100d), 
			                               PveActivityManager.GetInstance().GetBuyNum()) * float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100102, "value"));
		}
		mBuyNumText.text = string.Format(Lang.GetUIString(217220), price);
	}
	
	void OnBuyOkBtn(GameObject go, PointerEventData eventData) {
		mBuyNumPanel.SetActive(false);
		// Closes the dialog before sending; the attack count changes only when the reply arrives.
		SendBuyAttNum();
	}
	
	void OnBuyCloseBtn(GameObject go, PointerEventData eventData) {
		mBuyNumPanel.SetActive(false);
	}
	
	/// <summary>
	/// The help panel shows only while the button is held down.
	/// </summary>
	void OnHelpBtnDown(GameObject go, PointerEventData even) {
		mHelpPanel.SetActive (true);
	}
	
	void OnHelpBtnUp(GameObject go, PointerEventData even) {
		mHelpPanel.SetActive (false);
	}
	
	/// <summary>
	/// Config 100104 lists hours separated by '|', and this returns the first listed hour later
	/// than the current hour. With "6|12|18" at 14:00 it gives 18; at 20:00 none is later, so it
	/// wraps to the first entry, 6. A single-entry list whose hour has passed gives an empty
	/// string.
	/// </summary>
	private string GetNowTime() {
		int hours = DateTime.Now.Hour;
		string[] timeList = TableDataManager.GetInstance().shareconfigTable.GetString(100104, "value").Split('|');
		for(int i = 0; i < timeList.Length; i++){
			if(hours < int.Parse(timeList[i])) {
				return string.Format(Lang.GetUIString(217221), timeList[i]);
			}
		}
		if(timeList.Length > 1) {
			return string.Format(Lang.GetUIString(217221), timeList[0]);
		}else {
			return string.Empty;
		}
	}
}
