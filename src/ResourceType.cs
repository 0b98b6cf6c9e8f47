/// <summary>
/// 资源类型：the row ids of the resource table (1 gold, 2 stone, 3 food, 4 iron), which are also
/// the indexes of a money list such as lost_money.
/// </summary>
public enum ResourceType
{
    Gold = 1,
    Stone = 2,
    Food = 3,
    Iron = 4,
}
