/*
 * Shows a step-by-step guide that frames one target control with four screen rectangles and points
 * a bouncing arrow at it. Show stores the guide data, subscribes to three Messenger messages and
 * lets the top rectangle cover the whole screen. Each "CHECK_NEXT_TASK_GUIDE_STEP" message runs
 * OnChekNextStep, which takes the first entry of DataList and, after a timer, resolves the target:
 * a building's handle button through Open_Building_Button, or a map button through
 * Move_Steel_Throne. Those resolvers write CurGo, Pos and PosType into the shared mData, call
 * ShowArrow and inject a click handler so that clicking the target ends the guide. OnDispose sets
 * mData to null, and the delayed callbacks check for that before doing any work.
 */
using System;
using UnityEngine;
using Common.Base;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// 任务指引
/// </summary>
public class TaskGuideCanvas : MonoBehaviour
{
    /// <summary>
    /// 容器
    /// </summary>
    public RectTransform tf;
    /// <summary>
    /// 容器
    /// </summary>
    public GameObject go;
    /// <summary>
    /// 箭头
    /// </summary>
    public RectTransform rtArrow;
    /// <summary>
    /// 箭头
    /// </summary>
    public GameObject goArrow;
    /// <summary>
    /// 父容器
    /// </summary>
    public Canvas canvas;
    /// <summary>
    /// 上
    /// </summary>
    public RectTransform rtUp;
    /// <summary>
    /// 左
    /// </summary>
    public RectTransform rtLeft;
    /// <summary>
    /// 下
    /// </summary>
    public RectTransform rtDown;
    /// <summary>
    /// 右
    /// </summary>
    public RectTransform rtRight;

    /// <summary>
    /// 箭头是否反转
    /// </summary>
    bool mChange;
    /// <summary>
    /// 箭头是否运行
    /// </summary>
    bool mShowThis;
    /// <summary>
    /// 数据缓存
    /// </summary>
    TaskGuideData mData;

    void Start()
    {
        // With this set, touches also raise mouse events. Clicking the container go then ends the
        // guide; this handler stays registered across Show/OnDispose cycles and is removed only in
        // OnDestroy.
        Input.simulateMouseWithTouches = true;
        EventTriggerManager.SetClickHandler(go, OnDispose);
    }

    /// <summary>
    /// Takes the front entry of DataList and removes it before its timer fires, so a second
    /// broadcast during the wait moves on to the following entry. Null data, an empty list or an
    /// unhandled step type ends the guide.
    /// </summary>
    public void OnChekNextStep()
    {

        if (mData != null && mData.DataList.Count > 0)
        {
            TaskGuideType2 type = mData.DataList[0];
            switch (type)
            {
                case TaskGuideType2.Open_Building_Level_Up:
                case TaskGuideType2.Open_Building_Check:
                    mData.DataList.RemoveAt(0);
                    // The handle object is looked up now, when the step is taken, and used one
                    // second later inside the timer callback.
                    GameObject gameObjectHandle1 = GameObject.Find("GameObjectHandle");
                    TimerManager.AddTimer(1 * 1000, 0, () =>
                    {
                        // The guide may have been disposed during the one-second wait; a null
                        // mData means there is nothing left to show.
                        if (mData == null)
                        {
                            return;
                        }
                        Transform tfGo = gameObjectHandle1.transform.GetChild(0);
                        if (tfGo == null)
                        {
                            OnDispose();
                            return;
                        }
                        RectTransform rtGo = tfGo.GetComponent<RectTransform>();
                        // The handle child's localScale is stored so that ShowArrow can scale the
                        // target button's sizeDelta by it.
                        mData.Scale = rtGo.localScale;
                        Open_Building_Button(rtGo.gameObject, gameObjectHandle1, type);
                    });
                    break;
                case TaskGuideType2.Move_Steel_Throne:
                case TaskGuideType2.Offer_A_Reward:
                case TaskGuideType2.Combat_Defense:
                    mData.DataList.RemoveAt(0);
                    // Map steps pass the step type through the timer to Move_Steel_Throne, with a
                    // shorter delay than the 1 * 1000 used for buildings.
                    TimerManager.AddTimer<TaskGuideType2>(300, 0, Move_Steel_Throne, type);
                    break;
                default:
                    OnDispose();
                    break;
            }
        }
        else
        {
            OnDispose();
        }
    }


