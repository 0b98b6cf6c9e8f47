using System.Collections.Generic;

/// <summary>
/// 部队天赋数据：the impacts one talent gives, and the army data that owns it. A value type, so
/// each collection keeps its own copy.
/// </summary>
public struct ArmyTalentData
{
    public ArmyData OwnerArmy;
    public List<ImpactData> ImpactDataList;
}
