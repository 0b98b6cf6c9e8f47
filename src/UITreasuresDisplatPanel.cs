/*
 * Fills one treasure slot in one of three states. A locked slot shows its unlock level and ignores
 * clicks. An empty slot and a filled slot, which shows icon, quality frame and level, are
 * clickable. A click on a clickable slot broadcasts a request to open the squad canvas's treasure
 * panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Common.Base;

using Common.Tools;

public class UITreasuresDisplatPanel:MonoBehaviour
{
    public AtlasImage ImageTreasureHead;

    public Text TextTreasureLevel;

    int index;
    TreasureData mData;
    public GameObject UIBattbleTreasureListPanel;
    public AtlasImage ImageTreasureGradeBg;

    public GameObject EmptyImg;
    public GameObject LockBGImg;

    public Text OpenLvlTxt;

    /// <summary>
    /// Starts false, so a click before InitTreasureData does nothing.
    /// </summary>
    bool ifCanClick=false; 
	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(gameObject, OnTreasureClick);
	}
	
	
    public void InitTreasureData(TreasureData data,bool islock, int indexx)
    {
        mData = data;
        index = indexx;
        // The lock is checked first, so a locked slot ignores any data it is given.
        if (islock)
        {
            LockBGImg.gameObject.SetActive(true);
            ImageTreasureHead.gameObject.SetActive(false);
            EmptyImg.gameObject.SetActive(false);
            // Takes the open level at this slot's index, so indexx must be smaller than the length
            // of the returned list.
            int[] lvls = Util.getOpenLevels("heroslots", TableDataManager.GetInstance().buildingsTable, 60501, 60520, 2).ToArray();
            int lvl = lvls[index];

            OpenLvlTxt.text = string.Format(Lang.GetUIString(210702), lvl);
            ifCanClick = false;
            return;
        }
        // Null data on an unlocked slot shows the empty image, which stays clickable.
        if(data==null)
        {
            LockBGImg.gameObject.SetActive(false);
            ImageTreasureHead.gameObject.SetActive(false);
            EmptyImg.gameObject.SetActive(true);
            ifCanClick = true;
            return;
        }

        if (data != null)
        {
            LockBGImg.gameObject.SetActive(false);
            ImageTreasureGradeBg.gameObject.SetActive(true);

            EmptyImg.gameObject.SetActive(false);
            ImageTreasureHead.gameObject.SetActive(true);
            ImageTreasureHead.spriteName = mData.icon;
            ImageTreasureGradeBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.quality);
            TextTreasureLevel.text = "Lv."+data.level;
            ifCanClick = true;
        }
    }


    public void OnTreasureClick(GameObject go, PointerEventData eventData)
    {
        if (ifCanClick)
        {
            // UISquadCanvas opens its fourth child panel for this message.
            Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.treasurePanel, PanelOperation.ToOpen);
        }
    }

}
