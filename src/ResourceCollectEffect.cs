using UnityEngine;
using Common.Base;

public class ResourceCollectEffect : MonoBehaviour
{
    SourceType mResourceType;
    uint mTargetNum;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(SourceType type, uint num)
    {
        mResourceType = type;
        mTargetNum = num;
    }

    /// <summary>
    /// Applies the target amount when the effect is destroyed, so the balance changes only once the
    /// effect ends.
    /// </summary>
    void OnDestroy()
    {
        Singleton<PlayerManager>.GetInstance().SetMoney(mResourceType, mTargetNum, "Resource collection");
    }
}
