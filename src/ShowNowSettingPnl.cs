/*
 * Drives the squad setup panel: it shows the battle heroes, treasures and commander, refills every
 * hero's soldiers in one go, and runs the attack button whose cost and checks depend on the show
 * type. InitData stores a refresh code that OpenSquadCanvas reads to pick which sections to
 * rebuild, then resets to 0. Start registers the click, network and messenger handlers, and
 * OnDestroy removes them. Fields carry state between steps: SetShowType leaves mFightNeedGold for
 * OnAttack, OnOneKeySupplySoldier leaves needDiamond for its confirm callback, and InitCommander
 * and CountDownTime keep mShowBuyTips. SendSupplyAllSoldiersMsg locks the screen, and the response
 * handler unlocks it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UI panel whose public fields are assigned in the scene; the private fields hold the per-open
/// slot counts, the countdown and the pending costs.
/// </summary>
public class ShowNowSettingPnl : UIPanel
{
	public Button BtnClose;

	public Button BtAttack;

	public Text TextAttackName;

	public GameObject goSpend;

	public Image imgSpendIcon;

	public Text txtSpendNum;

	public Button BtOneKeySupplySoldier;

	/// <summary>
	/// Replaced on every InitTreasures call by the UITreasuresDisplatPanel children found at that
	/// moment, so any Inspector value is only a starting point.
	/// </summary>
	public UITreasuresDisplatPanel[] bateleTreasures;

	/// <summary>
	/// Set to at least 1 in OpenSquadCanvas before it is used as a table row offset.
	/// </summary>
	private int HeroHallLevel;

	private int BachelorHallLevel;

	/// <summary>
	/// Number of hero slots that are open; pad items at or past this count in IEBattleHeroLoad
	/// become locked buttons.
	/// </summary>
	private int CurSlotHeroNumber;

	/// <summary>
	/// Number of treasure slots that are open; display panels at or past this index are shown
	/// locked.
	/// </summary>
	private int CurSlotTreasureNumber;

	public GameObject herosContainer;

	public Text SupplySoldierNeedGoldCount;

	public GameObject ImageCommanderHeadBg;

	public GameObject ImageAddBg;

	public GameObject ImageLockBg;

	public GameObject ImageCommanderDeathBg;

	public GameObject CommanderDeathLabel;

	public GameObject SpeedBtn;

	public ResurrectionCommandPanel mResurrectionCommandPanel;

	public Text TextComanderName;

	public AtlasImage ImageComamderIcon;

	public Text TextComanderLevel;

	public Slider siliderTime;

	public Text txtDeathDesc;

	public Text KingDefenLabel;

	public GameObject mUnKingDefenObj;

	private SquadShowType mPanelType;

	private Callback mAttackCallback;

	/// <summary>
	/// Refresh code: 0 rebuilds heroes, treasures and commander, 1 only the commander, 2 only the
	/// heroes, 3 only the treasures. It is reset to 0 after each open and on close.
	/// </summary>
	private int typeReflash;

	/// <summary>
	/// Seconds until the commander recovers. CountDownTime lowers it by one per tick and may take
	/// it below zero.
	/// </summary>
	private float mLeftTime;

	private float mTotalTime;

	/// <summary>
	/// True while the commander is dead, so OnAttack asks for confirmation before running the
	/// attack callback.
	/// </summary>
	private bool mShowBuyTips;

	/// <summary>
	/// Diamonds needed for the current gold shortfall of a resupply, kept until the confirm box
	/// answers.
	/// </summary>
	private int needDiamond;

	/// <summary>
	/// Stays non-zero only when the player cannot afford the fight cost; SetShowType sets it to 0
	/// when gold is enough.
	/// </summary>
	private int mFightNeedGold;

	/// <summary>
	/// Only a payload of exactly one element sets the refresh code. Any other length keeps the
	/// current value, which is 0 after a close.
	/// </summary>
	protected override void InitData(DialogData data)
	{
		if (data.Data.Length == 1)
		{
			typeReflash = (int)data.Data[0];
		}
	}

	protected override void OnOpenPanel()
	{
		OpenSquadCanvas();
		Messenger.Broadcast("NOTIFY_HIDE_FINGER");
	}

	/// <summary>
	/// Clearing the callback and the countdown makes sure a closed panel cannot start an attack or
	/// keep ticking.
	/// </summary>
	protected override void OnClosePanel()
	{
		mAttackCallback = null;
		CancelInvoke("CountDownTime");
		Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.showPanel, PanelOperation.OnClose);
		Messenger.Broadcast("NOTIFY_CLOSE_SQUAD");
		typeReflash = 0;
	}

	/// <summary>
	/// Runs 0.2 s after IEBattleHeroLoad has placed all hero items.
	/// </summary>
	private void Delay01()
	{
		Messenger.Broadcast("NOTIFY_OPEN_SQUAD");
	}

	/// <summary>
	/// Each registration here has a matching removal in OnDestroy; keep the two lists paired.
	/// </summary>
	private void Start()
	{
		NetMsgQueue.AddHandler(20201, OnOneKeySupplySoldierResponse);
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
		EventTriggerManager.SetClickHandler(BtAttack.gameObject, OnAttack);
		EventTriggerManager.SetClickHandler(BtOneKeySupplySoldier.gameObject, OnOneKeySupplySoldier);
		EventTriggerManager.SetClickHandler(ImageAddBg.gameObject, OnImageAddBgClick);
		EventTriggerManager.SetClickHandler(ImageComamderIcon.gameObject, OnImageComamderIconClick);
		EventTriggerManager.SetClickHandler(SpeedBtn, SpeedBtnClick);
		Messenger.AddListener<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", OpenResuurectionCommandPanel);
	}

	private void OnDestroy()
	{
		CancelInvoke("CountDownTime");
		NetMsgQueue.RemoveHandler(20201, OnOneKeySupplySoldierResponse);
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
		EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
		EventTriggerManager.SetClickHandler(BtOneKeySupplySoldier.gameObject, null);
		EventTriggerManager.SetClickHandler(ImageAddBg.gameObject, null);
		EventTriggerManager.SetClickHandler(ImageComamderIcon.gameObject, null);
		EventTriggerManager.SetClickHandler(SpeedBtn, null);
		Messenger.RemoveListener<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", OpenResuurectionCommandPanel);
	}

	private void OpenSquadCanvas()
	{
		// King defense modes show their own label and hide the usual squad area.
		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			KingDefenLabel.gameObject.SetActive(true);
			mUnKingDefenObj.SetActive(false);
		}
		else
		{
			KingDefenLabel.gameObject.SetActive(false);
			mUnKingDefenObj.SetActive(true);
		}
		HeroHallLevel = Singleton<PlayerData>.GetInstance().GetKnightsHallLevel();
		// Keeps the last two digits of the tower id, for example 1203 gives 3.
		BachelorHallLevel = Singleton<PlayerData>.GetInstance().GetBachelorTowerID() % 100;
		// A level of 0 becomes 1, so the table keys below are never the bare bases 60100 and
		// 60500.
		if (HeroHallLevel == 0)
		{
			HeroHallLevel = 1;
		}
		if (BachelorHallLevel == 0)
		{
			BachelorHallLevel = 1;
		}
		// The first element of the row's heroslots array gives the open hero slots; for example
		// hall level 3 reads row 60103.
		CurSlotHeroNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];
		if (Singleton<ArmyHeroManager>.GetInstance().ifGuideFaleData)
		{
			// Guide data opens all 8 slots, the same count IEBattleHeroLoad pads the hero list to.
			CurSlotHeroNumber = 8;
		}
		CurSlotTreasureNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];
		if (Singleton<TreasureManager>.GetInstance().ifGuideFaleData)
		{
			CurSlotTreasureNumber = 4;
		}
		// A refresh code outside 0–3 rebuilds nothing, but the supply button below is still
		// recalculated.
		switch (typeReflash)
		{
		case 0:
			InitBattleHeros();
			InitTreasures();
			InitCommander();
			break;
		case 1:
			InitCommander();
			break;
		case 2:
			InitBattleHeros();
			break;
		case 3:
			InitTreasures();
			break;
		}
		typeReflash = 0;
		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			SupplySoldierNeedGoldCount.text = "0";
			// In king defense the supply button is only greyed out; OnOneKeySupplySoldier also
			// returns early in these modes.
			BtOneKeySupplySoldier.gameObject.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
		}
		else
		{
			BtOneKeySupplySoldier.gameObject.GetComponent<Image>().material = null;
			int num = CalculateSupplySoldierNeedGold();
			if (num > 0)
			{
				BtOneKeySupplySoldier.gameObject.GetComponent<Image>().material = null;
				BtOneKeySupplySoldier.interactable = true;
				// When gold is short the cost turns red but the button stays enabled, so a click
				// leads to the diamond offer.
				if (num <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
				{
					SupplySoldierNeedGoldCount.text = num.ToString();
				}
				else
				{
					SupplySoldierNeedGoldCount.text = " <color=red>" + num + "</color>";
				}
				Messenger.Broadcast("NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER");
			}
			else
			{
				SupplySoldierNeedGoldCount.text = "0";
				BtOneKeySupplySoldier.gameObject.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
				BtOneKeySupplySoldier.interactable = false;
			}
		}
	}

	/// <summary>
	/// Adds up the gold needed to refill every battle hero; heroes the manager cannot find are
	/// skipped. Per soldier the cost is creatcost + costgrowth × (level − 1). For example creatcost
	/// 10, costgrowth 2 and level 5 give 18, and a hero at 20 of 30 soldiers adds 18 × 10 = 180.
	/// </summary>
	private int CalculateSupplySoldierNeedGold()
	{
		int totalGold = 0;
		int goldPerSoldier = 0;
		List<int> curBattleHeroIds = Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds();
		for (int i = 0; i < curBattleHeroIds.Count; i++)
		{
			ArmyHeroData hero = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(curBattleHeroIds[i]);
			if (hero != null)
			{
				// The hero level is the last two digits of heroID, for example 10315 gives 15.
				int heroLevel = hero.heroID % 100;
				int costgrowth = Singleton<SoldiersManager>.GetInstance().GetSoldier(hero.soliderid).costgrowth;
				goldPerSoldier = Singleton<SoldiersManager>.GetInstance().GetSoldier(hero.soliderid).creatcost + costgrowth * (heroLevel - 1);
				totalGold += goldPerSoldier * (hero.GetTotalSoldierNumber() - hero.GetCurSoldierCount());
			}
		}
		return totalGold;
	}

	/// <summary>
	/// Called once a second by InvokeRepeating. Each tick shows the current remaining time and
	/// progress, then takes one second off. On the tick that finds no time left, it stops the timer
	/// and clears the death visuals, but that tick still updates the text and slider.
	/// </summary>
	private void CountDownTime()
	{
		if (mLeftTime <= 0f)
		{
			CancelInvoke("CountDownTime");
			ImageCommanderDeathBg.SetActive(false);
			CommanderDeathLabel.SetActive(false);
			ImageComamderIcon.material = null;
			mShowBuyTips = false;
		}
		txtDeathDesc.text = AttachmentRender.FormatTimeStr((int)mLeftTime * Constant.S_TO_MS);
		// The slider shows the elapsed fraction: a total of 60 with 15 left gives 0.75.
		siliderTime.value = (mTotalTime - mLeftTime) / mTotalTime;
		mLeftTime -= 1f;
	}

	/// <summary>
	/// Shows one of three states: locked when the base level is below the unlock level, an add
	/// button when no commander is set, or the commander head with death and countdown visuals.
	/// </summary>
	private void InitCommander()
	{
		// The unlock level is read as text from shareconfig row 100072, and int.Parse throws if
		// that text is not a whole number.
		int commanderUnlockLevel = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100072, "value"));
		if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
		{
			commanderUnlockLevel = 0;
		}
		if (commanderUnlockLevel <= Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
		{
			CommanderHeroData curBattleCommander = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
			if (curBattleCommander == null)
			{
				ImageCommanderHeadBg.SetActive(false);
				ImageLockBg.SetActive(false);
				ImageAddBg.SetActive(true);
				return;
			}
			ImageCommanderHeadBg.SetActive(true);
			ImageLockBg.SetActive(false);
			ImageAddBg.SetActive(false);
			if (!curBattleCommander.ifAlive)
			{
				ImageCommanderDeathBg.SetActive(true);
				CommanderDeathLabel.SetActive(true);
				siliderTime.value = 1f;
				ImageComamderIcon.material = Util.LoadResource<Material>("Materials/ImageGray");
				mTotalTime = curBattleCommander.RecoverTime / 1000f;
				// All three values are in milliseconds. For example, died at 1,000,000 with a
				// recover time of 600,000 and a server time of 1,300,000 gives 300 s left out of
				// 600.
				mLeftTime = (curBattleCommander.diedTime + curBattleCommander.RecoverTime - (long)Singleton<ServerTimer>.GetInstance().GetServerTime()) / 1000f;
				// Cancelling first keeps repeated refreshes from stacking several timers.
				CancelInvoke("CountDownTime");
				InvokeRepeating("CountDownTime", 0f, 1f);
				mShowBuyTips = true;
			}
			else
			{
				ImageCommanderDeathBg.SetActive(false);
				CommanderDeathLabel.SetActive(false);
				ImageComamderIcon.material = null;
				mShowBuyTips = false;
			}
			ImageLockBg.SetActive(false);
			ImageComamderIcon.gameObject.SetActive(true);
			ImageComamderIcon.spriteName = curBattleCommander.headIcon;
			TextComanderLevel.text = string.Format("Lv.{0}", curBattleCommander.heroID % 100);
			TextComanderName.text = curBattleCommander.name;
			string[] stringArray = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(curBattleCommander.SkillID, "icon");
			string text = stringArray[curBattleCommander.curSkill - 1];
		}
		else
		{
			ImageCommanderHeadBg.gameObject.SetActive(false);
			ImageLockBg.SetActive(true);
			ImageAddBg.SetActive(false);
		}
	}

	/// <summary>
	/// Fills each display panel by index. For example 6 panels, 4 open slots and 2 battle treasures
	/// give filled panels 0–1, empty panels 2–3 and locked panels 4–5.
	/// </summary>
	public void InitTreasures()
	{
		bateleTreasures = GetComponentsInChildren<UITreasuresDisplatPanel>();
		Singleton<TreasureManager>.GetInstance().GetBattleTreasureList().Sort();
		for (int i = 0; i < bateleTreasures.Length; i++)
		{
			if (i < CurSlotTreasureNumber)
			{
				TreasureData data;
				if (i < Singleton<TreasureManager>.GetInstance().GetBattleTreasureList().Count)
				{
					data = Singleton<TreasureManager>.GetInstance().GetATreasureFromListByUType(Singleton<TreasureManager>.GetInstance().GetBattleTreasureList()[i]);
					bateleTreasures[i].InitTreasureData(data, false, i);
				}
				else
				{
					bateleTreasures[i].InitTreasureData(null, false, i);
				}
			}
			else
			{
				bateleTreasures[i].InitTreasureData(null, true, i);
			}
		}
	}

	/// <summary>
	/// In king defense modes the existing hero items are left as they are.
	/// </summary>
	public void InitBattleHeros()
	{
		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return;
		}
		UIHeroDesplayPanel[] componentsInChildren = herosContainer.GetComponentsInChildren<UIHeroDesplayPanel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Destroy is deferred to the end of the frame. The coroutine's first yield comes
			// before it adds any item, so old and new items do not share that frame.
			UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
		}
		GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/UIHeroDesplayItemForSquadBase");
		List<int> curBattleHeroIds = Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds();
		StartCoroutine(IEBattleHeroLoad(temp, curBattleHeroIds));
	}

	/// <summary>
	/// Creates one item per frame: first one item per battle hero the manager finds, then padding
	/// up to 8 items. Padding below the open slot count becomes add buttons and the rest become
	/// locked buttons. For example, 3 heroes and 5 open slots give pad items i = 0–1 as add buttons
	/// and i = 2–4 locked with indices 5–7.
	/// </summary>
	private IEnumerator IEBattleHeroLoad(GameObject temp01, List<int> curBattleHeroIds)
	{
		for (int i = 0; i < curBattleHeroIds.Count; i++)
		{
			ArmyHeroData tempHeroData = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(curBattleHeroIds[i]);
			if (tempHeroData != null)
			{
				yield return new WaitForSeconds(0f);
				GameObject uiHeroDesplayPanelClone = UnityEngine.Object.Instantiate(temp01);
				uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().InitHeroData(tempHeroData);
				uiHeroDesplayPanelClone.transform.SetParent(herosContainer.transform);
				uiHeroDesplayPanelClone.transform.localPosition = Vector3.zero;
				uiHeroDesplayPanelClone.transform.localScale = Vector3.one;
				uiHeroDesplayPanelClone.SetActive(true);
			}
		}
		if (Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroCount() < 8)
		{
			// The hero count is read again on every check, so a change while the coroutine waits
			// changes how many pad items are made.
			for (int i = 0; i < 8 - Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroCount(); i++)
			{
				yield return new WaitForSeconds(0f);
				GameObject uiHeroDesplayPanelClone = UnityEngine.Object.Instantiate(temp01);
				uiHeroDesplayPanelClone.transform.SetParent(herosContainer.transform);
				uiHeroDesplayPanelClone.transform.localPosition = Vector3.zero;
				uiHeroDesplayPanelClone.transform.localScale = Vector3.one;
				uiHeroDesplayPanelClone.SetActive(true);
				if (i + Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroCount() < CurSlotHeroNumber)
				{
					uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().InitAsAddButton(i);
				}
				else
				{
					uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().InitAsLockButton(i + Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroCount());
				}
			}
		}
		print(EventTriggerManager.ifNowHaveOneThing());
		Invoke("Delay01", 0.2f);
		yield return null;
	}

	/// <summary>
	/// On success it refills the heroes listed in the reply, sets gold to the server's amount and
	/// disables the button. The broadcast, the time sync and the screen unlock run whatever the
	/// result, so the lock from SendSupplyAllSoldiersMsg is always released.
	/// </summary>
	private void OnOneKeySupplySoldierResponse(object Sender, EventArgs Pack)
	{
		NetProto.msg_g2c_heroes_soldier_all protoData = ((EventArgsNetPackage)(object)Pack).package.GetProtoData<NetProto.msg_g2c_heroes_soldier_all>();
		if (protoData.result == NetProto.msg_g2c_heroes_soldier_all.status.success)
		{
			Singleton<ArmyHeroManager>.GetInstance().SupplySoldiers(protoData.heroid);
			Singleton<PlayerManager>.GetInstance().SetMoney(protoData.money, FirebaseAnalytics.Param.heroes_soldier_all, 0);
			SupplySoldierNeedGoldCount.text = "0";
			BtOneKeySupplySoldier.gameObject.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
			BtOneKeySupplySoldier.interactable = false;
		}
		Messenger.Broadcast("NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE");
		Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
		Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
	}

	private void SetBubingEffectFalse()
	{
	}

	/// <summary>
	/// With enough gold it sends the request at once. Otherwise it prices the shortfall in
	/// diamonds: needing 500 gold with 300 in hand prices 200 gold. That price is stored in
	/// needDiamond for the confirm callback.
	/// </summary>
	private void OnOneKeySupplySoldier(GameObject go, PointerEventData eventData)
	{
		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return;
		}
		int iNeedDiamond = CalculateSupplySoldierNeedGold();
		if (iNeedDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
		{
			SendSupplyAllSoldiersMsg();
			return;
		}
		needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(iNeedDiamond - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
		Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondSpeedTranning, new int[1] { 1 }, new int[1] { iNeedDiamond });
	}

	/// <summary>
	/// The diamond balance is checked again when the player confirms, and a shortfall offers a trip
	/// to the diamond shop.
	/// </summary>
	private void OnSureUseDiamondSpeedTranning(bool pk)
	{
		Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
		if (pk)
		{
			if (needDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
			{
				SendSupplyAllSoldiersMsg();
			}
			else
			{
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoMoreDiamondClick, Lang.GetUIString(14103), string.Empty);
			}
		}
	}

	private void OnIfGoMoreDiamondClick(bool arg1)
	{
		Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
		if (arg1)
		{
			UIHellper.GoToBuyDiamond();
		}
	}

	/// <summary>
	/// Locks the screen until OnOneKeySupplySoldierResponse unlocks it.
	/// </summary>
	private static void SendSupplyAllSoldiersMsg()
	{
		Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
		NetProto.msg_c2g_heroes_soldier_all msg = new NetProto.msg_c2g_heroes_soldier_all();
		msg.guid = Singleton<PlayerManager>.GetInstance().guid;
		NetController.Send(10201, msg, true);
	}

	/// <summary>
	/// For PVE and PVP the fight cost comes from character table row 100000 + player level, so
	/// level 12 reads row 100012. An affordable cost is shown plainly and mFightNeedGold is set to
	/// 0. An unaffordable cost is shown in red and kept for OnAttack.
	/// </summary>
	public void SetShowType(SquadShowType type, Callback callback = null)
	{
		mPanelType = type;
		mFightNeedGold = 0;
		mAttackCallback = callback;
		if (type == SquadShowType.PVE || type == SquadShowType.PVP)
		{
			TextAttackName.text = Lang.GetUIString(211204);
			goSpend.SetActive(true);
			TextAttackName.alignment = TextAnchor.LowerCenter;
			TextAttackName.fontSize = 25;
			mFightNeedGold = Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost");
			if (mFightNeedGold <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
			{
				txtSpendNum.text = mFightNeedGold.ToString();
				mFightNeedGold = 0;
			}
			else
			{
				txtSpendNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mFightNeedGold);
			}
		}
		else if (type == SquadShowType.OnlySet || type == SquadShowType.Defense)
		{
			goSpend.SetActive(false);
			TextAttackName.alignment = TextAnchor.MiddleCenter;
			TextAttackName.text = Lang.GetUIString(211207);
			TextAttackName.fontSize = 30;
		}
		else
		{
			goSpend.SetActive(false);
			TextAttackName.alignment = TextAnchor.MiddleCenter;
			TextAttackName.text = Lang.GetUIString(211204);
			TextAttackName.fontSize = 28;
		}
	}

	/// <summary>
	/// Runs the attack callback and closes the panel only when it was confirmed and a callback is
	/// set; otherwise the panel stays open.
	/// </summary>
	private void OnIfUseReliveStone(bool isOk)
	{
		Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
		if (isOk && mAttackCallback != null)
		{
			mAttackCallback();
			ClosePanel(null, null);
		}
	}

	private void OnAttack(GameObject go, PointerEventData eventData)
	{
		// OnlySet and Defense just close the panel; every other type goes through the gold and
		// revive checks before attacking.
		if (mPanelType != SquadShowType.OnlySet && mPanelType != SquadShowType.Defense)
		{
			// A non-zero value means SetShowType found the gold short, so the player is offered
			// diamonds for the difference first.
			if (mFightNeedGold > 0)
			{
				int iQuantity = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(mFightNeedGold - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
				string sContent = string.Format(Lang.GetUIString(214104), iQuantity);
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(sContent, OnUseDiamondSupplyCheck, SourceType.Diamond, iQuantity);
			}
			else if (mShowBuyTips)
			{
				// The commander is dead, so attacking needs an extra confirmation.
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(211205), OnIfUseReliveStone, Lang.GetUIString(10521), Lang.GetUIString(17104), true);
			}
			else
			{
				OnIfUseReliveStone(true);
			}
		}
		else
		{
			ClosePanel(null, null);
		}
	}

	/// <summary>
	/// The fight cost and shortfall are worked out again from current level and gold instead of
	/// mFightNeedGold. If the diamond price is more than the player holds, the shop prompt is
	/// shown; otherwise the attack goes ahead.
	/// </summary>
	private void OnUseDiamondSupplyCheck(bool Tempb)
	{
		if (Tempb)
		{
			int fightCost = Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost");
			int needDiamondOneSource = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(fightCost - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
			if (needDiamondOneSource > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
			{
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(214104), string.Empty);
			}
			else
			{
				OnIfUseReliveStone(true);
			}
		}
	}

	private void OnBuyDiamondCheck(bool Tempb)
	{
		if (Tempb)
		{
			UIHellper.GoToBuyDiamond();
		}
	}

	private void OnImageAddBgClick(GameObject go, PointerEventData eventData)
	{
		Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.ToOpen);
	}

	private void OnImageComamderIconClick(GameObject go, PointerEventData eventData)
	{
		Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.ToOpen);
	}

	private void SpeedBtnClick(GameObject go, PointerEventData eventData)
	{
		CommanderHeroData curBattleCommander = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
		OpenResuurectionCommandPanel(curBattleCommander);
	}

	/// <summary>
	/// Reached both from the speed button and from the messenger event registered in Start, where
	/// any sender can pass a commander.
	/// </summary>
	private void OpenResuurectionCommandPanel(CommanderHeroData data)
	{
		mResurrectionCommandPanel.gameObject.SetActive(true);
		mResurrectionCommandPanel.Init(data);
	}

	/// <summary>
	/// On success it ends the countdown, marks the current commander alive, takes its reborn item
	/// cost from the item count and redraws the commander. The red point broadcast and OpenPanel
	/// run whatever the result.
	/// </summary>
	private void OnReliveCallBack(object sender, EventArgs pk)
	{
		NetProto.msg_g2c_captain_recover_speed protoData = ((EventArgsNetPackage)(object)pk).package.GetProtoData<NetProto.msg_g2c_captain_recover_speed>();
		if (protoData.result == NetProto.msg_g2c_captain_recover_speed.status.success)
		{
			CancelInvoke("CountDownTime");
			ImageCommanderDeathBg.SetActive(false);
			CommanderDeathLabel.SetActive(false);
			ImageComamderIcon.material = null;
			mShowBuyTips = false;
			CommanderHeroData curBattleCommander = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
			curBattleCommander.ifAlive = true;
			curBattleCommander.diedTime = 0L;
			ItemData specialItem = Singleton<ItemManager>.GetInstance().GetSpecialItem(curBattleCommander.RebornCostItemID);
			specialItem.ReduceItemCount(curBattleCommander.RebornCostItemAmount);
			InitCommander();
		}
		Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
		OpenPanel(null);
	}
}
