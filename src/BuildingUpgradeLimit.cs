using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 建筑升级限制 Panel: shown instead of the upgrade panel while the base is below the level that
/// the building's next level asks for (the first baselvl entry of the row dataId + 1).
/// </summary>
public class BuildingUpgradeLimit : MonoBehaviour
{
    public Button BtnClose;
    public Text NameText;
    public Text LevelText;
    public Text NeedBaseLevelText;

    void Start()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, CloseUI);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
    }

    public void InitBuildingUpgradeLimit(MapBuilding building)
    {
        NameText.text = building.Name;
        LevelText.text = "LV" + building.LevelNum.ToString();
        int needBaseLevel = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(building.dataId + 1, "baselvl")[0];
        NeedBaseLevelText.text = needBaseLevel.ToString();
    }

    /// <summary>
    /// Closes the whole building panel list, as the upgrade panel does.
    /// </summary>
    void CloseUI(GameObject go, PointerEventData eventData)
    {
        UIBuildingUpgradesList list = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
        if (list != null)
        {
            list.CloseUI(null, null);
        }
    }
}
