using UnityEngine;

/// <summary>
/// 兵营：its camp id (set in the map editor) names the camp the barrack belongs to. Nothing in the
/// game queues armies at a barrack, so it sends none out: no hero is generating and the next army
/// is none.
/// </summary>
public class BarrackController : MonoBehaviour
{
    private int mCampID;

    public int GetCampID()
    {
        return mCampID;
    }

    public void SetCampID(int campId)
    {
        mCampID = campId;
    }

    /// <summary>
    /// The army that comes out next, or null.
    /// </summary>
    public ArmyData GetNextGenerateArmyInfo()
    {
        return null;
    }

    public bool IsHeroGenerating()
    {
        return false;
    }

    public float GetCurrentGeneratePercentage()
    {
        return 0f;
    }
}
