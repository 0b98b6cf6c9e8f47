/*
 * Shows one material slot for totem evolution, holding a trap, a totem or nothing. Slots
 * coordinate through the SET_TOTEM_EVOLU_MATERIAL message: a clicked slot broadcasts its building
 * and marks itself, and any other clicked slot holding a different building clears its mark.
 * ToGray reuses a slot to show a grayed icon with its tip, which the next InitInfo undoes.
 */
using Common;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using EventTriggerType = UnityEngine.EventSystems.EventTriggerType;
using UnityEngine.UI;

public class TrapAndTotemEvoluItem : MonoBehaviour
{
    public AtlasImage mFramerImg;
    public AtlasImage mItemIconImg;
   
    public Text mLevelText;
    public GameObject mSelectedObj;
    public Text txtTips;

    public GameObject mNullImg;

    private MapBuilding mData;

    /// <summary>
    /// Set by a click; SelectItem only clears slots that have this flag.
    /// </summary>
    private bool IsClick;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, ItemClick);
        // Removed in OnDestroy, so a destroyed slot no longer reacts to broadcasts.
        Messenger.AddListener<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", SelectItem);
    }

    public void InitInfo(MapBuilding data)
    {
        mData = data;
        IsClick = false;

        if (data != null)
        {
            // The helper's result picks the cast: 1 for PitfallBuilding, 2 for TotemBuilding;
            // other values leave frame, icon and level unchanged, yet the slot still shows as
            // filled.
            if(Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 1)
            {
                PitfallBuilding mPData = (PitfallBuilding)mData;
                mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mPData.Quality);
                mItemIconImg.spriteName = mPData.Icon;

                // Level is the data id's level digits, e.g. 10010300 shows "LV.3".
                mLevelText.text = "LV."+mPData.Level.ToString();
                mSelectedObj.SetActive(false);
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 2)
            {
                TotemBuilding mPData = (TotemBuilding)mData;
                mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mPData.Quality);
                mItemIconImg.spriteName = mPData.Icon;

                mLevelText.text = "LV." + mPData.Level.ToString();
                mSelectedObj.SetActive(false);
            }

            mItemIconImg.gameObject.SetActive(true);
            mLevelText.gameObject.SetActive(true);
            mNullImg.SetActive(false);
            
        }

        else
        {
            // Empty slot: mData is null, so ItemClick ignores clicks on it.
            mItemIconImg.gameObject.SetActive(false);

            mLevelText.gameObject.SetActive(false);
            mSelectedObj.gameObject.SetActive(false);
            mFramerImg.gameObject.SetActive(true);

            mNullImg.SetActive(true);
        }

        // Reset on every call so a slot grayed by ToGray returns to normal.
        txtTips.enabled = false;
        mItemIconImg.material = null;
    }

    public void ToGray(string icon,int quality) 
    {
        mItemIconImg.gameObject.SetActive(true);
        mItemIconImg.spriteName = icon;
        mItemIconImg.material = Resources.Load<Material>("Materials/ImageGray");
        
        mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        txtTips.enabled = true;
    }

    public void ItemClick(GameObject go, PointerEventData eventData)
    {
        if(mData == null)
        {
            return;
        }
        // The broadcast runs before IsClick is set, and this slot's own SelectItem sees its own
        // building, so it keeps its mark.
        Messenger.Broadcast<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", mData);
        IsClick = true;
        mSelectedObj.SetActive(true);
    }

    private void SelectItem(MapBuilding data)
    {
        if (data != mData && IsClick)
        {
            IsClick = false;
            mSelectedObj.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", SelectItem);
    }
}
