using UnityEngine;
using Common.Base;

/// <summary>
/// Reads a map file and puts its buildings on the fight scene. A map file is the text resource
/// Maps/&lt;map id&gt;: one building a line, "id,dataId,x,z[,angle[,camp id]]" (x and z its lower-left
/// cell on the building grid, angle its turn about Y in degrees, a barrack's camp id its row of the
/// campid table); an 8-digit dataId is a trap or totem.
/// </summary>
public class MapReader : Singleton<MapReader>
{
    public void MapFileLoad(int mapId, GameObject gridPlane)
    {
        TextAsset file = Util.LoadResource<TextAsset>("Maps/" + mapId);
        if (file == null)
        {
            return;
        }
        string[] lines = file.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line.Length == 0)
            {
                continue;
            }
            string[] factors = line.Split(',');
            int dataId = int.Parse(factors[1]);
            int angle = factors.Length > 4 ? int.Parse(factors[4]) : 0;
            MapBuilding building = null;
            MonoSceneSingleton<FightManager>.GetInstance().CreateBuildingForFight(gridPlane, ref building,
                int.Parse(factors[0]), dataId, int.Parse(factors[2]), int.Parse(factors[3]), angle,
                Util.GetHighestBitOfPitfallOrTotemID(dataId) > 0);
            if (factors.Length > 5)
            {
                BuildingManager.GetInstance().GetNormalBuilding(building.id).GetComponent<BarrackController>().SetCampID(int.Parse(factors[5]));
            }
        }
    }

    /// <summary>
    /// Creates the scene object of one map building. With no data given (mapBuilding null) the data
    /// is made from the numbers and handed back through mapBuilding. A camera-focus marker tells the
    /// camera where to look; an army-placing marker becomes a placing area of the fight.
    /// </summary>
    public static GameObject MapStrParse(GameObject gridPanel, ref MapBuilding mapBuilding, int id, int dataId, int x, int z, int angle, bool isPitfallOrTotem)
    {
        if (mapBuilding == null)
        {
            mapBuilding = MapParser.InitMapBuildingData(id, dataId, x, z, isPitfallOrTotem);
        }
        GameObject go = Singleton<BuildingFactory>.GetInstance().createBuilding(mapBuilding, angle);

        if (BuildingEditor.IsSpecialBuildingForCameraFocus(mapBuilding.dataId))
        {
            Messenger.Broadcast<Vector3>("CAMERA_FOCUS_POS_INITED", mapBuilding.CenterPos);
        }
        else if (BuildingEditor.IsPlaceArmyBuilding(mapBuilding.dataId))
        {
            AddPlaceArmyArea(go, mapBuilding);
        }
        return go;
    }

    /// <summary>
    /// The marker's last two digits name its side (PlaceArmyAreaPos); the hero stands on the path
    /// cell under its centre. The area is known to the fight and to the replay player by the
    /// marker's id.
    /// </summary>
    static void AddPlaceArmyArea(GameObject go, MapBuilding marker)
    {
        PlaceArmyArea area = go.GetComponent<PlaceArmyArea>();
        if (area == null)
        {
            area = go.AddComponent<PlaceArmyArea>();
        }
        if (go.GetComponent<MeshCollider>() == null)
        {
            go.AddComponent<MeshCollider>();
        }
        area.Init((PlaceArmyAreaPos)(marker.dataId % 100), GridPlane.GetPathGridIndex(marker.CenterPos));
        MonoSceneSingleton<FightManager>.GetInstance().AddPlaceArmyArea(marker.id, area);
        MonoSingleton<FightCommandPlayer>.GetInstance().AddPlaceArmyArea(marker.id, area);
    }
}
