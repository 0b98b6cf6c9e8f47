/*
 * Shows a carriage that invites the player to bind a Facebook account, and drives it away once the
 * binding is done. Until then, a click tip floats above the carriage and a click toggles a
 * two-button panel. BIND_FACEBOOK_AND_REWARD starts a drive along -z; Update then fades the first
 * material and destroys the object. The carriage removes itself at start if the player is already
 * bound. Camera drag and zoom messages keep the panel and the tip placed over it.
 */
using UnityEngine;
using System;
using Common.Base;

public class CarriageController : MonoBehaviour
{
    public BuildingTipUIController GameObjectHandle;

    private AnimationController mAnimationController;
    private MaterialChange mMaterialChange;
    /// <summary>
    /// At 100 units per second the 1500-unit drive lasts 15 seconds, and the fade runs over 3
    /// seconds.
    /// </summary>
    private float mMoveSpeed = 100f;
    private int mTotalMoveDistance = 1500;
    private float mFadeDuration = 3f;

    private bool bIsSelected = false;
    // 控制面板相关
    private float mHandlePanelYOffset;

    private GameObject mShowCanClickTip = null;
    private GameObject mGameObjectHandleCanvas = null;

    private bool bIsMoving;
    private bool bISFading;
    private float mCurMoveDistance;
    private float mBetinFadeTime;

    void Start ()
    {
        // Destroy takes effect at the end of the frame, so the rest of Start still runs. The
        // listeners added below are removed again in OnDestroy.
        if (PlayerManager.GetInstance().BindFacebok)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        Messenger.AddListener("BIND_FACEBOOK_AND_REWARD", OnBindFacebookAndReward);
        Messenger.AddListener<System.Object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("UNSELECT_CARRIAGE", OnUnSelectCarriage);

        if (!PlayerManager.GetInstance().BindFacebok)
        {
            CanClickTipShow();
        }

        mAnimationController = gameObject.GetComponent<AnimationController>();
        mMaterialChange = gameObject.GetComponent<MaterialChange>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (bIsMoving)
        {
            // The carriage moves only along -z. The distance travelled is summed, so the stop does
            // not depend on where it started.
            float fMove = mMoveSpeed * Time.deltaTime;
            Vector3 pos = gameObject.transform.position;
            pos.z -= fMove;

            gameObject.transform.position = pos;
            mCurMoveDistance += fMove;

            // Any overshoot in the last frame is kept. The fade start time is taken here for the
            // alpha ramp.
            if (mCurMoveDistance >= mTotalMoveDistance)
            {
                bIsMoving = false;
                bISFading = true;

                mAnimationController.SetState(AnimationState.idle);

                mBetinFadeTime = Time.time;
            }
        }
        else if (bISFading)
        {
            // Only the first entry of MaterialChange.Material is faded.
            Color CurColor = mMaterialChange.Material[0].material.color;

            // Alpha falls linearly from 1 and reaches 0.1 at 2.7 seconds after the stop. At that
            // point the object is destroyed, before it is fully transparent.
            CurColor.a = 1 - (Time.time - mBetinFadeTime) / mFadeDuration;
            mMaterialChange.Material[0].material.color = CurColor;

            if (CurColor.a <= 0.1f)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

    void CanClickTipShow()
    {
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
        mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = ShowCanClickType.CARRIAGE;

        SetShowCanClickTipTransform();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BIND_FACEBOOK_AND_REWARD", OnBindFacebookAndReward);
        Messenger.RemoveListener<System.Object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("UNSELECT_CARRIAGE", OnUnSelectCarriage);
    }

    void SetShowCanClickTipTransform()
    {
        // After OnBindFacebookAndReward destroys the tip, Unity's overloaded null check makes this
        // method return early.
        if (mShowCanClickTip == null)
        {
            return;
        }

        Vector3 pos = gameObject.transform.position;
        // The tip sits 300 units above the carriage and is offset by half its own height.
        pos.y += 300;
        float MyHeigh = mShowCanClickTip.GetComponent<RectTransform>().rect.height * 0.5f;
        Util.SetAttachmentUIPosition(mShowCanClickTip, pos, MyHeigh, mGameObjectHandleCanvas);
    }

    void OnMouseUp()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().type != SceneType.Main)
            return;

        if (BuildingEditor.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        // Clicks are ignored while the carriage is driving away.
        if (bIsMoving)
        {
            return;
        }

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        // 如果当前有马车被选中
        if (BuildingEditor.GetInstance().GetCurSelectedCarriage() != null)
        {
            // If any carriage is already selected, the click is a deselect that hides the panel.
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedCarriage(null);
            GameObjectHandle.TwoButtonBind.SetActive(false);
            return;
        }

        BuildingEditor.GetInstance().SetCurSelectedCarriage(this.gameObject);

        Util.SetAttachmentUIPosition(GameObjectHandle.TwoButtonBind, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
        GameObjectHandle.TwoButtonBind.SetActive(true);
        GameObjectHandle.TwoButtonBind.transform.SetAsFirstSibling();
        // This broadcast is sent only when the carriage becomes selected.
        Messenger.Broadcast("NOTIFY_BindFaceBookBtnClick");
        bIsSelected = true;

    }

    void OnBindFacebookAndReward()
    {
        bIsMoving = true;

        UnityEngine.Object.Destroy(mShowCanClickTip);
        BuildingEditor.GetInstance().SetCurSelectedHeartTree(null);
        mAnimationController.SetState(AnimationState.move);
        GameObjectHandle.TwoButtonBind.SetActive(false);
    }

    void OnCameraDrag(System.Object obj)
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
        }
        // Unlike the panel, the tip is repositioned on every drag, whether or not the carriage is
        // selected.
        SetShowCanClickTipTransform();
    }
    void OnCameraStretch()
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
        }
        SetShowCanClickTipTransform();
    }

    void RefreshHandlePanel()
    {
        Util.SetAttachmentUIPosition(GameObjectHandle.TwoButtonBind, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
    }

    void OnUnSelectCarriage()
    {
        if (bIsSelected)
        {
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedCarriage(null);
            GameObjectHandle.TwoButtonBind.SetActive(false);
        }
    }
}
