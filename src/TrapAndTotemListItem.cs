/*
 * Shows one trap or totem in a list: quality frame and name, icon, level against a quality-based
 * cap, an evolve hint and a placed marker. Clicks broadcast the building on a message chosen by
 * the static TrapListPanel.mType. Both Init overloads store the building and redraw.
 */
using Common;
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EventTriggerType = UnityEngine.EventSystems.EventTriggerType;


public class TrapAndTotemListItem : MonoBehaviour
{
    public GameObject SelectedGameObject;
    public AtlasImage QualityImage;

    public AtlasImage mItemIcon;
    public Text     mLevelText;
    public Text mName;
    public Text mQualityText;

    public GameObject mNullImg;

    public Text mCanEvoLutionLabel;

    private TrapAndStatueBase mMapBuilding;//建筑数据

    private OpenTrapListType mType ;

    private Callback<TrapAndStatueBase> mCallback;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, ItemClick);
    }

    void OnDestroy()
    {
        // Clears the click handler set in Start.
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    public void Init(TrapAndStatueBase building, OpenTrapListType type, Callback<TrapAndStatueBase> callback)
    {
        mMapBuilding = building;
        mType = type;
        mCallback = callback;
        SetItemInfo();
    }

    public void Init(TrapAndStatueBase building)
    {
        mMapBuilding = building;
        SetItemInfo();
    }

    /// <summary>
    /// 建筑数据
    /// </summary>
    public int ID
    {
        get
        {
            if(mMapBuilding == null)
            {
                // -1 stands for no building.
                return -1;
            }

            return mMapBuilding.id;

        }
    }

    public void ItemClick(GameObject go, PointerEventData eventData)
    {
        if (mMapBuilding == null)
        {
            return;
        }

        // The mode is read from TrapListPanel at click time, not from the type passed to Init.
        if (TrapListPanel.mType == OpenTrapListType.Recovery)
        {
            Messenger.Broadcast<TrapAndStatueBase>("RECOVERY_TRAP_TOTEM", mMapBuilding);
        }
        else
        {
            // Every non-recovery mode sends UPLEVELTOTEM with the building.
            Messenger.Broadcast<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OpenTrapListType.UPLEVELTOTEM, mMapBuilding);
        }
    }

    private void SetItemInfo()
    {
        // A null building leaves every widget as it was.
        if(mMapBuilding != null)
        {
            QualityImage.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mMapBuilding.Quality);
            mItemIcon.spriteName = mMapBuilding.Icon;

            // Each quality has its own config row at 100035 + Quality; e.g. quality 3 reads row
            // 100038. int.Parse throws if that value is not an integer.
            int MaxLevel = int.Parse(Singleton<TableDataManager>.GetInstance().configTable.GetString(100035 + mMapBuilding.Quality, "value"));

            mLevelText.text = string.Format("Lv.{0}/{1}", mMapBuilding.LevelNum, MaxLevel);
            mName.text = mMapBuilding.Name;

            // The hint needs both the cap and a quality below 7; e.g. Lv.10/10 at quality 7 shows
            // none.
            if (mMapBuilding.LevelNum == MaxLevel && mMapBuilding.Quality < 7)
            {
                mCanEvoLutionLabel.gameObject.SetActive(true);
            }
            else
            {
                mCanEvoLutionLabel.gameObject.SetActive(false);
            }

            // Recovery mode hides the placed marker; other modes mirror IsSet.
            if (TrapListPanel.mType == OpenTrapListType.Recovery)
            {
                SelectedGameObject.SetActive(false);
            }
            else
            {
                SelectedGameObject.SetActive(mMapBuilding.IsSet);
            }
            
            mLevelText.enabled = true;
            mName.enabled = true;
            mNullImg.SetActive(false);

            mQualityText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mMapBuilding.Quality);
        }
    }
    void Update()
    {
    }
}
