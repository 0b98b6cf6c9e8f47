/*
 * Drives a list panel of the player's traps and totems with four tabs (all, totem, trap,
 * recovery), a countdown strip for the upgrade queue with a paid speed-up, and a recovery
 * (decompose) flow. ShowList stores the tab in the static mType, refreshes the queue strip and
 * rebuilds the grid through a coroutine that spawns one list item per frame. Item widgets talk
 * back through Messenger events registered in OnEnable. Server replies arrive through NetMsgQueue
 * handlers that refresh the queue or the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Tools;
using NetProto;
using Common.Utils;
using Common.Base;
using UnityEngine.UI;


public class TrapListPanel : MonoBehaviour
{
	#region Publi cconst
	public UnityEngine.UI.Button mTotemBtn;
	public UnityEngine.UI.Button mTrapBtn;
	public UnityEngine.UI.Button mAllBtn;
    public UnityEngine.UI.Button mRecoveryBtn;
	public UnityEngine.UI.Text mHaveNumText;
    public UnityEngine.UI.Text RecoveryText;
    public UnityEngine.UI.Text RecoveryText2;
    public GameObject mCloseBtn;
	public GameObject mGrid;
	public GameObject RecoveryLabel;
    public GameObject AccelerateBtn;
	public AtlasImage mItemFream;
	public AtlasImage mItemIcon;
	public UnityEngine.UI.Slider mQueueSlider;
	public UnityEngine.UI.Text mQueueTimeText;
	public UnityEngine.UI.Text mQueueLabel;
    //new ui 
    public GameObject RecoveryInfoObj;
    public GameObject RecoveryOkBtn;
    public GameObject RecoveryCloseBtn;
    public UnityEngine.UI.Text mInfoText;
    public UnityEngine.UI.Text mHonorNum;
    public AtlasImage mHonorIconImg;
    public AtlasImage mHonorFreamImg;
    public UIButtonsTopParent mUIButtonsTopParent;
	#endregion
	#region Private Field
	/// <summary>
	/// Static, so the last chosen tab outlives this panel being hidden and is shared by every
	/// instance; OnShowThisPanel reopens on it.
	/// </summary>
	public static OpenTrapListType mType;
    /// <summary>
    /// Id of the item picked for recovery, set by OnRecovery and sent by SendRecoveryTrapAndTotem.
    /// </summary>
    private int delid = 0;
	#endregion

	#region Life Circle
    void Start()
    {
		// Opens on the All tab; this handler also resets the recovery-only labels.
		OnAllBtnClick(null, null);
    }
    void OnEnable()
    {
        // Listeners and click handlers added here are removed in OnDisable, so they only fire
        // while the panel is active.
        Messenger.AddListener<MapBuilding>("TRAP_ITEM_SELECTED", OnGameObjectInfoDetail);
		Messenger.AddListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnSetCurBuilding);
        Messenger.AddListener<TrapAndStatueBase>("RECOVERY_TRAP_TOTEM", OnRecovery);

		EventTriggerManager.SetClickHandler(mTotemBtn.gameObject, OnTotemBtnClick);
		EventTriggerManager.SetClickHandler(mTrapBtn.gameObject, OnTrapBtnClick);
		EventTriggerManager.SetClickHandler(mAllBtn.gameObject, OnAllBtnClick);
        EventTriggerManager.SetClickHandler(mRecoveryBtn.gameObject, OnRecoveryBtnClick);
        EventTriggerManager.SetClickHandler(AccelerateBtn, OnAccelerateBtnClick);
        EventTriggerManager.SetClickHandler(RecoveryOkBtn, OnRecoveryOkBtnClick);
        EventTriggerManager.SetClickHandler(RecoveryCloseBtn, OnCloseRecoveryClick);

        // These handlers parse the decompose and speed-up replies to the requests sent by
        // SendRecoveryTrapAndTotem and NetSpeedLevelUP.
        NetMsgQueue.AddHandler(20807, OnDecomposeResponse);
        NetMsgQueue.AddHandler(20803, OnSpeedLevelUpResponse);
    }

    void Awake()
    {
        // Registered for the whole lifetime until OnDestroy, because listeners added in OnEnable
        // could not hear an event whose job is to activate the panel.
        Messenger.AddListener<TrapAndStatueBase>("SHOW_TE_JIANGPU_LIST", OnShowThisPanel);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<TrapAndStatueBase>("SHOW_TE_JIANGPU_LIST", OnShowThisPanel);
    }

    void OnShowThisPanel(TrapAndStatueBase dat)
    {
        // Activating runs OnEnable first, then the list is rebuilt on the remembered tab.
        gameObject.SetActive(true);
        ShowList(mType);
    }
	void OnDisable()
	{
		Messenger.RemoveListener<MapBuilding>("TRAP_ITEM_SELECTED", OnGameObjectInfoDetail);
		Messenger.RemoveListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnSetCurBuilding);
        Messenger.RemoveListener<TrapAndStatueBase>("RECOVERY_TRAP_TOTEM", OnRecovery);

		EventTriggerManager.SetClickHandler (mTotemBtn.gameObject, null);
		EventTriggerManager.SetClickHandler (mTrapBtn.gameObject, null);
		EventTriggerManager.SetClickHandler (mAllBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mRecoveryBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(AccelerateBtn, null);
        EventTriggerManager.SetClickHandler(RecoveryOkBtn, null);
        EventTriggerManager.SetClickHandler(RecoveryCloseBtn, null);

        NetMsgQueue.RemoveHandler(20807, OnDecomposeResponse);
        NetMsgQueue.RemoveHandler(20803, OnSpeedLevelUpResponse);
    }
	#endregion

	#region BUTTON CLICK HANDLER
	void OnTotemBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
	{
        RecoveryLabel.SetActive(false);
		mQueueLabel.gameObject.SetActive(true);
        RecoveryText.gameObject.SetActive(false);
        RecoveryText2.gameObject.SetActive(false);
		ShowList (OpenTrapListType.TOTEM);
	}
	void OnTrapBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
	{
        RecoveryLabel.SetActive(false);
		mQueueLabel.gameObject.SetActive(true);
        RecoveryText.gameObject.SetActive(false);
        RecoveryText2.gameObject.SetActive(false);
		ShowList (OpenTrapListType.TRAP);
	}
	void OnAllBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
	{

        RecoveryLabel.SetActive(false);
		mQueueLabel.gameObject.SetActive(true);
        RecoveryText.gameObject.SetActive(false);
        RecoveryText2.gameObject.SetActive(false);
		ShowList (OpenTrapListType.All);
    }
    /// <summary>
    /// The recovery tab swaps the queue label for the recovery labels; the other three tab handlers
    /// switch them back.
    /// </summary>
    void OnRecoveryBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        RecoveryLabel.SetActive(true);
        mQueueLabel.gameObject.SetActive(false);
        RecoveryText.gameObject.SetActive(true);
        RecoveryText2.gameObject.SetActive(true);
        ShowList(OpenTrapListType.Recovery);
    }
	void ClearContainer()
	{
		// Walks backwards over the children; Destroy is deferred to the end of the frame, so
		// childCount stays the same during the loop.
		for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject.Destroy (mGrid.transform.GetChild (i).gameObject);
		}
	}
	/// <summary>
	/// Countdown state: mQueueData is the head of the queue, mRun stays true until RefreshTime sees
	/// it finish, and this timestamp limits Update to one redraw per second.
	/// </summary>
	private float mLastRefreshTime = 0f;
	private TrapAndStatueBase mQueueData;
	private bool mRun = false;
	void Update()
	{
		if (mQueueData != null && mRun && Time.time - mLastRefreshTime >= 1f)
		{
			RefreshTime ();
		}
	}
	void RefreshQueue()
	{
        // The recovery tab has no queue strip, so the queue data and mRun are left as they were.
        if (mType == OpenTrapListType.Recovery)
            return;
        List<TrapAndStatueBase> queuelist = PlayerData.GetInstance().GetQueueTrapAndTotem();
		if (queuelist.Count == 0)
		{
			mItemIcon.gameObject.SetActive (false);
			mQueueLabel.text = Lang.GetUIString (212601);
		}
		else
		{
			mRun = true;
			// Only the first item in the queue list is shown and counted down.
			mQueueData = queuelist [0];
			mItemIcon.gameObject.SetActive (true);
			mQueueLabel.text = Lang.GetUIString (12611);
			mItemIcon.spriteName = queuelist [0].Icon;
            mItemFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)queuelist [0].Quality);
			RefreshTime ();
		}
	}
	void RefreshTime()
	{
		mLastRefreshTime = Time.time;
		// Remaining time is the needed time minus the time elapsed since LevelUPTime, minus a
		// margin of 1000. Example: need 60000, elapsed 30000 gives 29000, and the slider shows 1 -
		// 29000/60000 ≈ 0.52.
		int time = mQueueData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance ().GetServerTime () - mQueueData.LevelUPTime) - 1000;
		time = Math.Max (time, 0);
		// Less than 500 left counts as done: the countdown stops and the idle label comes back.
		if (time >= 500)
		{
			mQueueTimeText.text = AttachmentRender.FormatTimeStr (time);
			mQueueSlider.value = 1f - (float)time / mQueueData.NeedTimeForLevelUP;
		}
		else
		{
			mRun = false;
			mItemIcon.gameObject.SetActive (false);
			mQueueLabel.text = Lang.GetUIString (212601);
		}
	}
    /// <summary>
    /// Generation counter for list loads; each rebuild increments it so coroutines from earlier
    /// rebuilds stop adding items.
    /// </summary>
    private int mid = 0;
	void RefreshPitfall(OpenTrapListType type)
	{

		var temps = Util.LoadResource<GameObject>("Prefab/Control/TrapAndTotemListItem");
		var dicPitfall = PlayerData.GetInstance().GetMyAllPitfall();
        var dicTotem  = PlayerData.GetInstance().GetMyAllTotem();
		List<TrapAndStatueBase> msortList = new List<TrapAndStatueBase>();
        // The caps come from the table row of the first building returned for this data id. The
        // branches below use index 0 as the trap cap and index 1 as the totem cap, and All and
        // Recovery show their sum.
        int[] needherrooms = TableDataManager.GetInstance().buildingsTable.GetIntArray(PlayerData.GetInstance().GetBuildingByDataId(60201)[0].dataId, "heroamounts"); 
		if (type == OpenTrapListType.All)
		{
			// OpenIndex keeps the top buttons in step with the tab: 0 All, 1 totem, 2 trap, 3
			// recovery.
			mUIButtonsTopParent.OpenIndex = 0;
			msortList.AddRange(dicPitfall.Values);
            msortList.AddRange(dicTotem.Values);
			mHaveNumText.text = string.Format (Lang.GetUIString (212602), msortList.Count.ToString(), (needherrooms[0]+needherrooms[1]).ToString());
		}
		else if (type == OpenTrapListType.TOTEM)
		{
			mUIButtonsTopParent.OpenIndex = 1;
            msortList.AddRange(dicTotem.Values);
			mHaveNumText.text = string.Format (Lang.GetUIString (212602), msortList.Count.ToString(), (needherrooms[1]).ToString());
		}
		else if (type == OpenTrapListType.TRAP)
		{
			mUIButtonsTopParent.OpenIndex = 2;
			msortList.AddRange(dicPitfall.Values);
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), dicPitfall.Count.ToString(), needherrooms[0].ToString());
		}
        else if (type == OpenTrapListType.Recovery)
        {
            mUIButtonsTopParent.OpenIndex = 3;
            msortList.AddRange(dicPitfall.Values);
            msortList.AddRange(dicTotem.Values);
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), msortList.Count.ToString(), (needherrooms[0] + needherrooms[1]).ToString());
        }
		// Sorted in place before loading, so items are spawned in their final order.
		_sortTotemBuildingList (msortList);
        // The generation is incremented before the clear so that an older IELoadPitfall still
        // running skips its remaining items.
        mid++;
		ClearContainer();
        StartCoroutine(IELoadPitfall(type, msortList, temps, mid));
	}
	IEnumerator IELoadPitfall(OpenTrapListType type, List<TrapAndStatueBase> msortList, GameObject temps, int id)
	{
		for (int i = 0; i < msortList.Count; i++)
		{
			// Yields before each item so instantiation is spread across frames. After the yield
			// the generation is checked again, because a newer rebuild may have cleared the grid
			// in the meantime; a stale run keeps looping but adds nothing.
			yield return new WaitForSeconds(0);
            if (id != mid) 
                continue;
			var item = GameObject.Instantiate(temps) as GameObject;
			// After parenting, the local transform is reset so the item keeps unit scale, no
			// rotation and zero offset under the grid.
			item.transform.SetParent (mGrid.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.transform.localPosition = Vector3.zero;
			var itemScripts = item.GetComponent<TrapAndTotemListItem> ();
            itemScripts.Init(msortList[i], type, null);
		}
	}
	void SetUplevelQueueInfo(TrapAndStatueBase item)
	{
	}
	#endregion
    /// <summary>
    /// Rebuilds the current tab from the stored mType.
    /// </summary>
    public void RefreshPanel(OpenTrapListType type)
    {
        ClearContainer();
        ShowList(mType);
    }
	public void ShowList(OpenTrapListType type)
	{
		// The tab must be stored before RefreshQueue, which reads mType to skip the queue strip on
		// the recovery tab.
		mType = type;
		ClearContainer();
		RefreshQueue ();
		RefreshPitfall (type);
	}

	public void OnSetCurBuilding(OpenTrapListType type,TrapAndStatueBase info)
	{
		// Hides the list when SET_TOTEM_UPLEVELOREVOLUTION fires; neither argument is read.
		gameObject.SetActive(false);
	}

	public void OnGameObjectInfoDetail(MapBuilding info)
	{
		// Requests the building panel through a Messenger value call; if none comes back, nothing
		// changes.
		var upgradeList = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName> ("GET_UI_PANEL", PanelName.Building);
		if (upgradeList == null) 
		{
			return;
		}
		var nodePanel = upgradeList.BuildingNamePanel;
		var buildinglevelpanel = nodePanel.GetComponent<BuildingNamePanel> ();
		buildinglevelpanel.InitBuildingNamePanel (info);
		// Opens the building panel but hides its button root and both list containers, so that
		// only the name panel shows, then hides this list.
		upgradeList.OpenPanel (null);
		upgradeList.BtRoot.SetActive (false);
		upgradeList.ListContainerPanel.SetActive (false);
        upgradeList.TrapTotemContainerPanel.SetActive(false);
		nodePanel.SetActive (true);
		this.gameObject.SetActive (false);
		// Both close callbacks reactivate this list, whichever panel closes first.
		buildinglevelpanel.CloseCallBack = _callback;
        upgradeList.CloseCallBack = _callback;
    }

	void _callback()
	{
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Each outer pass i compares slot i with every later slot and swaps whenever slot i is not
	/// GreaterThan the other, so items that are GreaterThan later ones move to the front. The list
	/// is sorted in place, and lists of zero or one item return early.
	/// </summary>
	void _sortTotemBuildingList(List<TrapAndStatueBase> listvalue)
	{
		if (listvalue.Count <= 1)
			return;
		
		for (int i = 0; i < listvalue.Count - 1; i++)
		{
			for (int j = i + 1; j < listvalue.Count; j++)
			{
				if (!listvalue[i].GreaterThan(listvalue[j]))
				{
					TrapAndStatueBase mTemp = listvalue[i];
					listvalue[i] = listvalue[j];
					listvalue[j] = mTemp;
				}
			}
		}
	}
	void OnCloseBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
	{
		Messenger.Broadcast ("CLOSE_SMITHY_PANEL");
	}

	void OnAccelerateBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
	{
        int needmoney = 0;
		int time =  mQueueData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance ().GetServerTime () - mQueueData.LevelUPTime);
		time = Math.Max (time, 0);
        needmoney = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(time/1000f), SourceType.Time);
        // The confirmation shows the item's UpDiamond value, and confirming calls NetSpeedLevelUP.
        string content = string.Format(Lang.GetUIString(212603), mQueueData.UpDiamond);
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(content, NetSpeedLevelUP, string.Empty, string.Empty);
	}

	void NetSpeedLevelUP(bool b)
	{
		if (!b)
			return;
		msg_c2g_trap_totem_speed_levelup msg = new msg_c2g_trap_totem_speed_levelup();
		msg.guid = PlayerManager.GetInstance().guid;
		msg.id = (uint)mQueueData.OnlyId;
		// The screen stays locked until OnSpeedLevelUpResponse unlocks it.
		NetController.Send(10803, msg, true);
		LockCanvasManager.GetInstance().LockScreen(true);
	}

	void OnSpeedLevelUpResponse(object Sender, EventArgs Pack)
	{
		var netPackage = Pack as EventArgsNetPackage;
		msg_g2c_trap_totem_speed_levelup msg = netPackage.package.GetProtoData<msg_g2c_trap_totem_speed_levelup>();
		// Result 0 completes the level-up locally. The server time update, the unlock and the
		// queue refresh run whatever the result.
		if ((int)msg.result == 0)
		{
			UITechupgradeCanvas.TrapTotemLevelUpComplete ((int)msg.id);
		}
		ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
		LockCanvasManager.GetInstance().UnlockScreen();
		RefreshQueue ();
		//刷新铁匠铺的倒计时
		Messenger.Broadcast("MAIN_QUEUE",MainQueueType.BLACKSMITH_SHOP_QUEUE);
	}

    #region RECOVERY TRAP AND TOTEM 新的需求
    void OnRecovery(TrapAndStatueBase data)
    {
        RecoveryInfoObj.SetActive(true);
        delid = data.OnlyId;
        // The dialog is filled from the item's quality: Delgettype and Delgetnum are indexed by
        // Quality to choose the icon and amount of the returned resource.
        mInfoText.text = string.Format(Lang.GetUIString(212604), UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.Quality), data.Name);
        mHonorIconImg.spriteName = TableDataManager.GetInstance().resource.GetString(data.Delgettype[data.Quality], "icon_bg");
        // Kept for the gold-cap check in OnRecoveryOkBtnClick.
        honornum = data.Delgetnum[data.Quality];
        mHonorNum.text = honornum.ToString();
    }
    void OnCloseRecoveryClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        RecoveryInfoObj.SetActive(false);
    }
    private int honornum = 0;
    void OnRecoveryOkBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        RecoveryInfoObj.SetActive(false);
        // If the returned amount would push gold past its cap, the player must confirm first;
        // OnContinueCheck sends only when confirmed.
        if (honornum + PlayerManager.GetInstance().GetMoney(SourceType.Gold) > PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold))
        {
            MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(212612), OnContinueCheck, Lang.GetUIString(10521), Lang.GetUIString(10520), true);
        }
        else
            SendRecoveryTrapAndTotem();
    }
    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
            return;
        SendRecoveryTrapAndTotem();
    }
    void SendRecoveryTrapAndTotem()
    {
        msg_c2g_trap_totem_decompose msg = new msg_c2g_trap_totem_decompose();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.id = (uint)delid;
        // The list is rebuilt only when OnDecomposeResponse receives the reply.
        NetController.Send(10807, msg, true);
    }

    void OnDecomposeResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_decompose msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_decompose>();
        // On success the new money is applied, the id is removed from whichever of the trap and
        // totem dictionaries holds it, and the current tab is rebuilt.
        if ((int)msg.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.trap_totem_decompose, (int)msg.id);
            if (PlayerData.GetInstance().GetMyAllPitfall().ContainsKey((int)msg.id)) 
            {
                PlayerData.GetInstance().GetMyAllPitfall().Remove((int)msg.id);
            }
            if (PlayerData.GetInstance().GetMyAllTotem().ContainsKey((int)msg.id))
            {
                PlayerData.GetInstance().GetMyAllTotem().Remove((int)msg.id);
            }
            RefreshPitfall(mType);
        }
    }
    #endregion
}
