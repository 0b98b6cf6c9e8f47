using System;

/// <summary>
/// 图腾（地图编辑器中的 Snare）：gives its impacts to units within its effect range.
/// </summary>
[Serializable]
public class TotemBuilding : TrapAndStatueBase
{
    public TotemBuilding()
    {
        type = MapBuildingType.Snare;
    }

    public override void InitById(int iBuildingId, int iDataId)
    {
        base.InitById(iBuildingId, iDataId);
        type = MapBuildingType.Snare;
    }
}
