/*
 * Makes a wandering merchant figure walk between random points inside the area spanned by
 * RangePoint, pausing WalkInterval milliseconds between walks. Update alternates between an idle
 * countdown and a straight walk toward the target that GetNextTarget picks. Clicking the figure
 * selects it: it freezes, turns to the camera and shows a one-button panel. Camera drag and zoom
 * messages keep that panel, or the click tip, placed over the figure, and UNSELECT_BUSINESSMAN
 * deselects it. The click tip is shown or hidden by asking BuildingShowTipJudgeMent, and this is
 * asked again whenever ShowTipChange is broadcast.
 */
using UnityEngine;
using System;
using Common.Base;
using Common.Utils;

public class BusinessmanController : MonoBehaviour {

    public BuildingTipUIController GameObjectHandle;
    public int WalkInterval;
    public float MoveSpeed;

    /// <summary>
    /// Corner points of the walking area; the object destroys itself in Start if this array is
    /// empty.
    /// </summary>
    public Vector3[] RangePoint;
    private Vector3 mNextTarget = Vector3.zero;

    private AnimationController mAnimationController;
    private bool bIsSelected = false;
    /// <summary>
    /// While this is positive the figure stands still; once it reaches zero or below, the figure
    /// walks.
    /// </summary>
    private float mRemainTimeForIdle = 0;    // 剩余停留时间

    // 控制面板相关
    private float mHandlePanelYOffset;

    private GameObject mShowCanClickTip = null;
    private GameObject mGameObjectHandleCanvas = null;

    void Awake () 
    {
        // WalkInterval is in milliseconds, so 2500 gives a 2.5 second pause.
        mRemainTimeForIdle = WalkInterval / 1000f;

        mAnimationController = this.gameObject.GetComponent<AnimationController>();
    }
    void Start () {

        // The listeners are added before the empty-RangePoint check, so OnDestroy still has
        // matching listeners to remove when the object destroys itself below.
        Messenger.AddListener<System.Object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("UNSELECT_BUSINESSMAN", OnUnSelectBusinessman);

        Messenger.AddListener("ShowTipChange", JudgeIfNeedShowCanClickTip);

        if (RangePoint.Length == 0)
        {
            UnityEngine.Object.Destroy(gameObject);
            
            return;
        }

        this.gameObject.transform.position = RangePoint[UnityEngine.Random.Range(0, RangePoint.Length)];

        mAnimationController.SetState(AnimationState.idle);

        JudgeIfNeedShowCanClickTip();

    }

    void JudgeIfNeedShowCanClickTip()
    {
        // The type is fixed to Shop, so the judgement is always asked about the shop tip, with
        // zero for both remaining arguments.
        ShowCanClickType type = ShowCanClickType.Shop;
        bool b = false;
        if (type != ShowCanClickType.None)
        {
            b = Common.Base.Singleton<BuildingShowTipJudgeMent>.GetInstance().
                    JudgeBuildTipShowOrNot(type, 0, 0);
        }
        if (b == true)
        {
            // The tip prefab and the GameObjectHandle canvas are looked up once and then reused.
            // Hiding only deactivates the tip, so it can be shown again without creating a new
            // instance.
            if (mShowCanClickTip == null)
            {
                mShowCanClickTip = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip"));
            }
            if (mGameObjectHandleCanvas == null)
            {
                mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
            }
            mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
            mShowCanClickTip.gameObject.SetActive(true);
            mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = type;
        }
        else
        {
            if (mShowCanClickTip != null)
            {
                mShowCanClickTip.gameObject.SetActive(false);
            }
        }
        SetShowCanClickTipTransform();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<System.Object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("UNSELECT_BUSINESSMAN", OnUnSelectBusinessman);

        Messenger.RemoveListener("ShowTipChange", JudgeIfNeedShowCanClickTip);
    }

    void Update () {

        // While selected, the figure neither counts down nor moves.
        if (bIsSelected == true)
            return;

        if (mRemainTimeForIdle > 0)
        {
            mRemainTimeForIdle -= Time.deltaTime;
            if (mRemainTimeForIdle <= 0)
            {
                // 获得下一个目标
                mNextTarget = GetNextTarget();
                // The figure turns to face the target in one step; the walk then just follows
                // transform.forward.
                Vector3 forward = mNextTarget - this.gameObject.transform.position;
                this.gameObject.transform.forward = forward;

                mAnimationController.SetState(AnimationState.move);
            }
        }
        else
        {
            SetShowCanClickTipTransform();

            this.gameObject.transform.position += this.gameObject.transform.forward * MoveSpeed * Time.deltaTime;
            Vector3 cur = mNextTarget - this.gameObject.transform.position;
            // A dot product of zero or below means the target is now beside or behind the figure,
            // so the walk stops even if the last frame overshot. The pause timer is then reset for
            // the next walk.
            if (Vector3.Dot(cur, this.gameObject.transform.forward) <= 0)
            {
                mAnimationController.SetState(AnimationState.idle);
                mRemainTimeForIdle = WalkInterval / 1000f;
            }
        }
    }

