using System;

/// <summary>
/// 陷阱（地图编辑器中的 Flag）：hidden until an enemy steps inside its trigger range.
/// </summary>
[Serializable]
public class PitfallBuilding : TrapAndStatueBase
{
    /// <summary>已被触发（显形）</summary>
    public bool IsTriggered;

    public PitfallBuilding()
    {
        type = MapBuildingType.Flag;
    }

    public override void InitById(int iBuildingId, int iDataId)
    {
        base.InitById(iBuildingId, iDataId);
        type = MapBuildingType.Flag;
    }
}
