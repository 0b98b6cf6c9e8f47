/*
 * Makes a tree object in the main scene selectable. A mouse-up toggles the selection through
 * BuildingEditor and shows or hides a help button placed over the tree, while a floating can-click
 * tip stays anchored above it. Camera drag and stretch messages re-anchor both UI pieces, and an
 * unselect message clears the selection. Listeners added in Start are removed in OnDestroy.
 */
using UnityEngine;
using Common.Base;

public class HeartTreeController : MonoBehaviour
{
    public BuildingTipUIController GameObjectHandle;

    private bool bIsSelected = false;
    private float mHandlePanelYOffset;
    private GameObject mShowCanClickTip;
    private GameObject mGameObjectHandleCanvas;

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("UNSELECT_HEART_TREE", OnUnSelectHeartTree);

        CanClickTipShow();
    }

    /// <summary>
    /// The tip is created on the first call only and reused after that. The canvas is found by
    /// object name, so an object named GameObjectHandle must exist or reparenting the tip throws.
    /// </summary>
    void CanClickTipShow()
    {
        if (mShowCanClickTip == null)
        {
            mShowCanClickTip = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip")) as GameObject;
        }
        if (mGameObjectHandleCanvas == null)
        {
            mGameObjectHandleCanvas = GameObject.Find("GameObjectHandle");
        }

        mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);
        mShowCanClickTip.gameObject.SetActive(true);

        mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = ShowCanClickType.HEART_TREE;

        SetShowCanClickTipTransform();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("UNSELECT_HEART_TREE", OnUnSelectHeartTree);
    }

    void SetShowCanClickTipTransform()
    {
        if (mShowCanClickTip == null) return;

        Vector3 pos = gameObject.transform.position;
        // The anchor is raised 900 world units above the tree, and half the tip's rect height is
        // passed as the vertical offset.
        pos.y = pos.y + 900;

        float height = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2;
        Util.SetAttachmentUIPosition(mShowCanClickTip, pos, height, mGameObjectHandleCanvas);
    }

    void OnMouseUp()
    {
        if (SceneConfig.GetInstance().type != SceneType.Main)
        {
            return;
        }

        if (BuildingEditor.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            return;
        }

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }
        
        // A click while any heart tree is selected only deselects it, so the same click never
        // selects this tree as well.
        if (BuildingEditor.GetInstance().GetCurSelectedHeartTree() != null)
        {
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedHeartTree(null);
            GameObjectHandle.OneButtonHelp.SetActive(false);
            return ;
        }

        BuildingEditor.GetInstance().SetCurSelectedHeartTree(this.gameObject);

        Util.SetAttachmentUIPosition(GameObjectHandle.OneButtonHelp, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
        GameObjectHandle.OneButtonHelp.SetActive(true);
        // Being first among the canvas children, the button is drawn behind its siblings.
        GameObjectHandle.OneButtonHelp.transform.SetAsFirstSibling();
     
        bIsSelected = true;
    }

    void OnCameraDrag(object obj)
    {
        if (bIsSelected)
        {
            RefreshHandlePanel();
        }
        // The tip is always re-anchored, but the help button only while this tree is selected.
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
        Util.SetAttachmentUIPosition(GameObjectHandle.OneButtonHelp, this.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
    }

    void OnUnSelectHeartTree()
    {
        // Acts only if this tree holds the selection, so broadcasting the message to several trees
        // clears just the selected one.
        if (bIsSelected)
        {
            bIsSelected = false;
            BuildingEditor.GetInstance().SetCurSelectedHeartTree(null);
            GameObjectHandle.OneButtonHelp.SetActive(false);
        }
    }
}
