/// <summary>
/// Plain holder for the values a slot shows.
/// </summary>
public class ItemSlotVo
{

    public ItemSlotVo()
    {
    }

    public string Icon;//Icon
    public int Quality;//品质
    public int Num;//数量
}
