/*
 * Shows one bag slot: either an item's icon, count, quality frame and new-item dot, or an empty
 * placeholder. A click on a non-empty slot broadcasts the item. The confirmation message that
 * carries an item ID reaches every slot, and each slot shows or hides its selection marker by
 * comparing that ID with its own.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using ProtoBuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WarehouseListItem : MonoBehaviour
{
    public AtlasImage imageItemIcon;
    public AtlasImage imgQuality;

    public GameObject goNull;

    public Text TextItemCount;

    private ItemData mData;

    public GameObject RedPoint;

    public GameObject ChoseNode;
    #region mono
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
        Messenger.AddListener<int>("ON_BAG_ITEM_CLICK_FOR_SURE", OnBagItemClickForSure);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("ON_BAG_ITEM_CLICK_FOR_SURE", OnBagItemClickForSure);
    }
    #endregion

    public void Init(ItemData data)
    {
        mData = data;
        if (mData.type != ItemType.GET_EMPTY)
        {
            TextItemCount.text = mData.GetItemCount().ToString();
            ChoseNode.SetActive(false);

            imageItemIcon.spriteName = mData.icon;
            imageItemIcon.gameObject.SetActive(true);
            // A real item shows its icon, also in a slot that showed empty before.
            if (goNull.activeSelf) goNull.SetActive(false);
        }
        else
        {
            // Empty slots hide the icon and clear the count; the quality frame and new-item dot
            // below are set for both kinds of slot.
            imageItemIcon.gameObject.SetActive(false);
            goNull.SetActive(true);
            TextItemCount.text = string.Empty;
        }
        imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.quality);
        if (mData.isNesItem)
            RedPoint.SetActive(true);
        else
            RedPoint.SetActive(false);
    }

    public void OnClick(GameObject go, PointerEventData eventData)
    {
        if (mData.type == ItemType.GET_EMPTY)
            return;

        Messenger.Broadcast<ItemData>("ON_BAG_ITEM_CLICK", mData);
    }

    /// <summary>
    /// Only the slot whose itemID matches arg1 is selected; if it was new, its dot is hidden and
    /// the item manager marks it old using id, not itemID. Empty slots return early and leave their
    /// selection marker unchanged.
    /// </summary>
    private void OnBagItemClickForSure(int arg1)
    {
        if (mData.type == ItemType.GET_EMPTY)
            return;

        if (mData.itemID == arg1)
        {
            if (mData.isNesItem)
            {
                RedPoint.SetActive(false);
                Singleton<ItemManager>.GetInstance().SetToOld(mData.id);
            }
            ChoseNode.SetActive(true);

        }
        else
            ChoseNode.SetActive(false);
    }
}