    void SetShowCanClickTipTransform()
    {
        if (mShowCanClickTip == null || this.gameObject == null)
        {
            return;
        }

        Vector3 pos = this.gameObject.transform.position;
        // The tip is anchored 500 units above the figure and offset by half its own height.
        pos.y += 500;
        float MyHeigh = mShowCanClickTip.GetComponent<RectTransform>().rect.height * 0.5f;
        Util.SetAttachmentUIPosition(mShowCanClickTip, pos, MyHeigh, mGameObjectHandleCanvas);
    }
    /// <summary>
    /// Picks a random edge between neighbouring corners, with the last corner wrapping to the
    /// first, and a random point on that edge. It then picks a random point between that point and
    /// another corner off the edge, so the target stays inside the convex hull of RangePoint.
    /// Example with four corners: Index 3 gives EndIndex 0, so Offset is 0 or 1; skipping corners 3
    /// and 0, an Offset of 1 picks corner 2.
    /// </summary>
    Vector3 GetNextTarget()
    {
        int Index = UnityEngine.Random.Range(0, RangePoint.Length);
        Vector3 Start = RangePoint[Index];

        int EndIndex;
        if (Index != RangePoint.Length - 1)
            EndIndex = Index + 1;
        else
            EndIndex = 0;

        Vector3 End = RangePoint[EndIndex];
        Vector3 CenterStart = Start + (End - Start) * UnityEngine.Random.Range(0.0f, 1.0f);



        // Fallback for when no corner lies off the edge, as with two corners, where the loop skips
        // both.
        Vector3 ControlTarget = RangePoint[0];

        // 获取其他不是此范围的点
        int Offset = UnityEngine.Random.Range(0, RangePoint.Length - 2);
        // Offset counts down over the corners that are not on the chosen edge; the corner reached
        // when it is 0 becomes the control point.
        for (int i = 0; i < RangePoint.Length; ++i)
        {
            if (i == Index || i == EndIndex)
            {
                continue;
            }
            if (Offset == 0)
            {
                ControlTarget = RangePoint[i];
                break;
            }
            Offset--;
        }

        return ControlTarget + (CenterStart - ControlTarget) * UnityEngine.Random.Range(0.0f, 1.0f);
    }

    void OnMouseUp()
    {
        // Clicks count only in the main scene, and not while the build-confirm canvas is open or
        // the pointer is over UI.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().type != SceneType.Main)
            return;

        if (BuildingEditor.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        // 如果当前有游商被选中
        if (BuildingEditor.GetInstance().GetCurSelectedBusinessman() != null)
        {
            // If any merchant is selected, this one included, the click is a deselect. The
            // selected merchant handles the broadcast in OnUnSelectBusinessman and shows its tip
            // again.
            Messenger.Broadcast("UNSELECT_BUSINESSMAN");
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedBusinessman(null);
            GameObjectHandle.OneButtonPub.SetActive(false);
            return;
        }

        mAnimationController.SetState(AnimationState.idle);

        BuildingEditor.GetInstance().SetCurSelectedBusinessman(this.gameObject);

        Util.SetAttachmentUIPosition(GameObjectHandle.OneButtonPub, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
        GameObjectHandle.OneButtonPub.SetActive(true);
        GameObjectHandle.OneButtonPub.transform.SetAsFirstSibling();

        bIsSelected = true;

        // Resetting the timer means that after deselection the figure waits a full interval before
        // it walks again.
        mRemainTimeForIdle = WalkInterval / 1000f;

        RefreshBusinessmanForward();

        if (mShowCanClickTip != null)
        {
            mShowCanClickTip.gameObject.SetActive(false);
        }

    }

    void OnCameraDrag(System.Object obj)
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
            RefreshBusinessmanForward();
        }
        else
        {
            SetShowCanClickTipTransform();
        }
    }
    void OnCameraStretch()
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
            RefreshBusinessmanForward();
        }
        else
        {
            SetShowCanClickTipTransform();
        }
    }
    void RefreshBusinessmanForward()
    {
        Vector3 newForward = Camera.main.transform.position;
        newForward.y = 0;
        this.gameObject.transform.forward = newForward - this.gameObject.transform.position;

    }
    void RefreshHandlePanel()
    {
        Util.SetAttachmentUIPosition(GameObjectHandle.OneButtonPub, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
    }
    void OnUnSelectBusinessman()
    {
        if (bIsSelected)
        {
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedBusinessman(null);
            GameObjectHandle.OneButtonPub.SetActive(false);

            // Re-evaluates the click tip that was hidden on selection.
            JudgeIfNeedShowCanClickTip();
        }
    }
}
