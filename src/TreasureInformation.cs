using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The treasure detail view: keeps the treasures chosen as material for an upgrade.
/// </summary>
public class TreasureInformation : MonoBehaviour
{
    private List<int> mCacheUpLevelUsedTreasures = new List<int>();

    public int GetCasheCount()
    {
        return mCacheUpLevelUsedTreasures.Count;
    }

    public void AddACacheUpLevelUsedTreasure(int dataId)
    {
        mCacheUpLevelUsedTreasures.Add(dataId);
    }

    public void RemoveACacheUpLevelUsedTreasure(int dataId)
    {
        mCacheUpLevelUsedTreasures.Remove(dataId);
    }
}
