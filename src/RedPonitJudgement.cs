/*
 * Derives badge states for the game UI from shared player, table and manager singletons: whether
 * the squad has an open commander, hero or treasure slot that an owned unit could fill, how many
 * defence, function, trap and totem buildings can still be placed, and whether the bag holds a new
 * usable item. The class keeps no state of its own, so every call re-reads whatever PlayerData and
 * the managers hold at that moment. Building counts pair GetAllowCreateNum, a per-base-level limit
 * read from commonTable, with GetAlreadyCreateNum, a count of placed buildings of one createable
 * type, and sum the differences.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using DG.Tweening;

public class RedPonitJudgement : Singleton<RedPonitJudgement>
{
    /// <summary>
    /// Returns true when any one of three slot checks finds room: a commander slot, a hero slot or
    /// a treasure slot. Each check needs both a free slot and an owned unit that could fill it, so
    /// a full squad or an empty roster gives false for that part.
    /// </summary>
    public bool JudgeSquadRedPoint()
    {
        bool toReturn = false;
        bool commanderNotFull = false;
        bool heroNotFull = false;
        bool treasureNotFull = false;

        // The commander check runs only once the base building level reaches the threshold stored
        // as text in shareconfigTable row 100072; int.Parse throws if that value is not numeric.
        // Below that level commanderNotFull stays false.
        if (int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100072, "value")) <= PlayerData.GetInstance().GetBaseBuildingLevel())
        {
            int canBattleCommanderNum = 0;
            List<CommanderHeroData> commanders = CommanderHeroManager.GetInstance().GetCommandersLists();
            for (int i = 0; i < commanders.Count; i++)
            {
                if (commanders[i].ifHave && commanders[i].ifAlive)
                {
                    canBattleCommanderNum++;
                }
            }
            // Room exists only when no commander is set for battle and at least one owned
            // commander is alive; dead or unowned commanders do not count.
            if (CommanderHeroManager.GetInstance().GetCurBattleCommander() == null && canBattleCommanderNum > 0)
            {
                commanderNotFull = true;
            }
        }


        // A level of 0 is read as 1 so the table key below still points at a first-level row:
        // level 0 gives 60101, level 3 gives 60103.
        int HallLevel = PlayerData.GetInstance().GetKnightsHallLevel();
        if (HallLevel == 0)
        {
            HallLevel = 1;
        }
        // Only the last two decimal digits of the tower ID are kept as its level; for example an
        // ID of 60503 gives 3, and a result of 0 is raised to 1.
        int TowerLevel = PlayerData.GetInstance().GetBachelorTowerID() % 100;
        if (TowerLevel == 0)
        {
            TowerLevel = 1;
        }
        // The first entry of each row's heroslots array is the slot count; hero rows sit at 60100
        // plus the hall level and treasure rows at 60500 plus the tower level. An empty array
        // would throw here.
        int heroSum = TableDataManager.GetInstance().buildingsTable.GetIntArray(60100 + HallLevel, "heroslots")[0];
        int treasureSum = TableDataManager.GetInstance().buildingsTable.GetIntArray(60500 + TowerLevel, "heroslots")[0];
        int nowHeroNum = ArmyHeroManager.GetInstance().GetCurBattleHeroIds().Count;
        int heroIsSaveNum = ArmyHeroManager.GetInstance().GetHeros().Count;
        // For example, 2 hero slots with 1 hero deployed and 3 heroes owned gives true; with only
        // 1 hero owned, the deployed count already equals the owned count, so it gives false.
        if (nowHeroNum < heroSum && nowHeroNum < heroIsSaveNum)
        {
            heroNotFull = true;
        }

        // Treasures follow the same rule: fewer deployed than slots and fewer deployed than owned.
        int nowTreasureNum = TreasureManager.GetInstance().GetBattleTreasureList().Count;
        int treasureIsSaveNum = TreasureManager.GetInstance().GetTreasures().Count;
        if (nowTreasureNum < treasureSum && nowTreasureNum < treasureIsSaveNum)
        {
            treasureNotFull = true;
        }
        toReturn = commanderNotFull || heroNotFull || treasureNotFull;
        return toReturn;
    }

    /// <summary>
    /// Always reports 0 without reading any map data.
    /// </summary>
    public int JudgeMapRedPoint()
    {
        return 0;
    }

    /// <summary>
    /// Sums the counts of all build categories; trap and totem counts come from the StillCanBuild
    /// pair, each of which caps placement by both table slots and inventory.
    /// </summary>
    public int JudgeAllBuildRedPoint()
    {
        int toReturn = 0; 
		int pitfallCanBuild = JudgePitfallStillCanBuild ()+JudgeTotemStillCanBuild();
		toReturn = JudgeDefenceBuildRedPoint() + JudgeFunctionBuildRedPoint() + pitfallCanBuild;
        return toReturn;
    }
    /// <summary>
    /// Adds, for eight building kinds, the allowed count minus the count already placed. Each
    /// difference is unclamped, so a kind with more placed than allowed gives a negative value that
    /// lowers the total; in the map editor each allowed count is 65535 while placed counts are 0.
    /// </summary>
    public int JudgeDefenceBuildRedPoint()
    {
        int toReturn = 0;
        int jianTaAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.JianTa);
        // The number passed to GetAllowCreateNum is the commonTable column for this kind; the
        // kinds here use columns 1 to 7 and 14.
        int jianTaAllowCreateNum = GetAllowCreateNum(1);
        int jianTaCanBuildSum = jianTaAllowCreateNum - jianTaAlreadyhave;

        int tsAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.TuShiChe);
        int tsAllowCreateNum = GetAllowCreateNum(2);
        int tsCanBuildSum = tsAllowCreateNum - tsAlreadyhave;

        int jnAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.JuNuTa);
        int jnAllowCreateNum = GetAllowCreateNum(3);
        int jnCanBuildSum = jnAllowCreateNum - jnAlreadyhave;

        int sdAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.ShanDianTa);
        int sdAllowCreateNum = GetAllowCreateNum(4);
        int sdCanBuildSum = sdAllowCreateNum - sdAlreadyhave;

        int fsAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.FaShiTa);
        int fsAllowCreateNum = GetAllowCreateNum(5);
        int fsCanBuildSum = fsAllowCreateNum - fsAlreadyhave;
        
        int btAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.BingTa);
        int btAllowCreateNum = GetAllowCreateNum(6);
        int btCanBuildSum = btAllowCreateNum - btAlreadyhave;
        
        // Barracks are the one kind filtered under MapBuildingType.Barrack rather than Tower,
        // though GetAlreadyCreateNum matches on createable type alone.
        int byAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Barrack, MapBuildingCreateableType.BingYing);
        int byAllowCreateNum = GetAllowCreateNum(7);
        int byCanBuildSum = byAllowCreateNum - byAlreadyhave;


		int huoYanTowerAlreadyhave = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.HUOYANTA);
		int huoYanTowerAllowCreateNum = GetAllowCreateNum(14);
		int huoYanTowerCanBuildSum = huoYanTowerAllowCreateNum - huoYanTowerAlreadyhave;
        toReturn = jianTaCanBuildSum + tsCanBuildSum + jnCanBuildSum + sdCanBuildSum 
			+ fsCanBuildSum + btCanBuildSum + byCanBuildSum + huoYanTowerCanBuildSum;
        return toReturn;
    }

    /// <summary>
    /// Same allowed-minus-placed sum as the defence count, over nine function buildings using
    /// columns 8 to 12 and 28 to 31.
    /// </summary>
    public int JudgeFunctionBuildRedPoint()
    {
        int toReturn = 0;
        int qsAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.QiShiDaTing);
        int qsAllowCreateNum = GetAllowCreateNum(8);
        int qsCanBuildSum = qsAllowCreateNum - qsAlreadyhave;

        int tjpAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.TieJiangPu);
        int tjpAllowCreateNum = GetAllowCreateNum(9);
        int tjpCanBuildSum = tjpAllowCreateNum - tjpAlreadyhave;

        int iZhenAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.NeiZhengDaTing);
        int iZhenAllowCreateNum = GetAllowCreateNum(10);
        int iZhenCanBuildSum = iZhenAllowCreateNum - iZhenAlreadyhave;

        int hts = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.HuiTuShi);
        int htsAllowCreateNum = GetAllowCreateNum(11);
        int htsCanBuildSum = htsAllowCreateNum - hts;

        int xts = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.XueShiTa);
        int xtsAllowCreateNum = GetAllowCreateNum(12);
        int xtsCanBuildSum = xtsAllowCreateNum - xts;

        int qgyAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.EXCHEQUER);
        int qgyAllowCreateNum = GetAllowCreateNum(28);
        int qgyCanBuildSum = qgyAllowCreateNum - qgyAlreadyhave;

        int mcgAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.TIMBER_LIBRARY);
        int mcgAllowCreateNum = GetAllowCreateNum(29);
        int mcgCanBuildSum = mcgAllowCreateNum - mcgAlreadyhave;

        int plsctAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.STONE_STOREHOUSE);
        int plsctAllowCreateNum = GetAllowCreateNum(30);
        int plsctCanBuildSum = plsctAllowCreateNum - plsctAlreadyhave;

        int jscAlreadyhave = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.CRYSTAL_LIBRARY);
        int jscAllowCreateNum = GetAllowCreateNum(31);
        int jscCanBuildSum = jscAllowCreateNum - jscAlreadyhave;

        toReturn = qsCanBuildSum + tjpCanBuildSum + iZhenCanBuildSum + htsCanBuildSum + xtsCanBuildSum+qgyCanBuildSum+mcgCanBuildSum+plsctCanBuildSum+jscCanBuildSum;
        return toReturn;
    }

    /// <summary>
    /// Gives how many more traps can be placed, or 0. It needs a nonzero TieJiangPu building ID,
    /// which is also the row key for heroslots, whose first entry is the trap limit. That limit is
    /// compared with placed traps and totems together, and placed traps must be fewer than the
    /// GetMyAllPitfall count. Example: limit 4, 1 trap and 1 totem placed, 3 held from
    /// GetMyAllPitfall gives min(4, 3) - 1 = 2.
    /// </summary>
    public int JudgePitfallBuildRedPoint()
    {
        int toReturn = 0;
        int tiJiangPulevel = PlayerData.GetInstance().GetTieJiangPuBuildingID();
        if (tiJiangPulevel != 0)
        {
            int totemSumInThisLevel = TableDataManager.GetInstance().buildingsTable.GetIntArray(tiJiangPulevel, "heroslots")[0];
            int alreadyPlacedOnMap = PlayerData.GetInstance().GetAlreadyPlacedPitfallNum();
            int alreadyPlacedOnMap2 = PlayerData.GetInstance().GetAlreadyPlacedTotemNum();
            int alreadyPlacedOnMapSum = alreadyPlacedOnMap + alreadyPlacedOnMap2;

            int pitfallSum = PlayerData.GetInstance().GetMyAllTotem().Count;
            int totemSum = PlayerData.GetInstance().GetMyAllPitfall().Count;
            int sumAll = pitfallSum + totemSum;

            if (alreadyPlacedOnMapSum < totemSumInThisLevel && alreadyPlacedOnMap < totemSum)
            {
                int theLittelToInventoryAnd = totemSumInThisLevel <= totemSum ? totemSumInThisLevel : totemSum;
                toReturn = theLittelToInventoryAnd - alreadyPlacedOnMap;
            }
        }
        return toReturn;
    }

    /// <summary>
    /// Totem counterpart of the method above: it reads the second heroslots entry, compares it with
    /// the combined placed count, requires placed totems to be fewer than the GetMyAllTotem count,
    /// and returns min(limit, that count) minus placed totems.
    /// </summary>
    public int JudgeTotemBuildRedPoint()
    {
        int toReturn = 0;
        int tiJiangPulevel = PlayerData.GetInstance().GetTieJiangPuBuildingID();
        if (tiJiangPulevel != 0)
        {
            int totemSumInThisLevel = TableDataManager.GetInstance().buildingsTable.GetIntArray(tiJiangPulevel, "heroslots")[1];
            int alreadyPlacedOnMap = PlayerData.GetInstance().GetAlreadyPlacedPitfallNum();
            int alreadyPlacedOnMap2 = PlayerData.GetInstance().GetAlreadyPlacedTotemNum();
            int alreadyPlacedOnMapSum = alreadyPlacedOnMap + alreadyPlacedOnMap2;

            int pitfallSum = PlayerData.GetInstance().GetMyAllTotem().Count;
            int totemSum = PlayerData.GetInstance().GetMyAllPitfall().Count;
            int sumAll = pitfallSum + totemSum;

            if (alreadyPlacedOnMapSum < totemSumInThisLevel && alreadyPlacedOnMap2 < pitfallSum)
            {
                int theLittelToInventoryAnd = totemSumInThisLevel <= pitfallSum ? totemSumInThisLevel : pitfallSum;
                toReturn = theLittelToInventoryAnd - alreadyPlacedOnMap2;
            }
        }
        return toReturn;
    }
	/// <summary>
	/// Unlike JudgePitfallBuildRedPoint, the limit is compared with placed traps alone. The result
	/// is the smaller of table limit and held traps minus those placed, and 0 when either bound is
	/// reached or no TieJiangPu ID exists; for example limit 3, 5 held, 1 placed gives 3 - 1 = 2.
	/// </summary>
	public int JudgePitfallStillCanBuild()
	{
		int toReturn = 0;
		int tiJiangPulevel = PlayerData.GetInstance().GetTieJiangPuBuildingID();
		if (tiJiangPulevel != 0)
		{
			int totemSumInThisLevel = TableDataManager.GetInstance().buildingsTable.GetIntArray(tiJiangPulevel, "heroslots")[0];
			int alreadyPlacedOnMap = PlayerData.GetInstance().GetAlreadyPlacedPitfallNum();
			int totemSum = PlayerData.GetInstance().GetMyAllPitfall().Count;

			if ( alreadyPlacedOnMap < totemSumInThisLevel && alreadyPlacedOnMap < totemSum)
			{
				int theLittelToInventoryAnd = totemSumInThisLevel <= totemSum ? totemSumInThisLevel : totemSum;
				toReturn = theLittelToInventoryAnd - alreadyPlacedOnMap;
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Same rule for totems using the second heroslots entry: limit 2, 1 held, 0 placed gives 1.
	/// </summary>
	public int JudgeTotemStillCanBuild()
	{
		int toReturn = 0;
		int tiJiangPulevel = PlayerData.GetInstance().GetTieJiangPuBuildingID();
		if (tiJiangPulevel != 0)
		{
			int totemSumInThisLevel = TableDataManager.GetInstance().buildingsTable.GetIntArray(tiJiangPulevel, "heroslots")[1];
			int alreadyPlacedOnMap = PlayerData.GetInstance().GetAlreadyPlacedTotemNum();
			int totemSum = PlayerData.GetInstance().GetMyAllTotem().Count;

			if ( alreadyPlacedOnMap < totemSumInThisLevel && alreadyPlacedOnMap < totemSum)
			{
				int theLittelToInventoryAnd = totemSumInThisLevel <= totemSum ? totemSumInThisLevel : totemSum;
				toReturn = theLittelToInventoryAnd - alreadyPlacedOnMap;
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Returns 0 in the map editor so allowed counts are never reduced there, and 1 for NotBuild.
	/// Otherwise it counts the non-null entries of the normal building data whose createable type
	/// matches; the type argument takes no part in that match.
	/// </summary>
	public int GetAlreadyCreateNum(MapBuildingType type, MapBuildingCreateableType createType)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return 0;
        }
        if (type == MapBuildingType.NotBuild)
        {
            return 1;
        }
        int num = 0;
        var BuildingData = PlayerData.GetInstance().GetNormalBuildingDatas();
        {
            foreach (var item in BuildingData)
            {
                if (item.Value == null)
                { continue; }
                if ((item.Value).CreateableType == createType)
                {
                    num++;
                }
            }
            return num;
        }
    }

    /// <summary>
    /// In the map editor 65535 is returned so every kind reads as buildable. Otherwise the limit
    /// comes from commonTable at the row of the current base building data ID and the column named
    /// by the number's text, so 7 reads column "7".
    /// </summary>
    private int GetAllowCreateNum(int BuildingType)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return 65535;
        }
        return TableDataManager.GetInstance().commonTable.GetInt(PlayerData.GetInstance().GetBaseBuildingDataID(), BuildingType.ToString());
    }


    /// <summary>
    /// Reports true as soon as one item has rightuse equal to 1 and is flagged new; the loop stops
    /// there, and an empty list gives false.
    /// </summary>
    public bool JudgeBagRedPoint()
    {
        bool toReturn = false;
        List<ItemData> itemDatas = ItemManager.GetInstance().GetItemData();
        for (int i = 0; i < itemDatas.Count; i++)
        {
            if (itemDatas[i].rightuse == 1 && itemDatas[i].isNesItem)
            {
                toReturn = true;
                break;
            }
        }
        return toReturn;
    }
    /// <summary>
    /// Always reports 0 without reading mail data.
    /// </summary>
    public int JudgeMailRedPoint()
    {
        return 0;
    }

}
