/*
 * Shows a confirmation dialog for raising a hero's grade and sends the upgrade request.
 * InitHeroUpgradeSurePanel stores the hero, draws before and after frames and icons, and fills the
 * cost container with item, gold and hero-card entries. Pressing OK checks card and item counts,
 * then gold, and offers diamonds to cover a gold shortfall before SendUpgradeToServer builds the
 * request and locks the screen. OnUpGradeResponse unlocks the screen, applies money, item and hero
 * changes to the local managers, refreshes the hero and opens the success panel. chooseCostHeroID
 * is set by the card-choice message and read both when sending and when handling the response.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Tools;
using NetProto;
using Common.Base;
using UnityEngine.UI;

public class HeroUpgradeSurePanel : UIPanel
{
	/// <summary>
	/// Set by InitHeroUpgradeSurePanel and re-initialized through InitById after a successful
	/// upgrade; every cost check and the request read from it.
	/// </summary>
	private ArmyHeroData mHeroData;
	public AtlasImage ImageBeforeHeroKuang;
	public AtlasImage ImageAfterHeroKuang;
	public AtlasImage ImageBeforeHeroIcon;
	public AtlasImage ImageAfterHeadIcon;

	public Button ButtonCancel;
	public Button ButtonOk;
	public GameObject UpgradeCostContainer;
	public HeroUpgradeSuccessPanel MHeroUpgradeSuccessPanel;

	/// <summary>
	/// Indexed by grade; needs at least six entries because the init loop touches indices 0 to 5.
	/// </summary>
	public GameObject[] mGradEffect;
	public GameObject ItemInformationPanel;
	public Text TextShowRemark;
	/// <summary>
	/// Subscriptions live for the component's lifetime rather than for each open and close, and are
	/// removed in OnDestroy.
	/// </summary>
	void Start()
	{
		Messenger.AddListener<int,bool>(MessengerEventDef.HERO_UPGRADE_CHOOSE_CARD, OnSelectInfoCome);
		NetMsgQueue.AddHandler(NetProto.Net.CommandID.HERO_UPGRADE, OnUpGradeResponse);
	}

	void Update()
	{

	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int, bool>(MessengerEventDef.HERO_UPGRADE_CHOOSE_CARD, OnSelectInfoCome);
		NetMsgQueue.RemoveHandler(NetProto.Net.CommandID.HERO_UPGRADE, OnUpGradeResponse);
	}

	protected override void AddEventHandlers()
	{
		EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, ClosePanel);
		EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnBtnOkClick);
	}

	protected override void RemoveEventHandlers()
	{
		// Passing null clears the click handlers set in AddEventHandlers.
		EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonOk.gameObject, null);
	}

	protected override void OnOpenPanel()
	{
		Messenger.Broadcast(MessengerEventDef.NOTIFY_HERO_UP_GRADE_OPEN);
		// Only x is reset to 0; y and z keep their current values.
		var tgoPos = UpgradeCostContainer.transform.localPosition;
		tgoPos.x = 0;
		UpgradeCostContainer.transform.localPosition = tgoPos;
	}

	protected override void OnClosePanel()
	{
		// Destroys the generated cost entries so that the next open starts from an empty
		// container.
		HeroUpgradeNeed[] UpgradeCostChildArr = UpgradeCostContainer.GetComponentsInChildren<HeroUpgradeNeed>();
		foreach (HeroUpgradeNeed child in UpgradeCostChildArr)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	public void InitHeroUpgradeSurePanel(ArmyHeroData pHeroData)
	{
		mHeroData = pHeroData;

		ArmyHeroData heroDataAfter = new ArmyHeroData();
		// Builds a preview with the same instance id and the data id plus 100; it is used only for
		// the after frame and icon.
		heroDataAfter.InitById(mHeroData.id, mHeroData.heroID + 100);
		//Begin and After

		ImageBeforeHeroKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
		ImageAfterHeroKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)heroDataAfter.grade);
		ImageBeforeHeroIcon.spriteName = mHeroData.headIcon_square;
		ImageAfterHeadIcon.spriteName = heroDataAfter.headIcon_square;
		// Exactly one effect ends up active, the one matching the current grade; a grade outside 0
		// to 5 leaves all of them off.
		for (int i = 0; i < 6; i++)
		{
			if (i == mHeroData.grade)
			{
				mGradEffect[i].SetActive(true);
			}
			else
			{
				mGradEffect[i].SetActive(false);
			}
		}
		// Unity's Destroy takes effect at the end of the frame, so old entries can still be
		// children while new ones are added below.
		HeroUpgradeNeed[] UpgradeCostChildArr = UpgradeCostContainer.GetComponentsInChildren<HeroUpgradeNeed>();
		foreach (HeroUpgradeNeed child in UpgradeCostChildArr)
		{
			GameObject.Destroy(child.gameObject);
		}

		//Item 
		if (mHeroData.upgradecostItemsTypes[0] != -1)
		{
			// An item cost exists unless the first type is -1; each type is paired by index with
			// upgradecostItemsNumber.
			var tgoItemPre = Util.LoadResource<GameObject>("Prefab/Control/HeroUpGradeNeedItemPrefab");

			for (int i = 0; i < mHeroData.upgradecostItemsTypes.Length; i++)
			{
				var tgo = GameObject.Instantiate<GameObject>(tgoItemPre);
				tgo.transform.SetParent(UpgradeCostContainer.transform);
				tgo.transform.localScale = Vector3.one;
				tgo.transform.localPosition = Vector3.zero;

				tgo.GetComponent<HeroUpGradeNeedItemPrefab>().Init(mHeroData.upgradecostItemsTypes[i], mHeroData.upgradecostItemsNumber[i],OnItemClick);
			}
		}

		//Source
		if (mHeroData.upgradecostGoldNumber != -1)
		{
			// A gold cost of -1 means no gold entry is shown.
			var tgoSourcePre = Util.LoadResource<GameObject>("Prefab/Control/HeroUpGradeNeedSourcePrefab");

			var tgo = GameObject.Instantiate<GameObject>(tgoSourcePre);
			tgo.transform.SetParent(UpgradeCostContainer.transform);
			tgo.transform.localScale = Vector3.one;
			tgo.transform.localPosition = Vector3.zero;

			tgo.GetComponent<HeroUpGradeNeedSourcePrefab>().Init(1, mHeroData.upgradecostGoldNumber);
		}

		//HeroLv
		if (mHeroData.upgradecostheronum > 0)
		{
			// The card entry gets the required data id, the count and this hero's own id.
			var tgoLvPre = Util.LoadResource<GameObject>("Prefab/Control/HeroUpGradeNeedHeroPrefab");

			var tgo = GameObject.Instantiate<GameObject>(tgoLvPre);
			tgo.transform.SetParent(UpgradeCostContainer.transform);
			tgo.transform.localScale = Vector3.one;
			tgo.transform.localPosition = Vector3.zero;

			tgo.GetComponent<HeroUpGradeNeedHeroPrefab>().InitData(mHeroData.upgradecostheroid, mHeroData.upgradecostheronum, mHeroData.id,OnItemClick);
		}
	}
	/// <summary>
	/// Callback given to item and card entries: it shows the tooltip with the name at the given
	/// world position, or hides it.
	/// </summary>
	void OnItemClick(Vector3 pos, string name,bool ifShow)
	{
		if (ifShow == true)
		{

			ItemInformationPanel.gameObject.SetActive(true);
			TextShowRemark.text = name;
			ItemInformationPanel.transform.position = pos;
		}
		else {
			ItemInformationPanel.gameObject.SetActive(false);
		}
	}
	public void OnBtnOkClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		//Judge Num is Enough
		bool ifComsumeIsEnough = true;
		if (mHeroData.upgradecostheronum > 0)
		{
			// Counts candidates of the required data id while excluding the hero being upgraded.
			// Example: two needed, candidates [hero, A, B] gives num = 2, which is enough.
			int num = 0;
			List<ArmyHeroData> canBeDevouredHeroList = ArmyHeroManager.GetInstance().GetCanUpGradeByDataID(mHeroData.upgradecostheroid);

			for (int i = 0; i < canBeDevouredHeroList.Count; i++)
			{
				if (canBeDevouredHeroList[i].id != mHeroData.id)
					num++;
			}

			if (mHeroData.upgradecostheronum > num)
			{
				ifComsumeIsEnough = false;
			}
		}

		bool ifItemIsEnough = true;

		// A single entry of -1 means no item cost, so the item check is skipped.
		if (mHeroData.upgradecostItemsTypes.Length == 1 && mHeroData.upgradecostItemsTypes[0] == -1)
		{ }
		else {
			for (int i = 0; i < mHeroData.upgradecostItemsTypes.Length; i++)
			{
				var tData = ItemManager.GetInstance().GetSpecialItem(mHeroData.upgradecostItemsTypes[i]);
				// Stops at the first item whose owned count is short.
				if (tData.GetItemCount() < mHeroData.upgradecostItemsNumber[i])
				{
					ifItemIsEnough = false;
					break;
				}
			}
		}

		// Gold is checked only after the cards and items pass; otherwise a centred alert is shown.
		if (ifComsumeIsEnough == true && ifItemIsEnough != false)
		{
			JudgeIfGoldEnough();
		}
		else {
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211903), MessageAlertType.CENTRE);
		}
	}

	void JudgeIfGoldEnough()
	{
		// Example: cost 5000 with 3000 owned; the 2000 shortfall is converted to a diamond price
		// and shown in a confirm box.
		if (mHeroData.upgradecostGoldNumber <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
		{
			SendUpgradeToServer();
		}
		else {
			var tcostDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(mHeroData.upgradecostGoldNumber - PlayerManager.GetInstance().GetMoney(SourceType.Gold),SourceType.Gold);
			MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(Lang.GetUIString(211512), OnSureUseDiamond, SourceType.Diamond,tcostDiamond);
		}

	}

	void OnSureUseDiamond(bool arg1)
	{
		MessageBoxManager.GetInstance().CloseMessageBox();
		// The diamond price is recomputed from the gold held at confirmation time; the box closes
		// whatever the answer, and a decline does nothing.
		int diamondcost = DiamondManeger.GetInstance().GetNeedDiamondOneSource(mHeroData.upgradecostGoldNumber - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
		if (arg1)
		{
			if (diamondcost <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
			{
				SendUpgradeToServer();
			}
			else
			{
				// With too few diamonds the player is asked whether to go and buy more.
				MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoMoreDiamondClick, Lang.GetUIString(14103), string.Empty);
			}
		}
	}

	void OnIfGoMoreDiamondClick(bool arg1)
	{
		MessageBoxManager.GetInstance().CloseMessageBox();
		if (arg1)
		{
			UIHellper.GoToBuyDiamond();
		}
	}

	void SendUpgradeToServer() {
		// The request carries the player guid, the hero's id and, in useid, the ids of the cards
		// to consume.
		msg_c2g_hero_gp tHeroUpGrade = new msg_c2g_hero_gp();
		tHeroUpGrade.guid = PlayerManager.GetInstance().guid;
		tHeroUpGrade.heroid = (uint)mHeroData.id;
		// The chosen cost card, while it is still a candidate, is listed first, then the other
		// candidates, again skipping the hero itself, up to upgradecostheronum; this matches the
		// count checked in OnBtnOkClick.
		List<ArmyHeroData> canBeDevouredHeroList = ArmyHeroManager.GetInstance().GetCanUpGradeByDataID(mHeroData.upgradecostheroid);
		int heroNumHaveBeenDevour = 0;
		bool chooseCostHeroSent = false;
		for (int i = 0; i < canBeDevouredHeroList.Count; i++)
		{
			// The chosen card is sent only if a card cost exists, it appears among the candidates
			// and it is not the hero itself.
			if (mHeroData.upgradecostheronum > 0 && canBeDevouredHeroList[i].id == chooseCostHeroID && chooseCostHeroID != mHeroData.id)
			{
				tHeroUpGrade.useid.Add((uint)chooseCostHeroID);
				heroNumHaveBeenDevour++;
				chooseCostHeroSent = true;
			}
		}
		if (!chooseCostHeroSent)
		{
			// Clearing the choice makes the response handler skip removing a card that was never
			// sent.
			chooseCostHeroID = -1;
		}
		for (int i = 0; i < canBeDevouredHeroList.Count; i++)
		{
			// Example: two needed, candidates [hero, A, C] with C chosen, so useid becomes [C, A].
			if (heroNumHaveBeenDevour < mHeroData.upgradecostheronum && canBeDevouredHeroList[i].id != mHeroData.id && canBeDevouredHeroList[i].id != chooseCostHeroID)
			{
				tHeroUpGrade.useid.Add((uint)canBeDevouredHeroList[i].id);
				heroNumHaveBeenDevour++;
			}
		}

		NetController.Send<msg_c2g_hero_gp>(Net.CommandID.HERO_UPGRADE_C2S, tHeroUpGrade, true);
		// The screen stays locked until OnUpGradeResponse unlocks it.
		Singleton<LockCanvasManager>.GetInstance().LockScreen(true);

	}

	public void OnUpGradeResponse(object sender, System.EventArgs pk)
	{
		// The unlock, the server time update and the red-point broadcast at the end run whether or
		// not the upgrade succeeded.
		Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
		EventArgsNetPackage protocalEvent = (EventArgsNetPackage)pk;
		msg_g2c_hero_gp tHeroUpGradeResponse = protocalEvent.package.GetProtoData<msg_g2c_hero_gp>();
		if (tHeroUpGradeResponse.result == msg_g2c_hero_gp.status.success)
		{

			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_hero_up");

			// Money is set to the server's value, tagged with an analytics parameter and the new
			// data id.
			PlayerManager.GetInstance().SetMoney(tHeroUpGradeResponse.money, FirebaseAnalytics.Param.hero_qtup, (int)tHeroUpGradeResponse.hero.dataid);
			if (tHeroUpGradeResponse.add_item != null)
			{
				if (tHeroUpGradeResponse.add_item.Count > 0)
				{ //新获得道具
					ItemManager.GetInstance().SetItemsFormServer(tHeroUpGradeResponse.add_item, true, Lang.GetUIString(211904));
				}
			}

			//删除吃掉的英雄
			if (chooseCostHeroID != -1)
			{
				// Removes the chosen card locally; chooseCostHeroID is -1 if it was not sent.
				ArmyHeroManager.GetInstance().RemoveHeroById(chooseCostHeroID);
			}

			//对英雄数据进行替换
			mHeroData.InitById((int)tHeroUpGradeResponse.hero.id, (int)tHeroUpGradeResponse.hero.dataid);

			// Removes every hero id the server reports as consumed.
			if (tHeroUpGradeResponse.del_id != null)
			{
				for (int i = 0; i < tHeroUpGradeResponse.del_id.Count; i++)
				{
					ArmyHeroManager.GetInstance().RemoveHeroById((int)tHeroUpGradeResponse.del_id[i]);
				}
			}
			if (tHeroUpGradeResponse.del_item != null)
			{
				for (int i = 0; i < tHeroUpGradeResponse.del_item.Count; i++)
				{
					// Server-reported spent items are subtracted from the local counts, and added
					// items are added.
					var tData = ItemManager.GetInstance().GetSpecialItem(tHeroUpGradeResponse.del_item[i].itemid);
					tData.ReduceItemCount((int)tHeroUpGradeResponse.del_item[i].count);
				}
			}
			if (tHeroUpGradeResponse.add_item != null)
			{
				for (int i = 0; i < tHeroUpGradeResponse.add_item.Count; i++)
				{
					var tData = ItemManager.GetInstance().GetSpecialItem(tHeroUpGradeResponse.add_item[i].itemid);
					tData.AddItemCount((int)tHeroUpGradeResponse.add_item[i].count);
				}
			}

			// The talent level comes from the server's hero skilllv.
			mHeroData.talentCurrentLv = (int)tHeroUpGradeResponse.hero.skilllv;

			ClosePanel(null, null);
			Messenger.Broadcast(MessengerEventDef.NOTIFY_HERO_UP_GRADE_DONE);
			Messenger.Broadcast(MessengerEventDef.HERO_UPGRADE_DONE);

			// The success panel is opened first and then filled with the updated hero data.
			MHeroUpgradeSuccessPanel.OpenPanel();
			MHeroUpgradeSuccessPanel.InitHeroUpgradeSuccessPanel(mHeroData);
		}

		ServerTimer.GetInstance().UpdateTime(tHeroUpGradeResponse.server_timestamps);
		Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
	}

	/// <summary>
	/// -1 means no card is chosen.
	/// </summary>
	private int chooseCostHeroID = -1;

	/// <summary>
	/// A true flag stores the chosen card's id, which is later compared against the candidates' id;
	/// a false flag clears the choice.
	/// </summary>
	void OnSelectInfoCome(int arg1, bool arg2)
	{
		if (arg2 == true)
		{
			chooseCostHeroID = arg1;
		}
		else {
			chooseCostHeroID = -1;
		}
	}

}
