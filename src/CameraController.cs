/*
 * Drives a perspective camera over a ground plane at y = 0. It handles wheel and pinch zoom, mouse
 * or one-finger drag panning with an inertial fling on release, and three scripted moves: an
 * opening pull-in toward the main building, a timed pan to a focus point, and guide-driven moves
 * toward a target object. LateUpdate checks the guide move, the guide toggle, the opening move and
 * the focus pan in that order, and the first one active takes the frame; otherwise pointer input
 * runs. Awake caches bounds from SceneConfig and builds a yaw-aligned rectangle, and CheckPosition
 * clamps user-driven positions to height limits and to that rectangle. Messenger events start the
 * scripted moves and flag building drags so that releasing a building does not fling the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Utils;
using Common.Base;
using DG.Tweening;

public class CameraController : MonoBehaviour
{

    private bool CameraLimit = false;
    /// <summary>
    /// Compared with the sqrMagnitude of the ground-plane drag vector in CheckDrag, so this is a
    /// squared world distance: the pointer must move the grabbed ground point about 245 units (sqrt
    /// of 60000) before the camera starts to follow.
    /// </summary>
    private float kMinMoveOffset = 60000.0f;
    /// <summary>
    /// Corners of the viewable rectangle on y = 0, built in CalculateViewableArea: P0 back-left, P1
    /// back-right, P2 front-right, P3 front-left, relative to the camera's yaw.
    /// </summary>
    private Vector3 mViewableAreaP0 = new Vector3();
    private Vector3 mViewableAreaP1 = new Vector3();
    private Vector3 mViewableAreaP2 = new Vector3();
    private Vector3 mViewableAreaP3 = new Vector3();
    /// <summary>
    /// Multiplier for both wheel and pinch zoom; replaced by the SceneConfig value in Awake.
    /// </summary>
    private float ZoomSpeed = 8.0f;

    private Vector3 InitPos;

    /// <summary>
    /// Extents of the viewable rectangle measured from the GridPlane position along the yaw-aligned
    /// forward and left axes.
    /// </summary>
    private float mLeftDistanceFromMapCenter;
    private float mRightDistanceFromMapCenter;
    private float mUpDistanceFromMapCenter;
    private float mDownDistanceFromMapCenter;
    /// <summary>
    /// Height clamp used by CheckPosition and by the opening move; Awake lowers the max further to
    /// fit the rectangle.
    /// </summary>
    private float mCameraMaxY;
    private float mCameraMinY;
    /// <summary>
    /// Horizontal unit vectors of the camera yaw; they stay zero if CalculateViewableArea finds no
    /// GridPlane.
    /// </summary>
    private Vector3 mLocalViewForward = Vector3.zero;
    private Vector3 mLocalViewLeft = Vector3.zero;
    /// <summary>
    /// Pitch in radians, read once in Awake; later rotation changes are not reflected in the
    /// clamping math.
    /// </summary>
    private float mCameraRotationRad;
    private float mHalfFOV;
    /// <summary>
    /// Becomes true once a drag has passed kMinMoveOffset; until then CheckDrag leaves the camera
    /// where it is.
    /// </summary>
    private bool mCameraIsMovingByDrag;
    /// <summary>
    /// Screen position and camera position that each pan step is measured from.
    /// </summary>
    private Vector2 mLastFrameMousePosition = Vector2.zero;
    private Vector3 mLastFrameCameraPosition = Vector3.zero;
    /// <summary>
    /// False until the two-finger pan has recorded its first midpoint; reset on every frame with
    /// fewer than two touches.
    /// </summary>
    private bool mStartDragOfTouch = false;
    /// <summary>
    /// Vector3.one is used as the "no pivot yet" marker; the first moving pinch frame replaces it
    /// with the zoom pivot, and a still pinch frame restores it.
    /// </summary>
    private Vector3 mPositionInMapTrace = Vector3.one;
    private Vector2 mLastFrameMiddlePositionOfTouch = Vector2.zero;
    private Vector3 mLastFrameCameraPositionOfTouch = Vector3.zero;
    /// <summary>
    /// Fling state: speed decays in InertiaMove; the direction is an unnormalized ground-plane
    /// vector, so its length also scales the movement.
    /// </summary>
    private bool mInertiaMove = false;
    private float mInertiaMoveSpeed = 0.0f;
    private Vector3 mInertiaMoveDirection = Vector2.zero;
    /// <summary>
    /// Recent pointer samples, at most mInertiaMoveMaxCount; on release the oldest sample and the
    /// summed frame times give the fling speed.
    /// </summary>
    private Queue<DragMouseInfo> mInertiaMoveLastFrameMousePositions = new Queue<DragMouseInfo>();
    private int mInertiaMoveMaxCount = 5;
    /// <summary>
    /// Set by the BUILDING_DRAG event; while true, releasing the pointer does not start a fling.
    /// Cleared on mouse release or when no touches remain.
    /// </summary>
    private bool mBuildingDragInCurClick = false;

    /// <summary>
    /// False means the next CheckDrag call only records anchors instead of moving.
    /// </summary>
    bool startDrag = false;

    /// <summary>
    /// Finger positions from the previous pinch frame; both zero means there is no previous frame,
    /// and GetDistance then returns 0.
    /// </summary>
    private Vector2 lastTouchPos1 = Vector2.zero;
    private Vector2 lastTouchPos2 = Vector2.zero;
    private Vector3 cameraStartPosition = Vector3.zero;
    //处理拖动与编辑器的冲突 true表示此时的CAMERA应能响应鼠标拖拽事件
    private bool isDragCameraEnable = false;

    //对焦目标地点
    private bool mCanFocusTargetPos = false;
    /// <summary>
    /// Focus pan state: once mCanFocusTargetPos is set it is never cleared, so only the first
    /// accepted focus request runs.
    /// </summary>
    private bool mFocusTargetPosEnd = false;
    private Vector3 mCameraFocusPos = Vector3.zero;
    private Vector3 mMainBuildingPosition = Vector3.zero;
    private float mBeginFocusTime = 0.0f;
    /// <summary>
    /// Duration in seconds shared by the focus pan and the opening pull-in; replaced from
    /// SceneConfig in Awake.
    /// </summary>
    private float TotalMoveTime = 3.0f;
    private bool mMainBuildingPosInited = false;

    //开场镜头移动
    private bool mCanMoveTowardMainBuilding = false;
    /// <summary>
    /// The opening pull-in starts MoveMaxDistance behind the main building along the view axis and
    /// ends MoveMinDistance behind it.
    /// </summary>
    private bool mMoveTowardMainBuildingEnd = false;
    private float mBeginMoveTime = 0;
    private int MoveMaxDistance = 15000;
    private int MoveMinDistance = 5000;

    //引导移动镜头
    private bool mAutoMoveForGuide = false;
    /// <summary>
    /// Guide move target, flattened to y = 0, with speed in world units per second.
    /// </summary>
    private Vector3 mTargetPosForGuide = Vector3.zero;
    private float mMoveSpeedForGuide = 0.0f;
    private GameObject mGuideTargetGo = null;
    /// <summary>
    /// When false, LateUpdate does nothing after the guide-move check, so scripted moves and input
    /// are both frozen.
    /// </summary>
    private bool guideToggle = true;
    /// <summary>
    /// One reused instance; BeginCameraAutoMoveForGuide copies Group and Step into it instead of
    /// keeping the caller's object.
    /// </summary>
    private GuideStepInfo mCurGuideID = new GuideStepInfo();
    private Callback mMoveToTCallBack = null;
    // Use this for initialization
    void Awake ()
	{
	    // The extents must be loaded before CalculateViewableArea, which builds the corners from
	    // them.
	    mLeftDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().LeftDistanceFromMapCenter;
	    mRightDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().RightDistanceFromMapCenter;
	    mUpDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().UpDistanceFromMapCenter;
	    mDownDistanceFromMapCenter = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().DownDistanceFromMapCenter;
	    mCameraMaxY = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraMaxY;
	    mCameraMinY = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraMinY;
	    mCameraRotationRad = gameObject.transform.eulerAngles.x * Mathf.Deg2Rad;
	    // Camera.fieldOfView is the vertical angle, so this is the half vertical angle in radians.
	    mHalfFOV = (Camera.main.fieldOfView * 0.5f) * Mathf.Deg2Rad;
	    // Must run before the two caps below, which measure the corners it sets.
	    CalculateViewableArea();
        // Lowers the height cap using the rectangle width (P0 to P1), aspect, half FOV and pitch.
        // If GridPlane was missing every corner is at the origin, this width is 0, and the cap
        // drops to 0.
        mCameraMaxY = Mathf.Min(mCameraMaxY, (mViewableAreaP0 - mViewableAreaP1).magnitude / 2f / (Camera.main.aspect) / Mathf.Sin(mHalfFOV) * Mathf.Cos(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV));
        // The ground depth a view covers at height y is y times (tan of the far edge angle from
        // vertical minus tan of the near edge angle), so the depth P1 to P2 divided by that
        // difference is the highest camera that fits. Example: pitch 45°, half FOV 15° gives
        // tan60° − tan30° ≈ 1.155; a 10000-unit depth caps the height at about 8660.
        mCameraMaxY = Mathf.Min(mCameraMaxY, (mViewableAreaP2 - mViewableAreaP1).magnitude / (Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV) - Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad - mHalfFOV)));
        CameraLimit = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraLimit;
	    ZoomSpeed = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().ZoomSpeed;

        InitPos = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().InitPos;
        TotalMoveTime = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().TotalMoveTime;
        MoveMaxDistance = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().MoveMaxDistance;
        MoveMinDistance = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().MoveMinDistance;

        // Starting position; the opening pull-in or the focus pan may override it once their
        // events arrive.
        gameObject.transform.position = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().CameraDefaultPos;
	    // Each of these four subscriptions is removed in OnDestroy.
	    Messenger.AddListener<Vector3>("MAIN_BUILDING_CREATE", OnCreateMainBuilding);
	    Messenger.AddListener<Vector3>("CAMERA_FOCUS_POS_INITED", OnInitCameraFocusPos);
	    Messenger.AddListener("BUILDING_DRAG", OnBuildingDrag);
	    Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);
    }

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Clears the samples so that a fling cannot use samples recorded before the toggle changed.
    /// </summary>
    void OnGuideToggleChange(bool arg1)
    {
        mInertiaMoveLastFrameMousePositions.Clear();
        guideToggle = arg1;
    }

    /// <summary>
    /// Returns (a, b, c, d) of the plane a·x + b·y + c·z + d = 0 through the three points, written
    /// out from the 4x4 determinant form; collinear points give all zeros.
    /// </summary>
    Vector4 GetPlane(Vector3 v1,Vector3 v2,Vector3 v3)
    {
        return new Vector4(v1.y * v2.z - v1.y * v3.z - v2.y * v1.z + v2.y * v3.z + v3.y * v1.z - v3.y * v2.z,
                           -v1.x * v2.z + v1.x * v3.z + v2.x * v1.z - v2.x * v3.z - v3.x * v1.z + v3.x * v2.z,
                            v1.x * v2.y - v1.x * v3.y - v2.x * v1.y + v2.x * v3.y + v3.x * v1.y - v3.x * v2.y,
                            -v1.x * v2.y * v3.z + v1.x * v3.y * v2.z + v2.x * v1.y * v3.z - v2.x * v3.y * v1.z - v3.x * v1.y * v2.z + v3.x * v2.y * v1.z);
    }

    /// <summary>
    /// True only when p is strictly on the positive side of the plane; points on the plane give
    /// false.
    /// </summary>
    bool GetPlaneSide(Vector4 plane,Vector3 p)
    {
        return plane.x * p.x + plane.y * p.y + plane.z * p.z + plane.w > 0;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<Vector3>("MAIN_BUILDING_CREATE", OnCreateMainBuilding);
        Messenger.RemoveListener<Vector3>("CAMERA_FOCUS_POS_INITED", OnInitCameraFocusPos);
        Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);
        Messenger.RemoveListener("BUILDING_DRAG", OnBuildingDrag);
    }

    void LateUpdate()
    {
        // The guide move runs even when guideToggle is false, and it blocks everything else while
        // active.
        if(mAutoMoveForGuide)
        {
            CameraAutoMoveForGuide();
            return;
        }

        if(!guideToggle)
        {
            return;
        }

        // Each scripted move returns true while it owns the camera; on its final frame it returns
        // false, so input handling resumes in that same frame.
        if (MoveTowardMainBuilding())
        {
            return;
        }
        if (FocusTargetPos())
        {
            return;
        }

        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance() == null)
        {
            return;
        }

        // While a captain skill is being dragged in a fight, the camera ignores input; clearing
        // the samples stops a fling when that drag is released.
        if(Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight && Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING)
        {
            mInertiaMoveLastFrameMousePositions.Clear();
            return;
        }

        // A press that is not over UI arms camera dragging, stops any fling and starts a fresh
        // sample history.
        if (Input.GetMouseButtonDown(0) && !Util.IsPointerOverUIObject(Input.mousePosition))
        {
            isDragCameraEnable = true;
            mInertiaMove = false;
            Land.SetLandDraged(false);
            mInertiaMoveLastFrameMousePositions.Clear();
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDragCameraEnable = false;
        }
        // A fling blocks the input handling below until it decays; a new press above stops it
        // first.
        if (mInertiaMove)
        {
            InertiaMove();
            return;
        }
        if (Util.IsOnTouchDevice())
        {
            // With no fingers down, a building drag can no longer be in progress, so the next
            // release may fling again.
            if (Input.touchCount == 0)
            {
                mBuildingDragInCurClick = false;
            }
            // Two or more fingers: pinch zoom toward a pivot plus a pan by the midpoint, using
            // only the first two touches.
            if (Input.touchCount > 1)
            {
                Touch touch1 = Input.GetTouch(0);
                if (touch1.phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    // The pivot is computed once per pinch from the midpoint's near-plane world
                    // point and the camera position via MapCameraController.GetPositionInLine;
                    // zoom then moves along the line from camera to pivot.
                    if (mPositionInMapTrace == Vector3.one)
                    {
                        Vector3 middlePosition = (Input.GetTouch(0).position + Input.GetTouch(1).position) / 2;
                        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(middlePosition.x, middlePosition.y, Camera.main.nearClipPlane));
                        mPositionInMapTrace = MapCameraController.GetPositionInLine(worldPosition, gameObject.transform.position, 0);
                    }
                    Vector2 touchPos1 = Input.GetTouch(0).position;
                    Vector2 touchPos2 = Input.GetTouch(1).position;

                    // Change in squared finger separation, in pixels squared. Example: 100 px
                    // apart last frame and 110 now gives 12100 − 10000 = 2100; with ZoomSpeed 8
                    // the camera moves 2100 × 0.0018 × 8 ≈ 30 units toward the pivot. Pinching in
                    // gives a negative value and moves the camera away.
                    float distance = GetDistance(touchPos1, touchPos2);
                    Vector3 dir = mPositionInMapTrace - gameObject.transform.position;
                    Vector3 position = gameObject.transform.position + dir.normalized * distance * 0.0018f * ZoomSpeed;
                    transform.position = position;
                    // The pan anchor is set to the zoomed position, so the pan in CheckDrag adds
                    // to the zoom; its CheckPosition call also clamps the zoomed position.
                    mLastFrameCameraPositionOfTouch = position;
                    CheckDrag(touchPos1, touchPos2, dir);
                    lastTouchPos1 = Input.GetTouch(0).position;
                    lastTouchPos2 = Input.GetTouch(1).position;

                    Messenger.Broadcast("CAMERAL_STRETCH");
                }
                else
                {
                    // Fingers held still: forget the previous frame so the next movement
                    // recomputes the pivot and starts with a zero zoom step.
                    lastTouchPos1 = Vector2.zero;
                    lastTouchPos2 = Vector2.zero;
                    mPositionInMapTrace = Vector3.one;
                }
                // A pinch cancels any one-finger drag and clears the samples, so lifting the
                // fingers afterwards does not fling.
                startDrag = false;
                mCameraIsMovingByDrag = false;
                mInertiaMoveLastFrameMousePositions.Clear();
                Messenger.Broadcast("DISPOSE_TASK_GUIDE");
            }
            else
            {
                if (Input.touchCount == 1)
                {
                    var touch = UnityEngine.Input.GetTouch(0);
                    // Samples are kept only while dragging is armed and no building is held, with
                    // the queue trimmed to the newest mInertiaMoveMaxCount entries.
                    if (touch.phase != TouchPhase.Ended)
                    {
                        if (isDragCameraEnable && BuildingEditor.GetInstance().GetCurHoldBuilding() == null)
                        {
                            DragMouseInfo newFrameInfo = new DragMouseInfo();
                            newFrameInfo.DeltaTime = Time.deltaTime;
                            newFrameInfo.Position = UnityEngine.Input.GetTouch(0).position;
                            mInertiaMoveLastFrameMousePositions.Enqueue(newFrameInfo);
                            if(mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                            {
                                mInertiaMoveLastFrameMousePositions.Dequeue();
                            }
                        }
                    }
                    else
                    {
                        // When the finger lifts, the fling is computed the same way as for a mouse
                        // release; see the desktop branch below for a worked example.
                        if(mInertiaMoveLastFrameMousePositions.Count > 0 && !mBuildingDragInCurClick)
                        {
                            Vector3 lastcPos = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                            float deltaTime = Time.deltaTime;
                            while (mInertiaMoveLastFrameMousePositions.Count > 0)
                            {
                                deltaTime += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                            }
                            if (deltaTime > 0.0f)
                            {
                                mInertiaMove = true;
                                Vector3 cPos = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                                mInertiaMoveSpeed = (lastcPos - cPos).magnitude / deltaTime / 1000.0f;
                                mInertiaMoveDirection = lastcPos - cPos;
                            }
                        }
                    }
                }

                // The drag runs only for exactly one armed finger; otherwise the drag state is
                // reset so the next drag re-anchors.
                if (Input.touchCount == 1 && isDragCameraEnable)
                {
                    CheckDrag(UnityEngine.Input.GetTouch(0).position);
                }
                else
                {
                    startDrag = false;
                    mCameraIsMovingByDrag = false;
                }
                // Resets the two-finger state so that the next pinch starts without a stale
                // midpoint or separation.
                mStartDragOfTouch = false;
                lastTouchPos1 = Vector2.zero;
                lastTouchPos2 = Vector2.zero;
            }
        }
        else
        {
            // The wheel moves the camera along its forward axis. Example: axis 0.1 with ZoomSpeed
            // 8 moves 0.1 × 8 × 1000 = 800 units. Passing dir lets CheckPosition clamp the height
            // by sliding along the zoom line.
            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                Vector3 dir = transform.forward * ZoomSpeed * Input.GetAxis("Mouse ScrollWheel") * 1000.0f;
                Vector3 position = transform.position + dir;
                transform.position = CheckPosition(position, dir);
                Messenger.Broadcast("CAMERAL_STRETCH");

            }
            // Drag and sampling happen on every frame the button is held while armed; sampling is
            // skipped while a building is held.
            if (Input.GetMouseButton(0) && isDragCameraEnable)
            {
                CheckDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                if (BuildingEditor.GetInstance().GetCurHoldBuilding() == null)
                {
                    DragMouseInfo newFrameInfo = new DragMouseInfo();
                    newFrameInfo.Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    newFrameInfo.DeltaTime = Time.deltaTime;
                    mInertiaMoveLastFrameMousePositions.Enqueue(newFrameInfo);
                    if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
                    {
                        mInertiaMoveLastFrameMousePositions.Dequeue();
                    }
                }
            }
            else
            {
                startDrag = false;
                mCameraIsMovingByDrag = false;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Fling from the oldest sample to the release point. Example: five samples of
                // 0.016 s; the oldest is dequeued without adding its own time, the other four add
                // 0.064, plus this frame's 0.016, for 0.08 s. If their ground points are 400
                // apart, speed = 400 / 0.08 / 1000 = 5. Direction is oldest minus current, so the
                // camera keeps moving opposite to the pointer, the same way it does while
                // dragging.
                if (!mBuildingDragInCurClick && mInertiaMoveLastFrameMousePositions.Count > 0)
                {
                    Vector3 lastcPos = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
                    float deltaTime = Time.deltaTime;
                    while(mInertiaMoveLastFrameMousePositions.Count > 0)
                    {
                        deltaTime += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
                    }
                    // Guards the division by the summed frame time.
                    if (deltaTime > 0.0f)
                    {
                        mInertiaMove = true;
                        Vector3 cPos = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        mInertiaMoveSpeed = (lastcPos - cPos).magnitude / deltaTime / 1000.0f;
                        mInertiaMoveDirection = lastcPos - cPos;
                    }
                }
                mBuildingDragInCurClick = false;
            }
        }
    }

    /// <summary>
    /// Ignored in scenes where CameraCanFocusForScene is false and once a focus has been accepted.
    /// In step 4 of the incomplete ShowFight guide group, it instead disables land touches,
    /// broadcasts the guide toggle as false (which this class also receives, freezing its own
    /// input), snaps to the guide start position and tweens to the end position with DOTween.
    /// </summary>
    void OnInitCameraFocusPos(Vector3 args)
    {
        if (!CameraCanFocusForScene())
        {
            return;
        }
        if (mCanFocusTargetPos)
        {
            return;
        }

        mCameraFocusPos = args;
        mBeginFocusTime = Time.time;
        if (!Common.Base.Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowFight) && Common.Base.Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.ShowFight
            && Common.Base.Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Step == 4)
        {
            UserGuideWhiteList.IfCanTouchLand = false;
            Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);
            gameObject.transform.position = GuideCanvasController.GetInstance().CameraStartPosForEnterScene;
            gameObject.transform.DOMove(GuideCanvasController.GetInstance().CameraEndPosForEnterScene, GuideCanvasController.GetInstance().CameraMoveTimeForEnterScene).Play().OnComplete(OnCameraMoveEndForEnterSceneInGuideFignt);
        }
        else
        {
            mCanFocusTargetPos = true;
        }
    }

    
    /// <summary>
    /// Pauses through NOTIFY_PAUSE, then advances the guide 0.5 s later; Invoke finds the method by
    /// its name string, so renaming it breaks the call.
    /// </summary>
    void OnCameraMoveEndForEnterSceneInGuideFignt()
    {
        Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
        Invoke("DelayWhenCameraMoveEndForEnterSceneInGuideFight", 0.5f);
    }

    /// <summary>
    /// Moves the guide to the given ShowFight step value, then advances it by one step.
    /// </summary>
    void DelayWhenCameraMoveEndForEnterSceneInGuideFight()
    {
        Common.Base.Singleton<UserGuideManager>.GetInstance().SetGuideStepInfo(GuideGroupEnum.ShowFight, 30000);
        Common.Base.Singleton<UserGuideManager>.GetInstance().EnterNextStep();
    }


    /// <summary>
    /// Records the main building position that both scripted moves start from; FocusTargetPos waits
    /// for this flag, so a focus request may arrive before this event. The pull-in runs only where
    /// focusing is not allowed; in the listed attack and defense modes it requests a focus on the
    /// GlobalConfig fight position instead.
    /// </summary>
    void OnCreateMainBuilding(Vector3 args)
    {
        if(mCanMoveTowardMainBuilding)
        {
            return;
        }
        mMainBuildingPosInited = true;
        mMainBuildingPosition = args;
        mBeginMoveTime = Time.time;
        if (!CameraCanFocusForScene())
        {
            mCanMoveTowardMainBuilding = true;
        }
        else if(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
	    {
            Vector3 pos = new Vector3(Common.Base.Singleton<GlobalConfig>.GetInstance().CameraFocusXPositionForFight, 0,
                Common.Base.Singleton<GlobalConfig>.GetInstance().CameraFocusZPositionForFight);
            OnInitCameraFocusPos(pos);
        }
    }

    /// <summary>
    /// False for the main scene and for the listed detect, replay and expedition-detect modes,
    /// where the opening pull-in is used instead of a focus pan.
    /// </summary>
    bool CameraCanFocusForScene()
    {
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main || Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK ||
			Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pans linearly from the camera spot above the main building to the spot above the focus
    /// point, both placed back along the view axis by t, the distance along that axis that reaches
    /// the current height. Example: with TotalMoveTime 3, after 1.5 s the camera is halfway.
    /// Returns true on every frame up to and including the final one.
    /// </summary>
    private bool FocusTargetPos()
    {
        if (mFocusTargetPosEnd || !mCanFocusTargetPos || !mMainBuildingPosInited)
        {
            return false;
        }
        Vector3 cameraPos = Camera.main.transform.position;
        float t = cameraPos.y / (Camera.main.transform.forward * -1).normalized.y;

        Vector3 targetPos = mCameraFocusPos + (Camera.main.transform.forward * -1).normalized * t;
        Vector3 originPos = mMainBuildingPosition + (Camera.main.transform.forward * -1).normalized * t;
        // At the end the camera snaps exactly to the target, which removes any overshoot from
        // frame timing.
        if (Time.time - mBeginFocusTime >= TotalMoveTime)
        {
            gameObject.transform.position = targetPos;
            Messenger.Broadcast("NOTIFY_FIGHT_CAMERA_MOVE_OVER");
        }
        else
        {
            Vector3 position = originPos + (Time.time - mBeginFocusTime) / TotalMoveTime * (targetPos - originPos);
            gameObject.transform.position = position;
        }
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        if (Time.time - mBeginFocusTime >= TotalMoveTime)
        {
            mFocusTargetPosEnd = true;

            // The land drag flag is cleared only when no pointer is down, so a drag already in
            // progress is not cut off.
            if (Util.IsOnTouchDevice())
            {
                if (Input.touchCount == 0)
                {
                    Land.SetLandDraged(false);
                }
            }
            else
            {
                if (!Input.GetMouseButton(0))
                {
                    Land.SetLandDraged(false);
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Places the camera on the backward view axis from the main building, at a distance that
    /// shrinks linearly over TotalMoveTime. Example: max 15000, min 5000, 3 s: at 1.5 s the
    /// distance is 5000 + 0.5 × 10000 = 10000. It stops once time runs out or the position would
    /// fall to mCameraMinY or below.
    /// </summary>
    private bool MoveTowardMainBuilding()
    {
        if (mMoveTowardMainBuildingEnd || !mCanMoveTowardMainBuilding)
        {
            return false;
        }

        if (Time.time - mBeginMoveTime > TotalMoveTime)
        {
            mMoveTowardMainBuildingEnd = true;
            Land.SetLandDraged(false);
            return false;
        }

        Vector3 position = mMainBuildingPosition + Camera.main.transform.forward * -1 * MoveMinDistance
            + (1.0f - (Time.time - mBeginMoveTime) / TotalMoveTime) * (MoveMaxDistance - MoveMinDistance) *
            Camera.main.transform.forward * -1;
        if (position.y <= mCameraMinY)
        {
            mMoveTowardMainBuildingEnd = true;
            Land.SetLandDraged(false);
            return false;
        }
        gameObject.transform.position = position;
        Messenger.Broadcast("CAMERAL_STRETCH");
        return true;
    }

    /// <summary>
    /// One-pointer pan. Nothing happens while the selected building is the held one. Until the
    /// threshold is crossed, the anchor stays at the press point; at the crossing the camera
    /// re-anchors with a zero step, so the slack drag distance is absorbed instead of causing a
    /// jump.
    /// </summary>
    private void CheckDrag(Vector2 pos)
    {
        if(BuildingEditor.GetInstance().GetCurSelectedBuilding() != null)
        {
            if (BuildingEditor.GetInstance().GetCurSelectedBuilding() == BuildingEditor.GetInstance().GetCurHoldBuilding())
            {
                return;
            }
        }
        if (startDrag == false)
        {
            mLastFrameMousePosition = pos;
            mLastFrameCameraPosition = transform.position;
            startDrag = true;
        }
        else
        {
            Vector3 lastPos = GetPlanePoint(mLastFrameMousePosition);
            Vector3 position = GetPlanePoint(pos);
            Vector3 dir = lastPos - position;
            if(!mCameraIsMovingByDrag && dir.sqrMagnitude > kMinMoveOffset)
            {
                mCameraIsMovingByDrag = true;
                mLastFrameCameraPosition = transform.position;
                dir = Vector3.zero;
            }
            if (mCameraIsMovingByDrag)
            {
                // Moving the camera by (old ground point − new ground point) keeps the ground
                // under the pointer following it; the anchors are then updated so each frame adds
                // only its own step.
                Vector3 targetPosition = mLastFrameCameraPosition + dir;
                transform.position = CheckPosition(targetPosition, Vector3.zero);
                mLastFrameMousePosition = pos;
                mLastFrameCameraPosition = transform.position;
                Messenger.Broadcast<object>("CAMERADRAG", gameObject);
            }
        }
    }

    /// <summary>
    /// Casts a ray from this transform through the screen point at the near plane and intersects it
    /// with y = 0. The ray must point downward (n.y &lt; 0) to reach the ground in front of the
    /// camera.
    /// </summary>
    private Vector3 GetPlanePoint(Vector2 mousePos)
    {
        Vector3 worldPos = MainCamera.GetInstance().GetCamera().ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, MainCamera.GetInstance().GetCamera().nearClipPlane));

        Vector3 dir = worldPos - transform.position;
        Vector3 n = dir.normalized;
        float deltaY = -transform.position.y / n.y;

        Vector3 position = transform.position + n * deltaY;
        return position;
    }

    /// <summary>
    /// Returns the change in squared separation rather than distance, and 0 when there is no
    /// previous pinch frame.
    /// </summary>
    private float GetDistance(Vector2 pos1, Vector2 pos2)
    {
        if (lastTouchPos1 == Vector2.zero && lastTouchPos2 == Vector2.zero)
        {
            return 0f;
        }
        Vector2 newTouchVector = pos2 - pos1;
        return newTouchVector.sqrMagnitude - (lastTouchPos2 - lastTouchPos1).sqrMagnitude;
    }

    /// <summary>
    /// Lets other code set the drag state; passing false makes the next CheckDrag call re-anchor
    /// instead of moving.
    /// </summary>
    public void SetStartDrag(bool bStartDrag)
    {
        startDrag = bStartDrag;
    }

    /// <summary>
    /// Two-finger pan by the finger midpoint. The zoom direction is passed on so that height
    /// clamping slides along the zoom line. The first call only records anchors.
    /// </summary>
    private void CheckDrag(Vector2 touch1, Vector2 touch2, Vector3 direction)
    {
        if (mStartDragOfTouch == false)
        {
            mStartDragOfTouch = true;
            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
            mLastFrameCameraPositionOfTouch = transform.position;
        }
        else
        {
            Vector3 lastPos = GetPlanePoint(mLastFrameMiddlePositionOfTouch);
            Vector3 position = GetPlanePoint((touch1 + touch2) / 2);
            Vector3 dir = lastPos - position;

            transform.position = CheckPosition(mLastFrameCameraPositionOfTouch + dir, direction);
            mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
            mLastFrameCameraPositionOfTouch = transform.position;
        }

    }

    /// <summary>
    /// Clamps the height first, sliding along direction when it is non-zero, or setting y directly
    /// otherwise. It then projects points of the view footprint onto the ground: xLen and zLen are
    /// the near and far edge distances ahead, and xx is a sideways offset from aspect and FOV. Each
    /// axis tests one edge and checks the opposite edge only if the first passes, shifting the
    /// position by the gap between the footprint point and the edge.
    /// </summary>
    private Vector3 CheckPosition(Vector3 position, Vector3 direction)
    {
        if (position.y > mCameraMaxY)
        {
            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, mCameraMaxY);
            }
            else
            {
                position.y = mCameraMaxY;
            }
        }
        else if (position.y < mCameraMinY)
        {
            if (direction != Vector3.zero)
            {
                position = MapCameraController.GetPositionInLine(position, position + direction, mCameraMinY);
            }
            else
            {
                position.y = mCameraMinY;
            }
        }

        float xLen = position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad - mHalfFOV);
        float zLen = position.y * Mathf.Tan(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV);
        float xx = Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().aspect * zLen / Mathf.Sin(Mathf.PI / 2 - mCameraRotationRad + mHalfFOV) * Mathf.Sin(mHalfFOV);
        Vector3 tmpPos = position + mLocalViewForward * zLen;
        tmpPos.y = 0;

        // The sign of the cross product's up component shows which side of the P2→P3 edge the far
        // footprint point lies on; a negative value means it is past the far edge.
        if (Vector3.Dot(Vector3.Cross(tmpPos - mViewableAreaP2, mViewableAreaP3 - mViewableAreaP2), Vector3.up) < 0)
        {
            Vector3 targetPoint = CalculateIntersectionPoint(mViewableAreaP2, mViewableAreaP3, tmpPos, mLocalViewForward);
            position = position + (targetPoint - tmpPos);
        }
        else
        {
            tmpPos = position + mLocalViewForward * xLen;
            tmpPos.y = 0;
            if (Vector3.Dot(Vector3.Cross(tmpPos - mViewableAreaP1, mViewableAreaP0 - mViewableAreaP1), Vector3.up) > 0)
            {
                Vector3 targetPoint = CalculateIntersectionPoint(mViewableAreaP1, mViewableAreaP0, tmpPos, mLocalViewForward);
                position = position + (targetPoint - tmpPos);
            }
        }

        // The sideways test uses the right edge P1→P2 first, then the left edge P0→P3; corrections
        // move along mLocalViewLeft.
        tmpPos = position + mLocalViewForward * zLen - mLocalViewLeft * xx;
        tmpPos.y = 0;
        if (Vector3.Dot(Vector3.Cross(tmpPos - mViewableAreaP1, mViewableAreaP2 - mViewableAreaP1), Vector3.up) < 0)
        {
            Vector3 targetPoint = CalculateIntersectionPoint(mViewableAreaP1, mViewableAreaP2, tmpPos, mLocalViewLeft);
            position = position + (targetPoint - tmpPos);
        }
        else
        {
            tmpPos = position - mLocalViewForward * zLen + mLocalViewLeft * xx;
            tmpPos.y = 0;
            if (Vector3.Dot(Vector3.Cross(tmpPos - mViewableAreaP0, mViewableAreaP3 - mViewableAreaP0), Vector3.up) > 0)
            {
                Vector3 targetPoint = CalculateIntersectionPoint(mViewableAreaP0, mViewableAreaP3, tmpPos, mLocalViewLeft);
                position = position + (targetPoint - tmpPos);
            }
        }
        return position;
    }

    /// <summary>
    /// Uses yaw only, so the rectangle stays level even though the camera is pitched. If there is
    /// no GridPlane, it returns and leaves the corners and axes at zero.
    /// </summary>
    private void CalculateViewableArea()
    {
        GameObject gridPlane = GameObject.Find("GridPlane");
        if (gridPlane == null)
        {
            return;
        }

        mLocalViewForward = Quaternion.Euler(0, gameObject.transform.eulerAngles.y, 0) * Vector3.forward;
        mLocalViewLeft = Vector3.Cross(mLocalViewForward, Vector3.up);
        mViewableAreaP0 = gridPlane.transform.position - mLocalViewForward * mDownDistanceFromMapCenter + mLocalViewLeft * mLeftDistanceFromMapCenter;
        mViewableAreaP1 = gridPlane.transform.position - mLocalViewForward * mDownDistanceFromMapCenter - mLocalViewLeft * mRightDistanceFromMapCenter;
        mViewableAreaP2 = gridPlane.transform.position + mLocalViewForward * mUpDistanceFromMapCenter - mLocalViewLeft * mRightDistanceFromMapCenter;
        mViewableAreaP3 = gridPlane.transform.position + mLocalViewForward * mUpDistanceFromMapCenter + mLocalViewLeft * mLeftDistanceFromMapCenter;
        mViewableAreaP0.y = 0;
        mViewableAreaP1.y = 0;
        mViewableAreaP2.y = 0;
        mViewableAreaP3.y = 0;
    }

    /// <summary>
    /// Solves for the point in the XZ plane where the line through p1 and p2 meets the line through
    /// p3 along v. Each line is written as z = k·x + b, with k the tangent of its angle to world
    /// +X, and the result has y = 0.
    /// </summary>
    private Vector3 CalculateIntersectionPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 v)
    {
        float k1 = Mathf.Tan(Vector3.Angle(p2 - p1, Vector3.right) * Mathf.Deg2Rad);
        float k2 = Mathf.Tan(Vector3.Angle(v, Vector3.right) * Mathf.Deg2Rad);

        float b1 = p1.z - k1 * p1.x;
        float b2 = p3.z - k2 * p3.x;

        float x = (b2 - b1) / (k1 - k2);
        float z = k1 * x + b1;
        return new Vector3(x, 0, z);
    }

    /// <summary>
    /// Decelerates by dt × (2 × (s²/9 + 2s) + 1.5). Example: s = 5, dt = 0.016 gives a drop of
    /// 0.016 × 27.06 ≈ 0.43, to about 4.57. With a 400-unit direction the first step moves about 32
    /// units. At zero speed the fling ends, the samples clear and land dragging resets.
    /// </summary>
    private void InertiaMove()
    {
        mInertiaMoveSpeed = mInertiaMoveSpeed + Time.deltaTime * ((Mathf.Pow(mInertiaMoveSpeed, 2) / 9 + mInertiaMoveSpeed * 2) * 2.0f + 1.5f) * -1;

        if (mInertiaMoveSpeed <= 0.0f)
        {
            mInertiaMove = false;
            mInertiaMoveLastFrameMousePositions.Clear();
            Land.SetLandDraged(false);
            return;
        }

        Vector3 position = gameObject.transform.position + Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection;
        transform.position = CheckPosition(position, Vector3.zero);
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
    }


    /// <summary>
    /// Moves Camera.main at a constant speed toward the spot above the target, using the same
    /// height-preserving offset as the focus pan; when a callback is given, the height is fixed at
    /// 5417 instead. A negative dot product means the next step would pass the target, so the move
    /// ends where it is without stepping or snapping. The end event is broadcast only when a guide
    /// step was supplied.
    /// </summary>
    private void CameraAutoMoveForGuide()
    {
        Vector3 cameraPos = Camera.main.transform.position;
        float t = cameraPos.y / (Camera.main.transform.forward * -1).normalized.y;

        Vector3 targetPos = mTargetPosForGuide + (Camera.main.transform.forward * -1).normalized * t;
        if (mMoveToTCallBack != null)
        {
            targetPos.Set(targetPos.x, 5417.0f, targetPos.z);
        }
        Vector3 transPos = Camera.main.transform.position + mMoveSpeedForGuide * Time.deltaTime * (targetPos - Camera.main.transform.position).normalized;
        float dotValue = Vector3.Dot(targetPos - Camera.main.transform.position, targetPos - transPos);
        if (dotValue < 0)
        {
            if (!mCurGuideID.ifClean())
            {
                Messenger.Broadcast("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", mCurGuideID, mGuideTargetGo);
            }
            mCurGuideID.Clean();
            mGuideTargetGo = null;
            mAutoMoveForGuide = false;
            Land.SetLandDraged(false);

            if(mMoveToTCallBack != null)
            {
                mMoveToTCallBack();
            }

            return;
        }
        Messenger.Broadcast<object>("CAMERADRAG", gameObject);
        Camera.main.transform.position = transPos;
    }

    /// <summary>
    /// Starts a guide move; it takes over LateUpdate from the next frame on. targetGo is
    /// dereferenced, so it must not be null. A null guideID clears the stored step, which
    /// suppresses the end event, and a non-null callback both fixes the height and runs when the
    /// move ends.
    /// </summary>
    public void BeginCameraAutoMoveForGuide(GameObject targetGo, float speed, GuideStepInfo guideID, Callback moveCallBack = null)
    {
        GLogger.Log("开始移动位置");
        mAutoMoveForGuide = true;
        mGuideTargetGo = targetGo;
        mTargetPosForGuide = targetGo.transform.position;
        mTargetPosForGuide.y = 0;
        mMoveSpeedForGuide = speed;
        if(guideID != null)
        {
            mCurGuideID.Group = guideID.Group;
            mCurGuideID.Step = guideID.Step;
        }
        else
        {
            mCurGuideID.Clean();
        }

        mMoveToTCallBack = moveCallBack;
    }

    /// <summary>
    /// Raised by the BUILDING_DRAG event; it stops the next pointer release from starting a fling.
    /// </summary>
    void OnBuildingDrag()
    {
        mBuildingDragInCurClick = true;
    }

   
}
