/*
 * Fills one reward row for a table id. The title shows the id's last two digits, and up to eight
 * slots are filled in order: currency gains, then items, then one treasure entry. Unused slots are
 * hidden. The gain and item groups are skipped when their first entry is -1, and the treasure when
 * its grade is -1. The slot index carries across the groups, so filled slots stay contiguous.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class DefenseRewardItem : MonoBehaviour {

    public Text Title;
    public AtlasImage[] mFreams;
    public AtlasImage[] mIcons;
    public Text[] mNum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Init(int id,int num) 
    {
        Title.text = string.Format(Lang.GetUIString(15252),id % 100);
        TableInfo rewardTableInfo = TableDataManager.GetInstance().defenserewardTable;
        int[] tGainTypes = rewardTableInfo.GetIntArray(id, "gaintype");
        int[] tGainNums = rewardTableInfo.GetIntArray(id, "gainamount");

        int tTreasure = rewardTableInfo.GetInt(id, "treasuregrade");
        int tTreasureNum = rewardTableInfo.GetInt(id, "treasureamount");
        int[] tItems = rewardTableInfo.GetIntArray(id, "itemtype");
        int[] tItemNums = rewardTableInfo.GetIntArray(id, "itemamount");
        // index is the next free slot. Each early return at eight also skips the hiding loop at
        // the end, since no slot is left to hide.
        int index = 0;
        if (tGainTypes.Length > 0 && tGainTypes[0] != -1)
        {
            for (int i = 0; i < tGainTypes.Length;i++ )
            {
                mFreams[index].gameObject.SetActive(true);
                mFreams[index].spriteName = "btn_hero02";
                // Currency icons load from the Currency atlas and use a fixed frame sprite instead
                // of a quality-based frame.
                mIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Currency");
                mIcons[index].spriteName = TableDataManager.GetInstance().resource.GetString(tGainTypes[i], "icon_bg");
                mNum[index].text = tGainNums[index].ToString();
                index++;
                if (index >= 8)
                {
                    return;
                }
            }
        }
        if (tItems.Length > 0 && tItems[0] != -1)
        {
            for (int i = 0; i < tItems.Length; i++)
            {
                mFreams[index].gameObject.SetActive(true);
                // An item's frame comes from its quality column in the items table.
                mFreams[index].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)TableDataManager.GetInstance().itemsTable.GetInt( tItems[i], "quality"));
                mIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Goods");
                mIcons[index].spriteName = TableDataManager.GetInstance().itemsTable.GetString(tItems[i], "icon");
                mNum[index].text = tItemNums[i].ToString();
                index++;
                if (index >= 8)
                {
                    return;
                }
            }
        }
        if (tTreasure != -1)
        {
            mFreams[index].gameObject.SetActive(true);
            mFreams[index].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)tTreasure);
            mIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Teasure");
            // The treasure shows a fixed sprite; only its frame depends on the grade.
            mIcons[index].spriteName = "Treasure_suiji";
            mNum[index].text = tTreasureNum.ToString();
            index++;
            if (index >= 8)
            {
                return;
            }
        }
        // Hides whatever is left, e.g. with two gains and one item, index is 3 and slots 3 to 7
        // are hidden.
        for (int i = index; i < 8; i++)
        { 
            mFreams[i].gameObject.SetActive(false);
        }
    }
}
