/*
 * Marks a monster, robbery, resource or defense point on the map and, when clicked, pops a short
 * enemy stronghold panel next to it. Init takes the position, the viewed flag and the map id from
 * whichever message matches the point type, then fills level and name from the map id table and
 * places the object. The click handler is registered in Start and removed in OnDestroy, and clicks
 * that end a camera drag are ignored. The popup builder is static, so it works from its arguments
 * alone and needs no instance state.
 */
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class Map_PVEPoint : MonoBehaviour
{
    public Text LevelText;
    public Text PointNameText;
    public GameObject CanClickArea;
    private MapPointType PointType;

    private msg_PvpPoint FightPoint;
    private msg_RobPoint RobPoint;
    private msg_ResPoint ResPoint;
    private msg_DefensePoint mDefensePoint;

    private int Position;
    /// <summary>
    /// Stays false for monster and defense points, so clicking those builds no popup.
    /// </summary>
    private bool bIsViewed = false;
    /// <summary>
    /// Stays -1 unless Init gets a resource or defense message, so monster and rob points look up
    /// row -1 for level and name.
    /// </summary>
    private int MapID = -1;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClickEvent);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the message matching TempType is read; the others may be null. A type not listed below
    /// leaves Position unchanged.
    /// </summary>
    public void Init(MapPointType TempType, msg_PvpPoint TempFP = null, msg_RobPoint TempRP = null, msg_ResPoint TempResP = null, msg_DefensePoint tempDefensePoint = null)
    {
        PointType = TempType;
        FightPoint = TempFP;
        RobPoint = TempRP;
        ResPoint = TempResP;
        mDefensePoint = tempDefensePoint;
        if (PointType == MapPointType.Monster)
        {
            Position = FightPoint.pos;
        }
        else if (PointType == MapPointType.Rob)
        {
            Position = RobPoint.pos;
            // Convert.ToBoolean treats any nonzero is_view as viewed.
            bIsViewed = System.Convert.ToBoolean(RobPoint.is_view);
        }
        else if (PointType == MapPointType.Resource)
        {
            MapID = (int)ResPoint.dataid;
            Position = ResPoint.pos;
            bIsViewed = System.Convert.ToBoolean(ResPoint.is_view);
        }
        else if (PointType == MapPointType.DEFENSE)
        {
            MapID = (int)mDefensePoint.dataid;
            Position = mDefensePoint.pos;
        }


        InitInfoPanel();

        Util.SetMapPointPos(gameObject, Position);
    }

    private void InitInfoPanel()
    {
        if (LevelText != null)
        {
            LevelText.text = TableDataManager.GetInstance().mapidTable.GetInt(MapID, "maplvl").ToString();
        }
        if (PointNameText != null)
        {
            PointNameText.text = TableDataManager.GetInstance().mapidTable.GetString(MapID, "name");
        }
    }

    /// <summary>
    /// Builds the popup only when bIsViewed is true; otherwise nothing is created and the placement
    /// step is skipped.
    /// </summary>
    public static void ShwoStrongholdPanelForPVE(bool bIsViewed, int TempMapID, int TempPos, GameObject PointGO)
    {
        GameObject UIPointGO = null;
        if (bIsViewed)
        {
            int[] TempGainitems = TableDataManager.GetInstance().mapidTable.GetIntArray(TempMapID, "gainitems");
            UIPointGO = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelShort"));
            if (UIPointGO == null)
                return;

            EnemyStrongholdPanelShort UIPointGOScript = UIPointGO.GetComponent<EnemyStrongholdPanelShort>();
            if (UIPointGOScript != null)
            {
                UIPointGOScript.Init(TempMapID, TempPos, 0);
            }
        }

        //获得弹窗长宽，据点NGUI
        if (UIPointGO != null)
        {
            float UIPointGOWidth = UIPointGO.GetComponent<RectTransform>().rect.width;
            float UIPointGOHeight = UIPointGO.GetComponent<RectTransform>().rect.height;
            float PointGOWidth = PointGO.GetComponent<RectTransform>().rect.width;
            float PointGOHeight = PointGO.GetComponent<RectTransform>().rect.height;
            // Util.SetStrongholdPos gets the point's viewport position from the main camera and
            // both rect sizes, so it can place the popup beside the point.
            Util.SetStrongholdPos(UIPointGO, Camera.main.WorldToViewportPoint(PointGO.transform.position), UIPointGOWidth, UIPointGOHeight, PointGOWidth, PointGOHeight);
        }
    }


    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }


    public void OnClickEvent(GameObject obj, PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
            return;

        // Passes the values Init stored for this point.
        ShwoStrongholdPanelForPVE(bIsViewed, MapID, Position, gameObject);
    }


}
