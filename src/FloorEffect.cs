using UnityEngine;

/// <summary>
/// 地面特效
/// </summary>
public struct FloorEffect
{
    //特效开始时间
    public float EffectBeginTime;
    /// <summary>
    /// A default value has Effect null and EffectBeginTime 0.
    /// </summary>
    public GameObject Effect;
}
