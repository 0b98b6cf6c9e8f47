/// <summary>
/// 建筑子类型：the level-one data id of a building kind, as PlayerData.HasBuildingType takes it
/// (the kinds follow the createable types from the knights hall on: 601 knights hall, 602
/// blacksmith, 603 interior hall).
/// </summary>
public enum MapBuildingSubtype
{
    /// <summary>铁匠铺</summary>
    TieJiangPu = 60201,
    /// <summary>内政大厅（民居学堂）: its queue is the resource building upgrade queue.</summary>
    MinJuXueTang = 60301,
}
