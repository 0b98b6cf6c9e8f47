/// <summary>
/// Plain data for one gift bag entry, read by SetGiftBagItem.Init.
/// </summary>
public class SetGiftBagItemVo
{
	public int Quality;

	public string Name;

	public string IconUrl;
}
