/*
 * Shows one hero in a selectable hero list and keeps its check mark in step with a shared
 * selection. InitHero fills the icon, soldier count, level, frame and type from the hero data, and
 * takes the first selection state from whether the hero is in battle. A click only broadcasts a
 * request to flip this hero's selection. The check mark changes when the confirming broadcast
 * arrives with the full list of selected ids. InitHero must run before any click or confirm
 * broadcast, since both read mHeroData.id.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleHeroListItem : MonoBehaviour
{
    public AtlasImage ImageHeroIcon;
    public Text TextSoldierCountPerAll;
    public AtlasImage ImageHeroType;
    public Text TextheroLevel;
    public AtlasImage ImageHeroKuang;
    public Image DuiHaoImg;
    ArmyHeroData mHeroData = null;
    public Image ImageInBattleSignal;
    public bool isselected = false;
    float lastClickTime;

    void Start()
    {
        Messenger.AddListener<List<int>>("SQUAD_CHOOSE_HERO_SURE", OnBattleHeroChoose);
        EventTriggerManager.SetClickHandler(gameObject, OnHeroSelectClick);
    }
    

    void OnHeroSelectClick(GameObject go, PointerEventData eventData)
    {
        // Clicks within one second of the last accepted one are dropped. For example, with
        // lastClickTime at 10.0, a click at 10.8 is ignored and a click at 11.2 is sent.
        if (lastClickTime + 1 < Time.realtimeSinceStartup)
        {
            lastClickTime = Time.realtimeSinceStartup;
            Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_HERO", mHeroData.id, !isselected);
        }
    }

    void OnBattleHeroChoose(List<int> pList)
    { 
        // Selection is recomputed from the whole list, so a list without this id clears the mark.
        isselected = pList.Contains(mHeroData.id);
        DuiHaoImg.gameObject.SetActive(isselected);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<List<int>>("SQUAD_CHOOSE_HERO_SURE", OnBattleHeroChoose);
    }

    public void InitHero(ArmyHeroData data)
    {
        mHeroData = data;
        this.ImageHeroIcon.spriteName = this.mHeroData.headIcon_square;
        this.TextSoldierCountPerAll.text = this.mHeroData.GetCurSoldierCount().ToString() + "/" + this.mHeroData.GetTotalSoldierNumber();
        // A zero total replaces the "current/total" text, so 0/0 shows as N/A.
        if (this.mHeroData.GetTotalSoldierNumber() == 0)
        {
            this.TextSoldierCountPerAll.text = "N/A";
        }
        this.TextheroLevel.text = "Lv." + this.mHeroData.level;
        this.ImageHeroKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)this.mHeroData.grade);
        this.ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(this.mHeroData.type);
        isselected = this.mHeroData.ifInBattle;
        DuiHaoImg.gameObject.SetActive(isselected);
        ImageInBattleSignal.gameObject.SetActive(this.mHeroData.ifInBattle);
    }
}
