/*
 * Shows the hero's talent at its current and next level, lets the player pick an upgrade stone
 * from a side list, shows the success chance and gold cost, and sends the level-up request.
 * InitUpSkillSurePanel fills every label from the talent table and the hero data. It runs again
 * after each stone pick (the "HERO_SKILLUP_STONE_SELECT" message) and after each server reply, so
 * the view tracks curSelectUpSkillStoneId and talentCurrentLv. The add button slides the two
 * backgrounds apart, and the stone list is filled once the right one stops. OK sends at once when
 * gold suffices, otherwise after diamond confirmation dialogs, and the screen stays locked until
 * OnUpSkillResponse runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using NetProto;
using Common.Base;

/// <summary>
/// 升级技能确认界面
/// </summary>

public class HeroUpSkillSurePanel : UIPanel
{
    public Transform RightPos;
    /// <summary>
    /// Set by InitUpSkillSurePanel, which has to run before the add or OK buttons are used, since
    /// both read this hero.
    /// </summary>
    private ArmyHeroData mHeroData;
    public GameObject ImageBgRight;
	public Common.Tools.AtlasImage ImageTalentIcon;
	public Text TextTalentName;
    public Text TextTalentNowLevel;
    public Text TextTalentAfterLevel; 
    public Text TextTalentNowDes;
    public Text TextTalentNextLevelDes;
    public Text TextTalentSuccessRate;
    public Button ButtonAdd;
    public Common.Tools.AtlasImage ImageUpskillSelectStoneIcon;
	public Text TextUpskillCostGold;
    public Button ButtonCancel;
    public Button ButtonOk;
    public GameObject ImageBgLeft;
    public Transform Container;
    public GameObject SkillUpLevelEffect;

    /// <summary>
    /// Zero means no stone is chosen. It is set from the stone-select message and reset to zero on
    /// open and on close.
    /// </summary>
    int curSelectUpSkillStoneId;
    /// <summary>
    /// 0 while the stone list is hidden, 1 once it has slid open. Only OnBtnAddClick sets 1, so
    /// further add clicks do nothing until the panel is opened or closed again.
    /// </summary>
    private int showType;
    /// <summary>
    /// Callback passed to InitUpSkillSurePanel and invoked from OnClosePanel, before the close
    /// notification is broadcast.
    /// </summary>
    private Callback mCloseFunc;
    void Start()
    {
			// Registered in Start and removed in OnDestroy rather than on open and close, so stone
			// picks and server replies are handled for the whole life of the object.
			Messenger.AddListener<int>("HERO_SKILLUP_STONE_SELECT", OnHeroUpSkillStoneSelect);
			NetMsgQueue.AddHandler(20206, OnUpSkillResponse);
    }

    void OnDestroy()
    {
			Messenger.RemoveListener<int>("HERO_SKILLUP_STONE_SELECT", OnHeroUpSkillStoneSelect);
			NetMsgQueue.RemoveHandler(20206, OnUpSkillResponse);
    }

    protected override void OnClosePanel()
    {
			// Destroys the stone entries built by OnRightBgMoveDone so the next opening starts
			// with an empty container.
			foreach (UpSkillStoneItem item in Container.transform.GetComponentsInChildren<UpSkillStoneItem>())
			{
				Destroy(item.gameObject);
			}
			ImageBgLeft.gameObject.SetActive(false);
			// Puts the right background back at x = 0, keeping y and z, which undoes the slide
			// started in OnBtnAddClick.
			ImageBgRight.transform.localPosition = new Vector3(0, ImageBgRight.transform.localPosition.y, ImageBgRight.transform.localPosition.z);
			ImageUpskillSelectStoneIcon.gameObject.SetActive(false);
			showType = 0;
			curSelectUpSkillStoneId = 0;
            if (mCloseFunc != null)
            {
                mCloseFunc();
            }
		Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SURE_CLOSE");
    }


    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        // Starting at scale zero lets the tween in OnOpenPanel grow the panel from nothing to full
        // size.
        transform.localScale = Vector3.zero;
    }

	protected override void OnOpenPanel()
	{
		transform.DOScale(1, 0.3f).SetEase(Ease.InOutCirc);
		ImageBgLeft.SetActive(false);
		ImageBgRight.transform.localPosition = new Vector3(0, ImageBgRight.transform.localPosition.y, ImageBgRight.transform.localPosition.z);
		ImageUpskillSelectStoneIcon.gameObject.SetActive(false);
		showType = 0;
		curSelectUpSkillStoneId = 0;
		SkillUpLevelEffect.SetActive(false);
		// Fires the open notification after the 0.3 s scale tween has finished. Invoke looks the
		// method up by its name, so renaming Delay01 means it is no longer called.
		Invoke("Delay01", 0.3f);	
	}

	private void Delay01()
	{
		Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SURE_OPEN");
	}
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, OnCloseThisPanel);
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject,OnBtnOkClick);
        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, OnBtnAddClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject,null);
        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, null);
    }

    void OnCloseThisPanel(GameObject go = null, UnityEngine.EventSystems.PointerEventData eventData = null)
    {
		// ClosePanel, and with it OnClosePanel, runs only after the 0.2 s shrink completes.
		transform.DOScale(0, 0.2f).OnComplete(()=>{ClosePanel();});	
	}

	/// <summary>
	/// The talent arrays are indexed by the current level: remarks[lv - 1] describes the current
	/// level, and remarks[lv] and upgradecostnumber[lv] describe the next one. At Lv.2, the current
	/// text is remarks[1], and the next text and cost are remarks[2] and cost[2].
	/// </summary>
	public void InitUpSkillSurePanel(ArmyHeroData pData, Callback closeFunc = null)
    {
        mHeroData = pData;
        mCloseFunc = closeFunc;
        TableInfo talentTable = Singleton<TableDataManager>.GetInstance().talentTable;
        TalentData mTalentData = new TalentData();
		mTalentData.name = talentTable.GetString(mHeroData.talentID, "talentname");
		mTalentData.remarks = talentTable.GetStringArray(mHeroData.talentID, "remarks");
        mTalentData.icon = talentTable.GetString(mHeroData.talentID, "icon");
		mTalentData.upgradecostSourcesnumber = talentTable.GetIntArray(mHeroData.talentID, "upgradecostnumber");
        mTalentData.upgradecost = talentTable.GetInt(mHeroData.talentID, "upgradecost");
		mTalentData.skilldegree = talentTable.GetIntArray(mHeroData.talentID, "skilldegree");
		ImageTalentIcon.spriteName = mTalentData.icon;
		TextTalentName.text = mTalentData.name;
		TextTalentNowLevel.text = string.Format("Lv.{0}", mHeroData.talentCurrentLv);
		int costgold = 0;
		// At the hero's skill cap the next-level labels take fixed UI strings, the OK button gets
		// the gray material, and the cost is shown as 0.
		if (mHeroData.talentCurrentLv == mHeroData.GetUpSkillLimit())
		{
			TextTalentAfterLevel.text = Lang.GetUIString(11552);
			TextTalentNextLevelDes.text = Lang.GetUIString(11551);
			ButtonOk.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
			costgold = 0;
		}
		else
		{
            TextTalentAfterLevel.text = string.Format("Lv.{0}", mHeroData.talentCurrentLv + 1);
			TextTalentNextLevelDes.text = mTalentData.remarks[mHeroData.talentCurrentLv];
			ButtonOk.GetComponent<Image>().material = null;
            costgold = mTalentData.upgradecostSourcesnumber[mHeroData.talentCurrentLv];
        }
		TextTalentNowDes.text = mTalentData.remarks[mHeroData.talentCurrentLv - 1];
        // The cost is white when the player's gold covers it and red when it does not. This only
        // colours the label; OnBtnOkClick does the real check.
        if (costgold <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
        {
            TextUpskillCostGold.text = string.Format("<color=white>{0}</color>",costgold );
        }
        else
        {
            TextUpskillCostGold.text = string.Format("<color=red>{0}</color>",costgold );
        }
        if (curSelectUpSkillStoneId == 0)
        {
            ImageUpskillSelectStoneIcon.gameObject.SetActive(false);
			TextTalentSuccessRate.text = string.Format("{0}%", 0);
        }

        else
        {
            ImageUpskillSelectStoneIcon.gameObject.SetActive(true);
            ItemData mItemData = Singleton<ItemManager>.GetInstance().GetSpecialItem(curSelectUpSkillStoneId);
            ImageUpskillSelectStoneIcon.spriteName = mItemData.icon;
            if (mHeroData.talentCurrentLv == mHeroData.GetUpSkillLimit())
            {
				TextTalentSuccessRate.text = string.Format("{0}%", 0);
            }
			else
            {
				// The chance is the stone's skilldegree divided by the talent's skilldegree at the
				// current level, times 100, truncated and capped at 100. With levelScore 40: a
				// stone of 30 gives 75%, one of 60 gives 150 and is capped to 100%, and 2 of 3
				// gives 66.66, shown as 66%.
				int levelScore = mTalentData.skilldegree[mHeroData.talentCurrentLv];
				int stoneScore = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(curSelectUpSkillStoneId, "skilldegree");
				float percent = stoneScore * 1f / levelScore * 100;
				int percentInt = (int)percent;
				if(percentInt > 100)
				{
					percentInt = 100;
				}
                TextTalentSuccessRate.text = string.Format("{0}%", percentInt);
            }
        }
    }

    void OnBtnAddClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
		// Acts only while the list is hidden, so the slide and list build happen once per opening.
		if(showType == 0)
		{
			showType = 1;
			ImageBgLeft.SetActive(true);
			RectTransform rectBgLeft = ImageBgLeft.GetComponent<RectTransform>();
			// The left panel starts at (0, -17) behind the right one. It moves left by half its
			// width plus 3 while the right panel moves right by the same amount: with a width of
			// 400 they end at -203 and 203.
			rectBgLeft.anchoredPosition = new Vector2(0, -17);
			rectBgLeft.DOLocalMoveX(-rectBgLeft.sizeDelta.x * 0.5f - 3, 0.3f).SetEase(Ease.OutBack);
			RectTransform rectBgRight = ImageBgRight.GetComponent<RectTransform>();
			// The stone list is built in OnRightBgMoveDone, which runs only when this tween
			// completes.
			rectBgRight.DOLocalMoveX(rectBgRight.sizeDelta.x * 0.5f + 3, 0.3f).SetEase(Ease.OutBack).OnComplete(OnRightBgMoveDone);

            MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
		}
    }

	private void OnRightBgMoveDone()
	{	
		ImageBgLeft.SetActive(true);
        List<ItemData> allUpSkillStone = Singleton<ItemManager>.GetInstance().GetAllUpSkillStone();

        // Only the player's upgrade stones whose item id is listed in the talent's "itemsid"
        // column are offered.
        int[] itemid = Singleton<TableDataManager>.GetInstance().talentTable.GetIntArray(mHeroData.talentID, "itemsid");
        List<ItemData> showItemList = new List<ItemData>();
        foreach (ItemData item in allUpSkillStone)
        {
            if (itemid.Contains(item.itemID))
            {
                showItemList.Add(item);
            }
        }
        
        // Clears old entries first, so building the list again does not duplicate them.
        foreach (UpSkillStoneItem item in Container.transform.GetComponentsInChildren<UpSkillStoneItem>())
        {
            Destroy(item.gameObject);
        }

		GameObject upSkillStoneItem = Util.LoadResource<GameObject>("Prefab/Control/UpSkillStoneItem");

		foreach (ItemData itemdata in showItemList)
        {
            // Stones with a count of zero are left out of the list.
            if (itemdata.GetItemCount() > 0)
            {
							GameObject one = (GameObject)Instantiate(upSkillStoneItem);
							one.GetComponent<UpSkillStoneItem>().InitItem(itemdata.itemID,mHeroData);
                // After parenting, the local scale, position and rotation are reset so the entry
                // fits the container's layout.
                one.transform.SetParent(Container.transform);
                one.transform.localScale = Vector3.one;
                one.transform.localPosition = Vector3.zero;
                one.transform.localRotation = Quaternion.identity;
            }
        }

				Messenger.Broadcast("NOTIFY_HERO_UPSKILL_STONE_CONTAINER_OPEN");
        
	}

    /// <summary>
    /// Both are written in OnBtnOkClick and read later by the dialog callback
    /// OnSureUseDiamondUpSkill.
    /// </summary>
    int needDiamond;
    int needGold;
    void OnBtnOkClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // At the cap OK does nothing; InitUpSkillSurePanel has already grayed the button.
        if (mHeroData.talentCurrentLv == mHeroData.GetUpSkillLimit())
        {
            return;
        }
        if (curSelectUpSkillStoneId == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212001), MessageAlertType.CENTRE);
        }
        else
        {
            TalentData mTalentData = new TalentData();
            // The cost here comes from TalentData.InitTalentData, not from the table read done in
            // InitUpSkillSurePanel.
            mTalentData.InitTalentData(mHeroData.talentID, mHeroData.talentCurrentLv);
            needGold = mTalentData.upgradecostSourcesnumber[mHeroData.talentCurrentLv];
            if (needGold <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
            {
                SendUpSkillToServer();
            }
            else
            {
                // Converts the gold shortfall to diamonds. With a cost of 500 and 300 gold held,
                // the price of 200 gold is stored.
                needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(needGold - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
                // The player's answer comes back through OnSureUseDiamondUpSkill.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondUpSkill, new int[] { 1 }, new int[] { needGold });
            }
        }
    }

    void OnSureUseDiamondUpSkill(bool arg1)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        // A false answer only closes the dialog.
        if (arg1)
        {
            // If diamonds cover the shortfall the request is sent; otherwise a second dialog
            // offers to buy diamonds.
            if (needDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                 SendUpSkillToServer();
            }
            else
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(
                    Lang.GetUIString(214102),
                    OnIfGoMoreDiamondClick,
                    Lang.GetUIString(14103),
                    string.Empty);
            }
        }
    }

    void OnIfGoMoreDiamondClick(bool arg1)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    void SendUpSkillToServer()
    {
        msg_c2g_hero_skill_levelup msg = new msg_c2g_hero_skill_levelup();
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.heroid = (uint)mHeroData.id;
        msg.itemid = (uint)curSelectUpSkillStoneId;
        // The reply arrives through the 20206 handler registered in Start. The screen is locked
        // until OnUpSkillResponse unlocks it.
        NetController.Send(10206, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    public void OnUpSkillResponse(System.Object sender, System.EventArgs pk)
    {
        // The lock is released first, whatever the result is.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_hero_skill_levelup msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_hero_skill_levelup>();
        // On success the money, the new skill level from the reply, the effect, the sound and the
        // item counts are all applied. On lvup_failed only money and item counts change. Any other
        // result only broadcasts and refreshes.
        if (msg.result == msg_g2c_hero_skill_levelup.status.success)
        {
					Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.hero_skill_lvup_c, msg.hero == null ? 0 : (int)msg.hero.dataid);
					mHeroData.talentCurrentLv = (int)msg.hero.skilllv;
	        SkillUpLevelEffect.SetActive(false);
	        // Turning the effect off and then on restarts it even if it is still playing.
	        SkillUpLevelEffect.SetActive(true);
	        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_heroskill_up");
	        // Item counts are overwritten with the server's values, which include the stone that
	        // was used.
	        foreach (msg_item item in msg.items)
	        {
	            Singleton<ItemManager>.GetInstance().GetSpecialItem(item.itemid).SetItemCount((int)item.count);
	        }
        }
			else if (msg.result == msg_g2c_hero_skill_levelup.status.lvup_failed)
			{
				Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.hero_skill_lvup_f, msg.hero == null ? 0 : (int)msg.hero.dataid);
				foreach (msg_item item in msg.items)
				{
						Singleton<ItemManager>.GetInstance().GetSpecialItem(item.itemid).SetItemCount((int)item.count);
				}
			}
			
			Messenger.Broadcast("NOTIFY_HERO_UPSKILL_DONE");
        Messenger.Broadcast("HERO_SKILLUP_DONE");
        // Redraws with the new level. The selected stone stays selected, so the chance and its
        // icon are recomputed for that stone.
        InitUpSkillSurePanel(mHeroData, mCloseFunc);
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
    }

    void OnHeroUpSkillStoneSelect(int arg1)
    {
        // Stores the choice before redrawing, since InitUpSkillSurePanel reads
        // curSelectUpSkillStoneId.
        curSelectUpSkillStoneId = arg1;
        InitUpSkillSurePanel(mHeroData, mCloseFunc);
        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_STONE_SELECT");
    }
}
