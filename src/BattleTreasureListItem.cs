/*
 * Shows one treasure in a selectable treasure list. A click broadcasts a request to flip this
 * treasure's selection, and the check mark updates only when the confirming broadcast carries the
 * full list of selected equip ids. Unlike the hero list item, clicks are not throttled. Both the
 * starting check mark and the in-battle marker come from TreasureManager's battle treasure list,
 * read at InitTreasure time.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleTreasureListItem : MonoBehaviour
{
    public bool isselected = false;
    TreasureData mTreasureData = null;
    UIBattbleTreasureListPanel RootPanel = null;
    public GameObject DuiHaoImg;

    public AtlasImage ImageTreasureIcon;
    public AtlasImage ImageGrade;
    public Text TextTreasureName;
    public Text TextTreasureRemarks;
    public Text TextTreasureLevel;
    public Image ImageInBattleSignal;

    #region Mono
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnTreasureSelectClick);
        Messenger.AddListener<List<int>>("SQUAD_CHOOSE_TREASURE_SURE", OnBattleTreasureChoose);
    }

    void OnBattleTreasureChoose(List<int> pList)
    {
        // Membership is recomputed from the whole list, so a list without this id clears the mark.
        isselected = pList.Contains(mTreasureData.equipid);
        DuiHaoImg.gameObject.SetActive(isselected);
    }

    void OnTreasureSelectClick(GameObject go, PointerEventData eventData)
    {
        // The flipped flag is only a request; isselected stays unchanged until the confirm
        // broadcast arrives.
        Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_TREASURE", mTreasureData.equipid, !isselected);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<List<int>>("SQUAD_CHOOSE_TREASURE_SURE", OnBattleTreasureChoose);
    }
    #endregion

    internal void InitTreasure(TreasureData data)
    {
        mTreasureData = data;
        this.ImageTreasureIcon.spriteName = this.mTreasureData.icon;
        this.ImageGrade.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)this.mTreasureData.quality);
        this.TextTreasureName.text = this.mTreasureData.name;

        this.TextTreasureLevel.text = "Lv." + this.mTreasureData.level.ToString();

        // The first selection equals current battle membership, so treasures already in battle
        // start checked.
        isselected = TreasureManager.GetInstance().GetBattleTreasureList().Contains(mTreasureData.equipid);
        this.DuiHaoImg.SetActive(isselected);

        ImageInBattleSignal.gameObject.SetActive(TreasureManager.GetInstance().GetBattleTreasureList().Contains(mTreasureData.equipid));
    }
}
