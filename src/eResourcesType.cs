/// <summary>
/// A resource site's "producetype" / "storetype": a row id of the resource table.
/// </summary>
public enum eResourcesType
{
    Gold = 1,
    Wood = 2,
    Food = 3,
    Iron = 4,
}
