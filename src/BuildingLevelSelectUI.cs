/*
 * Turns a level choice from the building level menu into a concrete building ID. It first discards
 * any building that is waiting for placement confirmation, then derives the ID from the stored
 * base ID and the chosen level, asks BuildingEditor to create that building and hides the menu
 * panel. SetCurSelectBuildingID must run before OnSelectBuildingLevel, because the second method
 * reads both stored fields.
 */
using Common.Base;

using UnityEngine;
using UnityEngine.UI;

public class BuildingLevelSelectUI : MonoBehaviour
{
    private int CurSelectBuildingID = 0;
    private bool mCurSelectBuildingIsPitfallOrTotem = false; // 是否是陷阱或图腾

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetCurSelectBuildingID(int buildingID, bool isPitfallOrTotem)
    {
        mCurSelectBuildingIsPitfallOrTotem = isPitfallOrTotem;
        CurSelectBuildingID = buildingID;
    }

    public void OnSelectBuildingLevel(int BuildingLevel)
    {
        // 先删除原来的建筑
        if (BuildingEditor.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            GameObject curSelectedBuilding = BuildingEditor.GetInstance().GetCurSelectedBuilding();
            // If the confirm canvas is open but no building is selected, the method returns here,
            // so the drag is not cancelled and nothing is created.
            if (curSelectedBuilding == null)
            {
                return;
            }

            Destroy(BuildingEditor.GetInstance().GetCurSelectedBuilding());
        }
        BuildingEditor.GetInstance().CancelDrag();

        // 修改level
        int buildingID = 0;
        // Level 1 gives the base ID. Pitfalls and totems step by hundreds and drop the base's last
        // two digits: base 1200 at level 3 gives (12 + 2) * 100 = 1400, and base 1250 also gives
        // 1400. Other buildings step by one: base 3001 at level 3 gives 3003.
        if (mCurSelectBuildingIsPitfallOrTotem)
        {
            buildingID = (CurSelectBuildingID / 100 + BuildingLevel - 1) * 100;
        }
        else
        {
            buildingID = CurSelectBuildingID + BuildingLevel - 1;
        }

        BuildingEditor.GetInstance().BuildingCreate(buildingID, -1, mCurSelectBuildingIsPitfallOrTotem);

        MapEditor.GetInstance().BuildingLevelSelectCanvas.transform.FindChild("Panel").gameObject.SetActive(false);
    }
}
