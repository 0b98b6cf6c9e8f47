using UnityEngine;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// The traps and totems of the building panel: a PitfallTotemBuildingPanel card (Prefab/Control/PitfallTotemBuildingPanel)
/// for each trap and totem the player has, placed or not, filled anew each time the list shows.
/// </summary>
public class PitfallTotemListPanel : MonoBehaviour
{
    public Transform Grid;

    void OnEnable()
    {
        for (int i = Grid.childCount - 1; i >= 0; i--)
        {
            Destroy(Grid.GetChild(i).gameObject);
        }
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/PitfallTotemBuildingPanel");
        List<TrapAndStatueBase> owned = new List<TrapAndStatueBase>(Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Values);
        owned.AddRange(Singleton<PlayerData>.GetInstance().GetMyAllTotem().Values);
        foreach (TrapAndStatueBase data in owned)
        {
            GameObject item = (GameObject)Instantiate(prefab);
            item.name = data.Name;
            item.transform.SetParent(Grid, false);
            item.GetComponent<PitfallTotemBuildingPanel>().Init(data);
        }
    }
}
