using UnityEngine;
/// <summary>
/// 队长界面类型
/// </summary>
public enum CaptainCanvasSonPanel
{
    /// <summary>
    /// 展示面板
    /// </summary>
    ShowPanel,
    /// <summary>
    /// 没有队长
    /// </summary>
    CaptainNotHave,
    /// <summary>
    /// 队长存活中
    /// </summary>
    CaptainLive,
    /// <summary>
    /// 队长死亡
    /// </summary>
    CaptainDead,
    /// <summary>
    /// 拖拽技能
    /// </summary>
    CaptainSkill,
    /// <summary>
    /// GetCaptain is 5, the next implicit value after CaptainSkill at 4.
    /// </summary>
    GetCaptain,


}
