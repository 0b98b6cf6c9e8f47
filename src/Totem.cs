using UnityEngine;

/// <summary>
/// 图腾 component: ties a totem's scene object to its data (and so to its server UID, OnlyId).
/// </summary>
public class Totem : MonoBehaviour
{
    private TotemBuilding mTotemBuilding;

    public void Init(TotemBuilding building)
    {
        mTotemBuilding = building;
    }

    public TotemBuilding GetTotemBuilding()
    {
        return mTotemBuilding;
    }
}
