/*
 * Fills one hero slot of the squad screen in one of three modes: a hero with its level, type,
 * grade and soldier counts, an empty "add" slot, or a locked slot that shows the level needed to
 * unlock it. Filled and add slots broadcast a request to open the hero panel when clicked; locked
 * slots ignore clicks. On "SOLDIER_NUMBER_CHANGE", if the displayed count differs from the hero's
 * current count, the number pops to double size with an effect, and the text is refreshed when
 * that tween finishes.
 */
using System;
using UnityEngine;

using Common.Tools;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using DG.Tweening.Core;


public class UIHeroDesplayPanel:MonoBehaviour
{
    public AtlasImage ImageHeroHead;
    public AtlasImage ImageHeadBg;
    public GameObject ImageButtonAddHero;
    public GameObject ImageButtonLockHero;
    public Text TextHeroLevel;
    public AtlasImage ImageHeroType;
    public Text TextCurSoldierCount;
    public GameObject uiEffectBubing;
    public Text TextTotalSoldierCount;
    public Text TextUnlockPromt;
    public GameObject ImageSoldierCount;
    public Text TextHeroGrade;
    /// <summary>
    /// The slot index, set by the add and lock modes.
    /// </summary>
    int indexx;

    ArmyHeroData mHeroData;

    /// <summary>
    /// Gates OnHeroClick: true for hero and add slots, false for locked slots.
    /// </summary>
    bool ifCanClick;
    public void InitHeroData(ArmyHeroData data)
    {
        mHeroData = data;
        ImageHeadBg.gameObject.SetActive(true);
        ImageButtonAddHero.SetActive(false);
        ImageButtonLockHero.SetActive(false);
        ImageHeroHead.spriteName = mHeroData.headIcon_rect;
        ImageHeadBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
        TextHeroLevel.text = "Lv." + mHeroData.level;
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
        // A hero with no soldier capacity shows "N" and "/A" instead of numbers. Otherwise a
        // current count below the total turns red, so 30 of 50 shows a red "30" followed by "/50".
        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            TextCurSoldierCount.text = "N";
            TextTotalSoldierCount.text = "/A";
        }
        else
        {
            TextCurSoldierCount.text = mHeroData.GetCurSoldierCount().ToString();
            TextTotalSoldierCount.text = "/" + mHeroData.GetTotalSoldierNumber();
            if (mHeroData.GetCurSoldierCount() < mHeroData.GetTotalSoldierNumber())
            {
                TextCurSoldierCount.color = Color.red;
            }
            else
            {
                TextCurSoldierCount.color = Color.white;
            }
        }
        ifCanClick = true;
        TextHeroLevel.enabled = true;
        ImageSoldierCount.SetActive(true);
        ImageHeroType.enabled = true;
        TextHeroGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mHeroData.grade);
    }

    public void InitAsAddButton(int index)
    {
        indexx = index;
        ImageHeadBg.gameObject.SetActive(false);
        ImageButtonAddHero.SetActive(true);
        ImageButtonLockHero.SetActive(false);
        ifCanClick = true;

        TextHeroLevel.enabled = false;
        ImageSoldierCount.SetActive(false);
        ImageHeroType.enabled = false;
    }
    public void InitAsLockButton(int index)
    {
        indexx = index;
        ImageHeadBg.gameObject.SetActive(false);
        ImageButtonAddHero.SetActive(false);
        ImageButtonLockHero.SetActive(true);
        // Looks up the open levels for hero slots and takes the entry at this slot's index, so
        // index must be smaller than the length of that list.
        TextUnlockPromt.text = String.Format(Lang.GetUIString(211401),
        Util.getOpenLevels("heroslots", Singleton<TableDataManager>.GetInstance().buildingsTable, 60101, 60120, 2)[index]);
        ifCanClick = false;
        TextHeroLevel.enabled = false;
        ImageSoldierCount.SetActive(false);
        ImageHeroType.enabled = false;
    }
    public void OnHeroClick(GameObject go, PointerEventData eventData)
    {
        GLogger.Log(ifCanClick.ToString());
        if (ifCanClick)
        {
            // UISquadCanvas handles this message by opening its third child panel.
            Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.heroPanel, PanelOperation.ToOpen);
        }
    }
    // Use this for initialization
    void Start()
    {
        // The listener added here is removed in OnDestroy.
        Messenger.AddListener<object>("SOLDIER_NUMBER_CHANGE", OnSoldierDataChange);
        EventTriggerManager.SetClickHandler(gameObject, OnHeroClick);

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<object>("SOLDIER_NUMBER_CHANGE", OnSoldierDataChange);
    }

    void OnSoldierDataChange(object sender)
    {
        if (mHeroData != null)
        {
            if (mHeroData.GetTotalSoldierNumber() == 0)
            {
                TextCurSoldierCount.text = "N";
                TextTotalSoldierCount.text = "/A";
            }
            else
            {
                // The shown text is compared with the new count to decide whether to animate. The
                // text itself is changed only when the scale-up ends. A zero total updates the
                // labels at once without a pop.
                if (TextCurSoldierCount.text != mHeroData.GetCurSoldierCount().ToString())
                {
                    TextCurSoldierCount.transform.DOScale(new Vector3(2, 2, 2), 0.3f).OnComplete(OnStupidJumpComplete);
                    uiEffectBubing.gameObject.SetActive(true);

                }

            }

        }
    }

    /// <summary>
    /// Only scheduled from OnSoldierDataChange after a non-null check. It uses the same formatting
    /// as InitHeroData, hides the effect, then shrinks the number back to normal size over 0.3
    /// seconds.
    /// </summary>
    void OnStupidJumpComplete()
    {
        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            TextCurSoldierCount.text = "N";
            TextTotalSoldierCount.text = "/A";
        }
        else
        {
            TextCurSoldierCount.text = mHeroData.GetCurSoldierCount().ToString();
            TextTotalSoldierCount.text = "/" + mHeroData.GetTotalSoldierNumber();
            if (mHeroData.GetCurSoldierCount() < mHeroData.GetTotalSoldierNumber())
            {
                TextCurSoldierCount.color = Color.red;
            }
            else
            {
                TextCurSoldierCount.color = Color.white;
            }
            uiEffectBubing.gameObject.SetActive(false);
        }
        TextCurSoldierCount.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
    }
}
