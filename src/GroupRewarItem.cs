/*
 * Fills one reward row from the group reward table. It hides all four icon slots, then turns on
 * one slot per reward, with currency resources first and goods items after. It also writes the
 * row's rank-range text.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;

public class GroupRewarItem : MonoBehaviour {

	public Text mRankText;
	public Text[] ResNum;
	public AtlasImage[] ResFream;
	public AtlasImage[] ResIcon;

	public GameObject mBgImg;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetInfo(int id)
	{
		// Resets the four slots so slots left over from an earlier SetInfo call stay hidden.
		for (int i = 0; i <4; i++) {
			ResFream[i].gameObject.SetActive(false);
		}
		TableInfo rewarTable = TableDataManager.GetInstance().grouprewardTable;
		int rankUp = rewarTable.GetInt(id, "groupleveluplimit");
		int rankDown = rewarTable.GetInt(id, "groupleveldownlimit");
		int[] rewarId = rewarTable.GetIntArray(id, "rewarditemid");
		int[] rewarNum = rewarTable.GetIntArray(id, "rewarditemnum");
		int[] resType = rewarTable.GetIntArray(id, "rewardrestype");
		int[] resNum = rewarTable.GetIntArray(id, "rewardresnum");

		int itemLength = rewarId.Length;
		int resLength = resType.Length;
		// Shared slot cursor: resources fill slots from 0 and the item loop continues where they
		// stopped, so 2 resources and 1 item use slots 0, 1 and 2.
		int i2 = 0;
		// A first entry of -1 marks the list as empty, so no slots are filled for it.
		if (resLength > 0 && resType[0] != -1)
		{
			for (int i = 0; i < resLength; i++) {
				Atlas atlas = Util.LoadResource<Atlas> ("Atlas/Currency");
				ResFream[i2].gameObject.SetActive(true);
				ResIcon[i2].atlas = atlas;
				// i2 equals i throughout this loop because the cursor starts at 0, so the resource
				// arrays are read by slot index. Resources always get the white quality frame.
				ResIcon[i2].spriteName = TableDataManager.GetInstance().resource.GetString (resType [i2], "icon_bg");
				ResFream[i2].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
				ResNum[i2].text = resNum[i2].ToString ();
				i2++;
			}
		}

		if (itemLength > 0 && rewarId[0] != -1) {

			for (int i = 0; i < itemLength; i++) {
				Atlas atlas = Util.LoadResource<Atlas> ("Atlas/Goods");
				ResFream[i2].gameObject.SetActive(true);
				ResIcon[i2].atlas = atlas;
				ResIcon[i2].spriteName = TableDataManager.GetInstance ().itemsTable.GetString (rewarId [i], "icon");
				// Items take their frame from their own quality value in the items table.
				int g = TableDataManager.GetInstance ().itemsTable.GetInt (rewarId [i], "quality");
				ResFream[i2].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)g);
				ResNum[i2].text = rewarNum[i].ToString ();
				i2++;
			}
		}

		// Equal limits show a single rank, for example 3 and 3; different limits such as 4 and 10
		// use the two-value format.
		if (rankUp != rankDown) {
			mRankText.text = string.Format (Lang.GetUIString (217222), rankUp, rankDown);
		}else {
			mRankText.text = string.Format(Lang.GetUIString(217223), rankUp);
		}

	}
}
