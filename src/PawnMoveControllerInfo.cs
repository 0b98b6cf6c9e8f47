/*
 * Pairs a pawn instance id with that pawn's MoveController component.
 */
using Common;
/// <summary>
///士兵移动信息
/// </summary>
public struct PawnMoveControllerInfo
{
    public int PawnInstanceID;
    public MoveController MoveControllerComponent;
}
