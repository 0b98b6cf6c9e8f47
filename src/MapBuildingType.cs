using UnityEngine;

/// <summary>
/// 地图建筑类型（地图编辑器中的GraphicTag）
/// </summary>
public enum MapBuildingType
{
    /// <summary>
    /// 主基地
    /// </summary>
    Base = 1,
    /// <summary>
    /// 防御塔
    /// </summary>
    Tower = 2,
    /// <summary>
    /// 夜王刷新点
    /// </summary>
    Flag = 3,
    /// <summary>
    /// 陷阱
    /// </summary>
    Snare = 4,
    /// <summary>
    /// 兵营
    /// </summary>
    Barrack = 5,
    /// <summary>
    /// 一般建筑
    /// </summary>
    NormalBuilding = 6,
    /// <summary>
    /// 未建造
    /// </summary>
    NotBuild = 7,
    /// <summary>
    /// 不可攻击
    /// </summary>
    Unattackable = 8,
    /// <summary>
    /// 障碍物
    /// </summary>
    Obstacle = 9,


}
