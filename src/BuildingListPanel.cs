using UnityEngine;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// The lists of buildings to build in the building panel: a BuildingPanel item (Prefab/Control/BuildingPanel) for each
/// defence building (DefenseGrid) and each function building (Grid) that BuildingListManager lists, in its order,
/// filled anew each time the lists show.
/// </summary>
public class BuildingListPanel : MonoBehaviour
{
    public Transform DefenseGrid;
    public Transform Grid;

    void OnEnable()
    {
        Fill(DefenseGrid, Singleton<BuildingListManager>.GetInstance().GetDefenseBuildingList());
        Fill(Grid, Singleton<BuildingListManager>.GetInstance().GetFunctionBuildingList());
    }

    void Fill(Transform grid, List<BuildingData> buildings)
    {
        for (int i = grid.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid.GetChild(i).gameObject);
        }
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/BuildingPanel");
        foreach (BuildingData data in buildings)
        {
            GameObject item = (GameObject)Instantiate(prefab);
            item.name = data.name;
            item.transform.SetParent(grid, false);
            item.GetComponent<BuildingPanel>().InitBuilding(data);
        }
    }
}
