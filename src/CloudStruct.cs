using UnityEngine;

/// <summary>
/// 云
/// </summary>
public struct CloudStruct
{
    /// <summary>
    /// 需要雷达的等级
    /// </summary>
    public int NeedRadarLevel;
    /// <summary>
    /// A default value has CloudGO null and NeedRadarLevel 0.
    /// </summary>
    public GameObject CloudGO;
}
