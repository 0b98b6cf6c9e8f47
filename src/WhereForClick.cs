/// <summary>
/// Kinds of click target; NONE is 0, followed by land, pawn and building.
/// </summary>
public enum WhereForClick
{
    NONE,
    LAND,
    PAWN,
    BUILDING
}
