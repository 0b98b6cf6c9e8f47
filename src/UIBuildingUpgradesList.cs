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

    /// <summary>Closed, the panel is back at its lists: a building's pages, which a building's buttons turn on, are off.</summary>
    protected override void OnClosePanel()
    {
        BuildingNamePanel.SetActive(false);
        BuildingUpgradesPanel.SetActive(false);
        BuildingUpgradesLimitPanel.SetActive(false);
        mainBaseBuildingUpgrade.gameObject.SetActive(false);
        BtRoot.SetActive(true);
        ListContainerPanel.SetActive(true);
        TrapTotemContainerPanel.SetActive(true);
    }

    public void CloseUI(GameObject go, PointerEventData eventData)
    {
        ClosePanel();
    }
}
