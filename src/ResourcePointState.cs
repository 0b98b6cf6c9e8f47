/// <summary>
/// 资源点状态
/// </summary>
public enum ResourcePointState
{
    /// <summary>
    /// NONE is 0 and so the default. States 1–3 are explicit.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 未解锁
    /// </summary>
    LOCK = 1,
    /// <summary>
    /// 可以打
    /// </summary>
    CAN_ATTACK = 2,
    /// <summary>
    /// 生产中
    /// </summary>
    PRODUCING = 3,
}
