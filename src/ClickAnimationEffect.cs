/*
 * Gives a clicked object a short scale pulse with DOTween. In UI mode, Start fills in unset speeds
 * and eases and registers press and release handlers with EventTriggerManager; the release tween
 * returns the element to the scale recorded in Start. In model mode, Unity's OnMouseDown plays the
 * press tween and chains the return tween when it completes, only in the Main scene. Both paths
 * read mNormScale and mPressScale, so Start must run before any click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Common.Base;

public class ClickAnimationEffect : MonoBehaviour
{
    /// <summary>
    /// 缩放到按下尺寸的速度系数.
    /// </summary>
    public float DownSpeed;

    /// <summary>
    /// 恢复正常尺寸的速度系数.
    /// </summary>
    public float UpSpeed;

    /// <summary>
    /// 按下时采用的变化函数.
    /// </summary>
    public Ease DownEase;

    /// <summary>
    /// 抬起时采用的变化函数.
    /// </summary>
    public Ease UpEase;

    /// <summary>
    /// 按下时长宽变化的数值.
    /// </summary>
    public float ScaleNum;

    /// <summary>
    /// 判断该动画播放时是为UI，当该值为false时，该动画可以播放在模型上.
    /// </summary>
    public bool IsUI = true;

    private string mCurGoName;
    private Transform mTf;
    private GameObject mGo;
    private Vector3 mNormScale; // 正常尺寸
    private Vector3 mPressScale = Vector3.zero;

    private bool mIsUI
    {
        get
        {
            return IsUI;
        }
    }

    private Ray mRay;
    private RaycastHit mHit;

    private void Start()
    {
        mGo = gameObject;
        mCurGoName = mGo.name;

        // A speed of zero and Ease.Unset count as not set and get per-mode defaults; in UI mode
        // ScaleNum is always replaced by 0.1, whatever the inspector holds.
        if (mIsUI)
        {
            mTf = GetComponent<RectTransform>();
            if (DownSpeed == 0f)
            {
                DownSpeed = 0.1f;
            }
            if (UpSpeed == 0f)
            {
                UpSpeed = 0.2f;
            }
            if (DownEase == Ease.Unset)
            {
                DownEase = Ease.InQuint;
            }
            if (UpEase == Ease.Unset)
            {
                UpEase = Ease.InCirc;
            }
            ScaleNum = 0.1f;
            EventTriggerManager.InjectDownEvent(mGo, OnDownHandler);
            EventTriggerManager.InjectUpEvent(mGo, OnUpHandler);
        }
        else
        {
            mTf = transform;
            if (DownSpeed == 0f)
            {
                DownSpeed = 0.16f;
            }
            if (UpSpeed == 0f)
            {
                UpSpeed = 0.5f;
            }
            if (DownEase == Ease.Unset)
            {
                DownEase = Ease.InQuint;
            }
            if (UpEase == Ease.Unset)
            {
                UpEase = Ease.InOutBack;
            }
            if (ScaleNum == 0f)
            {
                ScaleNum = 0.1f;
            }
        }

        mNormScale = mTf.localScale;
        // ScaleNum is added to each axis, so a press grows the object: normal scale (1,1,1) with
        // ScaleNum 0.1 gives (1.1,1.1,1.1).
        mPressScale.Set(mNormScale.x + ScaleNum, mNormScale.y + ScaleNum, mNormScale.z + ScaleNum);
    }

    private void OnDownHandler()
    {
        // Animates only while the pointer is over a UI object, and never on an inactive object.
        if (!ClickUI)
        {
            return;
        }

        if (!mGo.activeSelf)
            return;

        mTf.DOScale(mPressScale, DownSpeed).SetEase(DownEase);
    }

    private void OnUpHandler()
    {
        if (!ClickUI)
        {
            return;
        }

        if (!mGo.activeSelf)
            return;

        mTf.DOScale(mNormScale, UpSpeed).SetEase(UpEase).OnComplete(OnUIUpComplete);
    }

    void OnUIUpComplete()
    {
    }

    private void OnMouseDown()
    {
        // Models react only when the pointer is not over UI, so a click that lands on a UI element
        // above the model does not pulse it.
        if (!mIsUI && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main && !ClickUI)
        {
            mTf.DOScale(mPressScale, DownSpeed).SetEase(DownEase).OnComplete(OnDownComplete);
        }
    }

    void OnDownComplete()
    {
        mTf.DOScale(mNormScale, UpSpeed).SetEase(UpEase).OnComplete(OnModelUpComplete);
    }

    void OnModelUpComplete()
    {
    }

    /// <summary>
    /// 检测鼠标点击是否点击在UI上
    /// </summary>
    private bool ClickUI
    {
        get
        {
            return Util.IsPointerOverUIObject(Input.mousePosition);
        }
    }

    /// <summary>
    /// 释放掉资源.
    /// </summary>
    private void OnDestroy()
    {
        mCurGoName = null;
        if (mTf != null)
        {
            // Kills the transform's tweens so no completion callback runs after destruction.
            mTf.DOKill();
        }
        mTf = null;
        mGo = null;
    }
}
