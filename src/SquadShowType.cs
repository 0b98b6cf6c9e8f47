using UnityEngine;

/// <summary>
/// 出征界面显示类型
/// </summary>
public enum SquadShowType
{
    /// <summary>
    /// 只是设置
    /// </summary>
    OnlySet,
    /// <summary>
    /// PVE
    /// </summary>
    PVE,
    /// <summary>
    /// 活动/PVE
    /// </summary>
    Activity_pve,
    /// <summary>
    /// 刷卡
    /// </summary>
    Shua_Ka,
    /// <summary>
    /// 组队战争
    /// </summary>
    Group_Game,
    /// <summary>
    /// PVP
    /// </summary>
    PVP,
    /// <summary>
    /// 防御
    /// </summary>
    Defense,
}
