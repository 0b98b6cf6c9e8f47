/// <summary>
/// The "type" column of resourseBuildingTable: 1 is an output site, 2 a storage site.
/// </summary>
public enum resourseBuildingType
{
    productivityBuilding = 1,
    storehouse = 2,
}
