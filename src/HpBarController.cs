using UnityEngine;

/// <summary>
/// 血条：keeps the shown health fraction, 0 to 1.
/// </summary>
public class HpBarController : MonoBehaviour
{
    private float mPercent = 1f;

    public void SetHpPercent(float percent)
    {
        mPercent = Mathf.Clamp01(percent);
    }

    public float GetHpPercent()
    {
        return mPercent;
    }
}
