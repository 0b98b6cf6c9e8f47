/*
 * Places a boss point on the map from its server record. The table row for its dataid gives the
 * chapter map, icon and caption, and the dataid also yields its map position. OnClick relies on
 * the BossPoint and mMapID values set by Init to open the PVE stronghold panel.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Map_BossPoint : MonoBehaviour
{
    private msg_BossPoint BossPoint;
    public AtlasImage PointIcon;
    public Text Name;
    public GameObject CanClickArea;
    int mMapID;
    int mPosition;
    void Start()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, this.OnClick);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    /// <summary>
    /// 设置据点信息
    /// </summary>
    /// <param name="TempBP"></param>
    public void Init(msg_BossPoint TempBP)
    {
        BossPoint = TempBP;
        mMapID = TableDataManager.GetInstance().bosspointTable.GetInt((int)BossPoint.dataid, "chapterid");
        // The position is derived from the dataid rather than sent by the server.
        mPosition = Util.MakeBossPointPos((int)BossPoint.dataid);
        InitInfoPanel();

        Util.SetMapPointPos(gameObject, mPosition);
    }

    /// <summary>
    /// 初始化据点信息面板
    /// </summary>
    void InitInfoPanel()
    {
        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)BossPoint.dataid, "pointimag");
        Name.text = TableDataManager.GetInstance().mapidTable.GetString(mMapID, "name");
    }

    /// <summary>
    /// 据点的点击响应事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="eventData"></param>
    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        // is_view > 0 opens the panel in viewed mode.
        Map_PVEPoint.ShwoStrongholdPanelForPVE(BossPoint.is_view > 0 ? true : false, mMapID, mPosition, gameObject);
    }
}
