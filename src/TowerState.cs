/// <summary>
/// 防御塔的状态
/// </summary>
public enum TowerState
{
    /// <summary>
    /// None is 0 and so the default state.
    /// </summary>
    None,
    /// <summary>
    /// 空闲
    /// </summary>
    Idle,
    /// <summary>
    /// 战斗状态
    /// </summary>
    Fighting
}
