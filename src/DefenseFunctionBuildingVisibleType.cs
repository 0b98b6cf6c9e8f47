/// <summary>
/// Visibility setting for a defense function building; NONE is 0, the default value.
/// </summary>
public enum DefenseFunctionBuildingVisibleType
{
    NONE,
    VISIBLE,
    INVISIBLE
}
