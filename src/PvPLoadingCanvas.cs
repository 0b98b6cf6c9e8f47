/*
 * Fills a PvP loading panel from the current map point and the player's data. OpenPanel activates
 * the panel, then looks up the point at the player's map position to show its rewards and the
 * enemy's photo, level, name and medal count. It then reads a drop table row picked by base
 * building level, shows one icon slot per listed item and widens the reward background for two or
 * three items.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

public class PvPLoadingCanvas : MonoBehaviour
{
    //我方
    public AtlasImage ImageMyPhoto;
    public Text TextMyLevel;
    public Text TextMyName;
    public Text TextMyJbCount;

    //对方
    public AtlasImage ImageEnemyPhoto;
    public Text TextEnemyLevel;
    public Text TextEnemyName;
    public Text TextEnemyJbCount;

    //战胜对方可获得奖励
    public Text TextGoldCount;
    public Text TextWoodCount;
    public Text TextStoneCount;
    public Text TextObsidianCount;

    public Image ImageCanGetBg;
    public Image[] ImageRandomGetBgs;
    public AtlasImage[] ImageRandomGetIcons;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 打开面板
    /// </summary>
    public void OpenPanel()
    {
        gameObject.SetActive(true);

        int pos = MonoSingleton<MapDataManager>.GetInstance().GetMapPosition();
        // The map position is used as an index into PvpPoints, so it must be within that list.
        PvpPointStruct pvpPointVo = MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().PvpPoints[pos];

        int pointNum = pvpPointVo.Info.reward.Count;
        // Rewards are indexed by SourceType cast to int, so the list must reach the Obsidian
        // index.
        TextGoldCount.text = pvpPointVo.Info.reward[(int)SourceType.Gold].ToString();
        TextWoodCount.text = pvpPointVo.Info.reward[(int)SourceType.Wood].ToString();
        TextStoneCount.text = pvpPointVo.Info.reward[(int)SourceType.Stone].ToString();
        TextObsidianCount.text = pvpPointVo.Info.reward[(int)SourceType.Obsidian].ToString();

        ImageMyPhoto.spriteName = Singleton<PlayerManager>.GetInstance().PhotoIcon;
        TextMyLevel.text = "Lv." + Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();
        TextMyName.text = Singleton<PlayerManager>.GetInstance().Name;
        TextMyJbCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Resource_Medal).ToString();

        //目标数据
        ImageEnemyPhoto.spriteName = Singleton<PlayerManager>.GetInstance().GetPhotoIconByID((int)pvpPointVo.Info.enemy_info.photo);
        TextEnemyLevel.text = "Lv." + pvpPointVo.Info.enemy_info.level;
        TextEnemyName.text = pvpPointVo.Info.enemy_info.name;
        TextEnemyJbCount.text = pvpPointVo.Info.enemy_info.money[(int)SourceType.Resource_Medal].ToString();

        // The drop row id is 10100 plus base building level, e.g. level 5 gives 10105.
        int pointId = 10100 + Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
        int[] itemTypes = Singleton<TableDataManager>.GetInstance().pvpdropTable.GetIntArray(pointId, "itemtype");
        // Shows the first itemTypes.Length slots and hides the rest; ImageRandomGetIcons must have
        // an entry for each shown slot.
        for (int i = 0; i < ImageRandomGetBgs.Length; ++i)
        {
            if (i < itemTypes.Length)
            {
                ImageRandomGetBgs[i].gameObject.SetActive(true);
                ImageRandomGetIcons[i].spriteName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(itemTypes[i],"icon");
            }
            else
            {
                ImageRandomGetBgs[i].gameObject.SetActive(false);
            }
        }
        // Sets the background width for two or three items; any other count leaves it as it was.
        if(itemTypes.Length == 2)
        {
            ImageCanGetBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 365);
        }
        else if (itemTypes.Length == 3)
        {
            ImageCanGetBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 450);
        }

    }




}
