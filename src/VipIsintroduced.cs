/*
 * Pages through VIP descriptions. Start sets page 1 of 5 and VIP 1 with a top of 5. Prev and Next
 * move page and level together and write the level into a localized format string.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
public class VipIsintroduced : MonoBehaviour
{
        private int MaxPage;
        private int NowPage;
        public Text VipLevel;
        public int Vip;
        public int NowVip;
	void Start()
	{
		MaxPage = 5;
		NowPage = 1;
		Vip = 1;
		NowVip = 5;
	}
	public void OnPageButtonClick(string name)
	{
		switch (name)
		{
		case "Prev":
			// Prev stops only when both page and level are 1, and Next only when both are at their
			// maximums.
			if(NowPage == 1 && Vip == 1)
			{
				return;
			}
			else
			{
				NowPage = NowPage - 1;
				Vip = Vip - 1;
				VipLevel.text = string.Format(Lang.GetUIString(210840),Vip);
			}
			break;
		case "Next":
			if(NowPage == MaxPage && Vip == NowVip)
			{
				return;
			}
			else
			{
				NowPage = NowPage + 1;
				Vip = Vip + 1;
				VipLevel.text = string.Format(Lang.GetUIString(210840),Vip);
			}
			break;
		default:
			break;
		}
	}
}
