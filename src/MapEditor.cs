/*
 * Singleton that only holds references to the map editor's canvases, panels and confirm button, so
 * that editor scripts such as BuildingLevelSelectUI can reach them.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class MapEditor : Singleton<MapEditor>
{
    public GameObject MainCanvas;
    public GameObject NamePanel;
    public GameObject BuildingLevelSelectCanvas;
    public CreateBuildingConfirmPanel CreateBuildingConfirmCanvasBtnPanel;
    public Button CreateBuildingConfirmOkBtn;
    public GameObject BuildingUpgradesCanvas;

    public override void OnUninitSingleton()
    {

    }
}
