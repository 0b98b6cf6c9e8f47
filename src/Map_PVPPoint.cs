/*
 * Displays an enemy player's base on the map with icon, head, name and level, and opens a
 * stronghold panel when clicked. Init stores the message and boss point id, fills the widgets and
 * places the object; ResetPointInfo refills them from the stored message later. A click that does
 * not end a camera drag calls ShowStrongholdPanelForPVP, which compares the server time with the
 * message's last refresh time to get the flag passed to the panel. The click handler is registered
 * in Start and removed in OnDestroy.
 */
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class Map_PVPPoint : MonoBehaviour
{
    public AtlasImage PointIcon;
    public AtlasImage HeadIcon;
    public Text PlayerName;
    public Text PlayerLevel;
    public GameObject CanClickArea;
    private msg_PvpPoint FightPoint;
    private int mBossPointID;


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
    /// Rebuilds the widgets from the message Init stored, so Init must have run first.
    /// </summary>
    public void ResetPointInfo()
    {
        InitInfoPanel();
    }

    public void Init(msg_PvpPoint TempFP, int bossPointID)
    {
        FightPoint = TempFP;
        mBossPointID = bossPointID;
        InitInfoPanel();
        Util.SetMapPointPos(gameObject, TempFP.pos);
    }

    private void InitInfoPanel()
    {
        PointIcon.spriteName = MapDataManager.GetInstance().GetPVPPointIcon();
        // The head sprite comes from the userHead table row keyed by the enemy's photo id.
        HeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int)FightPoint.enemy_info.photo, "bigmaphero");
        if (PlayerName != null)
        {
            PlayerName.text = FightPoint.enemy_info.name.ToString();
        }
        if (PlayerLevel != null)
        {
            PlayerLevel.text = string.Format("Lv.{0}", FightPoint.enemy_info.level);
        }
    }

    public void ShowStrongholdPanelForPVP(bool bIsViewed, int tempPositon, GameObject pointGameObject)
    {
        GameObject UIPointGO = null;
        // True once PVPPointCanChangeTime has passed since last_refresh_time. Example: limit 300,
        // refresh at 1000, server time 1350 gives 350 >= 300, so the flag is true.
        bool showRevision = ServerTimer.GetInstance().GetServerTime() - FightPoint.last_refresh_time >= (ulong)GlobalConfig.GetInstance().PVPPointCanChangeTime;
        if (showRevision)
        {
            UIPointGO = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelSimple"));
            if (UIPointGO == null)
                return;
            EnemyStrongholdPanelSimple UIPointGOScript = UIPointGO.GetComponent<EnemyStrongholdPanelSimple>();
            if (UIPointGOScript != null)
            {
                // showRevision is passed through as the panel's last argument.
                UIPointGOScript.Init(FightPoint, false, 0, showRevision);
            }
        }
        else
        {
            UIPointGO = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EnemyStrongholdPanelSimple"));
            if (UIPointGO == null)
                return;

            EnemyStrongholdPanelSimple UIPointGOScript = UIPointGO.GetComponent<EnemyStrongholdPanelSimple>();
            if (UIPointGOScript != null)
            {
                UIPointGOScript.Init(FightPoint, false, 0, showRevision);
            }
        }


        //获得弹窗长宽，据点NGUI
        if (UIPointGO != null)
        {
            float UIPointGOWidth = UIPointGO.GetComponent<RectTransform>().rect.width;
            float UIPointGOHeight = UIPointGO.GetComponent<RectTransform>().rect.height;
            float PointGOWidth = pointGameObject.GetComponent<RectTransform>().rect.width;
            float PointGOHeight = pointGameObject.GetComponent<RectTransform>().rect.height;
            // Places the popup beside the point from its viewport position and both rect sizes.
            Util.SetStrongholdPos(UIPointGO, Camera.main.WorldToViewportPoint(pointGameObject.transform.position), UIPointGOWidth, UIPointGOHeight, PointGOWidth, PointGOHeight);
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
        // is_view 0 becomes false and any other value true.
        ShowStrongholdPanelForPVP(FightPoint.is_view == 0u ? false : true, FightPoint.pos, gameObject);
    }
}
