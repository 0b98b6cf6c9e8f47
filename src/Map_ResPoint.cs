/*
 * Draws a resource building on the map and opens its resource point panel when clicked. Init
 * stores the message, then fills level, name, icon, background and a per-resource effect from the
 * resource building table row given by dataid, and places the object. The building type decides
 * whether the resource kind comes from the producetype or the storetype column. The click handler
 * is registered in Start and removed in OnDestroy, and clicks ending a camera drag are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Tools;
using Common.Base;

public class Map_ResPoint : MonoBehaviour
{
    public AtlasImage PointIcon;
    public Image ResourceIconBackground;
    public Image ResourceIcon;
    public Text LevelText;
    public Text NameText;
    public GameObject CanClickArea;
    private msg_ResPoint ResPoint;

    /// <summary>
    /// Indexed by resource kind, 0 wood, 1 food, 2 iron, 3 gold, so it needs at least four entries;
    /// InitInfoPanel only turns one on and never turns any off.
    /// </summary>
    public GameObject[] effects;
    // Use this for initialization
    void Start () {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    public void Init(msg_ResPoint TempRP)
    {
        ResPoint = TempRP;
        InitInfoPanel();
        Util.SetMapPointPos(gameObject, TempRP.pos);
    }

    private void InitInfoPanel()
    {
        if (LevelText != null)
        {
            LevelText.text = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)ResPoint.dataid, "level").ToString();
        }
        if (NameText != null)
        {
            NameText.text = TableDataManager.GetInstance().resourseBuildingTable.GetString((int)ResPoint.dataid, "name");
        }

        if (ResourceIconBackground != null)
        {
            // own_type 4 picks the bulexk01 background; every other value picks bulexk02.
            if (ResPoint.own_type == 4)//看守中，资源点被衙门占领
            {
                ResourceIconBackground.sprite = Util.LoadResource<Sprite>("UI/Textures/Common/bulexk01.png");
            }
            else
            {
                ResourceIconBackground.sprite = Util.LoadResource<Sprite>("UI/Textures/Common/bulexk02.png");
            }

        }

        string tempIcon = TableDataManager.GetInstance().resourseBuildingTable.GetString((int)ResPoint.dataid, "icon");
        if (PointIcon != null)
        {
            PointIcon.spriteName = tempIcon;
        }

        int tempType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)ResPoint.dataid, "type");
        // Stays 0 when the building is neither a productivity building nor a storehouse, and 0 is
        // then used for both the effect switch and the icon lookup.
        int tempResType = 0;
        if (tempType == (int)resourseBuildingType.productivityBuilding)
        {
            tempResType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)ResPoint.dataid, "producetype");
        }
        else if (tempType == (int)resourseBuildingType.storehouse)
        {
            tempResType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)ResPoint.dataid, "storetype");
        }

        // A value matching none of the four cases turns on no effect.
        switch (tempResType)
        {
            case (int)eResourcesType.Wood:
                effects[0].SetActive(true);
                break;
            case (int)eResourcesType.Food:
                effects[1].SetActive(true);
                break;
            case (int)eResourcesType.Iron:
                effects[2].SetActive(true);
                break;
            case (int)eResourcesType.Gold:
                effects[3].SetActive(true); 
                break;
        }

        if (ResourceIcon != null)
        {
            // The icon path is looked up from the same resource kind that chose the effect.
            ResourceIcon.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(tempResType));
        }
    }


    /// <summary>
    /// Instantiates a fresh panel on every click, fills it from the stored message, then places it
    /// beside the point using both rect sizes and the point's viewport position.
    /// </summary>
    private void ShowResourcePointPanel()
    {
        GameObject Panel = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ResourcePointPanel"));
        Panel.GetComponent<ResourcePointPanel>().InitPanelData(ResPoint);

        //获得弹窗长宽，据点NGUI
        if (Panel != null)
        {
            float UIPointGOWidth = Panel.GetComponent<RectTransform>().rect.width;
            float UIPointGOHeight = Panel.GetComponent<RectTransform>().rect.height;
            float PointGOWidth = gameObject.GetComponent<RectTransform>().rect.width;
            float PointGOHeight = gameObject.GetComponent<RectTransform>().rect.height;
            Util.SetStrongholdPos(Panel, Camera.main.WorldToViewportPoint(gameObject.transform.position), UIPointGOWidth, UIPointGOHeight, PointGOWidth, PointGOHeight);
        }
    }

    public void OnClick(GameObject obj , PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
            return;
        ShowResourcePointPanel();
    }
}
