/*
 * A list cell that shows one hero in one of four layouts chosen by HeroListItemType. InitHaveData
 * renders an owned hero and sets ifHave, while InitNotHaveData renders a grayed, unowned hero and
 * clears it, so clicks and Messenger messages are ignored. In Uplevel mode the first click selects
 * the cell and broadcasts HERO_Base_Select, and a second click sends the general item-click
 * message. Other modes send that message at once. Start registers three Messenger listeners for
 * level-up completion, repatriation completion and selection confirmation, and OnDestroy removes
 * the same three.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroListItem : MonoBehaviour
{
	public AtlasImage ImageHeroIcon;
	public AtlasImage ImageHeroJobIcon;
	public AtlasImage ImageHeroIconBG;
	public Text TextHeroLevel;
	public Text TextHeroName;
	public Text TextHeroGrade;
	public Image ImageHeroIfInBattle;
	public Image ImageHeroIfInBarrack;
	public Transform[] StatesPos;
	public Image ImageExpBg;

	public Text TextExpPmt;
	public Text TextExpValue;
	public Text TextFullExpPmt;
	public Text TextCanUpgradePmt;
	public AtlasImage ImageHeroTalentIcon;
	public Text TextHeroTalentLevel;
	public GameObject ImageEmptyBG;
	public GameObject HeroUpLevelEffect;

	/// <summary>
	/// Shared by every handler. ifHave is true only after InitHaveData, and each handler returns
	/// early unless both ifHave is true and this data is non-null.
	/// </summary>
	private ArmyHeroData mHeroData;
	private bool ifHave;
	private HeroListItemType itemType;
	
	public GameObject ImageHeroTalentBg;
	

	public Image ImageSelectKuang;//英雄升级选中的框
	public Image ImageCanUpGradeArrow;//英雄升级选中的是否可升级的箭头

	/// <summary>
	/// Survives re-renders, because InitHaveData reapplies it without resetting it. Only
	/// InitNotHaveData and the selection-confirm message change it back to false.
	/// </summary>
	private bool ifSelected;

	// Use this for initialization
	void Start ()
	{
		EventTriggerManager.SetClickHandler(gameObject,OnThisItemClick);
		//英雄升级升级的完成相应
		Messenger.AddListener<int>("HERO_UPLEVEL_DONE",OnHeroUpLevelDone);
		Messenger.AddListener<int>("HERO_REPATRIATE_DONE", OnRepatriateDone);
		Messenger.AddListener<int>("HERO_Base_Seclet_For_Sure",On_HERO_Base_Seclet_For_Sure);
	}
	/// <summary>
	/// 用来响应，英雄升级打开的时候，ifSelect为true
	/// </summary>
	void On_HERO_Base_Seclet_For_Sure(int arg1)
	{
		// Every owned cell receives this broadcast. Only the cell whose hero id equals arg1 stays
		// selected and the rest deselect, so at most one cell keeps its frame.
		if (!ifHave||mHeroData == null)return;
		ifSelected = (arg1 == mHeroData.id);
		SetSelectKuang(ifSelected);
	}
	void OnDestroy ()
	{
		EventTriggerManager.SetClickHandler(gameObject,null);
		//英雄升级升级的完成相应
		Messenger.RemoveListener<int>("HERO_UPLEVEL_DONE",OnHeroUpLevelDone);
		Messenger.RemoveListener<int>("HERO_REPATRIATE_DONE", OnRepatriateDone);
		Messenger.RemoveListener<int>("HERO_Base_Seclet_For_Sure",On_HERO_Base_Seclet_For_Sure);
	}

	/// <summary>
	/// 有英雄的时候，初始化数据
	/// </summary>
	/// <param name="data"></param>
	public void InitHaveData(ArmyHeroData data,HeroListItemType pType)
	{
		mHeroData = data;
		itemType = pType;
		// Set before the null check below, so a null hero still counts as owned, but the handlers
		// also test mHeroData.
		ifHave = true;
		//英雄升级开始的动画，false
		HeroUpLevelEffect.SetActive(false);
		//英雄的等级判断
		if (mHeroData != null)
		{
			TextHeroLevel.text = string.Format("Lv.{0}",mHeroData.level.ToString());
			ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
			ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) mHeroData.grade);

			TextHeroGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mHeroData.grade);
			TextHeroName.text = mHeroData.name;
			ImageHeroTalentIcon.spriteName = TableDataManager.GetInstance().talentTable
				.GetString(mHeroData.talentID, "icon");
			TextHeroTalentLevel.text = string.Format("{0}/{1}", mHeroData.talentCurrentLv,
				mHeroData.GetUpSkillLimit());
			ImageHeroTalentBg.gameObject.SetActive(true);

			// Must run after mHeroData is assigned, since a selected frame compares the hero's
			// level with its cap.
			SetSelectKuang(ifSelected);

			switch (itemType)
			{
				case HeroListItemType.Hero:
					ImageExpBg.gameObject.SetActive(false);
					ImageHeroIfInBattle.gameObject.SetActive(mHeroData.ifInBattle);
					ImageHeroIfInBarrack.gameObject.SetActive(mHeroData.ifInDefence);
					ImageHeroJobIcon.gameObject.SetActive(true);
					ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
					TextCanUpgradePmt.gameObject.SetActive(mHeroData.CheckIfUpGradeEnable());
					TextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level);
					break;
				case HeroListItemType.Uplevel:
					ImageHeroIfInBattle.gameObject.SetActive(mHeroData.ifInBattle);
					ImageHeroIfInBarrack.gameObject.SetActive(mHeroData.ifInDefence);
					TextCanUpgradePmt.gameObject.SetActive(false);
					ImageExpBg.gameObject.SetActive(true);

					ImageHeroJobIcon.gameObject.SetActive(false);
					// Shows the level against its cap, for example level 12 with a cap of 30 gives
					// "Lv.12/30".
					TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
					// At the cap, the exp prompt and value are swapped for the full-exp prompt.
					if (mHeroData.level == mHeroData.GetUpLevelLimitLv())
					{
						TextExpPmt.gameObject.SetActive(false);
						TextExpValue.gameObject.SetActive(false);
						TextFullExpPmt.gameObject.SetActive(true);
					}
					else
					{
						TextExpPmt.gameObject.SetActive(true);
						TextExpValue.gameObject.SetActive(true);
						// The current value is always the literal "0", so a cost of 500 shows
						// "0/500".
						TextExpValue.text = string.Format("{0}/{1}","0", mHeroData.upLevelCostExp);
						TextFullExpPmt.gameObject.SetActive(false);
					}
					break;
				case HeroListItemType.Upgrade:
					ImageHeroIfInBattle.gameObject.SetActive(false);
					ImageHeroIfInBarrack.gameObject.SetActive(false);
					TextCanUpgradePmt.gameObject.SetActive(false);
					ImageExpBg.gameObject.SetActive(false);
					ImageHeroJobIcon.gameObject.SetActive(true);
					ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
					TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
					break;
				case HeroListItemType.Repatriate:
					ImageHeroIfInBattle.gameObject.SetActive(false);
					ImageHeroIfInBarrack.gameObject.SetActive(false);
					TextCanUpgradePmt.gameObject.SetActive(false);
					ImageExpBg.gameObject.SetActive(false);
					ImageHeroJobIcon.gameObject.SetActive(true);
					TextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level);
					ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// 没有武将或武将是锁定的时候初始化数据
	/// </summary>
	/// <param name="data"></param>
	public void InitNotHaveData(ArmyHeroData data)
	{
		// Dereferenced without a null check, so data must not be null. ifHave is cleared only at
		// the end, after rendering.
		mHeroData = data;
		ImageHeroTalentBg.gameObject.SetActive(false);
		ImageHeroIcon.GetComponent<AtlasImage>().spriteName = mHeroData.headIcon_rect;
		ImageHeroIcon.GetComponent<AtlasImage>().material =
			Resources.Load("Materials/ImageGray") as Material;
		ImageHeroJobIcon.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
		TextHeroName.text = mHeroData.name;
		ImageHeroIconBG.GetComponent<AtlasImage>().spriteName =
			UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.WHITE_QUALITY);

		TextHeroLevel.text = string.Empty;

		TextHeroGrade.gameObject.SetActive(false);
		TextCanUpgradePmt.gameObject.SetActive(false);
		ImageHeroIfInBattle.gameObject.SetActive(false);
		ImageHeroIfInBarrack.gameObject.SetActive(false);
		// Unowned cells are never shown as selected.
		ifSelected = false;
		SetSelectKuang(ifSelected);
		ifHave = false;
	}

	/// <summary>
	/// 武将列表点击事件
	/// </summary>
	public void OnThisItemClick(GameObject go,PointerEventData eventData)
	{
		// Unowned or empty cells ignore clicks entirely.
		if(!ifHave|| mHeroData == null)return;
		if (itemType != HeroListItemType.Uplevel)
		{
			Messenger.Broadcast<ArmyHeroData,HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK",mHeroData,itemType);
		}
		else//选中
		{
			// Clicking an already selected Uplevel cell acts like a normal click in the other
			// modes.
			if (ifSelected)
			{
				Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", mHeroData, itemType);
				return;
			}
			ifSelected = true;
			SetSelectKuang(ifSelected);
			// The first click only marks this cell and announces the selection. Other cells
			// deselect when the selection-confirm message arrives.
			Messenger.Broadcast<ArmyHeroData,HeroListItemType>("HERO_Base_Select",mHeroData,itemType);
		}
	}

	
	/// <summary>
	/// The frame follows pBool. The arrow is changed only when pBool is true: it shows when the
	/// hero is below its level cap and the player's hero exp is at least upLevelCostExp.
	/// </summary>
	void SetSelectKuang(bool pBool)
	{
		ImageSelectKuang.gameObject.SetActive(pBool);

		if (pBool)
		{
			if (mHeroData.level == mHeroData.GetUpLevelLimitLv())
			{
				ImageCanUpGradeArrow.gameObject.SetActive(false);
			}
			else if (PlayerManager.GetInstance().GetMoney(SourceType.Hero_EXP) < mHeroData.upLevelCostExp)
			{
				ImageCanUpGradeArrow.gameObject.SetActive(false);
			}
			else
			{
				ImageCanUpGradeArrow.gameObject.SetActive(true);
				// Stops any running grow loop first, so repeated selection does not stack two
				// loops on the same RectTransform.
				ImageCanUpGradeArrow.rectTransform.DOKill();
				ImageCanUpGradeArrow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0f);
				// Grows the arrow from zero height to 19 by 27 over 0.5 seconds, then hands off to
				// DoFlicker.
				ImageCanUpGradeArrow.rectTransform.DOSizeDelta(new Vector2(19f, 27f), 0.5f).OnComplete(DoFlicker);
			}
		}
	}

	void DoFlicker()
	{
		// Resets the height to zero and regrows it, chaining itself through OnComplete, so the
		// arrow pulses every 0.5 seconds.
		ImageCanUpGradeArrow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0f);
		ImageCanUpGradeArrow.rectTransform.DOSizeDelta(new Vector2(19f, 27f), 0.5f).OnComplete(DoFlicker);
	}

	void OnHeroUpLevelDone(int arg1)
	{
		if (!ifHave || mHeroData == null) return;
		if (itemType == HeroListItemType.Uplevel)
		{
			// Every owned Uplevel cell re-renders from its current hero data. Only the cell whose
			// hero id matches arg1 replays the effect.
			InitHaveData(mHeroData,itemType);
			if (arg1 == mHeroData.id)
			{
				// Deactivating before activating restarts the effect even if it was still visible.
				HeroUpLevelEffect.SetActive(false);
               HeroUpLevelEffect.SetActive(true);
			}
		}
	}

	void OnRepatriateDone(int arg1)
	{
		if (!ifHave || mHeroData == null) return;
		// An owned Upgrade-list item destroys itself when the repatriated hero matches arg1.
		if (itemType == HeroListItemType.Upgrade && arg1 == mHeroData.id)
		{
			// Destroys the object at once, which runs OnDestroy and removes this cell's listeners.
			GameObject.DestroyImmediate(gameObject);
		}
	}
}
