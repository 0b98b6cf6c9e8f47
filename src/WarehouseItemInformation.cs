/*
 * Fills an item detail panel from an ItemData and routes its compose, use and sell buttons to
 * messenger broadcasts. InitItemData sets the texts and icons, decides which buttons are visible
 * and greyed, and records what is allowed in ifComposeOk, ifUseOk and ifSellOk. The click handlers
 * registered in Start check those flags before broadcasting the item. An empty slot shows the
 * no-items prompt, hides the icon and greys the use and sell buttons.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ProtoBuf;

/// <summary>
/// 背包道具介绍
/// </summary>
public class WarehouseItemInformation : UIPanel
{
    #region Fields

    public AtlasImage ImageItemKuang;
    public AtlasImage ImageItemIcon;

    public Text TextItemName;
    public Text TextItemNumber;
    public Text TextItemRemarks;
    public Text TextNoItemsPmt;
    public Text TextItemAccessPmt;
    public Text TextItemAccess;

    public Button ButtonComposeItem;
    /// <summary>
    /// These permission flags are set by InitItemData, and each click handler acts only when its
    /// flag is true, separately from whether the button component is enabled.
    /// </summary>
    bool ifComposeOk;
    public Button ButtonUseItem;
    bool ifUseOk;
    public Button ButtonSellItem;
    bool ifSellOk;

    public BuildingsEnoughPanel buildingsEnoughPanel;
    private ItemData mData;

    #endregion

    #region Methods
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonComposeItem.gameObject, OnComposeButtonClick);
        EventTriggerManager.SetClickHandler(ButtonUseItem.gameObject, OnUseThisItemButtonClick);
        EventTriggerManager.SetClickHandler(ButtonSellItem.gameObject, OnSellThisItemClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonComposeItem.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUseItem.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSellItem.gameObject, null);
    }

    public void InitItemData(ItemData data)
    {
        // A null item returns early and leaves the panel showing the previous item.
        if (data == null) return;
        mData = data;
        if (mData.type != ItemType.GET_EMPTY)
        {
            TextItemNumber.text = mData.GetItemCount().ToString();
            // Sell is enabled here, but each rightuse case then sets its final state through
            // ChangeButtonState.
            ButtonSellItem.enabled = true;
            ImageItemIcon.gameObject.SetActive(true);
            TextItemAccessPmt.gameObject.SetActive(true);
            TextNoItemsPmt.gameObject.SetActive(false);
            ImageItemIcon.spriteName = mData.icon;
            ImageItemKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) mData.quality);
            TextItemName.text = mData.name;
            TextItemRemarks.text = mData.remarks;
            TextItemAccess.text = mData.access;
            // rightuse picks the layout: 0 shows a grey, disallowed use button; 1 shows an active
            // use button; 2 shows a compose button in place of use. Any other value leaves the
            // buttons as the previous item set them. Each of the three cases shows sell, allowed
            // unless price is -1.
            switch (mData.rightuse)
            {
                case 0:
                    //不可使用的道具
                    ButtonUseItem.gameObject.SetActive(true);
                    ChangeButtonState(ButtonUseItem, true);
                    ifUseOk = false;
                    ButtonComposeItem.gameObject.SetActive(false);
                    ButtonSellItem.gameObject.SetActive(true);
                    ifSellOk = mData.price != -1;
                    ChangeButtonState(ButtonSellItem, !ifSellOk);
                    break;
                case 1:
                    //可使用的道具
                    ButtonUseItem.gameObject.SetActive(true);
                    ChangeButtonState(ButtonUseItem, false);
                    ifUseOk = true;
                    ButtonComposeItem.gameObject.SetActive(false);
                    ButtonSellItem.gameObject.SetActive(true);
                    ifSellOk = mData.price != -1;
                    ChangeButtonState(ButtonSellItem, !ifSellOk);
                    break;
                case 2:
                    //可合成的道具
                    ButtonUseItem.gameObject.SetActive(false);
                    ButtonComposeItem.gameObject.SetActive(true);
                    ChangeButtonState(ButtonComposeItem, false);
                    ifComposeOk = true;
                    ButtonSellItem.gameObject.SetActive(true);
                    ifSellOk = mData.price != -1;
                    ChangeButtonState(ButtonSellItem, !ifSellOk);
                    break;

            }
        }
        else
        {
            // Empty slots keep the use and sell buttons visible but grey, and clear both
            // permissions.
            ButtonUseItem.gameObject.SetActive(true);
            ChangeButtonState(ButtonUseItem, true);
            ButtonComposeItem.gameObject.SetActive(false);
            ButtonSellItem.gameObject.SetActive(true);
            ChangeButtonState(ButtonSellItem, true);
            ifUseOk = false;
            ifSellOk = false;
            TextNoItemsPmt.gameObject.SetActive(true);
            TextItemRemarks.text = string.Empty;
            ImageItemIcon.gameObject.SetActive(false);
            TextItemAccessPmt.gameObject.SetActive(false);
        }
    }

    private void ChangeButtonState(Button btn,bool isGray)
    {
        // The grey material is loaded on every call. A button is greyed and disabled only when
        // isGray is true and the material loads; otherwise its material is cleared and it is
        // enabled.
        Material tempM = Util.LoadResource<Material>("Materials/ImageGray");

        if (tempM != null && isGray)
        {
            btn.GetComponent<Image>().material = tempM;
            btn.enabled = false;
        }
        else
        {
            btn.GetComponent<Image>().material = null;
            btn.enabled = true;
        }
    }

    public void OnUseThisItemButtonClick(GameObject go, PointerEventData eventData)
    {
        if (ifUseOk)
        {
            // An item whose gradebelow exceeds the player's base building level shows the
            // localised alert 210516 instead of opening the use view. For example, gradebelow 5
            // with base level 4 alerts, while base level 5 broadcasts.
            if (mData.gradebelow > Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210516)), MessageAlertType.CENTRE);
            }
            else
            {
                Messenger.Broadcast<ItemData>("OPEN_USE_ITEMS", mData);
            }
        }
    }

    /// <summary>
    /// Compose and sell only broadcast the item, so the view that opens is up to whatever listens
    /// for the message.
    /// </summary>
    private void OnComposeButtonClick(GameObject go, PointerEventData eventData)
    {
        if (ifComposeOk)
        {
            Messenger.Broadcast<ItemData>("OPEN_COMPOSE_ITEMS", mData);
        }
    }

    private void OnSellThisItemClick(GameObject go, PointerEventData eventData)
    {
        if (ifSellOk)
        {
            Messenger.Broadcast<ItemData>("OPEN_SAILINGITEMS", mData);
        }
    }

    #endregion


}
