/// <summary>
/// 子弹伤害目标数量类型
/// </summary>
public enum BulletTargetCountType
{
    /// <summary>
    /// 单目标
    /// </summary>
    Single,
    /// <summary>
    /// 多目标
    /// </summary>
    Multiple
}
