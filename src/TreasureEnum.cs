/// <summary>
/// Treasure types of the treasure table's "type" column, and the categories that the treasure
/// list's tab buttons show (Attack and Control are both; the tab index is the category value).
/// </summary>
public enum TreasureEnum
{
    Attack = 1,
    Control = 2,
    /// <summary>Tab of the auxiliary treasures.</summary>
    Auxiliary_And_Treament = 3,
    /// <summary>Tab of the healing, defense and movement treasures.</summary>
    Treament_And_Sport = 4,
    Treatment = 5,
    Auxiliary = 6,
    Defense = 7,
    MobilityEnhancement = 8,
    MovementSpace = 9,
}
