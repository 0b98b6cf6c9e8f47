/*
 * Builds the building lists the UI offers, each entry a BuildingData filled from one row of the
 * buildings or trigger config table. The constructor reads id lists from GlobalConfig and turns
 * each id into a BuildingData through InitBuildingDataByID. In the map editor scene it also splits
 * the pitfall ids into pitfall and totem lists, and collects editor buildings from the buildings
 * table. The lists are filled only in the constructor, so the scene type at construction decides
 * whether the editor-only lists get entries. The getters hand out the stored lists themselves, so
 * a change made by one caller is seen by every other caller.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using Common.Utils;

/// <summary>
///  计算后端发过来的建筑物信息，生成前端使用的建筑物列表
/// </summary>
public class BuildingListManager : Singleton<BuildingListManager>
{
    public BuildingListManager()
    {
        // Defense and function entries take the buildings-table path with BuildingNum 0, so their
        // id is 0 and their dataId is the config id.
        foreach (int id in Singleton<GlobalConfig>.GetInstance().DefenseBuildingList)
        {
            mUIDefenseBuildingList.Add(BuildingListManager.InitBuildingDataByID(id));
        }
        foreach (int id in Singleton<GlobalConfig>.GetInstance().FunctionBuildingList)
        {
            mUIFunctionBuildingList.Add(BuildingListManager.InitBuildingDataByID(id));
        }
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            for(int i=0;i<Singleton<GlobalConfig>.GetInstance().PitfallBuildingList.Count;i++)
            {
                // The highest-bit value picks the list: 1 goes to pitfalls, 2 goes to totems, and
                // any other value is skipped. Both kinds read from the trigger table because
                // isPitfallOrTotem is passed as true.
                if(Util.GetHighestBitOfPitfallOrTotemID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]) == 1)
                    mUIPitfallBuildingList.Add(InitBuildingDataByID((Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]), 0, true));
                else if(Util.GetHighestBitOfPitfallOrTotemID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]) == 2)
                    mUITotemBuildingList.Add(InitBuildingDataByID((Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]), 0, true));
            }
        }

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            List<int> buildings = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIDList();
            foreach (int i in buildings)
            {
                // Only rows with buildtype 101 and level 1 are taken, so each such building
                // appears once in the editor list, at its first level.
                if (Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(i, "buildtype") == 101
                    && Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(i, "level") == 1)
                {
                    mUIEditorBuildingList.Add(InitBuildingDataByID(i));
                }
            }
        }
    }

    /// <summary>
    /// Returns the stored list, not a copy; the other getters below work the same way.
    /// </summary>
    public List<BuildingData> GetDefenseBuildingList()
    {
        return mUIDefenseBuildingList;
    }

    public List<BuildingData> GetFunctionBuildingList()
    {
        return mUIFunctionBuildingList;
    }

    public List<BuildingData> GetPitfallBuildingList()
    {
        return mUIPitfallBuildingList;
    }

    public List<BuildingData> GetTotemBuildingList()
    {
        return mUITotemBuildingList;
    }
    

    public List<BuildingData> GetEditorBuildingList()
    {
        return mUIEditorBuildingList;
    }

    /// <summary>
    /// Fills a BuildingData from one table row: the trigger table when isPitfallOrTotem is true,
    /// otherwise the buildings table. BuildingNum becomes id and BuildingID becomes the row key
    /// dataId. quality picks an element of the life, defense and attack arrays on the trigger path
    /// only; the buildings path ignores it.
    /// </summary>
    public static BuildingData InitBuildingDataByID(int BuildingID, int BuildingNum = 0, bool isPitfallOrTotem = false, int quality = 0)
    {
        BuildingData data = new BuildingData();
        if(isPitfallOrTotem)
        {
            data.id = BuildingNum;
            data.dataId = BuildingID;
            data.name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(data.dataId, "name");
            // The level is not read from a column here; it comes from Util.GetBuildingLevel on the
            // row id.
            data.level = Util.GetBuildingLevel(data.dataId);
            data.model = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(data.dataId, "uimodel");
            data.UpgradeNeedTime = Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(data.dataId, "uptime");

            data.CreateableType = (MapBuildingCreateableType)(Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(data.dataId, "buildtype"));
            // Buildtype values from Totem through ResourceCollectionPre are classed as DEFENSE,
            // and any other buildtype as PITFALL.
            if (data.CreateableType >= MapBuildingCreateableType.Totem &&
                data.CreateableType <= MapBuildingCreateableType.ResourceCollectionPre)
            {
                data.type = (int)BuildingData.BUILDING_TYPE.DEFENSE;
            }
            else
            {
                data.type = (int)BuildingData.BUILDING_TYPE.PITFALL;
            }

            data.UpgradeCostType = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "upcostresourcetype");
            data.upgradecostnumber = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "upcostresourceamount");
            data.diamondcost = Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(data.dataId, "updiamond");


            // Indexing with quality throws if an array is shorter than quality + 1. With the
            // default quality of 0, each array needs at least one element.
            data.life = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "life")[quality];
            data.defense = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "defense")[quality];
            data.attack = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "attack")[quality];
            data.represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(data.dataId, "represent");


            data.icon = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(data.dataId, "listpic");
            data.uiModelFactors = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data.dataId, "uimodelfactor");
            // Trigger rows get no attack time here, so it is set to 0.
            data.attacktime = 0;
        }
        else
        {
            data.id = BuildingNum;
            data.dataId = BuildingID;
            data.name = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(data.dataId, "name");
            data.level = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "level");
            // On this path the type comes straight from the type column, not from the buildtype
            // range.
            data.type = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "type");
            data.model = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(data.dataId, "uimodel");
            data.UpgradeNeedTime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "requiretime");
            data.CreateableType = (MapBuildingCreateableType)(Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "buildtype"));
            data.UpgradeCostType = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "upgradecosttype");
            data.upgradecostnumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "upgradecostnumber");
            data.diamondcost = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "diamondcost");
            data.life = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "life");
            data.defense = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "defense");
            data.attack = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(data.dataId, "attack");
            data.represent = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(data.dataId, "represent");
            data.icon = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(data.dataId, "icon");
            data.uiModelFactors = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "uimodelfactor");
            // Only the first element of the attacktime array is kept, so that column needs at
            // least one value.
            data.attacktime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "attacktime")[0];
        }
        return data;
    }

    /// <summary>
    /// Backing lists, created empty when the fields are initialised so the constructor can append
    /// to them.
    /// </summary>
    private List<BuildingData> mUIDefenseBuildingList = new List<BuildingData>();
    private List<BuildingData> mUIFunctionBuildingList = new List<BuildingData>();
    private List<BuildingData> mUIPitfallBuildingList = new List<BuildingData>();
    private List<BuildingData> mUITotemBuildingList = new List<BuildingData>();
    private List<BuildingData> mUIEditorBuildingList = new List<BuildingData>();
}
