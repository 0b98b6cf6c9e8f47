using UnityEngine;
using Common.Base;

/// <summary>
/// Turns the numbers that place a building on a map (its id, table id and building-grid cell)
/// into its data, and finds where a building stands on the path grid.
/// </summary>
public static class MapParser
{
    /// <summary>
    /// The lower-left path cell of a footprint of pathGridSize x pathGridSize path cells centred on
    /// centerPos: the reverse of Building.GetCenterPos, on the path grid.
    /// </summary>
    public static GridIndex GetLeftDownGrid(int pathGridSize, Vector3 centerPos)
    {
        float back = (pathGridSize - 1) * 0.5f * Singleton<GlobalConfig>.GetInstance().GridSizeForPath;
        return GridPlane.GetPathGridOriginIndex(new Vector3(centerPos.x - back, 0f, centerPos.z - back));
    }

    /// <summary>
    /// A building, or a trap or totem (the id's highest digit: 1 trap, 2 totem), filled from its
    /// table row and placed at cell (x, z) of the building grid. A trap or totem from a map stands
    /// on it; the last two digits of its table id are its quality.
    /// </summary>
    public static MapBuilding InitMapBuildingData(int id, int dataId, int x, int z, bool isPitfallOrTotem)
    {
        MapBuilding building;
        if (isPitfallOrTotem)
        {
            TrapAndStatueBase trap;
            if (Util.GetHighestBitOfPitfallOrTotemID(dataId) == 2)
            {
                trap = new TotemBuilding();
            }
            else
            {
                trap = new PitfallBuilding();
            }
            trap.Quality = dataId % 100;
            trap.IsSet = true;
            building = trap;
        }
        else
        {
            building = new MapBuilding();
        }
        building.InitById(id, dataId);
        building.GridPosIndexForPlace = new GridIndex(x, z);
        building.CenterPos = Building.GetCenterPos(building.GridPosIndexForPlace, building.BuildingGridSize);
        building.GridPosIndexForPath = GetLeftDownGrid(building.PathGridSize, building.CenterPos);
        return building;
    }
}
