/*
 * Runs a friends panel whose tabs all draw FriendListItem rows into one shared grid,
 * FrdContainerGrid: the friend list, pending requests, and an add tab that shows either suggested
 * players or search results. The data lives in FriendsManager dictionaries. This class rebuilds
 * rows from them, sends requests through NetController, and reacts to server replies by message id
 * and to Messenger pushes. The showType field records which list the grid holds, and push handlers
 * check it together with activeSelf before changing any rows. Clicking a row opens an action menu,
 * MoreContainer, placed after a short delay, and mCurShowFrd holds the selected entry until the
 * menu is dismissed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;

public class FriendCanvas : UIPanel
{
	/// <summary>
	/// Chat panel opened by the chat callback that friend rows receive.
	/// </summary>
	public FriendChatsPanel mFriendChatsPanel;

	public GameObject HaveFrdContainer;
	public GameObject NoneFrdBg;
	public Button ButtonClose;

	public Text TextFriendNum;
	public Button ButtonFriendAll;
	public Image ImageFriendAllPoint;
	public Button ButtonFriendRequest;
	public Image ImageReqRedPoint;
	public Button ButtonFriendAdd;
	public GameObject btnInvite;

	public GameObject FrdBaseContainer;
	public Button ButtonFriendOneKeySupplyEnergy;

	public Text TextTodayGetEnergyPerAll;
	
	public Transform FrdContainerGrid;
	/// <summary>
	/// Action menu shown next to a clicked row; OnEmptyPlaceClick hides it.
	/// </summary>
	public GameObject MoreContainer;


	/// <summary>
	/// Entry whose action menu is open or about to open; null means no selection. Deleting a friend
	/// reads its guid.
	/// </summary>
	FriendData mCurShowFrd;
	/// <summary>
	/// Row key into the share table that OnInviteHandler reads.
	/// </summary>
	public int InviteID = 100005;

	/// <summary>
	/// Which list the grid shows: -1 after close, 0 friends, 1 requests, 2 suggestions, 3 search
	/// results. Push handlers compare against it so that a change to one list never edits rows that
	/// belong to another.
	/// </summary>
	int showType = -1;

	void Start()
	{
		EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
		EventTriggerManager.SetClickHandler(ButtonFriendAll.gameObject, OnButtonFriendAllClick);
		EventTriggerManager.SetClickHandler(ButtonFriendRequest.gameObject, OnBtnFrdReqClick);
		EventTriggerManager.SetClickHandler(ButtonFriendAdd.gameObject, OnBtnFrdAddClick);

		EventTriggerManager.SetClickHandler(ButtonFriendOneKeySupplyEnergy.gameObject, OnButtonOneKeyGiveEnergyClick);

		EventTriggerManager.SetClickHandler(ButtonMoreInfos.gameObject, OnBtnMoreInfosClick);
		EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, OnBtnCheckFamilyClick);
		EventTriggerManager.SetClickHandler(ButtonDeleteFriend.gameObject, OnBtnDeleteFriendClick);

		// Clicks on the panel background, and releases over the grid, both dismiss the action
		// menu.
		EventTriggerManager.SetClickHandler(gameObject, OnEmptyPlaceClick);
		EventTriggerManager.SetUpHandler(FrdContainerGrid.gameObject, OnEmptyPlaceClick);

        // Reply handlers are keyed by message id and pair with requests sent in this class: 12104
        // with 22104, 12103 with 22103, 12107 with 22107, and 10005/10006 with 20005.
        NetMsgQueue.AddHandler(22104, OnGivePowerRespongse);
		NetMsgQueue.AddHandler(22103, OnFriendDeleteRespongse);

        NetMsgQueue.AddHandler(22107, OnGetMayKnowResponse);

		Messenger.AddListener<ulong>("FRIEND_DEAL_REQ_PUSH_COME", OnFriendDealMyReqCome);
		Messenger.AddListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);
		Messenger.AddListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);

		EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, OnBtnFrdSearchClick);

		NetMsgQueue.AddHandler(20005, OnSearchResultCome);
		
		Messenger.AddListener<ulong>("FRIEND_REQ_ADD_PUSH_COME", OnFriendReaAddCome);
		Messenger.AddListener<ulong>("FRIEND_I_AGREE_OTHER", OnIAgreeOther);
		Messenger.AddListener<ulong>("FRIEND_I_DISAGREE_OTHER", OnIDisAgreeOther);
		
		Messenger.AddListener<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", OnIAddBySearch);
		Messenger.AddListener<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", OnIAddByMayKnow);

		EventTriggerManager.SetClickHandler(btnInvite, OnInviteHandler);

		// OnClosePanel broadcasts this event, so closing the panel refreshes both red dots through
		// OnFrdReqRedPointChange.
		Messenger.AddListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
	}

	/// <summary>
	/// The request dot shows while any pending request exists. The friend-tab dot shows while any
	/// friend has an unread chat.
	/// </summary>
	void OnFrdReqRedPointChange()
	{
		ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
		ImageFriendAllPoint.gameObject.SetActive(FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());
	}

	/// <summary>
	/// Removes every NetMsgQueue and Messenger subscription made in Start, so the subscriptions
	/// last as long as the object, not just while the panel is open.
	/// </summary>
	void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonFriendAll.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonFriendRequest.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonFriendAdd.gameObject, null);

		EventTriggerManager.SetClickHandler(ButtonFriendOneKeySupplyEnergy.gameObject, null);

		EventTriggerManager.SetClickHandler(ButtonMoreInfos.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonDeleteFriend.gameObject, null);

		EventTriggerManager.SetClickHandler(btnInvite, null);

		NetMsgQueue.RemoveHandler(22104, OnGivePowerRespongse);
		NetMsgQueue.RemoveHandler(22103, OnFriendDeleteRespongse);

		NetMsgQueue.RemoveHandler(22107, OnGetMayKnowResponse);

		Messenger.RemoveListener<ulong>("FRIEND_DEAL_REQ_PUSH_COME", OnFriendDealMyReqCome);
		Messenger.RemoveListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);
		Messenger.RemoveListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);

		EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, null);
		NetMsgQueue.RemoveHandler(20005, OnSearchResultCome);
		
		Messenger.RemoveListener<ulong>("FRIEND_REQ_ADD_PUSH_COME", OnFriendReaAddCome);
		Messenger.RemoveListener<ulong>("FRIEND_I_AGREE_OTHER", OnIAgreeOther);
		Messenger.RemoveListener<ulong>("FRIEND_I_DISAGREE_OTHER", OnIDisAgreeOther);
		
		Messenger.RemoveListener<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", OnIAddBySearch);
		Messenger.RemoveListener<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", OnIAddByMayKnow);

		Messenger.RemoveListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
		
	}

	/// <summary>
	/// Opening always lands on the friend tab. Suggestions are fetched in the background and only
	/// drawn later when the add tab is opened, because OnGetMayKnowResponse does not redraw.
	/// </summary>
	protected override void OnOpenPanel()
	{
		OnButtonFriendAllClick();

		SendGetMayKnowToServer();

		ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
		ImageFriendAllPoint.gameObject.SetActive(FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());
	}

	protected override void OnClosePanel()
	{
		// No push handler matches -1, so row updates are skipped while the panel is closed.
		showType = -1;

		OnEmptyPlaceClick();

		Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
	}

	void OnInviteHandler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// The invite dialog opens only when CurPlatfromType equals "100"; any other value shows
		// the alert instead.
		if (PlayerManager.GetInstance().CurPlatfromType == "100")
		{
			var tab = TableDataManager.GetInstance().shareTable;
			string strLink = tab.GetString(InviteID, "link");
            string strTitle = tab.GetString(InviteID, "title");
            string strContent = tab.GetString(InviteID, "content");
			string strUrl = tab.GetString(InviteID, "url");
			// Invite receives only the link and url columns; its outcome arrives in
			// OnInviteCallBack.
			FaceBookSDK.Invite(strLink, strUrl, OnInviteCallBack);
        }
		else
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert("Not logged in Facebook!", MessageAlertType.CENTRE);
		}
	}
    /// <summary>
    /// Logs the result's Error field; nothing in the panel reacts to the invite outcome.
    /// </summary>
    private void OnInviteCallBack(Facebook.Unity.IAppInviteResult re)
    {
		Debug.Log(re.Error);
	}

    #region 好友列表
    /// <summary>
    /// Each tab handler shows its own container, hides the other two, sets showType before
    /// rebuilding, and dismisses any open menu. The default parameters let code call it directly as
    /// well as through a click.
    /// </summary>
    void OnButtonFriendAllClick(GameObject go = null, UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		FrdBaseContainer.gameObject.SetActive(true);
		RequsetContainer.gameObject.SetActive(false);
		FrdAddContainer.gameObject.SetActive(false);
		showType = 0;
		InitFriendsData();
		OnEmptyPlaceClick();
	}

	void OnBtnFrdReqClick(GameObject go = null, UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		FrdBaseContainer.gameObject.SetActive(false);
		RequsetContainer.gameObject.SetActive(true);
		FrdAddContainer.gameObject.SetActive(false);
		showType = 1;
		InitReqFrds();
		OnEmptyPlaceClick();
	}
	/// <summary>
	/// Always sets showType 2, so InitAddFrds draws suggestions; the grid reaches showType 3 only
	/// through OnSearchResultCome.
	/// </summary>
	void OnBtnFrdAddClick(GameObject go = null, UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		FrdBaseContainer.gameObject.SetActive(false);
		RequsetContainer.gameObject.SetActive(false);
		FrdAddContainer.gameObject.SetActive(true);
		showType = 2;
		InitAddFrds();
		OnEmptyPlaceClick();
	}

	

	/// <summary>
	/// Rebuilds the friend tab from scratch, counters first and then every row. Example: 12 friends
	/// against a friendNumLimit of 50 shows "12/50". The energy text is formatted the same way from
	/// HaveGiveMePowerNum and GiveMePowerLimit.
	/// </summary>
	void InitFriendsData()
	{
		Dictionary<ulong, FriendData> dicFriend = FriendsManager.GetInstance().GetFriendsDic();

		TextFriendNum.text = string.Format("{0}/{1}", dicFriend.Count, FriendsManager.GetInstance().friendNumLimit);
		TextTodayGetEnergyPerAll.text = string.Format("{0}/{1}", FriendsManager.GetInstance().HaveGiveMePowerNum, FriendsManager.GetInstance().GiveMePowerLimit);
		// Old rows are removed before the empty check, so an emptied list leaves no stale rows.
		CleanContainer();

		if (dicFriend.Count > 0)
		{
			HaveFrdContainer.gameObject.SetActive(true);
			NoneFrdBg.gameObject.SetActive(false);
			// The prefab is loaded once per rebuild and cloned for each entry.
			GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
			foreach (var item in dicFriend)
			{
				GameObject tempGo = Instantiate(oriGo);
				// SetParent keeps the world transform by default, so scale and local position are
				// reset afterwards.
				tempGo.transform.SetParent(FrdContainerGrid);
				// Friend rows get both the menu callback and the chat callback; rows in the other
				// lists get only the menu callback.
				tempGo.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick, OnItemStartChatClick);
				tempGo.transform.localScale = Vector3.one;
				tempGo.transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			HaveFrdContainer.gameObject.SetActive(false);
			NoneFrdBg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same steps as InitFriendsData for pending requests, toggling HaveRequestContainer and
	/// NoneRequestBg instead.
	/// </summary>
	void InitReqFrds()
	{
		Dictionary<ulong, FriendData> dicRequestFrd = FriendsManager.GetInstance().GetRequestFrdDic();
		CleanContainer();

		if (dicRequestFrd.Count > 0)
		{
			HaveRequestContainer.gameObject.SetActive(true);
			NoneRequestBg.gameObject.SetActive(false);
			GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
			foreach (var item in dicRequestFrd)
			{
				GameObject tempGo = Instantiate(oriGo);
				tempGo.transform.SetParent(FrdContainerGrid);
				tempGo.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);
				tempGo.transform.localScale = Vector3.one;
				tempGo.transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			HaveRequestContainer.gameObject.SetActive(false);
			NoneRequestBg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// DestroyImmediate removes the rows at once, unlike Destroy, which defers removal to the end
	/// of the frame. Rows added right afterwards, and later GetComponentsInChildren scans in
	/// DeleteAItem, therefore see only the new set.
	/// </summary>
	void CleanContainer()
	{
		FriendListItem[] allItems = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
		for (int i = 0; i < allItems.Length; i++)
		{
			DestroyImmediate(allItems[i].gameObject);
		}
	}
    #endregion

    #region 添加好友
	public GameObject FrdAddContainer;
	/// <summary>
	/// Dispatches on showType; any value other than 2 or 3 leaves the grid untouched.
	/// </summary>
	void InitAddFrds()
	{
		if(2 == showType)
		{
			InitMayKnows();
		}
		if(3 == showType)
		{
			InitSearchResult();
		}
	}


	/// <summary>
	/// Draws whatever OnGetMayKnowResponse last stored. An empty dictionary leaves the grid empty
	/// with no placeholder shown.
	/// </summary>
	void InitMayKnows()
	{
		Dictionary<ulong, FriendData> dicMayKnow = FriendsManager.GetInstance().mMayKnowFrdDic;
		CleanContainer();

		if (dicMayKnow.Count >= 0)
		{
			GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
			foreach (var item in dicMayKnow)
			{
				GameObject tempGo = Instantiate(oriGo);
				tempGo.transform.SetParent(FrdContainerGrid);
				tempGo.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);
				tempGo.transform.localScale = Vector3.one;
				tempGo.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Builds rows from mSearchResult, which OnSearchResultCome fills.
	/// </summary>
	void InitSearchResult()
	{
		CleanContainer();
		Dictionary<ulong, FriendData> dicSearchResult = FriendsManager.GetInstance().mSearchResult;
		if (dicSearchResult.Count >= 0)
		{
			GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
			foreach (var item in dicSearchResult)
			{
				GameObject tempGo = Instantiate(oriGo);
				tempGo.transform.SetParent(FrdContainerGrid);
				tempGo.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);
				tempGo.transform.localScale = Vector3.one;
				tempGo.transform.localPosition = Vector3.zero;
			}
		}
	}

	#region 最近认识
	/// <summary>
	/// Asks for suggested players; OnGetMayKnowResponse handles the reply and no screen lock is
	/// taken.
	/// </summary>
	void SendGetMayKnowToServer()
	{
		msg_c2g_friend_maybe tempP = new msg_c2g_friend_maybe();
		tempP.guid = PlayerManager.GetInstance().guid;
        NetController.Send(12107, tempP, true);
	}

	/// <summary>
	/// Stores suggestions in FriendsManager without redrawing. The dictionary is cleared and
	/// isMayKnowDataNew is set even when result is non-zero, so a failed reply leaves the list
	/// empty. When guids repeat, the first entry is kept.
	/// </summary>
	void OnGetMayKnowResponse(object sender, EventArgs pk)
	{
		EventArgsNetPackage arg = (pk as EventArgsNetPackage);
        msg_g2c_friend_maybe p = arg.package.GetProtoData<msg_g2c_friend_maybe>();

		Dictionary<ulong, FriendData> dicMayKnow = FriendsManager.GetInstance().mMayKnowFrdDic;
		FriendsManager.GetInstance().isMayKnowDataNew = true;
		dicMayKnow.Clear();
		if (0 == (int)p.result)
		{
			foreach (var item in p.user_info)
			{
				FriendData tempFrd = new FriendData();
				tempFrd.guid = item.guid;
				tempFrd.State = FriendState.MayKnow;
				tempFrd.name = item.name;
				tempFrd.level = (int)item.level;
				tempFrd.headID = (int)item.photo_id;
				tempFrd.unionID = item.partyid;
				tempFrd.unionName = item.partyname;
				tempFrd.honorNum = (int)item.cupnum;
				tempFrd.unionFlagID = item.party_photo;
				tempFrd.ifGiveMePower = false;
				tempFrd.ifIGivePower = false;
				if (!dicMayKnow.ContainsKey(tempFrd.guid))
				{
					dicMayKnow.Add(tempFrd.guid, tempFrd);
				}
			}
		}
	}
	#endregion

	#region 搜索
	public InputField InputFieldFriendName;
	public Button ButtonFriendSearch;
	/// <summary>
	/// Hides the action menu and clears the selection, the same two steps as OnEmptyPlaceClick.
	/// </summary>
	public void Func1()
    {
		MoreContainer.gameObject.SetActive(false);
		mCurShowFrd = null;
	}

	/// <summary>
	/// Empty input sends nothing. Text containing "#" is treated as a player id and converted by
	/// UIHellper.GetLongGuid; if that throws, the click is dropped before the screen is locked. Any
	/// other text is sent as a name. Both requests lock the screen until OnSearchResultCome unlocks
	/// it.
	/// </summary>
	void OnBtnFrdSearchClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (InputFieldFriendName.text == string.Empty )
		{
			return;
		}

		string str = InputFieldFriendName.text;

		if (InputFieldFriendName.text.Contains("#"))
        {
			msg_c2g_load_other_info_by_guid p = new msg_c2g_load_other_info_by_guid();
			p.guid = PlayerManager.GetInstance().guid;

			ulong tarGuid = 0;
			try
			{
				tarGuid = (ulong)UIHellper.GetLongGuid(InputFieldFriendName.text);				
			}
			catch (Exception)
			{
				return;
			}
			p.tar_guid = tarGuid;
			NetController.Send(10005, p, true);
			LockCanvasManager.GetInstance().LockScreen(true);
		}
		else
        {
			msg_c2g_load_other_info_by_name p = new msg_c2g_load_other_info_by_name();
			p.guid = PlayerManager.GetInstance().guid;
			p.name = str;
			NetController.Send(10006, p, true);
			LockCanvasManager.GetInstance().LockScreen(true);
		}
	}

	/// <summary>
	/// The screen is unlocked first, whatever the result. Only result 0 replaces mSearchResult and
	/// switches to showType 3; otherwise the previous results and tab stay. The server clock is
	/// updated either way.
	/// </summary>
	void OnSearchResultCome(object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();

		Dictionary<ulong, FriendData> dicSearchResult = FriendsManager.GetInstance().mSearchResult;
		EventArgsNetPackage arg = (pk as EventArgsNetPackage);
        msg_g2c_load_other_info p = arg.package.GetProtoData<msg_g2c_load_other_info>();
		if (0 == (int)p.result)
		{
			// Set here so later add-by-search pushes, which check for showType 3, act on these
			// rows.
			showType = 3;

			dicSearchResult.Clear();
			foreach (var item in p.user_data)
			{
				FriendData tempFrd = new FriendData();
				tempFrd.guid = item.guid;
				tempFrd.State = FriendState.SearchResult;
				tempFrd.name = item.name;
				tempFrd.level = (int)item.level;
				tempFrd.headID = (int)item.photo_id;
				tempFrd.unionID = item.partyid;
				tempFrd.unionName = item.partyname;
				tempFrd.honorNum = (int)item.cupnum;
				tempFrd.unionFlagID = item.party_photo;
				tempFrd.ifGiveMePower = false;
				tempFrd.ifIGivePower = false;
				dicSearchResult.Add(tempFrd.guid, tempFrd);
			}
			InitSearchResult();
		}

		ServerTimer.GetInstance().UpdateTime(p.server_timestamps);
	}
	#endregion

	/// <summary>
	/// A new-request push changes rows only while the panel object is active and the request tab is
	/// showing.
	/// </summary>
	void OnFriendReaAddCome(ulong arg1)
	{
		if(this.gameObject.activeSelf && ( 1 == showType))
		{
			AddAItem(arg1, showType);
		}
	}

	/// <summary>
	/// After the row is removed, the request dot is recomputed so it hides once no request remains.
	/// </summary>
	void OnIAgreeOther(ulong arg1)
	{
		if (this.gameObject.activeSelf && (1 == showType))
		{
			DeleteAItem(arg1, showType);

			ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
		}
	}

	void OnIDisAgreeOther(ulong arg1)
	{
		if (this.gameObject.activeSelf && (1 == showType))
		{
			DeleteAItem(arg1, showType);

			ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
		}
	}

	/// <summary>
	/// Adding someone from the results removes their row, but only while search results are shown.
	/// </summary>
	void OnIAddBySearch(ulong arg1)
	{
		if (this.gameObject.activeSelf && (3 == showType))
		{
			DeleteAItem(arg1, showType);
		}
	}

	/// <summary>
	/// Adding someone from the suggestions removes their row, but only while suggestions are shown.
	/// </summary>
	void OnIAddByMayKnow(ulong arg1)
	{
		if (this.gameObject.activeSelf && (2 == showType))
		{
			DeleteAItem(arg1, showType);
		}
	}

	/// <summary>
	/// Adds an incoming request row. With fewer than 8 pending requests, the whole tab is rebuilt
	/// through OnBtnFrdReqClick. At 8 or more, one row is appended if the guid is present. Example:
	/// 3 requests triggers a full rebuild, while 10 appends one clone at the end. Other showType
	/// values do nothing.
	/// </summary>
	void AddAItem(ulong arg1, int mshowType)
	{
		switch (mshowType)
		{
			case 0:
				break;
			case 1:
				if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8)
				{
					OnBtnFrdReqClick();
				}
				else if (FriendsManager.GetInstance().GetRequestFrdDic().ContainsKey(arg1))
				{

					GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");

					GameObject tempGo = Instantiate(oriGo);
					tempGo.transform.SetParent(FrdContainerGrid.transform);
					// The appended row receives only its data, with no click callbacks.
					tempGo.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().GetRequestFrdDic()[arg1]);
					tempGo.transform.localScale = Vector3.one;
					tempGo.transform.localPosition = Vector3.zero;

				}
				break;
			case 2:
				break;
			case 3:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Removes one entry from the list picked by mShowtype using the same threshold of 8. Below it
	/// the list is redrawn; otherwise the first row whose ReturnGuid matches is destroyed. Example:
	/// 9 suggestions remove only the matching row, while 4 make InitMayKnows redraw all of them.
	/// </summary>
	void DeleteAItem(ulong tarGuid, int mShowtype)
	{
		switch (mShowtype)
		{
			case 0:
				break;
			case 1:
				if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8)
				{
					OnBtnFrdReqClick();
				}
				else
				{
					FriendListItem[] allItems = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
					bool ifhave = false;
					for (int i = 0; i < allItems.Length; i++)
					{
						// Once a match is destroyed the scan stops, so at most one row goes even
						// if a guid appears twice.
						if (ifhave)
						{
							break;
						}
						if (allItems[i].ReturnGuid() == tarGuid)
						{
							DestroyImmediate(allItems[i].gameObject);
							ifhave = true;
						}
					}
				}
				break;
			case 2:
				if (FriendsManager.GetInstance().mMayKnowFrdDic.Count < 8)
				{
					InitMayKnows();
				}
				else
				{
					FriendListItem[] allItems = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
					bool ifhave = false;
					for (int i = 0; i < allItems.Length; i++)
					{
						if (ifhave)
						{
							break;
						}
						if (allItems[i].ReturnGuid() == tarGuid)
						{
							DestroyImmediate(allItems[i].gameObject);
							ifhave = true;
						}
					}
				}

				break;
			case 3:
				if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8)
				{
					InitSearchResult();
				}
				else
				{
					FriendListItem[] allItems = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
					bool ifhave = false;
					for (int i = 0; i < allItems.Length; i++)
					{
						if (ifhave)
						{
							break;
						}
						if (allItems[i].ReturnGuid() == tarGuid)
						{
							DestroyImmediate(allItems[i].gameObject);
							ifhave = true;
						}
					}
				}
				break;
			default:
				break;
		}

	}
	#endregion

    #region 底部更多操作
		
	public GameObject RequsetContainer;
	public GameObject NoneRequestBg;
	public GameObject HaveRequestContainer;

	public Button ButtonMoreInfos;
	public Image ImageMoreBg;
	public Button ButtonCheckFamily;
	public Button ButtonDeleteFriend;

	/// <summary>
	/// Shows the menu at local height yH and keeps its x and z.
	/// </summary>
	void SetMoreContainer(float yH)
	{
		MoreContainer.SetActive(true);
		Vector3 pos = MoreContainer.transform.localPosition;
		pos.y = yH;
		MoreContainer.transform.localPosition = pos;
	}

	/// <summary>
	/// Marker moved onto the clicked row so that Delay01 can copy its local y to MoreContainer.
	/// </summary>
	public GameObject testGo;
	
	/// <summary>
	/// The position is copied now, but Delay01 lays out the menu 0.05 s later. mCurShowFrd is set
	/// right after scheduling and before Delay01 runs. A dismissal during that delay clears it, and
	/// Delay01 then does nothing.
	/// </summary>
	void OnItemClick(GameObject go, FriendData tempFrd)
	{
		testGo.transform.position = go.transform.position;
		Invoke("Delay01", 0.05f);
		mCurShowFrd = tempFrd;
	}

	/// <summary>
	/// Delete is offered only for actual friends, and the background height follows that choice:
	/// 170 with the delete button, 100 without it.
	/// </summary>
	void Delay01()
	{
		if (null == mCurShowFrd)
		{
			return;
		}
		MoreContainer.gameObject.SetActive(true);
		ButtonDeleteFriend.gameObject.SetActive(FriendState.Friend == mCurShowFrd.State);
		if (FriendState.Friend == mCurShowFrd.State)
		{
			ImageMoreBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 170);
		}
		else
		{
			ImageMoreBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100);
		}
		Vector3 pos = MoreContainer.transform.localPosition;
		pos.y = testGo.transform.localPosition.y;
		MoreContainer.transform.localPosition = pos;
	}

	/// <summary>
	/// Shared dismissal, called by every tab switch and by most actions.
	/// </summary>
	void OnEmptyPlaceClick(GameObject go = null, UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		MoreContainer.gameObject.SetActive(false);
		mCurShowFrd = null;
	}

	/// <summary>
	/// Shows the localized notice 210010 and closes the menu; OnBtnCheckFamilyClick does the same.
	/// </summary>
	void OnBtnMoreInfosClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(210010), MessageAlertType.CENTRE);
		MoreContainer.gameObject.SetActive(false);
		mCurShowFrd = null;
	}

	void OnBtnCheckFamilyClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetInterfaceString(210010), MessageAlertType.CENTRE);
		MoreContainer.gameObject.SetActive(false);
		mCurShowFrd = null;
	}

	/// <summary>
	/// Reads mCurShowFrd's guid, so it relies on a row having been selected. The menu closes at
	/// once, but the screen stays locked until OnFriendDeleteRespongse runs.
	/// </summary>
	void OnBtnDeleteFriendClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		NetProto.msg_c2g_friend_delete p = new NetProto.msg_c2g_friend_delete();
		p.guid = PlayerManager.GetInstance().guid;
		p.tar_guid = mCurShowFrd.guid;
		NetController.Send(12103, p, true);
		LockCanvasManager.GetInstance().LockScreen(true);

		OnEmptyPlaceClick();
	}

	/// <summary>
	/// On success the friend leaves FriendsManager first, so DeleteAItem(ulong) tests the already
	/// reduced count. Example: 8 friends drop to 7, which triggers a full rebuild. The timestamp is
	/// updated whatever the result.
	/// </summary>
	void OnFriendDeleteRespongse(object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();

		EventArgsNetPackage arg = (pk as EventArgsNetPackage);
        NetProto.msg_g2c_friend_delete msg = arg.package.GetProtoData<NetProto.msg_g2c_friend_delete>();
		if (0 == (int)msg.result)
		{
			ulong tarGuid = msg.tar_guid;
			FriendsManager.GetInstance().DeleteFriend(tarGuid);
			DeleteAItem(tarGuid);
		}

		ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
	}
	#endregion

	#region 好友聊天
	/// <summary>
	/// Passes the friend as the only element of DialogData.Data to the chat panel.
	/// </summary>
	void OnItemStartChatClick(GameObject go, FriendData tempFrd)
	{
		DialogData data = new DialogData();
		data.Data = new object[1];
		data.Data[0] = tempFrd;
		mFriendChatsPanel.OpenPanel(data);
		OnEmptyPlaceClick();
	}
	#endregion

	#region  自动赠送营养
	/// <summary>
	/// 自动赠送营养
	/// </summary>
	void OnButtonOneKeyGiveEnergyClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		//如果没有需要赠送的，直接return
		bool ifHaveReadyToGive = false;
		// This first pass only checks whether any friend is still ungifted; if none are, including
		// when there are no friends, nothing is sent. Example: with three friends, one of them
		// with ifIGivePower true, the other two guids go out in one request.
		foreach (var item in FriendsManager.GetInstance().GetFriendsDic())
		{
			if (!item.Value.ifIGivePower)
			{
				ifHaveReadyToGive = true;
			}
			
		}
		if (!ifHaveReadyToGive)
		{
			return;
		}
		msg_c2g_friend_send_power p = new msg_c2g_friend_send_power();
		p.guid = PlayerManager.GetInstance().guid;
		foreach (var item in FriendsManager.GetInstance().GetFriendsDic())
		{
			if (!item.Value.ifIGivePower)
			{
				p.tar_guid.Add(item.Value.guid);
			}
		}
		NetController.Send(12104, p, true);
		// OnGivePowerRespongse releases this lock.
		LockCanvasManager.GetInstance().LockScreen(true);

		OnEmptyPlaceClick();
	}

	/// <summary>
	/// Unlocks and syncs the server clock; no row state changes here.
	/// </summary>
	void OnGivePowerRespongse(object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();

		EventArgsNetPackage arg = (pk as EventArgsNetPackage);
        NetProto.msg_g2c_friend_send_power msg = arg.package.GetProtoData<NetProto.msg_g2c_friend_send_power>();
		if (0 == (int)msg.result)
		{

		}
		ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
	}

	#endregion

	/// <summary>
	/// Refreshes only the energy counter text; rows are not redrawn.
	/// </summary>
	void OnFriendSendPowerCome(ulong arg1)
	{
		TextTodayGetEnergyPerAll.text = string.Format("{0}/{1}", FriendsManager.GetInstance().HaveGiveMePowerNum, FriendsManager.GetInstance().GiveMePowerLimit);
	}

	/// <summary>
	/// A push about a request of mine being handled adds a friend row, but only while the friend
	/// tab is visible.
	/// </summary>
	void OnFriendDealMyReqCome(ulong arg1)
	{
		if (this.gameObject.activeSelf && (0 == showType))
		{
			AddAItem(arg1);
		}
	}

	/// <summary>
	/// Friend-list version of AddAItem(ulong,int). With fewer than 8 friends the tab is rebuilt,
	/// counters included. Otherwise one row with both callbacks is appended if the guid is a
	/// friend.
	/// </summary>
	void AddAItem(ulong arg1)
	{
		if (FriendsManager.GetInstance().GetFriendsDic().Count < 8)
		{
			InitFriendsData();

		}
		else if (FriendsManager.GetInstance().GetFriendsDic().ContainsKey(arg1))
		{

			GameObject oriGo = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");

			GameObject tempGo = Instantiate(oriGo);
			tempGo.transform.SetParent(FrdContainerGrid);
			tempGo.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().GetFriendsDic()[arg1], OnItemClick, OnItemStartChatClick);
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = Vector3.zero;

		}
	}

	/// <summary>
	/// If the menu was open for the friend who removed me, it closes first so a later delete click
	/// cannot target them. The row itself is removed only when the friend tab is visible.
	/// </summary>
	void OnFriendDeleteMeCome(ulong arg1)
	{
		if (null != mCurShowFrd && mCurShowFrd.guid == arg1)
		{
			MoreContainer.gameObject.SetActive(false);
			mCurShowFrd = null;
		}
		if (this.gameObject.activeSelf && (0 == showType))
		{
			DeleteAItem(arg1);
		}
	}

	/// <summary>
	/// Applies the threshold rule of DeleteAItem(ulong,int) case 1 to the friend dictionary; a
	/// rebuild also refreshes both counters.
	/// </summary>
	void DeleteAItem(ulong tarGuid)
	{
		if (FriendsManager.GetInstance().GetFriendsDic().Count < 8)
		{
			InitFriendsData();
		}
		else
		{
			FriendListItem[] allItems = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
			bool ifhave = false;
			for (int i = 0; i < allItems.Length; i++)
			{
				if (ifhave)
				{
					break;
				}
				if (allItems[i].ReturnGuid() == tarGuid)
				{
					DestroyImmediate(allItems[i].gameObject);
					ifhave = true;
				}
			}
		}
	}
}
