/*
 * Renders one cell of the barracks hero list from an ArmyHeroData and, for a filled cell, sends
 * the hero's id to the owning UIBarracksList on click. InitHeroData can be called again on the
 * same cell; a null hero hides icon and level and removes the click handler, so an emptied cell
 * stops deploying its old hero.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A hero of the barracks' hero list (or an empty cell when the hero is null). A click deploys
/// the hero into the barracks.
/// </summary>
public class BarracksHeroListItem : MonoBehaviour
{
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroKuang;
    public Text TextHeroLevel;

    private ArmyHeroData mHeroData;
    private UIBarracksList mBarracksList;

    public void InitHeroData(ArmyHeroData hero, UIBarracksList barracksList)
    {
        mHeroData = hero;
        mBarracksList = barracksList;
        ImageHeroIcon.gameObject.SetActive(hero != null);
        TextHeroLevel.gameObject.SetActive(hero != null);
        if (hero == null)
        {
            EventTriggerManager.SetClickHandler(gameObject, null);
            return;
        }
        ImageHeroIcon.spriteName = hero.headIcon_square;
        // The frame sprite is picked from the hero's grade taken as a QualityEnum.
        ImageHeroKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)hero.grade);
        TextHeroLevel.text = "Lv." + hero.level;
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        if (mHeroData != null && mBarracksList != null)
        {
            mBarracksList.AddACasheBarrackHero(mHeroData.id);
        }
    }

    void OnDestroy()
    {
        mHeroData = null;
        mBarracksList = null;
    }
}
