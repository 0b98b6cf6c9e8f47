using UnityEngine;

/// <summary>
/// Sits on a hero pawn and keeps the hero data it was made from.
/// </summary>
public class HeroController : MonoBehaviour
{
    private HeroData mData;

    public void Init(HeroData data)
    {
        mData = data;
    }

    public HeroData GetHeroData()
    {
        return mData;
    }
}
