/*
 * Holds a cached resource awaiting release, with its type, the time waiting began and the
 * duration.
 */
using UnityEngine;

/// <summary>
/// 资源取回等待释放
/// </summary>
public struct ResourceRetrievePending
{
    public string Name;
    public GameObject ResourceGameObject;
    public CacheResourceType ResourceType;
    //开始等待时间
    public float BeginPendingTime;
    public float Duration;
}
