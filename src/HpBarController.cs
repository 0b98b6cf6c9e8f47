using UnityEngine;

/// <summary>
/// 血条：shows the health fraction, 0 to 1. The bar's art is missing and nothing reads the fraction
/// back, so nothing is kept.
/// </summary>
public class HpBarController : MonoBehaviour
{
    public void SetHpPercent(float percent)
    {
    }
}
