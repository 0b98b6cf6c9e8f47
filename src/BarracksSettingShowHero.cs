/*
 * One slot in the barracks hero row, showing a locked, empty or filled state set by InitHeroData.
 * Clicking a filled slot broadcasts the hero ID and asks the owning UIBarracksList to take the
 * hero out of the barracks. Holding the pointer for 0.6 s plays a short scale pulse and then puts
 * the slot into drag mode. In drag mode the slot follows the pointer and calls back into the
 * panel, which shifts the other slots. On drop the slot either returns home or makes the panel
 * commit the new order.
 */
using System;
using UnityEngine;
using Common.Base;
using Common.Tools;
using NetProto;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Utils;

public class BarracksSettingShowHero : MonoBehaviour
{
    public GameObject ImageHeroBG;
    public GameObject ImageLock;
    public GameObject ImageAddHero;
    public AtlasImage ImageHeroType;
    public AtlasImage ImageHeroIcon;
    public Text TextHeroLevel;
    public AtlasImage ImageGrade;

    public Text TextUnlockPromt;

    public Text BrkHeroNameTxt;

    public RectTransform RectTf;

    public Text txt;

    /// <summary>
    /// Null marks an empty slot.
    /// </summary>
    ArmyHeroData mHeroData = null;
    /// <summary>
    /// Slot position given at InitHeroData. Unlike CurIndex, it does not change while dragging, and
    /// it selects the unlock level shown on a locked slot.
    /// </summary>
    int index;
    /// <summary>
    /// Slot the dragged item will land in; -1 means none.
    /// </summary>
    int mNewIndex;
    UIBarracksList RootPanel;
    bool mIsLock = false;

    bool mIsDrag = false;

    /// <summary>
    /// Current slot position, or -1 while this slot is being dragged so the panel's loops skip it.
    /// The panel sorts its slot array by this field.
    /// </summary>
    public int CurIndex;

    public int NewIndex
    {
        get
        {
            return mNewIndex;
        }
        set
        {
            mNewIndex = value;
        }
    }

    public ArmyHeroData Data
    {
        get
        {
            return mHeroData;
        }
    }

    public int Index
    {
        get
        {
            return this.CurIndex;
        }
        set
        {
            // Renaming keeps GameObject names in step with slot order.
            this.gameObject.name = value.ToString();
            this.CurIndex = value;
        }
    }

    public bool IsLock
    {
        get
        {
            return mIsLock;
        }
    }

    public int TrueIndex
    {
        get
        {
            return index;
        }
    }

    Transform mParent;

    void Start()
    {
        mParent = RectTf.parent;
        // Requires an object named BarracksCanvas that carries UIBarracksList when Start runs.
        RootPanel = GameObject.Find("BarracksCanvas").GetComponent<UIBarracksList>();
        EventTriggerManager.SetClickHandler(this.gameObject, OnHeroClick);
        txt.enabled = false;
    }

    CallbackReturn<BarracksSettingShowHero> mCall = null;
    internal void InitHeroData(ArmyHeroData dataTemp, bool isLocked, int indexx, Canvas CurCanvas, CallbackReturn<BarracksSettingShowHero> call = null)
    {
        mCall = call;
        mHeroData = dataTemp;
        index = indexx;
        this.Index = indexx;
        mIsLock = isLocked;
        mCurCanvas = CurCanvas;

        dataTemp = null;
        if (mIsLock)
        {
            ImageHeroBG.SetActive(false);
            ImageLock.SetActive(true);
            ImageAddHero.SetActive(false);
            // GetBarrackUnLockLevels must have an entry at this slot's position.
            TextUnlockPromt.text = string.Format(Lang.GetUIString(212904), Singleton<ArmyHeroManager>.GetInstance().GetBarrackUnLockLevels()[index]);
        }
        else if (mHeroData == null)
        {
            ImageHeroBG.SetActive(false);
            ImageLock.SetActive(false);
            ImageAddHero.SetActive(true);
        }
        else if (mHeroData != null)
        {
            ImageHeroBG.SetActive(true);
            ImageLock.SetActive(false);
            ImageAddHero.SetActive(false);
            ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
            ImageGrade.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
            TextHeroLevel.text = "Lv." + mHeroData.level;
            BrkHeroNameTxt.text = mHeroData.name;
            ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
            // Integer division maps the hero ID to the ID ending in 01 within the same hundred,
            // e.g. 10305 / 100 * 100 + 1 = 10301.
            TextNeedEnergy.text = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(mHeroData.heroID / 100 * 100 + 1, "needpoint").ToString();
        }
    }

    public void OnHeroClick(GameObject go, PointerEventData eventData)
    {
        if ((false == IsLock) && (null != mHeroData))
        {
            HeroClickArgs args = new HeroClickArgs();
            args.HeroID = mHeroData.heroID;
            Messenger.Broadcast<HeroClickArgs>("CLICK_HERO_BUTTON_ON_BARRACK_UI", args);
            // The removal reaches the server through the panel. The slot's display changes only
            // after the reply rebuilds the row.
            RootPanel.RemoveACasheBarrackHero(mHeroData.id);
        }
    }

