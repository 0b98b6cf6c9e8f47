/// <summary>
/// 地图区域类型：the kind a BuildingData.type holds, on the MapBuildingType numbers (the bastion is
/// the main base, a trap is a Flag, a totem a Snare).
/// </summary>
public enum MapRegionType
{
    MRT_bastion = (int)MapBuildingType.Base,
    MRT_trap = (int)MapBuildingType.Flag,
    MRT_totem = (int)MapBuildingType.Snare,
}
