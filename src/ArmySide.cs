/// <summary>
/// 部队所属的一方。1 is the attack side and 2 the defend side, as the fight commands record them;
/// Both is used when a search covers either side.
/// </summary>
public enum ArmySide
{
    None = 0,
    Attack = 1,
    Defend = 2,
    Both = 3,
}
