using UnityEngine;

/// <summary>
/// 出征界面中的面板类型
/// </summary>
public enum SquadCanvasSonPanels
{
    /// <summary>
    /// 展示面板
    /// </summary>
    showPanel = 0,
    // 队长面板
    captainPanel = 1,
    // 英雄面板
    heroPanel = 2,
    // 宝物面板
    treasurePanel = 3
}
