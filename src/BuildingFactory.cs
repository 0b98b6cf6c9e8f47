using UnityEngine;
using Common.Base;

/// <summary>
/// Makes the scene object of a building from its data: the model (Prefab/Buildings/&lt;model&gt;)
/// at the building's place on the building grid, with the building's own components.
/// </summary>
public class BuildingFactory : Singleton<BuildingFactory>
{
    /// <summary>
    /// angle turns the building about Y, in degrees. In a fight, attackable kinds also get their
    /// hit points, and towers their shooting. The base tells the camera where it stands (MAIN_BUILDING_CREATE).
    /// </summary>
    public GameObject createBuilding(MapBuilding data, int angle)
    {
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Buildings/" + data.model);
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject(data.model);
        // Kept inactive while the components are added, so their Awake runs once all of them and
        // the data are in place (WorldObject looks up Building, Attackable looks up WorldObject).
        go.SetActive(false);
        go.transform.position = Building.GetCenterPos(data.GridPosIndexForPlace, data.BuildingGridSize);
        go.transform.rotation = Quaternion.Euler(0f, angle, 0f);

        Building building = Need<Building>(go);
        building.InitAngle = angle;
        building.Init(data);
        Need<WorldObject>(go).WOType = WorldObjectType.Building;
        Need<AttachmentRender>(go).InitAttachmentRender(building);

        if (data.type == MapBuildingType.Flag)
        {
            Need<Pitfall>(go).Init(data as PitfallBuilding);
        }
        else if (data.type == MapBuildingType.Snare)
        {
            Need<Totem>(go).Init(data as TotemBuilding);
        }
        else if (data.type == MapBuildingType.Barrack)
        {
            Need<BarrackController>(go);
        }

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight &&
            data.type != MapBuildingType.NotBuild &&
            data.type != MapBuildingType.Unattackable &&
            data.type != MapBuildingType.Obstacle)
        {
            Need<ImpactControllerManager>(go);
            // A trap is attackable only when its model says so (FightManager takes the collider
            // off the others); every other kind is.
            Attackable attackable = data.type == MapBuildingType.Flag ? go.GetComponent<Attackable>() : Need<Attackable>(go);
            if (attackable != null)
            {
                attackable.Init(data.attackable, data.damage);
            }
            if (data.type == MapBuildingType.Tower)
            {
                Need<TowerController>(go);
            }
        }
        go.SetActive(true);

        if (data.type == MapBuildingType.Base)
        {
            Messenger.Broadcast<Vector3>("MAIN_BUILDING_CREATE", go.transform.position);
        }
        return go;
    }

    private static T Need<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }
}
