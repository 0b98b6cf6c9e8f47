/*
 * Shows one work queue on the main screen, either building, interior or blacksmith as set by
 * AddShow. It displays either the first queued entry's icon with a progress slider and countdown,
 * or a free-queue icon and label. The entry's duration and start time are copied into mCd and
 * mUpTime. Update then recomputes the remaining time about once per second from server time, until
 * it drops below 500 and the item switches to free. A MAIN_QUEUE message for the same type redraws
 * it. Clicks open the matching panel only when that queue is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using System;

public class MainQueueItem : MonoBehaviour {
    public AtlasImage mIcon;

    /// <summary>
    /// Free text
    /// </summary>
    public Text mFreeLabel;

    /// <summary>
    /// Time Slider
    /// </summary>
    public Slider mSlider;

    /// <summary>
    /// Time Text
    /// </summary>
    public Text mTimeText;

    /// <summary>
    /// Duration of the shown entry; RefreshTime subtracts server time from it directly, so both use
    /// the same unit.
    /// </summary>
    private long mCd;

    /// <summary>
    /// Server time at which the shown entry started, the base for the elapsed part of the
    /// countdown.
    /// </summary>
    private long mUpTime;

    /// <summary>
    /// CD刷新控制
    /// </summary>
    private bool mRun;


    /// <summary>
    /// Stays NONE until AddShow is called; UpDataShow draws nothing for NONE.
    /// </summary>
    private MainQueueType mType = MainQueueType.NONE;

    /// <summary>
    /// 记录上次刷新时的系统时间
    /// </summary>
    private float mLastRefreshTime;


    void Start ()
    {
        Messenger.AddListener<MainQueueType>("MAIN_QUEUE", ResfrshShow);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    void OnDestroy ()
    {
        Messenger.RemoveListener<MainQueueType>("MAIN_QUEUE", ResfrshShow);
    }

    /// <summary>
    /// Redraws from current queue data on each enable; before AddShow this does nothing.
    /// </summary>
    void OnEnable()
    {
        UpDataShow(mType);
    }

    public void OnClick(GameObject GO, PointerEventData data)
    {
        // The main canvas is looked up by object name on every click.
        UIMain uiext = GameObject.Find("MainCanvas").GetComponent<UIMain>();
        if (mType == MainQueueType.INTERIOR_QUEUE)
        {
            List<ResourceBuildingData> mResourceQueue = 
                Singleton<ResourceBuildingManager>.GetInstance().GetResourceUpLevelQueue();
            // A busy queue ignores the click and the panel opens only for an idle one;
            // building-queue clicks do nothing.
            if (mResourceQueue.Count > 0)
            {
                return;
            }
            uiext.OpenPanel(PanelName.Resource);
        }
        else if (mType == MainQueueType.BLACKSMITH_SHOP_QUEUE)
        {
            List<TrapAndStatueBase> totemQueue = Singleton<PlayerData>.GetInstance().
                    GetQueueTrapAndTotem();
            if (totemQueue.Count > 0)
            {
                return;
            }
            uiext.OpenPanel(PanelName.Smithy);
        }
    }

    private void Update()
    {
        if (mRun)
        {
            if (Time.time - mLastRefreshTime >= 1)
            {
                RefreshTime();
            }
        }
    }

    /// <summary>
    /// 添加
    /// </summary>
    public void AddShow(MainQueueType type)
    {
        mType = type;
        UpDataShow(mType);
        
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void UpDataShow(MainQueueType type)
    {
        if (type == MainQueueType.BUILDING_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210110);
            UpBuildShow();
        }
        else if (type == MainQueueType.INTERIOR_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210111);
            UpInteriorShow();
        }
        else if (type == MainQueueType.BLACKSMITH_SHOP_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210112);
            UpBlacksmithShow();
        }
    }
    /// <summary>
    /// 刷新显示
    /// </summary>
    public void ResfrshShow(MainQueueType type)
    {
        // Messages for other queue types are ignored, so each item reacts only to its own type.
        if (type != mType)
        {
            return;
        }
        if (type == MainQueueType.BUILDING_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210110);
            UpBuildShow();
        }
        else if (type == MainQueueType.INTERIOR_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210111);
            UpInteriorShow();
        }
        else if (type == MainQueueType.BLACKSMITH_SHOP_QUEUE)
        {
            mFreeLabel.text = Lang.GetUIString(210112);
            UpBlacksmithShow();
        }
    }

    private void UpBuildShow()
    {
        List<MapBuilding> upBuildigs = Singleton<PlayerData>.GetInstance().GetUpgradingBuilding();
        mIcon.atlas = Util.LoadResource<Atlas>("Atlas/UIMain");
        if (upBuildigs.Count > 0)
        {
            
            mIcon.spriteName = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(upBuildigs[0].dataId, "queueicon");
            // LevelUPTime later than CreateTime means an upgrade in progress, and equal non-zero
            // times mean construction. If neither holds, mCd and mUpTime keep the values of the
            // previous display.
            if (upBuildigs[0].LevelUPTime > upBuildigs[0].CreateTime)
            {
                mCd = upBuildigs[0].NeedTimeForLevelUP;
                mUpTime = (long)upBuildigs[0].LevelUPTime;
            }
            else if (upBuildigs[0].LevelUPTime > 0 && upBuildigs[0].LevelUPTime == upBuildigs[0].CreateTime)
            {
                mCd = upBuildigs[0].NeedTimeForCreate;
                mUpTime = (long)upBuildigs[0].CreateTime;
            }

            mRun = true;
            mSlider.gameObject.SetActive(true);
            mTimeText.gameObject.SetActive(true);
            mFreeLabel.gameObject.SetActive(false);
            RefreshTime();
        }
        else
        {
            SetFreeQueue();
        }
    }

    private void UpInteriorShow()
    {
        List<ResourceBuildingData> mResourceQueue = Singleton<ResourceBuildingManager>.GetInstance().GetResourceUpLevelQueue();
        mIcon.atlas = Util.LoadResource<Atlas>("Atlas/UIMain");
        if (mResourceQueue.Count > 0)
        {
            mIcon.spriteName = string.Format("prompt_{0}", mResourceQueue[0].icon);
            mCd = mResourceQueue[0].requiretime;
            mUpTime = (long)mResourceQueue[0].levelTM;
            mRun = true;
            mSlider.gameObject.SetActive(true);
            mTimeText.gameObject.SetActive(true);
            mFreeLabel.gameObject.SetActive(false);
            RefreshTime();
        }
        else
        {
            SetFreeQueue();
        }
    }

    private void UpBlacksmithShow()
    {
        List<TrapAndStatueBase> totemQueue = Singleton<PlayerData>.GetInstance().
                GetQueueTrapAndTotem();
        mIcon.atlas = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
        if (totemQueue.Count > 0)
        {
            mIcon.spriteName = totemQueue[0].Icon;
            mCd = totemQueue[0].NeedTimeForLevelUP;
            mUpTime = (long)totemQueue[0].LevelUPTime;
            mRun = true;
            mSlider.gameObject.SetActive(true);
            mTimeText.gameObject.SetActive(true);
            mFreeLabel.gameObject.SetActive(false);
            RefreshTime();
        }
        else
        {
            SetFreeQueue();
        }

    }

    private void SetFreeQueue()
    {
        mIcon.atlas = Util.LoadResource<Atlas>("Atlas/UIMain");
        if (mType == MainQueueType.BUILDING_QUEUE)
        {
            mIcon.spriteName = "prompt_lvup01";
        }
        else if (mType == MainQueueType.INTERIOR_QUEUE)
        {
            mIcon.spriteName = "prompt_lvup03";
        }
        else if (mType == MainQueueType.BLACKSMITH_SHOP_QUEUE)
        {
            mIcon.spriteName = "prompt_lvup02";
        }
        mRun = false;
        mSlider.gameObject.SetActive(false);
        mTimeText.gameObject.SetActive(false);
        mFreeLabel.gameObject.SetActive(true);

    }

    private void RefreshTime()
    {
        mLastRefreshTime = Time.time;

        // Remaining = mCd - (now - mUpTime). Example: mCd 60000, start 1000000, now 1030000 gives
        // 30000 remaining and the slider at 0.5.
        long leftTime = mCd - ((long)(Singleton<ServerTimer>.GetInstance().GetServerTime()) - mUpTime);
        leftTime = Math.Max(leftTime, 0);
        // Below 500 the entry counts as finished and the item shows free, which also sets mRun
        // false and stops Update.
        if (leftTime >= 500)
        {
            mTimeText.text = AttachmentRender.FormatTimeStr((int)leftTime);
            // The slider shows the fraction done, rising from 0 at the start toward 1 at the end.
            mSlider.value = 1 - (float)leftTime / (float)mCd;
        }
        else
        {
            SetFreeQueue();
        }
    }

}
