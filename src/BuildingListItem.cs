/*
 * Shows one resource building as a list row: name, level and icon, plus either an upgrade progress
 * bar with countdown while an upgrade runs, or production rate and storage otherwise.
 * InitBuildinglistItem fills the row from the data it is given. Update, once per real second, and
 * four upgrade messages refetch that data from ResourceBuildingManager by position and call
 * InitBuildinglistItem again. Clicking a row broadcasts its data, and every registered row
 * compares that position with its own to set its selection highlight.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using System;

/// <summary>
/// 建筑节目中的一个Item
/// </summary>
public class BuildingListItem : MonoBehaviour
{
    /// <summary>
    /// Current data for this row; its pos is the key used to refetch from ResourceBuildingManager
    /// and to match click and upgrade messages.
    /// </summary>
    private ResourceBuildingData mRsBuildingData;
    public Text TextRsBuildingName;
    public Text TextRsBuildingLevel;
    public Image ImageLevelUp;
    public AtlasImage ImageRsBuildingIcon;
    public GameObject ProductContainer;
    public GameObject SaveContainer;
    public Image ImageBeenSelected;
    public Slider SliderUpLevel;
    public Text TextUpLevelLeftTime;
    public GameObject InUpLevelContainer;
    public Text TextProduct;
    public Text TextSave;

    void Start()
    {
        // Each registration here has a matching removal in OnDestroy under the same message name;
        // a mismatched pair would leave a listener on a destroyed item.
        EventTriggerManager.SetClickHandler(gameObject, OnThisItemClick);
        // Every row hears this broadcast, including the row that sent it, so one click turns this
        // row's highlight on and all other rows' off.
        Messenger.AddListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingUpLevelDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingUpLevelDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingUpLevelDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingUpLevelDataChange);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingUpLevelDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingUpLevelDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingUpLevelDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingUpLevelDataChange);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data">data</param>
    public void InitBuildinglistItem(ResourceBuildingData data)
    {
        mRsBuildingData = data;
        TextRsBuildingName.text = mRsBuildingData.name;
        TextRsBuildingLevel.text = string.Format("Lv.{0}", mRsBuildingData.level);
        ImageRsBuildingIcon.spriteName = mRsBuildingData.icon;

        // A nonzero levelTM is the start time of a running upgrade; zero means no upgrade and goes
        // to the production view in the else branch.
        if (mRsBuildingData.levelTM != 0)
        {
            InUpLevelContainer.gameObject.SetActive(true);
            ProductContainer.gameObject.SetActive(false);
            SaveContainer.gameObject.SetActive(false);

            UInt64 now = Singleton<ServerTimer>.GetInstance().GetServerTime();
            // Example: levelTM 5000, requiretime 60000 and server time 20000 give end 65000 and
            // 45000 remaining.
            UInt64 end = mRsBuildingData.levelTM + (UInt64)mRsBuildingData.requiretime;
            UInt32 clearTm = 0;

            // If end is not after now, the method returns with the upgrade container still shown;
            // Update's next tick sees levelTM above zero and refetches the data.
            if (end > now)
                clearTm = (UInt32)(end - now);
            else
            {
                clearTm = 0;
                return;
            }

            // A remaining time longer than the full duration plus 1000, or shorter than 1000, is
            // set to zero, so the row falls back to the production view.
            if (clearTm > mRsBuildingData.requiretime + 1000)
                clearTm = 0;

            if (clearTm < 1000)
                clearTm = 0;

            if (clearTm != 0)
            {
                TextUpLevelLeftTime.GetComponent<CountDown>().StartCountDown(clearTm, null);
                // Progress is the fraction already elapsed: 45000 left of 60000 gives a slider
                // value of 0.25.
                SliderUpLevel.value = 1 - clearTm * 1.0f / mRsBuildingData.requiretime;
                ImageLevelUp.gameObject.SetActive(true);
            }
            else
            {
                InUpLevelContainer.gameObject.SetActive(false);
                ProductContainer.gameObject.SetActive(true);
                SaveContainer.gameObject.SetActive(true);
                ImageLevelUp.gameObject.SetActive(false);
                TextProduct.text = string.Format("{0}/h", mRsBuildingData.productSpeed);
                TextSave.text = string.Format("{0}/{1}", mRsBuildingData.production, mRsBuildingData.storelimitation);
            }
        }
        else
        {
            InUpLevelContainer.gameObject.SetActive(false);
            ProductContainer.gameObject.SetActive(true);
            SaveContainer.gameObject.SetActive(true);
            ImageLevelUp.gameObject.SetActive(false);
            TextProduct.text = string.Format("{0}/h", mRsBuildingData.productSpeed);
            TextSave.text = string.Format("{0}/{1}", mRsBuildingData.production, mRsBuildingData.storelimitation);
        }
    }


    /// <summary>
    /// Next realtimeSinceStartup at which Update does its work; moving it one second ahead limits
    /// the refresh to once per real second, unaffected by Time.timeScale.
    /// </summary>
    float timer = 0;
    void Update()
    {
        if (Time.realtimeSinceStartup > timer)
        {
            // Refreshes only while the object is active, data is set and an upgrade is running.
            if (gameObject.activeSelf && mRsBuildingData != null && mRsBuildingData.levelTM > 0)
            {
                UInt64 now = Singleton<ServerTimer>.GetInstance().GetServerTime();
                UInt64 end = mRsBuildingData.levelTM + (UInt64)mRsBuildingData.requiretime;
                UInt32 clearTm = 0;

                if (end > now)
                    clearTm = (UInt32)(end - now);
                else
                {
                    clearTm = 0;
                    // Once the upgrade end has passed, the row refetches by position and rebuilds
                    // itself from whatever state the manager now holds.
                    mRsBuildingData = Singleton<ResourceBuildingManager>.GetInstance().GetResourceBuildingDataByPos(mRsBuildingData.pos);
                    this.InitBuildinglistItem(mRsBuildingData);
                    return;
                }

                // A remaining time longer than the whole duration is treated as stale, and the row
                // is rebuilt from the manager before the slider is written.
                if (clearTm > mRsBuildingData.requiretime)
                {
                    clearTm = 0;
                    mRsBuildingData = Singleton<ResourceBuildingManager>.GetInstance().GetResourceBuildingDataByPos(mRsBuildingData.pos);
                    this.InitBuildinglistItem(mRsBuildingData);
                }

                // Written after any rebuild, using whichever data mRsBuildingData holds at that
                // point.
                SliderUpLevel.value = 1 - clearTm * 1.0f / mRsBuildingData.requiretime;
                ImageLevelUp.gameObject.SetActive(true);
            }

            timer = Time.realtimeSinceStartup + 1;
        }
    }

    #region 点击
    /// <summary>
    /// 本Item被点击
    /// </summary>
    /// <param name="go">go</param>
    /// <param name="eventData">eventData</param>
    void OnThisItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Sends this row's data to every listening row; each one sets its selection highlight in
        // OnOneRsBuildingClick.
        Messenger.Broadcast<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", mRsBuildingData);
    }
    #endregion

    /// <summary>
    /// 某个Item被点击
    /// </summary>
    /// <param name="pBuildingData">pBuildingData</param>
    void OnOneRsBuildingClick(ResourceBuildingData pBuildingData)
    {
        // A null payload is logged and leaves every highlight unchanged.
        if (pBuildingData == null)
        {
            GLogger.LogErrInfo("dev", "所选取为空");
            return;
        }
        if (pBuildingData.pos == mRsBuildingData.pos)
        {
            ImageBeenSelected.gameObject.SetActive(true);
        }
        else
        {
            ImageBeenSelected.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// building data change
    /// </summary>
    /// <param name="pos"></param>
    void OnRsBuildingUpLevelDataChange(int pos)
    {
        // Messages carry a building position; only an active row whose data has that pos refetches
        // and redraws, and all other rows ignore the message.
        if (gameObject.activeSelf && mRsBuildingData != null && mRsBuildingData.pos == pos)
        {
            mRsBuildingData = Singleton<ResourceBuildingManager>.GetInstance().GetResourceBuildingDataByPos(pos);
            InitBuildinglistItem(mRsBuildingData);
        }
    }
}
