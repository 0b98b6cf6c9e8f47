/*
 * Pairs a pawn instance id with that pawn's SearchEnemyController component.
 */
using Common;

/// <summary>
/// 士兵搜寻敌人信息
/// </summary>
public struct PawnSearchEnemyInfo
{
    public int PawnInstanceID;
    public SearchEnemyController SearchEnemyControllerComponent;
}
