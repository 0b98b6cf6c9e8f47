using UnityEngine;

/// <summary>
/// 指挥官可摆放的区域类型
/// </summary>
public enum CommanderAreaType
{
    /// <summary>
    /// 无,兼容老数据
    /// </summary>
    None,
    /// <summary>
    /// 圆形
    /// </summary>
    Circle,
    /// <summary>
    /// 路线
    /// </summary>
    Road
}
