/*
 * Runs the mail panel. On open it selects the first tab and asks the server for the mail list.
 * Each server reply then updates three shared stores together: the player-wide MailCacheDic keyed
 * by mail id, the panel's sorted mSystemMailListData, and the row objects in mCaheList. Rows are
 * built one at a time by a coroutine. A row click routes through ClickItemHandler, which either
 * shows the mail in mailOpenView or first sends a mark-read request. Each request sent here locks
 * the screen, and its matching response handler unlocks it as its first step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class MailCanvas : UIPanel
{
	public GameObject goClose;
	public Toggle[] tabs;
	public Text[] txts;
	public Transform tfGrid;
	public GameObject goAllGet;
	public GameObject goAllClear;

	public MailOpenView mailOpenView;
	public Text TextEmptyListPmt;

	/// <summary>
	/// Prefab component loaded on the first ShowList call and reused as the template for every row
	/// that ShowListHandler instantiates.
	/// </summary>
	private MailCanvasItem mMailCanvasItem;
	/// <summary>
	/// Rows currently on screen, in creation order. DoRemove creates this list when it is null, so
	/// a tab change must run before ShowListHandler adds rows to it.
	/// </summary>
	private List<MailCanvasItem> mCaheList;

	/// <summary>
	/// Mails shown in the list, in sorted order. It is rebuilt by each list response, and it is
	/// null until the first response arrives and again after the panel closes.
	/// </summary>
	private List<MailCanvasItemVo> mSystemMailListData;

	/// <summary>
	/// Mail last clicked. It is set before a mark-read request so that OnMarkReadResponse knows
	/// which mail the reply belongs to.
	/// </summary>
	private MailCanvasItemVo mOpenTheMailData;

	/// <summary>
	/// Handle of the row-building coroutine, kept so that a new list or a removal can stop a
	/// half-built one.
	/// </summary>
	private Coroutine mShowListRoutine;

	protected override void OnOpenPanel ()
	{
        // When tab 0 is already on, setting isOn again raises no change event, so its handler is
        // called directly. Otherwise setting isOn raises onValueChanged, which reaches
        // OnTabChange0 once that listener is registered.
        if (tabs[0].isOn)
        {
            this.OnTabChange0(true);
        }
        else{
            tabs[0].isOn = true;
        }
		
		// The list is requested on every open. Until the reply arrives, mSystemMailListData may be
		// null, and ShowList then returns at once.
		RequestSystem ();
	}
		
	protected override void AddEventHandlers ()
	{
		EventTriggerManager.SetClickHandler (goClose, ClosePanel);
		EventTriggerManager.SetClickHandler (goAllClear, OnAllClear);
		EventTriggerManager.SetClickHandler (goAllGet, OnReceiveAll);

		// Each server reply is paired with one handler below, and RemoveEventHandlers removes the
		// same six pairs.
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_LOAD, OnMailListResponse);
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_RECEIVE, OnReveiveAttachment);
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_DELETE, OnMailDelete);
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_DELETE_ALL, OnAllClearResponse);
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_RECEIVE_ALL, OnReceiveAllResponse);
		NetMsgQueue.AddHandler ((int)NetProto.MessageID.ID_S2C_MAIL_MARK_READ, OnMarkReadResponse);

		tabs [0].onValueChanged.AddListener(OnTabChange0);
		tabs [1].onValueChanged.AddListener(OnTabChange1);
	}

	protected override void RemoveEventHandlers ()
	{
		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_LOAD, OnMailListResponse);
		EventTriggerManager.SetClickHandler (goClose, null);
		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_RECEIVE, OnReveiveAttachment);
		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_DELETE, OnMailDelete);
		EventTriggerManager.SetClickHandler (goAllClear, null);
		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_DELETE_ALL, OnAllClearResponse);
		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_RECEIVE_ALL, OnReceiveAllResponse);
		EventTriggerManager.SetClickHandler (goAllGet, null);

		tabs [0].onValueChanged.RemoveListener(OnTabChange0);
		tabs [1].onValueChanged.RemoveListener(OnTabChange1);

		NetMsgQueue.RemoveHandler ((int)NetProto.MessageID.ID_S2C_MAIL_MARK_READ, OnMarkReadResponse);
	}

	/// <summary>
	/// Handles the reply to ClickItemHandler's mark-read request. On success it sets the cached
	/// mail to status 1, hides that row's unread point, redraws the row and opens the mail in
	/// mailOpenView. It relies on mOpenTheMailData still holding the clicked mail.
	/// </summary>
	private void OnMarkReadResponse(System.Object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();
		var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_mark_read>();
		if(msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
		{
			MailCanvasItemVo temp = null;
			if(PlayerData.GetInstance().MailCacheDic.TryGetValue(mOpenTheMailData.Msg.mailid, out temp))
			{
				temp.Msg.status = 1;
			}
			int count = mCaheList.Count;
			for (int i = 0; i < mCaheList.Count; i++)
			{
				if(mCaheList[i].ID == mOpenTheMailData.Msg.mailid)
				{
					mCaheList[i].Point = false;
					mCaheList[i].Init(temp);
					break;
				}
			}

			mailOpenView.Show(mOpenTheMailData);
		}
	}

    /// <summary>
    /// Clears the rows and rebuilds them from the stored system mail list. The tab label turns
    /// black while the tab is on and white while it is off.
    /// </summary>
    private void OnTabChange0(bool isOn){
        if(isOn){
            this.DoRemove();
            this.ShowList(mSystemMailListData);
            txts[0].color = Color.black;
        }else{
            txts[0].color = Color.white;
        }
    }
    /// <summary>
    /// This tab only clears the rows; no list is shown for it here.
    /// </summary>
    private void OnTabChange1(bool isOn){
        if(isOn){
            this.DoRemove();
            txts[1].color = Color.black;
        }else{
            txts[1].color = Color.white;
        }
    }
//	REQUEST
	private void RequestSystem()
	{
				// The screen stays locked until OnMailListResponse unlocks it. The request carries
				// only the player guid.
				LockCanvasManager.GetInstance().LockScreen(true);
				NetProto.msg_c2g_mail_load news = new NetProto.msg_c2g_mail_load();
				news.guid = PlayerManager.GetInstance ().guid;
				NetController.Send<NetProto.msg_c2g_mail_load>((int)NetProto.MessageID.ID_C2S_MAIL_LOAD, news);
                
	}

	private void OnReceiveAll(GameObject go, PointerEventData data)
	{
		// With no rows built, nothing is sent, so the screen is not locked either.
		if(mCaheList == null || mCaheList.Count == 0)
		{
			return;
		}
            
			LockCanvasManager.GetInstance().LockScreen(true);
			NetProto.msg_c2g_mail_receive_all news = new NetProto.msg_c2g_mail_receive_all();
			news.guid = PlayerManager.GetInstance().guid;
			NetController.Send<NetProto.msg_c2g_mail_receive_all>((int)NetProto.MessageID.ID_C2S_MAIL_RECEIVE_ALL, news);
                 
	}


	/// <summary>
	/// On success every returned mail id is set to status 2 in the cache. Matching rows are redrawn
	/// and matching list entries are swapped for the cache objects. The open mail is then shown
	/// again, and the rewards are applied and queued for display.
	/// </summary>
	private void OnReceiveAllResponse(System.Object sender, EventArgs pk)
	{
            LockCanvasManager.GetInstance().UnlockScreen();
            var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_receive_all>();
            if (msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
            {
            int count = msgData.mailids.Count;
            for (int i = 0; i < count; i++)
            {
                MailCanvasItemVo temp = null;
                if (PlayerData.GetInstance().MailCacheDic.TryGetValue(msgData.mailids[i], out temp))
                {
                    temp.Msg.status = 2;
                }
            }
            // Rows are matched against the returned ids in a nested loop. For 3 rows and 2 ids
            // this takes at most 6 comparisons, and the break stops at the first matching id for
            // each row.
            count = this.mCaheList.Count;
            int dataCount = msgData.mailids.Count;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < dataCount; j++)
                {
                    if (this.mCaheList[i].ID == msgData.mailids[j])
                    {
                        MailCanvasItemVo temp = null;
                        if (PlayerData.GetInstance().MailCacheDic.TryGetValue(msgData.mailids[j], out temp))
                        {
                            temp.Msg.status = 2;
                            mCaheList[i].Init(temp);
                            break;
                        }
                    }
                }
            }

            count = this.mSystemMailListData.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                for (int j = 0; j < dataCount; j++)
                {
                    if (mSystemMailListData[i].Msg.mailid == msgData.mailids[j])
                    {
                        MailCanvasItemVo temp = null;
                        if (PlayerData.GetInstance().MailCacheDic.TryGetValue(msgData.mailids[j], out temp))
                        {
                            temp.Msg.status = 2;
                            mSystemMailListData[i] = temp;
                            break;
                        }
                    }
                }
            }

            if (mOpenTheMailData != null)
                mailOpenView.Show(mOpenTheMailData);
            // Money is applied to the player but left out of the display queue, which holds
            // heroes, items, traps, treasures and captains.
            this.ReceiveAttachmentHandler(msgData.money, msgData.hero, msgData.item, msgData.trap, msgData.treasure, msgData.captain);
            Queue<GetObj> queue = UIHellper.GetDataQueue(new object[] { msgData.hero, msgData.item, msgData.trap, msgData.treasure, msgData.captain });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
        }
            
        
            

}

	/// <summary>
	/// Removes every returned id from the cache, the rows and the list. It then shows the empty
	/// prompt and hides the detail view, whether or not any mail remains.
	/// </summary>
	private void  OnAllClearResponse (System.Object sender, EventArgs pk)
	{
			LockCanvasManager.GetInstance().UnlockScreen();
			var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_delete_all>();
			if(msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
			{
				int count = msgData.mailids.Count;
				for (int i = 0; i < count; i++)
				{
					PlayerData.GetInstance().MailCacheDic.Remove(msgData.mailids[i]);
				}
				count = this.mCaheList.Count;
				int dataCount = msgData.mailids.Count;
				// Walking backwards stops RemoveAt from shifting rows that are not yet checked.
				// With rows A, B, C and C removed, A and B keep their indices.
				for (int i = count - 1; i >= 0; i--)
				{
					for (int j = 0; j < dataCount; j++)
					{
						if(mCaheList[i].ID == msgData.mailids[j])
						{
							mCaheList[i].OnDispose();
							GameObject.Destroy(mCaheList[i].gameObject);
							mCaheList.RemoveAt(i);
							break;
						}
					}
				}

				count = this.mSystemMailListData.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					for (int j = 0; j < dataCount; j++) 
					{
						if(mSystemMailListData[i].Msg.mailid == msgData.mailids[j])
						{
							mSystemMailListData.RemoveAt(i);
							break;
						}
					}
				}

				TextEmptyListPmt.gameObject.SetActive(true);
				mailOpenView.GoIngos.SetActive(false);
			}
		
		
		}

	private void OnAllClear(GameObject go, PointerEventData data)
	{
		// The same guard as receive-all: with no rows on screen no delete-all request is sent.
		if(mCaheList == null || mCaheList.Count == 0)
		{
			return;
		}
		
			LockCanvasManager.GetInstance().LockScreen(true);
			NetProto.msg_c2g_mail_delete_all news = new NetProto.msg_c2g_mail_delete_all();
			news.guid = PlayerManager.GetInstance().guid;
			NetController.Send<NetProto.msg_c2g_mail_delete_all>((int)NetProto.MessageID.ID_C2S_MAIL_DELETE_ALL, news);
                     
		
		
	}

	/// <summary>
	/// Deletes the mail currently shown in mailOpenView, taken from the view rather than from the
	/// reply, from the cache, the rows and the list. It then hides the view and clears
	/// mOpenTheMailData.
	/// </summary>
	private void  OnMailDelete (System.Object sender, EventArgs pk)
	{
			LockCanvasManager.GetInstance().UnlockScreen();
			var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_delete>();
			if(msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
			{
				if(mailOpenView.Data != null)
				{
					UInt32 mailId = mailOpenView.Data.Msg.mailid;
					
					PlayerData.GetInstance().MailCacheDic.Remove(mailId);

					int count = this.mCaheList.Count;
					// A forward loop is enough here because it stops right after the single
					// removal.
					for (int i = 0; i < this.mCaheList.Count; i++)
					{
						if(mCaheList[i].ID == mailId)
						{
							mCaheList[i].OnDispose();
							GameObject.Destroy(mCaheList[i].gameObject);
							mCaheList.RemoveAt(i);
							break;
						}
					}

					count = mSystemMailListData.Count;
					for (int i = 0; i < count; i++)
					{
						if(mSystemMailListData[i].Msg.mailid == mailId)
						{
							mSystemMailListData.RemoveAt(i);
							break;
						}
					}
					mailOpenView.Hide();
					mOpenTheMailData = null;
				}
			}
		
		}

	/// <summary>
	/// Sets the mail in mailOpenView to status 2, refreshes the view and its row, and replaces its
	/// list entry. The rewards are applied and queued even when no mail is open.
	/// </summary>
	private void  OnReveiveAttachment (System.Object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();
		var msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_receive_attachment>();
        if (msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
		{
			if(mailOpenView.Data != null)
			{
				UInt32 mailId = mailOpenView.Data.Msg.mailid;
				// The indexer needs the mail id to be present in MailCacheDic; a missing key
				// throws KeyNotFoundException.
				PlayerData.GetInstance().MailCacheDic[mailId].Msg.status = 2;
				mailOpenView.Refresh();

				MailCanvasItemVo temp = PlayerData.GetInstance().MailCacheDic[mailId];
				int count = mCaheList.Count;
				for (int i = 0; i < mCaheList.Count; i++)
				{
					if(mCaheList[i].ID == mailId)
					{
						mCaheList[i].Init(temp);
						break;
					}
				}

				count = mSystemMailListData.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					if(mSystemMailListData[i].Msg.mailid == mailId)
					{
						mSystemMailListData[i] = temp;
						break;
					}
				}
			
			}
            

            this.ReceiveAttachmentHandler(msgData.money, msgData.hero, msgData.item, msgData.trap, msgData.treasure, msgData.captain);

            // Unlike the receive-all reply, this queue starts with reward_res, while money still
            // goes through ReceiveAttachmentHandler.
            Queue<GetObj> queue = UIHellper.GetDataQueue(new object[] {msgData.reward_res, msgData.hero, msgData.item, msgData.trap, msgData.treasure, msgData.captain });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
        }
			
	}

	/// <summary>
	/// Applies money, heroes, items, traps and treasures to their managers, each one only when its
	/// list is non-null and non-empty.
	/// </summary>
	private void ReceiveAttachmentHandler(List<UInt32> money, List<NetProto.msg_Heros> hero, List<NetProto.msg_item> item, List<NetProto.msg_TrapTotem> trap, List<NetProto.msg_treasure> treasure, List<NetProto.msg_Captain> captain)
	{
        if(money != null && money.Count > 0)
		    PlayerManager.GetInstance().SetMoney(money, FirebaseAnalytics.Param.email_access);

        if(hero != null && hero.Count > 0)
            ArmyHeroManager.GetInstance().AddHero(hero,FirebaseAnalytics.Param.email_access);

        if (item != null && item.Count > 0)
            ItemManager.GetInstance().SetItemsFormServer(item,true, "邮件");

        if (trap != null && trap.Count > 0)
            PlayerData.GetInstance().SetData(trap, "邮件");

        if (treasure != null && treasure.Count > 0)
            TreasureManager.GetInstance().SetTreasuresFormServer(treasure, "邮件");
	}

	private void CloseMailOpenView(GameObject go, PointerEventData data)
	{
		mOpenTheMailData = null;
		mailOpenView.Hide();
	}

	/// <summary>
	/// Caches every returned mail by id, overwriting older entries. It then builds
	/// mSystemMailListData in the order of mailids, skipping ids that have no cached mail, sorts it
	/// by SendTime and shows it.
	/// </summary>
	private void  OnMailListResponse (System.Object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();
		NetProto.msg_g2c_mail_load msgData = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mail_load>();
		if(msgData.result == NetProto.msg_response.RESPONSE_SUCCESS)
		{	
			int length = msgData.mail.Count;
			for (int loop = 0; loop < length; loop++) 
			{
				PlayerData.GetInstance().MailCacheDic[msgData.mail[loop].mailid] = SetItemData(msgData.mail[loop]);
			}

			length = msgData.mailids.Count;
			mSystemMailListData = new List<MailCanvasItemVo>();
			
			for (int loop = 0; loop < length; loop++) 
			{
				MailCanvasItemVo temp;
				if(PlayerData.GetInstance().MailCacheDic.TryGetValue(msgData.mailids[loop], out temp))
				{
					mSystemMailListData.Add(temp);
				}

			}
			// The sort key is the SendTime field of MailCanvasItemVo, given by its string name,
			// and the sorted result is assigned back to the field.
			mSystemMailListData = Util.AutoSort<MailCanvasItemVo>(mSystemMailListData, new MemberInfoStringBool[] { new MemberInfoStringBool("SendTime", true) });
            ShowList(mSystemMailListData);

            
		}
	}

	/// <summary>
	/// Starts row creation for the given list and sets the empty prompt and the detail view's
	/// visibility from its count. It also opens the first mail through ClickItemHandler, which
	/// sends a mark-read request if that mail is unread. A null list is ignored.
	/// </summary>
	private void ShowList(List<MailCanvasItemVo> list)
	{
		if(list == null)
		{
			return;
		}
		
		if(mMailCanvasItem == null)
		{
			GameObject res = Util.LoadResource<GameObject>("Prefab/Control/MailCanvasItem");
			mMailCanvasItem = res.GetComponent<MailCanvasItem>();
			res = null;
		}
		
		// Stopping the previous coroutine keeps two builders from adding rows to mCaheList at the
		// same time.
		if(mShowListRoutine != null)
		{
			StopCoroutine(mShowListRoutine);
		}
		mShowListRoutine = StartCoroutine (ShowListHandler(list));
		TextEmptyListPmt.gameObject.SetActive(list.Count == 0);
		mailOpenView.GoIngos.SetActive(list.Count != 0);
		if(list.Count > 0)
		{
			ClickItemHandler(list[0]);
		}
	}
	/// <summary>
	/// Adds one row every 0.05 seconds, so 20 mails take about one second to appear. Rows join
	/// mCaheList as they are made, and the first row is highlighted with its own mail id. The count
	/// is read once at the start.
	/// </summary>
	private IEnumerator ShowListHandler(List<MailCanvasItemVo> list)
	{
		int length = list.Count;
		for (int i = 0; i < length; i++) 
		{
			MailCanvasItem item = Instantiate<MailCanvasItem>(mMailCanvasItem);
			item.transform.SetParent(tfGrid);
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.Init(list[i]);
			if(i == 0)
			{
				item.OnItemSelect((int)list[i].Msg.mailid);
			}
			mCaheList.Add(item);
			yield return new WaitForSeconds(0.05f);
		}
		yield return null;
	}

	/// <summary>
	/// Stops any row building, then disposes and destroys every row and empties mCaheList. When
	/// mCaheList is null, it only creates an empty list.
	/// </summary>
	private void DoRemove()
	{
		if(mShowListRoutine != null)
		{
			StopCoroutine(mShowListRoutine);
			mShowListRoutine = null;
		}
		if(mCaheList == null)
		{
			mCaheList = new List<MailCanvasItem>();
			return;
		}
		
		int length = mCaheList.Count;
		
		for (int i = 0; i < length; i++) 
		{
			mCaheList[i].OnDispose();
			GameObject.Destroy(mCaheList[i].gameObject);
		}
		mCaheList.Clear();
	}

	 /// <summary>
	 /// Builds a view object from one server mail and decodes each packed 64-bit attachment into a
	 /// MailItem. Icon, name, quality and description come from the matching table.
	 /// ClickItemHandler is set as the click callback. With no attachments, Items stays null.
	 /// </summary>
	 private MailCanvasItemVo SetItemData(NetProto.msg_mail mail)
	 {
	 	MailCanvasItemVo vo = new MailCanvasItemVo();
	 	vo.Msg = mail;
		vo.SendTime = (UInt32)mail.send_tm;
	 	List<ulong> attachments = mail.attachments;
	 	int length = attachments.Count;
	 	if(length > 0)
	 		vo.Items = new MailItem[length];
	 	for (int i = 0; i < length; i++) 
	 	{
	 		// Bits 48-63 give the type tag, bits 16-47 a 32-bit number and bits 0-15 a 16-bit
	 		// number. For example, (2<<48)|(500<<16) decodes to tag 2, number 500 and low part 0.
	 		ulong tag = (attachments[i] >> 48) & 0xffff;
			ulong num = (attachments[i] >> 16) & 0xffffffff;
			ulong id = attachments[i] & 0xffff;
			MailItem item = new MailItem();
			item.Type = (MailItem.AssetType)tag;
			MailItem.AssetType assetType = (MailItem.AssetType)tag;
			// Tags below 100 use the tag itself as the resource Id and the middle bits as the
			// amount. Tags of 100 and up use the middle bits as the Id and the low 16 bits as the
			// amount, so tag 100, middle 1005 and low 1 give Id 1005 and Num 1.
			if(tag < 100)
			{
				item.Id = (int)tag;
				item.Num = (long)num;
			
				TableInfo resTable = TableDataManager.GetInstance().resource;
				item.MyAtlas = Util.LoadResource<GameObject>("Atlas/Currency").GetComponent<Atlas>();
				item.Icon = resTable.GetString(item.Id, "icon_bg");
				item.Name = resTable.GetString(item.Id, "name");
				item.Quality = 0;
				item.Desc = Lang.GetUIString(214801);
			}
			else
			{
				item.Id = (int)num;
				item.Num = (long)id;
				if(assetType == MailItem.AssetType.EAT_HERO)
				{
					TableInfo heroTable = TableDataManager.GetInstance().heroesTable;
					item.MyAtlas = Util.LoadResource<Atlas>("Atlas/Herohead");
					item.Icon = heroTable.GetString(item.Id, "fighthead");
					item.Name = heroTable.GetString(item.Id, "name");
					item.Quality = heroTable.GetInt(item.Id, "grade");
					item.Desc = heroTable.GetString(item.Id, "remark");

				}
				else if(assetType == MailItem.AssetType.EAT_TREASURE)
				{
					// The second digit is set to 0 before lookup: Id 12345 becomes 10345, which
					// gives quality 45 and table row 10300. The Id needs at least two digits,
					// since index 1 is read.
					char[] c = item.Id.ToString().ToCharArray();
					int writerId = int.Parse(c[1].ToString());
					c[1] = '0';
					item.Id = int.Parse(new string(c));
					// Rounding down to the hundred gives the table row; the last two digits are
					// kept first as the quality.
					int quality = item.Id % 100;
					item.Id = item.Id / 100 * 100;
					TableInfo treasureTable = TableDataManager.GetInstance().treasureTable;
					item.MyAtlas = Util.LoadResource<Atlas>("Atlas/Teasure");
					item.Icon = treasureTable.GetString(item.Id, "icon");
					item.Name = treasureTable.GetString(item.Id, "name");
					item.Quality = quality;
					item.Desc = treasureTable.GetString(item.Id, "remarks");
				}
				else if(assetType == MailItem.AssetType.EAT_ITEM)
				{
					TableInfo itemsTable = TableDataManager.GetInstance().itemsTable;
					item.MyAtlas = Util.LoadResource<Atlas>("Atlas/Goods");
					item.Icon = itemsTable.GetString(item.Id, "icon");
					item.Name = itemsTable.GetString(item.Id, "name");
					item.Quality = itemsTable.GetInt(item.Id, "quality");
					item.Desc = itemsTable.GetString(item.Id, "remarks");
				}
				else if(assetType == MailItem.AssetType.EAT_TRAPTOTEM)
				{
					// The same second-digit step as for treasures, but Id keeps its last two
					// digits. Id 23407 becomes 20407, which gives table row 20400 and quality 7.
					char[] c = item.Id.ToString().ToCharArray();
					int writerId = int.Parse(c[1].ToString());
					c[1] = '0';
					item.Id = int.Parse(new string(c));
					TableInfo triggerTable = TableDataManager.GetInstance().triggerTable;
					item.MyAtlas = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
					item.Icon = triggerTable.GetString(item.Id / 100 * 100, "listpic");
					item.Name = triggerTable.GetString(item.Id / 100 * 100, "name");
					item.Quality = item.Id % 100;
					item.Desc = triggerTable.GetString(item.Id / 100 * 100, "remarks");
				}else if(assetType == MailItem.AssetType.EAT_CAPTAIN)
				{
					TableInfo captainTable = TableDataManager.GetInstance().captainTable;
					item.MyAtlas = Util.LoadResource<Atlas>("Atlas/_CommonIcon");
					item.Icon = captainTable.GetString(item.Id, "portrait");
					item.Name = captainTable.GetString(item.Id, "name");
					item.Quality = 0;
					item.Desc = captainTable.GetString(item.Id, "introduction");
				}
			}
			
			vo.Items[i] = item;
	 	}
		// Row clicks reach ClickItemHandler through this callback.
		vo.CallBck = ClickItemHandler;
	 	return vo;
	 }

	/// <summary>
	/// Mails with status above 0 open at once. An unread mail (status 0) is stored in
	/// mOpenTheMailData and a mark-read request is sent; OnMarkReadResponse shows it later.
	/// </summary>
	private void ClickItemHandler(MailCanvasItemVo data)
	{
		if(data.Msg.status > 0)
		{
			if(mailOpenView == null)
			{
				// Falls back to a scene object named MailOpenView when the field is unset.
				mailOpenView = GameObject.Find("MailOpenView").GetComponent<MailOpenView>();
			}
			mOpenTheMailData = data;
			mailOpenView.Show(data);
		}
		else
		{
			LockCanvasManager.GetInstance().LockScreen(true);
			mOpenTheMailData = data;
			NetProto.msg_c2g_mail_mark_read news = new NetProto.msg_c2g_mail_mark_read();
			news.guid = PlayerManager.GetInstance().guid;
			news.mailid = mOpenTheMailData.Msg.mailid;
			NetController.Send<NetProto.msg_c2g_mail_mark_read>((int)NetProto.MessageID.ID_C2S_MAIL_MARK_READ, news);
		}
	}

	protected override void OnClosePanel()
	{
		// The row-building coroutine is stopped through its stored handle.
		if(mShowListRoutine != null)
		{
			StopCoroutine(mShowListRoutine);
			mShowListRoutine = null;
		}
		// DoRemove releases all rows. The mail list is then dropped, so the next open waits for a
		// fresh list from the server.
		DoRemove();
		mailOpenView.OnDispose();
		mOpenTheMailData = null;
		if(mSystemMailListData != null)
		{
			mSystemMailListData.Clear();
			mSystemMailListData = null;
		}
		// Sent on every close, whatever changed while the panel was open.
		Messenger.Broadcast("RED_POINT_MAIL_CHANGE");
	}
		

}
