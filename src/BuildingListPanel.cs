using UnityEngine;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// The list of buildings to build in the building panel: a BuildingPanel item (Prefab/Control/BuildingPanel)
/// for each defence and function building that BuildingListManager lists, filled anew each time the list shows.
/// </summary>
public class BuildingListPanel : MonoBehaviour
{
    public Transform Grid;

    void OnEnable()
    {
        for (int i = Grid.childCount - 1; i >= 0; i--)
        {
            Destroy(Grid.GetChild(i).gameObject);
        }
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/BuildingPanel");
        List<BuildingData> buildings = new List<BuildingData>(Singleton<BuildingListManager>.GetInstance().GetDefenseBuildingList());
        buildings.AddRange(Singleton<BuildingListManager>.GetInstance().GetFunctionBuildingList());
        foreach (BuildingData data in buildings)
        {
            GameObject item = (GameObject)Instantiate(prefab);
            item.name = data.name;
            item.transform.SetParent(Grid, false);
            item.GetComponent<BuildingPanel>().InitBuilding(data);
        }
    }
}
