/*
 * Handles the buttons of the tip popup for whatever the BuildingEditor singleton has selected, and
 * plays a looping hand-pointer guide for the commander skill. Most public handlers read the
 * current selection when called, then either open a UI panel or show a MessageBoxManager prompt.
 * When the player accepts a prompt, a bool callback sends a network message and locks the screen.
 * Paid or destructive actions run as a chain: the public entry builds the prompt, a callback
 * checks the answer, and a Net* method sends. The guide animation is a chain of tween OnComplete
 * and Invoke steps that share position fields filled by OnShowCommanderSkillGuideAnimation;
 * mHideHandImageForCommanderSkill halts it at the next step.
 */
using Common;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class BuildingTipUIController : Common.Base.MonoSceneSingleton<BuildingTipUIController>
{
	public GameObject OneButtonHelp;

	public GameObject TwoButtonBind;

	public GameObject OneButtonInfo;

	public GameObject OneButtonDel;

	public GameObject OneButtonPub;

	public GameObject TwoButtonNormalLU;

	public GameObject TwoButtonNormalZM;

	public GameObject ThreeButtonNormal;

	public GameObject TwoButtonNormal;

	public GameObject ThreeButtonLevelUP;

	public GameObject FourButtonLevelUP;

	public GameObject TrapTotemPanelTwoButton;

	public GameObject TrapTotemPanelThreeButton;

	public GameObject TwoButtonNormalBase;

	public GameObject ThreeButtonNormalBase;

	public GameObject FourButtonLevelUPBase;

	public GameObject NamePanel;

	public GameObject OneButtonKingDefBarracks;

	/// <summary>
	/// OpenBarracksByKingDef does nothing while this is null.
	/// </summary>
	public UIBarracksList BarracksCanvas;

	/// <summary>
	/// Created in Start only when the guide group is ShowFight; otherwise it stays null, like the
	/// two circle fields below.
	/// </summary>
	private GameObject mHandImageForUserGuide;

	private GameObject mBigCircleImageForUserGuide;

	private GameObject mSmallCircleImageForUserGuide;

	/// <summary>
	/// Set to true by the hide notification and never cleared in this class, so every later step of
	/// the animation chain exits at its check.
	/// </summary>
	private bool mHideHandImageForCommanderSkill;

	/// <summary>
	/// Added to the first hand target to get the hand's start position. For example, a target of
	/// (340,110) gives a start of (380,70) with these offsets.
	/// </summary>
	private float mHandAppearOffsetX = 40f;

	private float mHandAppearOffsetY = -40f;

	/// <summary>
	/// These positions are in this object's local space: screen coordinates with the screen centre
	/// as origin, multiplied by the expand factor.
	/// </summary>
	private Vector3 mBigCircleAppearPos = Vector3.zero;

	private Vector3 mHandAppearPos = Vector3.zero;

	private Vector3 mHandTarPos1 = Vector3.zero;

	private Vector3 mHandTarPos2 = Vector3.zero;

	private void Start()
	{
		// Each subscription here has a matching removal in OnSingletonDestroy; the message names
		// and handler types must stay identical or the removal will not match.
		Messenger.AddListener("NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL", OnHideHandImageForCommanderSkill);
		Messenger.AddListener<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", OnShowCommanderSkillGuideAnimation);
		Messenger.AddListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
		// The guide objects exist only in this guide group, and the animation handlers depend on
		// that.
		if (Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.ShowFight)
		{
			// Each prefab instance is parented under this object with zero local position and unit
			// scale, so the later localPosition values use the centred coordinates. It starts
			// hidden.
			mBigCircleImageForUserGuide = UnityEngine.Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_big_circle"));
			mBigCircleImageForUserGuide.transform.SetParent(base.gameObject.transform);
			mBigCircleImageForUserGuide.transform.localPosition = Vector3.zero;
			mBigCircleImageForUserGuide.transform.localScale = Vector3.one;
			mBigCircleImageForUserGuide.SetActive(false);
			mSmallCircleImageForUserGuide = UnityEngine.Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_small_circle"));
			mSmallCircleImageForUserGuide.transform.SetParent(base.gameObject.transform);
			mSmallCircleImageForUserGuide.transform.localPosition = Vector3.zero;
			mSmallCircleImageForUserGuide.transform.localScale = Vector3.one;
			mSmallCircleImageForUserGuide.SetActive(false);
			mHandImageForUserGuide = UnityEngine.Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_hand"));
			mHandImageForUserGuide.transform.SetParent(base.gameObject.transform);
			mHandImageForUserGuide.transform.localPosition = Vector3.zero;
			mHandImageForUserGuide.transform.localScale = Vector3.one;
			mHandImageForUserGuide.SetActive(false);
		}
	}

	protected override void OnSingletonDestroy()
	{
		Messenger.RemoveListener("NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL", OnHideHandImageForCommanderSkill);
		Messenger.RemoveListener<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", OnShowCommanderSkillGuideAnimation);
		Messenger.RemoveListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
	}

	/// <summary>
	/// The flag is set before hiding, so pending tween callbacks and Invoke calls see it and do not
	/// show anything again.
	/// </summary>
	private void OnHideHandImageForCommanderSkill()
	{
		mHideHandImageForCommanderSkill = true;
		mHandImageForUserGuide.SetActive(false);
		mBigCircleImageForUserGuide.SetActive(false);
		mSmallCircleImageForUserGuide.SetActive(false);
	}

	private void OnShowCommanderSkillGuideAnimation(Vector3 btnWorldPos)
	{
		// Converts the button to screen space, moves the origin to the screen centre and scales by
		// the expand factor. For example, with a 1280x720 screen, a point (840,460) and a factor
		// of 1.5, the result is (200,100)*1.5 = (300,150).
		Vector3 vector = MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().WorldToScreenPoint(btnWorldPos);
		vector.x -= Screen.width / 2f;
		vector.x *= MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
		vector.y -= Screen.height / 2f;
		vector.y *= MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
		vector.z = 0f;
		// The big circle sits on the button itself. The hand target is moved right by half the
		// hand's width and down by half its height. For example, a button at (300,150) with an
		// 80x80 hand gives a target of (340,110).
		mBigCircleAppearPos = vector;
		mHandTarPos1 = vector;
		Rect rect = mHandImageForUserGuide.GetComponent<RectTransform>().rect;
		ref Vector3 reference = ref mHandTarPos1;
		reference.x += rect.width / 2f;
		ref Vector3 reference2 = ref mHandTarPos1;
		reference2.y -= rect.height / 2f;
		mHandAppearPos = mHandTarPos1;
		ref Vector3 reference3 = ref mHandAppearPos;
		reference3.x += mHandAppearOffsetX;
		ref Vector3 reference4 = ref mHandAppearPos;
		reference4.y += mHandAppearOffsetY;
		// The second target, MyDragonSkillPos, goes through the same conversion; after the tap the
		// hand travels there.
		vector = MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().WorldToScreenPoint(MonoSingleton<GuideCanvasController>.GetInstance().MyDragonSkillPos);
		vector.x -= Screen.width / 2f;
		vector.x *= MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
		vector.y -= Screen.height / 2f;
		vector.y *= MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
		vector.z = 0f;
		mHandTarPos2 = vector;
		mHandImageForUserGuide.SetActive(true);
		HandAppear();
	}

	/// <summary>
	/// This is the first step of the loop and also the OnComplete of the final move in
	/// AfterBigCircleImageAppear, so the sequence repeats until the hide flag is set.
	/// </summary>
	private void HandAppear()
	{
		if (!mHideHandImageForCommanderSkill)
		{
			mBigCircleImageForUserGuide.SetActive(false);
			mSmallCircleImageForUserGuide.SetActive(false);
			// Alpha and scale are reset to zero before the 0.3s fade and grow. Only the fade's
			// OnComplete moves the sequence on; the scale tween runs alongside it.
			mHandImageForUserGuide.transform.localPosition = mHandAppearPos;
			mHandImageForUserGuide.transform.localScale = Vector3.zero;
			UnityEngine.UI.Image component = mHandImageForUserGuide.GetComponent<UnityEngine.UI.Image>();
			Color color = component.color;
			color.a = 0f;
			component.color = color;
			component.DOFade(1f, 0.3f).Play().OnComplete(HandAppearEnd).SetEase(Ease.Linear);
			mHandImageForUserGuide.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// Moves the hand from its start position onto its first target in 0.3s.
	/// </summary>
	private void HandAppearEnd()
	{
		if (!mHideHandImageForCommanderSkill)
		{
			mHandImageForUserGuide.transform.DOLocalMove(mHandTarPos1, 0.3f).Play().OnComplete(HandMoveEnd1).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// Shows the small circle on the button, then after 0.08s the big circle. Invoke finds the
	/// method by its string name, so renaming that method stops the chain.
	/// </summary>
	private void HandMoveEnd1()
	{
		if (!mHideHandImageForCommanderSkill)
		{
			mSmallCircleImageForUserGuide.SetActive(true);
			mSmallCircleImageForUserGuide.transform.localPosition = mBigCircleAppearPos;
			Invoke("AfterSmallCircleImageAppear", 0.08f);
		}
	}

	private void AfterSmallCircleImageAppear()
	{
		if (!mHideHandImageForCommanderSkill)
		{
			mBigCircleImageForUserGuide.SetActive(true);
			mBigCircleImageForUserGuide.transform.localPosition = mBigCircleAppearPos;
			Invoke("AfterBigCircleImageAppear", 0.08f);
		}
	}

	/// <summary>
	/// Hides the big circle and moves the hand to the second target in 0.7s, after which HandAppear
	/// restarts the loop.
	/// </summary>
	private void AfterBigCircleImageAppear()
	{
		if (!mHideHandImageForCommanderSkill)
		{
			mBigCircleImageForUserGuide.SetActive(false);
			mHandImageForUserGuide.transform.DOLocalMove(mHandTarPos2, 0.7f).Play().OnComplete(HandAppear).SetEase(Ease.Linear);
			// The small circle gets the opposite half-size offset from the hand. For example, a
			// target of (0,-200) with an 80x80 hand puts the circle at (-40,-160).
			Vector3 target = mHandTarPos2;
			Rect rect = mHandImageForUserGuide.GetComponent<RectTransform>().rect;
			target.x -= rect.width / 2f;
			target.y += rect.height / 2f;
			mSmallCircleImageForUserGuide.transform.DOLocalMove(target, 0.7f).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// Shows or hides the whole tip UI when the main scene handler changes.
	/// </summary>
	private void OnChangeScenseHandler(bool show)
	{
		base.gameObject.SetActive(show);
	}

	/// <summary>
	/// Checks the selection in a fixed order: heart tree, then businessman, then building. The last
	/// branch assumes a building is selected.
	/// </summary>
	public void OnGameObjectInfoDetail()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedHeartTree() != null)
		{
			Application.OpenURL("https://help.example/a/game-faq/");
		}
		else if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBusinessman() != null)
		{
			MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Shop);
		}
		else
		{
			MapBuilding buildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
			// This building type opens the Pub panel instead of the info view.
			if (buildingData.CreateableType == MapBuildingCreateableType.JiuGuan)
			{
				MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub);
				return;
			}
			// The panel is fetched through a Messenger request, and nothing opens if it returns
			// null. The children are hidden after OpenPanel so that only the name panel stays
			// visible.
			UIBuildingUpgradesList uIBuildingUpgradesList = (UIBuildingUpgradesList)Messenger.RequireValue("GET_UI_PANEL", PanelName.Building);
			if (uIBuildingUpgradesList != null)
			{
				GameObject buildingNamePanel = uIBuildingUpgradesList.GetComponent<UIBuildingUpgradesList>().BuildingNamePanel;
				buildingNamePanel.GetComponent<BuildingNamePanel>().InitBuildingNamePanel(buildingData);
				uIBuildingUpgradesList.OpenPanel();
				uIBuildingUpgradesList.BtRoot.SetActive(false);
				uIBuildingUpgradesList.ListContainerPanel.SetActive(false);
				uIBuildingUpgradesList.TrapTotemContainerPanel.SetActive(false);
				buildingNamePanel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Routes the level-up button by building type. Base buildings and normal buildings end at the
	/// shared panel opening at the bottom. Flag and Snare buildings go to TrapTotemLevelUP and
	/// return early.
	/// </summary>
	public void OnGameObjectLevelUP()
	{
		UIBuildingUpgradesList uIBuildingUpgradesList = (UIBuildingUpgradesList)Messenger.RequireValue("GET_UI_PANEL", PanelName.Building);
		if (uIBuildingUpgradesList == null)
		{
			return;
		}
		MapBuilding buildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
		if (buildingData.type == MapBuildingType.Base)
		{
			// Requirements come from row dataId + 1, which is the next level's row. For example, a
			// building at dataId 1003 is checked against the playerlvl of row 1004.
			int requiredPlayerLevel = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(buildingData.dataId + 1, "playerlvl");
			if (Singleton<PlayerManager>.GetInstance().GetPlayerLevel() < requiredPlayerLevel)
			{
				MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(11366), requiredPlayerLevel), MessageAlertType.CENTRE);
				return;
			}
			// After this, Base matches neither of the next two conditions and is not Flag or
			// Snare, so it falls through to the OpenPanel call below.
			uIBuildingUpgradesList.mainBaseBuildingUpgrade.InitBuildingUpgrade(buildingData);
			uIBuildingUpgradesList.mainBaseBuildingUpgrade.gameObject.SetActive(true);
		}
		// Other buildings compare the base building level with element 0 of the next row's
		// baselvl. If the base level is too low, the limit panel opens; otherwise the upgrade
		// panel opens.
		if (buildingData.type != MapBuildingType.Base && buildingData.type != MapBuildingType.Flag && buildingData.type != MapBuildingType.Snare && Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(buildingData.dataId + 1, "baselvl")[0])
		{
			GameObject buildingUpgradesLimitPanel = uIBuildingUpgradesList.BuildingUpgradesLimitPanel;
			buildingUpgradesLimitPanel.GetComponent<BuildingUpgradeLimit>().InitBuildingUpgradeLimit(buildingData);
			buildingUpgradesLimitPanel.SetActive(true);
		}
		else if (buildingData.type != MapBuildingType.Base && buildingData.type != MapBuildingType.Flag && buildingData.type != MapBuildingType.Snare)
		{
			GameObject buildingUpgradesPanel = uIBuildingUpgradesList.BuildingUpgradesPanel;
			buildingUpgradesPanel.GetComponent<BuildingUpgrade>().InitBuildingUpgrade(buildingData);
			buildingUpgradesPanel.SetActive(true);
		}
		else
		{
			if (buildingData.type == MapBuildingType.Flag)
			{
				TrapTotemLevelUP();
				return;
			}
			if (buildingData.type == MapBuildingType.Snare)
			{
				TrapTotemLevelUP();
				return;
			}
		}
		// Opens the building panel and hides its button root, list and trap/totem container, so
		// only the sub-panel activated above shows.
		uIBuildingUpgradesList.OpenPanel();
		uIBuildingUpgradesList.BtRoot.SetActive(false);
		uIBuildingUpgradesList.ListContainerPanel.SetActive(false);
		uIBuildingUpgradesList.TrapTotemContainerPanel.SetActive(false);
	}

	/// <summary>
	/// Routes the enter button by MapBuildingType first, then by CreateableType. Types not listed
	/// in the switch open no panel.
	/// </summary>
	public void OnGameObjectEnter()
	{
		UIMain component = GameObject.Find("MainCanvas").GetComponent<UIMain>();
		MapBuildingCreateableType createableType = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().CreateableType;
		MapBuildingType type = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().type;
		if (type == MapBuildingType.Flag || type == MapBuildingType.Snare)
		{
			PitfallOrTotemRetrieve();
		}
		else if (type == MapBuildingType.NotBuild)
		{
			component.OpenPanel(PanelName.Pub);
		}
		else if (type == MapBuildingType.Base)
		{
			component.OpenPanel(PanelName.Commander);
		}
		else
		{
			switch (createableType)
			{
			case MapBuildingCreateableType.NeiZhengDaTing:
				component.OpenPanel(PanelName.Resource);
				break;
			case MapBuildingCreateableType.TieJiangPu:
				component.OpenPanel(PanelName.Smithy);
				break;
			case MapBuildingCreateableType.QiShiDaTing:
				component.OpenPanel(PanelName.Hero);
				break;
			case MapBuildingCreateableType.XueShiTa:
				component.OpenPanel(PanelName.Treasure);
				break;
			case MapBuildingCreateableType.BingYing:
				component.OpenPanel(PanelName.Barracks);
				break;
			}
		}
		// Broadcast on every path, including when no panel was opened.
		Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP");
	}

	public void OpenBarracksByKingDef()
	{
		if (BarracksCanvas != null)
		{
			// Uses the current map position, except in the Main scene, where the main base
			// position from GlobalConfig is used. This position, the building id and the dataId
			// make up the dialog data.
			int num = MonoSingleton<MapDataManager>.GetInstance().GetMapPosition();
			if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
			{
				num = Singleton<GlobalConfig>.GetInstance().MainBasePositionInMap;
			}
			int id = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().id;
			int dataId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
			DialogData param = new DialogData(num, id, dataId);
			BarracksCanvas.OpenPanel(param);
		}
	}

	/// <summary>
	/// Sends the destroy request with the player guid and the selected building's id, then locks
	/// the screen. Nothing in this class unlocks it.
	/// </summary>
	private void NetRemoveBuilding()
	{
		msg_c2g_destroy_build msg_c2g_destroy_build = new msg_c2g_destroy_build();
		msg_c2g_destroy_build.guid = Singleton<PlayerManager>.GetInstance().guid;
		msg_c2g_destroy_build.buildId = (uint)Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().id;
		NetController.Send(10102, msg_c2g_destroy_build);
		Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
	}

	private void OnBuyDiamondCheck(bool args)
	{
		if (args)
		{
			UIHellper.GoToBuyDiamond();
		}
	}

	/// <summary>
	/// Second step of removal, after the player agrees to spend diamonds. The cost is computed
	/// again, and if diamonds are still short the player is offered a way to buy more.
	/// </summary>
	private void OnUseDiamondSupplyCheck(bool Tempb)
	{
		if (Tempb)
		{
			int diamondCountForRemove = GetDiamondCountForRemove(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData());
			if (diamondCountForRemove > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
			{
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103));
			}
			else
			{
				NetRemoveBuilding();
			}
		}
	}

	/// <summary>
	/// Adds up the diamonds needed to cover the shortfall of each cost resource. Negative type
	/// entries are skipped, and costAmounts must be at least as long as costTypes. For example, a
	/// cost of 500 of one resource when the player holds 300 passes 200 to GetNeedDiamondOneSource.
	/// </summary>
	private int GetDiamondCountForRemove(MapBuilding TempM)
	{
		int[] costTypes = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId, "movecosttype");
		int[] costAmounts = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId, "movecostamount");
		int diamonds = 0;
		for (int i = 0; i < costTypes.Length; i++)
		{
			if (costTypes[i] < 0)
			{
				continue;
			}
			if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costTypes[i]) < costAmounts[i])
			{
				diamonds += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(costAmounts[i] - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costTypes[i]), (SourceType)costTypes[i]);
			}
		}
		return diamonds;
	}

	/// <summary>
	/// First confirmation step. If no diamonds are needed the removal is sent immediately;
	/// otherwise the diamond amount is shown for a second confirmation.
	/// </summary>
	private void OnRemoveCheck(bool tempb)
	{
		if (tempb)
		{
			Building component = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
			int diamondCountForRemove = GetDiamondCountForRemove(component.GetBuildingData());
			if (diamondCountForRemove > 0)
			{
				string tips = string.Format(Lang.GetUIString(214104), diamondCountForRemove);
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(tips, OnUseDiamondSupplyCheck, SourceType.Diamond, diamondCountForRemove);
			}
			else
			{
				NetRemoveBuilding();
			}
		}
	}

	/// <summary>
	/// Removal runs in this order: this prompt, then OnRemoveCheck, then optionally
	/// OnUseDiamondSupplyCheck, then NetRemoveBuilding. The base-level gate uses the current row,
	/// not dataId + 1.
	/// </summary>
	public void OnGameObjectRemove()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
		{
			return;
		}
		Building component = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
		int requiredBaseLevel = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(component.GetBuildingData().dataId, "baselvl")[0];
		int baseBuildingLevel = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
		if (baseBuildingLevel < requiredBaseLevel)
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210101), requiredBaseLevel), MessageAlertType.CENTRE);
			return;
		}
		int[] costTypes = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(component.GetBuildingData().dataId, "movecosttype");
		int[] costAmounts = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(component.GetBuildingData().dataId, "movecostamount");
		int[] gainTypes = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(component.GetBuildingData().dataId, "movegaintype");
		int[] gainAmounts = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(component.GetBuildingData().dataId, "movegainamount");
		string text = Lang.GetUIString(210102);
		// The loop stops at the first negative type, and each entry is an amount, a space, the
		// resource name and a comma. For example, costs of 100 and 50 give "100 <name>,50 <name>,"
		// before the comma is trimmed.
		for (int i = 0; i < costTypes.Length && !(costTypes[i] < 0); i++)
		{
			text += costAmounts[i];
			text = text + " " + Singleton<TableDataManager>.GetInstance().resource.GetString(costTypes[i], "name");
			text += ",";
		}
		// Drops the trailing comma after the last listed entry.
		text = text.Remove(text.Length - 1, 1);
		text += "\r\n";
		text += Lang.GetUIString(210103);
		for (int j = 0; j < gainTypes.Length && !(gainTypes[j] < 0); j++)
		{
			text += gainAmounts[j];
			text = text + " " + Singleton<TableDataManager>.GetInstance().resource.GetString(gainTypes[j], "name");
			text += ",";
		}
		text = text.Remove(text.Length - 1, 1);
		string tips = string.Format(Lang.GetUIString(210104), text);
		Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(tips, OnRemoveCheck, Lang.GetUIString(210105));
	}

	public void OnGameObjectZM()
	{
	}

	private void OnCheckIfBuyDiamond(bool Tempb)
	{
		if (Tempb)
		{
			UIHellper.GoToBuyDiamond();
		}
	}

	/// <summary>
	/// Compares the player's diamonds with the speed-up price. If short, it offers to buy diamonds;
	/// otherwise it sends the speed-up request with the building id and locks the screen.
	/// </summary>
	public void OnGameObjectSpeedUP()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != null)
		{
			MapBuilding buildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
			if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < BuildingManager.NeedDiamondNumForSpeedUP(buildingData))
			{
				Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnCheckIfBuyDiamond, Lang.GetUIString(14103));
			}
			else
			{
				msg_c2g_building_speed_levelup msg_c2g_building_speed_levelup = new msg_c2g_building_speed_levelup();
				msg_c2g_building_speed_levelup.guid = Singleton<PlayerManager>.GetInstance().guid;
				msg_c2g_building_speed_levelup.buildId = (uint)buildingData.id;
				NetController.Send(10105, msg_c2g_building_speed_levelup);
				Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
			}
		}
	}

	private void OnCheckLevelUPCancel(bool Tempb)
	{
		if (Tempb)
		{
			NetLevelUPCancel();
		}
	}

	/// <summary>
	/// Does nothing in either of the two king-defense enter modes.
	/// </summary>
	private void NetLevelUPCancel()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != null)
		{
			if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
			{
				return;
			}
			if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				return;
			}
			MapBuilding buildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
			msg_c2g_cancel_building_levelup msg_c2g_cancel_building_levelup = new msg_c2g_cancel_building_levelup();
			msg_c2g_cancel_building_levelup.guid = Singleton<PlayerManager>.GetInstance().guid;
			msg_c2g_cancel_building_levelup.buildId = (uint)buildingData.id;
			NetController.Send(10104, msg_c2g_cancel_building_levelup);
			Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
		}
	}

	/// <summary>
	/// Builds the cancel prompt. One message is used when LevelUPTime is positive and equal to
	/// CreateTime; the other message is used in every other case.
	/// </summary>
	public void OnGameObjectLevelUPCancel()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() != null)
		{
			string text = Lang.GetUIString(210710);
			string title = string.Empty;
			string tips = string.Empty;
			MapBuilding buildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
			if (buildingData.LevelUPTime > 0 && buildingData.CreateTime == buildingData.LevelUPTime)
			{
				text += Lang.GetUIString(210711);
				title = Lang.GetUIString(210051);
				tips = Lang.GetUIString(210711);
			}
			else
			{
				text += Lang.GetUIString(210713);
				title = Lang.GetUIString(210051);
				tips = Lang.GetUIString(210713);
			}
			// RestoreRate is shown as a percentage; for example, 0.5 is formatted as 50.
			text += string.Format(Lang.GetUIString(210715), Singleton<GlobalConfig>.GetInstance().RestoreRate * 100f);
			// Rich text markup: the title gets size 30 with a question mark, and the body gets
			// size 24 in a second colour.
			string tips2 = $"<color=#FFFFFFFF><size=30>{title}?</size></color>\n<color=#5FD2EFFF><size=24>{text}</size></color>";
			Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(tips2, OnCheckLevelUPCancel, title, tips);
		}
	}

	/// <summary>
	/// Reads OnlyId through the data subclass that matches the type: PitfallBuilding for Flag,
	/// TotemBuilding for Snare. Any other type returns without sending.
	/// </summary>
	private void NetPitfallOrTotemRetrieve()
	{
		GameObject curSelectedBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
		if (curSelectedBuilding == null)
		{
			return;
		}
		Building component = curSelectedBuilding.GetComponent<Building>();
		if (component == null)
		{
			return;
		}
		msg_c2g_trap_totem_recover msg_c2g_trap_totem_recover = new msg_c2g_trap_totem_recover();
		if (component.GetBuildingData().type == MapBuildingType.Flag)
		{
			msg_c2g_trap_totem_recover.id = (uint)(component.GetBuildingData() as PitfallBuilding).OnlyId;
		}
		else
		{
			if (component.GetBuildingData().type != MapBuildingType.Snare)
			{
				return;
			}
			msg_c2g_trap_totem_recover.id = (uint)(component.GetBuildingData() as TotemBuilding).OnlyId;
		}
		msg_c2g_trap_totem_recover.guid = Singleton<PlayerManager>.GetInstance().guid;
		NetController.Send(10805, msg_c2g_trap_totem_recover);
		Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
	}

	private void OnCheckRetrieve(bool Tempb)
	{
		if (Tempb)
		{
			NetPitfallOrTotemRetrieve();
		}
	}

	/// <summary>
	/// Prompts only when the highest-bit helper returns 1 or 2 for the dataId. For other values
	/// nothing happens. The prompt text includes the building's level and name.
	/// </summary>
	public void PitfallOrTotemRetrieve()
	{
		if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
		{
			return;
		}
		Building component = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
		if (component == null)
		{
			return;
		}
		int highestBitOfPitfallOrTotemID = Util.GetHighestBitOfPitfallOrTotemID(component.GetBuildingData().dataId);
		if (highestBitOfPitfallOrTotemID == 1 || highestBitOfPitfallOrTotemID == 2)
		{
			string text = string.Format(Lang.GetUIString(212610), component.GetBuildingData().LevelNum, component.GetBuildingData().Name);
			string tips = string.Format(Lang.GetUIString(212611), text);
			Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(tips, OnCheckRetrieve, string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Opens the Smithy strengthen view on the selected item. A helper result of 1 uses the trap
	/// list with the PitfallBuilding OnlyId, and 2 uses the totem list with the TotemBuilding
	/// OnlyId.
	/// </summary>
	public void TrapTotemLevelUP()
	{
		UITechupgradeCanvas uITechupgradeCanvas = (UITechupgradeCanvas)Messenger.RequireValue("GET_UI_PANEL", PanelName.Smithy);
		if (!(uITechupgradeCanvas == null))
		{
			Building component = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
			if (!(component == null))
			{
				if (Util.GetHighestBitOfPitfallOrTotemID(component.GetBuildingData().dataId) == 1)
				{
					uITechupgradeCanvas.OnBuildOpenStrengthen(OpenTrapListType.UPLEVELTRAP, (component.GetBuildingData() as PitfallBuilding).OnlyId);
				}
				else if (Util.GetHighestBitOfPitfallOrTotemID(component.GetBuildingData().dataId) == 2)
				{
					uITechupgradeCanvas.OnBuildOpenStrengthen(OpenTrapListType.UPLEVELTOTEM, (component.GetBuildingData() as TotemBuilding).OnlyId);
				}
			}
		}
	}
}
