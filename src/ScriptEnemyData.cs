/*
 * Describes a scripted enemy: when it appears, its grid position and its army data.
 */
using Common;

/// <summary>
/// 剧本的敌人数据
/// </summary>
public struct ScriptEnemyData
{
    public float AppearTime;
    public GridIndex AppearPosition;
    public ArmyData ScriptArmyData;
}