    /// <summary>
    /// 移动铁王桌
    /// </summary>
    void Move_Steel_Throne(TaskGuideType2 type)
    {
        // The guide may have been disposed while the timer was pending.
        if (mData == null)
        {
            return;
        }

        // Each of the three map step types selects one UIMap button. Any other type keeps whatever
        // CurGo already held.
        if (type == TaskGuideType2.Move_Steel_Throne)
        {
            mData.CurGo = MonoSceneSingleton<UIMap>.GetInstance().mPvpBtn;
        }
        else if (type == TaskGuideType2.Offer_A_Reward)
        {
            mData.CurGo = MonoSceneSingleton<UIMap>.GetInstance().mPveBtn;
        }
        else if (type == TaskGuideType2.Combat_Defense)
        {
            mData.CurGo = MonoSceneSingleton<UIMap>.GetInstance().mKingDefBtn;
        }

        Vector3 v = MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(mData.CurGo.transform.position);
        Vector2 v2;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, v, canvas.worldCamera, out v2);
        RectTransform rt = mData.CurGo.GetComponent<RectTransform>();
        // The target's screen point is converted into tf's local space and then raised above the
        // target. For example, an arrow 80 tall over a button 100 tall is lifted by 40 + 100 + 20
        // = 160.
        v2.Set(v2.x, v2.y + rtArrow.sizeDelta.y * 0.5f + rt.sizeDelta.y + 20);

        mData.Pos = v2;
        // PosType 1 makes ShowArrow write Pos to the arrow's localPosition.
        mData.PosType = 1;

        ShowArrow(mData);

