/*
 * A required-currency slot. The icon comes from the resource table, and the owned amount comes
 * from player money by casting itemID to SourceType. Both numbers are formatted with ConvertInt,
 * and the owned amount is shown in red when it is below the need.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class HeroUpGradeNeedSourcePrefab : HeroUpgradeNeed
{
	public Text TextNeedCountPerAll;

	public AtlasImage ImageSourceIcon;

	public void Init(int itemID, int needCount)
	{
		ImageSourceIcon.spriteName =
			TableDataManager.GetInstance().resource.GetString(itemID, "icon_bg");
		int haveCount = PlayerManager.GetInstance().GetMoney((SourceType) itemID);
		if (needCount <= haveCount)
			TextNeedCountPerAll.text = string.Format("{0}/{1}", UIHellper.ConvertInt(haveCount), UIHellper.ConvertInt(needCount));
		else
		{
			TextNeedCountPerAll.text = string.Format("<color=red>{0}</color>/{1}", UIHellper.ConvertInt(haveCount), UIHellper.ConvertInt(needCount));
		}
	}
}