    public Text TextNeedEnergy;

    void OnDestroy()
    {
        mCurCanvas = null;
        EventTriggerManager.SetClickHandler(this.gameObject, null);
    }

    #region Drag and drop
    bool IsClick = false;

    private int mFristIndex;
    void OnDown(GameObject go, PointerEventData eventData)
    {
        // Presses are ignored on locked slots and while a drop is still being processed.
        if (mIsLock || mIsDelayRun)
        {
            return;
        }
        mMouseDown = true;
        IsClick = true;
    }
    void OnUp(GameObject go, PointerEventData eventData)
    {
        mMouseDown = false;
        // Released before the hold timer fired, so this was a plain tap with nothing to undo.
        if (IsClick)
        {
            IsClick = false;
        }
        else
        {
            // Otherwise the hold had started the drag sequence, so the slot is put back at its
            // starting index and scale.
            Index = mFristIndex;
            RectTf.localScale = Vector3.one;
            mScaleTimes = 0;
        }

        mDeltaTime = 0f;
    }

    void OnBeginDrag(GameObject go, PointerEventData eventData)
    {
    }

    bool mMouseDown = false;
    float mDeltaTime = 0f;
    Vector2 mSavePos;
    int mIsRightPos;
    void Update()
    {
        if (mMouseDown && !mIsLock)
        {
            mDeltaTime += Time.deltaTime;
            // After 0.6 s of continuous hold the press stops counting as a click. The position is
            // saved for RestState, and the scale pulse that leads into drag mode starts.
            if (mDeltaTime > 0.6f)
            {
                IsClick = false;
                mMouseDown = false;
                mDeltaTime = 0f;
                mSavePos = RectTf.anchoredPosition;
                OnScaleComplete();
            }
        }
    }

    void OnDrag(GameObject go, PointerEventData eventData)
    {
        if (mIsDrag && !mIsLock)
        {
            // Follows the pointer, placed one rect height below it.
            mTempVec = MouseToLocalPoint(Input.mousePosition);
            mTempVec.Set(mTempVec.x, mTempVec.y - RectTf.rect.height, 0);
            RectTf.localPosition = mTempVec;

            // The panel's callback repositions the other slots and sets NewIndex. Any result other
            // than -1 is taken as the target, and Index goes back to -1 so the slot stays marked
            // as dragged.
            Index = (int)mCall(this);
            if (Index != -1)
            {
                NewIndex = Index;
                Index = -1;
            }
        }
    }
    void OnEndDrag(GameObject go, PointerEventData eventData)
    {
        if (mIsLock || !mIsDrag)
        {
            return;
        }
        // The flag blocks new presses until OnDelayRun finishes.
        mIsDelayRun = true;
        OnDelayRun();
    }

    bool mIsDelayRun = false;
    void OnDelayRun()
    {
        mIsDrag = false;
        if (NewIndex == -1)
        {
            RestState();
        }
        else
        {
            Index = NewIndex;
            RectTf.localScale = Vector3.one;
            mScaleTimes = 0;

            // A null argument tells the panel to re-sort the slots, snap them all home and send
            // the order to the server.
            mCall(null);
        }
        mIsDelayRun = false;
    }

    int mScaleTimes = 0;

    /// <summary>
    /// First called from Update with mScaleTimes at 0, then from each tween's completion: 0.9 over
    /// 0.1 s, 1.1 over 0.2 s, 1.05 over 0.1 s. After the third tween, drag mode begins.
    /// </summary>
    void OnScaleComplete()
    {
        mScaleTimes++;
        if (mScaleTimes == 1)
        {
            RectTf.DOScale(0.9f, 0.1f).OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 2)
        {
            RectTf.DOScale(1.1f, 0.2f).OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 3)
        {
            RectTf.DOScale(1.05f, 0.1f).OnStepComplete(OnScaleComplete);
        }
        else if (mScaleTimes == 4)
        {
            mScaleTimes = 0;
            mFristIndex = Index;
            NewIndex = Index = -1;
            // Moved to last sibling so the dragged slot is drawn above the others.
            RectTf.SetAsLastSibling();

            mIsDrag = true;
        }
    }

    /// <summary>
    /// Returns the slot to the index, position and scale it had before the drag.
    /// </summary>
    public void RestState()
    {
        Index = mFristIndex;
        RectTf.anchoredPosition = mSavePos;
        RectTf.localScale = Vector3.one;
        mScaleTimes = 0;
    }

    Canvas mCurCanvas = null;
    Vector3 mTempVec = Vector3.zero;
    public Vector2 MouseToLocalPoint(Vector2 v)
    {
        Vector2 retV;
        // Converts a screen point into the local space of the canvas given to InitHeroData, using
        // that canvas's world camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(null == mCurCanvas ? null : mCurCanvas.transform as RectTransform, v, mCurCanvas.worldCamera, out retV);
        return retV;
    }

    #endregion
}