        // Clicking the highlighted map button now runs ClickInjectButton.
        EventTriggerManager.InjectClickHandler(mData.CurGo, ClickInjectButton);
    }

    /// <summary>
    /// Clears the injected handler from the target so its clicks no longer end the guide, then
    /// disposes the guide.
    /// </summary>
    void ClickInjectButton(GameObject go)
    {
        EventTriggerManager.InjectClickHandler(go, null);
        OnDispose();
    }

    /// <summary>
    /// 点击建筑
    /// </summary>
    void Open_Building_Button(GameObject go1, GameObject parentCanvas, TaskGuideType2 type)
    {
        if (mData == null)
        {
            return;
        }

        HandleButtonControl hbc = go1.GetComponent<HandleButtonControl>();

        // A Tavern_Recruit guide always points at the info button, whatever the step type. For the
        // other guide types, a missing enter or level-up button ends the guide.
        if (mData.GuideType == TaskGuideType.Tavern_Recruit)
        {
            mData.CurGo = hbc.InfoButton.gameObject;
        }
        else if (type == TaskGuideType2.Open_Building_Check)
        {
            if (hbc.EnterButton != null)
            {
                mData.CurGo = hbc.EnterButton.gameObject;
            }
            else
            {
                OnDispose();
                return;
            }
        }
        else if(type== TaskGuideType2.Open_Building_Level_Up)
        {
            if (hbc.LevelUPButton != null)
            {
                mData.CurGo = hbc.LevelUPButton.gameObject;
            }
            else 
            {
                OnDispose();
                return;
            }
        }
        
        EventTriggerManager.InjectClickHandler(mData.CurGo, ClickInjectButton);
        Vector3 v = MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(mData.CurGo.transform.position);
        Vector2 v2;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, v, canvas.worldCamera, out v2);
        // Buildings use a fixed 120 lift. PosType 2 makes ShowArrow write Pos as the arrow's
        // anchoredPosition.
        v2.Set(v2.x, v2.y + 120);

        mData.Pos = v2;
        mData.PosType = 2;

        ShowArrow(mData);
    }

    public void Show(TaskGuideData data, Action callback)
    {
        mData = data;
        gameObject.SetActive(true);
        // Removing the listeners before adding them keeps repeated Show calls from registering
        // each handler twice.
        Messenger.RemoveListener("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);

        Messenger.AddListener("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.AddListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.AddListener("CAMERAL_STRETCH", OnDispse);

        // No target is known yet, so the top rectangle spans the full screen and the other three
        // have zero size.
        rtUp.sizeDelta = new Vector2(Screen.width, Screen.height);
        rtLeft.sizeDelta = Vector2.zero;
        rtDown.sizeDelta = Vector2.zero;
        rtRight.sizeDelta = Vector2.zero;

        if (callback != null)
        {
            // The callback is run through the timer rather than called directly.
            TimerManager.AddTimer(10, 0, callback);
        }
    }

    /// <summary>
    /// 显示箭头
    /// </summary>
    public void ShowArrow(TaskGuideData data)
    {
        // This checks the stored field, not the argument: calling ShowArrow after OnDispose, or
        // before Show, does nothing. Otherwise the argument replaces the stored data.
        if (mData == null)
        {
            return;
        }
        mData = data;

        if (mData.CurGo != null)
        {
            // Screen size is multiplied by the expand factor so that it uses the same units as the
            // target positions computed below.
            float height = Screen.height * MonoUtil.GetInstance().GetExpandFactor();
            float width = Screen.width * MonoUtil.GetInstance().GetExpandFactor();

            RectTransform rt = mData.CurGo.GetComponent<RectTransform>();
            if (rt != null)
            {
                Vector2 pivot = rt.pivot;
                Vector2 size = rt.sizeDelta;
                size.Set(size.x * mData.Scale.x, size.y * mData.Scale.y);
                Bounds b = new Bounds(pivot, size);

                Camera camera = MonoSceneSingleton<UICamera>.GetInstance().GetCamera();
                Vector2 v = RectTransformUtility.WorldToScreenPoint(camera, mData.CurGo.transform.position);
                v *= MonoUtil.GetInstance().GetExpandFactor();
                // Pivot and scaled size give the target's edges. With pivot 0.5, a 200x100 target
                // at v = (500, 300) on a 1000x800 screen has left 400, right 600, top 350 and
                // bottom 250. That makes up (600, 450), left (400, 350), down (600, 250) and right
                // (400, 550).
                rtUp.sizeDelta = new Vector2(v.x + (b.size.x - b.size.x * b.center.x), height - (v.y + (b.size.y - b.size.y * b.center.y)));
                rtLeft.sizeDelta = new Vector2(v.x - b.size.x * b.center.x, v.y + (b.size.y - b.size.y * b.center.y));
                rtDown.sizeDelta = new Vector2(width - (v.x - b.size.x * b.center.x), v.y - (b.size.y * b.center.y));
                rtRight.sizeDelta = new Vector2(width - (v.x + b.size.x * b.center.x), height - (v.y - b.size.y * b.center.y));
            }
            else
            {
                // Objects that are not UI elements are measured by their BoxCollider and projected
                // with the main scene camera.
                Bounds b = GetObjectSize(mData.CurGo);
                Vector2 pivot = b.center;
                Vector2 size = b.size;

                pivot *= MonoUtil.GetInstance().GetExpandFactor();
                size *= MonoUtil.GetInstance().GetExpandFactor();

                Camera camera = MonoSceneSingleton<MainCamera>.GetInstance().GetCamera();
                Vector2 v = RectTransformUtility.WorldToScreenPoint(camera, mData.CurGo.transform.position);
                v *= MonoUtil.GetInstance().GetExpandFactor();
                // Math.Abs keeps every rectangle size non-negative when the target lies partly off
                // screen.
                rtUp.sizeDelta = new Vector2(Math.Abs(v.x + size.x + pivot.x), Math.Abs(height - (v.y + size.y + pivot.y)));
                rtLeft.sizeDelta = new Vector2(Math.Abs(v.x - size.x - pivot.x), Math.Abs(v.y + size.y + pivot.y));
                rtDown.sizeDelta = new Vector2(Math.Abs(width - (v.x - size.x - pivot.x)), Math.Abs(v.y - size.y + pivot.y));
                rtRight.sizeDelta = new Vector2(Math.Abs(width - (v.x + size.x + pivot.x)), Math.Abs(height - (v.y - size.y + pivot.y)));
            }
        }
        else
        {
            // A step with no target ends the guide before the arrow is touched.
            OnDispose();
            Debug.LogError("TaskGuideData is null");
            return;
        }

        goArrow.SetActive(true);
        // Starting with true makes the first tween move the arrow down.
        mChange = true;


        // For building guides, Pos is treated as a screen point and replaced by its equivalent in
        // tf's local space.
        if (mData.GuideType == TaskGuideType.Building)
        {
            Vector2 result;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(tf, mData.Pos, canvas.worldCamera, out result);
            mData.Pos = result;
        }


        // PosType selects the coordinate space for Pos: 1 is local, 2 is anchored, and any other
        // value is a world position.
        if (mData.PosType == 1)
        {
            rtArrow.localPosition = mData.Pos;
        }
        else if (mData.PosType == 2)
        {
            rtArrow.anchoredPosition = mData.Pos;
        }
        else
        {
            rtArrow.position = mData.Pos;
        }

        // Stops the running tween without completing it, so its OnComplete loop does not continue
        // alongside the new one.
        rtArrow.DOKill(false);
        DoMoveArrow();
    }


    /// <summary>
    /// Scales the BoxCollider's size by the object's lossyScale and multiplies both size and center
    /// by Bili(). The object must carry a BoxCollider.
    /// </summary>
    Bounds GetObjectSize(GameObject go)
    {
        BoxCollider bc = go.GetComponent<BoxCollider>();
        Vector3 size = Vector3.zero;
        Vector3 scale = go.transform.lossyScale;
        size = new Vector3(bc.size.x * scale.x, bc.size.y * scale.y, bc.size.z * scale.z);

        float b = Bili();
        size *= b;

        Vector3 center = bc.center;
        center *= b;

        Bounds bounds = new Bounds(center, size);
        return bounds;
    }

    /// <summary>
    /// Gives the ratio of the near plane (plus 0.01) to the view height at this component's
    /// distance from Camera.main. For example, FOV 60, distance 10 and near plane 0.3 give 0.31 /
    /// 11.547 ≈ 0.0268.
    /// </summary>
    float Bili()
    {
        Camera mCamera = UnityEngine.Camera.main;
        float mObjectDistToCam = Vector3.Distance(mCamera.transform.position, transform.position);

        float mObjectPixelSize = 2 * mObjectDistToCam * Mathf.Tan(mCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float mNearClipOffset = mCamera.nearClipPlane + 0.01f;
        float mScalar = mNearClipOffset / mObjectPixelSize;
        return mScalar;
    }

    /// <summary>
    /// Only this setter can set the flag to true; OnDispose and OnDestroy clear it.
    /// </summary>
    public bool isRun
    {
        set { mShowThis = value; }
        get { return mShowThis; }
    }

    /// <summary>
    /// Moves the arrow 35 away from its current anchored y, alternating down and up over 0.6
    /// seconds. OnComplete calls this method again, so the bounce loops until DOKill. For example,
    /// starting at y 100 the arrow goes to 65 and then back to 100.
    /// </summary>
    void DoMoveArrow()
    {
        float v;
        if (mChange)
        {
            Vector2 v2 = rtArrow.anchoredPosition;
            v = v2.y - 35;
        }
        else
        {
            v = rtArrow.anchoredPosition.y + 35;
        }
        mChange = !mChange;
        rtArrow.DOLocalMoveY(v, 0.6f, false).OnComplete(DoMoveArrow).SetEase(Ease.OutCubic);
    }


    /// <summary>
    /// Hides Component.gameObject. Every gameObject use in this class, including SetActive in Show
    /// and OnDispose, acts on the container go.
    /// </summary>
    public GameObject gameObject
    {
        get
        {
            return go;
        }
    }

    /// <summary>
    /// A parameterless wrapper that matches the Messenger callback signature. OnDispose takes
    /// optional parameters so that it also fits click handlers.
    /// </summary>
    void OnDispse()
    {
        OnDispose();
    }

    /// <summary>
    /// Clearing mData makes pending timer callbacks and ShowArrow do nothing. The container click
    /// handler is kept for the next Show.
    /// </summary>
    public void OnDispose(GameObject go = null, PointerEventData eventData = null)
    {
        mShowThis = false;
        gameObject.SetActive(false);
        goArrow.SetActive(false);
        rtArrow.DOKill(false);
        mData = null;
        Messenger.RemoveListener("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);
    }

    /// <summary>
    /// Also clears the container's click handler, which OnDispose leaves in place.
    /// </summary>
    void OnDestroy()
    {
        mShowThis = false;
        EventTriggerManager.SetClickHandler(go, null);
        rtArrow.DOKill(false);
        mData = null;
        Messenger.RemoveListener("CHECK_NEXT_TASK_GUIDE_STEP", OnChekNextStep);
        Messenger.RemoveListener("DISPOSE_TASK_GUIDE", OnDispse);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnDispse);
    }
}
