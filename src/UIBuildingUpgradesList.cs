using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The building panel of the city: the building's name and level page, its buttons, the
/// building and trap/totem lists, and the upgrade pages (normal, limited, and the base's).
/// </summary>
public class UIBuildingUpgradesList : UIPanel
{
    public GameObject BuildingNamePanel;
    public GameObject BtRoot;
    public GameObject ListContainerPanel;
    public GameObject TrapTotemContainerPanel;
    public GameObject BuildingUpgradesPanel;
    public GameObject BuildingUpgradesLimitPanel;
    public MainBaseBuildingUpgrade mainBaseBuildingUpgrade;

    protected override void OnOpenPanel()
    {
        Messenger.Broadcast("OPEN_CREATE_BUILDING_PANEL");
    }

    protected override void OnClosePanel()
    {
        BuildingNamePanel.SetActive(false);
        BuildingUpgradesPanel.SetActive(false);
        BuildingUpgradesLimitPanel.SetActive(false);
        mainBaseBuildingUpgrade.gameObject.SetActive(false);
    }

    public void CloseUI(GameObject go, PointerEventData eventData)
    {
        ClosePanel();
    }
}
