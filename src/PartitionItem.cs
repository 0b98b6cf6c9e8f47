/*
 * A shop tab that highlights itself when selected. A click broadcasts the tab on
 * SET_SHOP_CUR_PARTITION, and each listening tab shows its frame only if it is the one broadcast,
 * so one frame is lit at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;
public class PartitionItem : MonoBehaviour 
{

    public Text NameText;
    public AtlasImage BgImg;
    public AtlasImage FreamImg;
    ShopData mData;

    void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnClickItem);
        // The listener added here is removed in OnDestroy, so destroyed tabs are not called.
        Messenger.AddListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
    }

    void Update()
    {
    }

    public void  SetCurItem ( PartitionItem curitem )
    {
        if (curitem == this)
            FreamImg.gameObject.SetActive(true);
        else
        {
            if (FreamImg != null)
                FreamImg.gameObject.SetActive(false);
        }
    }

    void OnClickItem(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<PartitionItem>("SET_SHOP_CUR_PARTITION", this);
    }

    public void Init(ShopData data )
    {
        mData = data ;
        NameText.text = mData.ShopName;
        // Before any click, the initial highlight comes from ShopCanvas.ClickType matching this
        // shop's id.
        if (mData.mID == ShopCanvas.ClickType)
            FreamImg.gameObject.SetActive(true);
        else
            FreamImg.gameObject.SetActive(false);
        BgImg.spriteName = _GetBGName(mData.mID) ;
    }

    public int GetId()
    {
        return mData.mID ;
    }

    string _GetBGName( int id )
    {
        string bgname = string.Empty ;
        // Ids 1 to 4 map to fixed sprite names, and any other id yields an empty name.
        switch(id)
        {
        case 1:
            bgname = "button_zszq"; 
            break ;
        case 2:
            bgname = "button_jfzq" ;
            break ;
        case 3:
            bgname = "button_ryzq" ;
            break ;
        case 4:
            bgname = "button_lhszq";
            break;
        }
        return bgname;
    }

}
