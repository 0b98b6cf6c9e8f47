using UnityEngine;

/// <summary>
/// 陷阱 component: ties a trap's scene object to its data (and so to its server UID, OnlyId).
/// </summary>
public class Pitfall : MonoBehaviour
{
    private PitfallBuilding mPitfallBuilding;

    public void Init(PitfallBuilding building)
    {
        mPitfallBuilding = building;
    }

    public PitfallBuilding GetPitfallBuilding()
    {
        return mPitfallBuilding;
    }
}
