/*
 * Pairs the active shield impact with its remaining absorbable damage.
 */
using UnityEngine;

public class ShieldImpactControllerInfo
{
    public ImpactController mShieldImpactController;
    public int ShieldValue;
}
