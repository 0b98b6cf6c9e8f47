/// <summary>
/// 飞行点信息  一些由飞行类型判断语句产生的问题需要先用此类解决
/// </summary>
public enum FlyingPointInfo
{
    /// <summary>
    /// None is 0. The explicit 1 on NightKingInvade makes NewLord 2.
    /// </summary>
    None,
    /// <summary>
    /// 夜王来袭自动跳转
    /// </summary>
    NightKingInvade = 1,
    //新手去铁王座的飞行点
    NewLord,
}
