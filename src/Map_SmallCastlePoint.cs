/*
 * Shows a small castle point on the map with an icon from the boss point table, and on click opens
 * a tip for its cloud id beside the point. Init sets the cloud id, the icon and whether clicks may
 * show the tip; clicks ending a camera drag, or made while that flag is false, do nothing. The
 * click handler is hooked in Start and unhooked in OnDestroy, each only when CanClickArea is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Tools;
using Common.Base;

public class Map_SmallCastlePoint : MonoBehaviour
{
    public AtlasImage PointIcon;
    public GameObject CanClickArea;
    private int mCloudID;
    /// <summary>
    /// False until Init sets it, so a point that was never initialised ignores clicks.
    /// </summary>
    private bool mCanShowTipWhenClick;


    // Use this for initialization
    void Start()
    {
        if (CanClickArea != null)
        {
            EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init(int cloudID,int bossPointID, bool canShowTipWhenClick)
    {
        mCloudID = cloudID;
        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString(bossPointID, "pointimag");
        mCanShowTipWhenClick = canShowTipWhenClick;
    }

    private void OnDestroy()
    {
        if (CanClickArea != null)
        {
            EventTriggerManager.SetClickHandler(CanClickArea, null);
        }
    }

    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
            return;
        if (!mCanShowTipWhenClick)
        {
            return;
        }
        ShowTip();
    }

    /// <summary>
    /// A new tip is instantiated on every allowed click and placed beside the point using both rect
    /// sizes and the point's viewport position.
    /// </summary>
    private void ShowTip()
    {
        GameObject UIPointGO = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/SmallCastleTip"));

        UIPointGO.GetComponent<HoldedSmallCastlePointTip>().Init(mCloudID);

        //获得弹窗长宽，据点NGUI
        if (UIPointGO != null)
        {
            float UIPointGOWidth = UIPointGO.GetComponent<RectTransform>().rect.width;
            float UIPointGOHeight = UIPointGO.GetComponent<RectTransform>().rect.height;
            float PointGOWidth = gameObject.GetComponent<RectTransform>().rect.width;
            float PointGOHeight = gameObject.GetComponent<RectTransform>().rect.height;
            Util.SetStrongholdPos(UIPointGO, Camera.main.WorldToViewportPoint(gameObject.transform.position), UIPointGOWidth, UIPointGOHeight, PointGOWidth, PointGOHeight);
        }
    }
}
