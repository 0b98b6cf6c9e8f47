using System.Collections.Generic;
using UnityEngine;
using Common.Base;

/// <summary>
/// The city's building editor: which building (or heart tree, businessman, carriage) is selected,
/// which building is held down and which is being dragged, the confirm bar of a building being
/// placed, and whether a footprint on the building grid is free.
/// </summary>
public class BuildingEditor : Singleton<BuildingEditor>
{
    /// <summary>
    /// Markers that maps put on the building grid as unattackable buildings (type digit 8): dataId
    /// 80xxx is an army-placing area (its last two digits its PlaceArmyAreaPos), 81xxx the point the
    /// fight camera focuses on.
    /// </summary>
    private const int kPlaceArmyKind = 80;
    private const int kCameraFocusKind = 81;

    /// <summary>A rectangle of building-grid cells that no building may cover.</summary>
    private struct GridArea
    {
        public GridIndex Start;
        public int XCount;
        public int ZCount;
    }

    private GameObject mCurSelectedBuilding;
    private GameObject mCurHoldBuilding;
    private GameObject mCurDragingBuilding;
    private GameObject mCurSelectedHeartTree;
    private GameObject mCurSelectedBusinessman;
    private GameObject mCurSelectedCarriage;
    private bool mCreateBuildingConfirmCanvasOpen;
    /// <summary>流水号 of the create requests.</summary>
    private int mSerialNum;
    private List<GridArea> mCannotPlaceAreas = new List<GridArea>();

    public static bool IsPlaceArmyBuilding(int dataId)
    {
        return Util.GetHighestTwoBitOfNormalBuildingID(dataId) == kPlaceArmyKind;
    }

    public static bool IsSpecialBuildingForCameraFocus(int dataId)
    {
        return Util.GetHighestTwoBitOfNormalBuildingID(dataId) == kCameraFocusKind;
    }

    /// <summary>
    /// Buildings are edited in the main city and the map editor, and in a king-defense fight while
    /// no wave runs (its layout phase).
    /// </summary>
    public bool BuildingCanEdit()
    {
        SceneType sceneType = MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType();
        if (sceneType == SceneType.Main || sceneType == SceneType.MapEditor)
        {
            return true;
        }
        EnterMapModle mode = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        return sceneType == SceneType.Fight &&
            (mode == EnterMapModle.ACTIVITY_KING_DEFENSE || mode == EnterMapModle.INTRUSION_KING_DEFENSE) &&
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState == KingDefState.Setup;
    }

    #region selection
    public GameObject GetCurSelectedBuilding()
    {
        return mCurSelectedBuilding;
    }

    /// <summary>
    /// The building that was selected hides its selection UI (panels, arrows, range rings, tint);
    /// the new one shows them, and the heart tree, businessman and carriage are unselected.
    /// </summary>
    public void SetCurSelectedBuilding(GameObject building)
    {
        if (mCurSelectedBuilding == building)
        {
            return;
        }
        if (mCurSelectedBuilding != null)
        {
            AttachmentRender old = mCurSelectedBuilding.GetComponent<AttachmentRender>();
            if (old != null)
            {
                old.SetAttachmentUIActive(false);
                old.SetBuildingArrowActive(false);
                old.SetAttackRangeEffectActive(false);
                old.SetBuildingColorToOriginal();
            }
        }
        mCurSelectedBuilding = building;
        if (building == null)
        {
            return;
        }
        Messenger.Broadcast("UNSELECT_HEART_TREE");
        Messenger.Broadcast("UNSELECT_BUSINESSMAN");
        Messenger.Broadcast("UNSELECT_CARRIAGE");
        AttachmentRender render = building.GetComponent<AttachmentRender>();
        if (render != null)
        {
            render.SetAttachmentUIActive(true);
            render.SetBuildingArrowActive(true);
            render.SetAttackRangeEffectActive(true);
        }
    }

    public GameObject GetCurSelectedHeartTree()
    {
        return mCurSelectedHeartTree;
    }

    public void SetCurSelectedHeartTree(GameObject heartTree)
    {
        mCurSelectedHeartTree = heartTree;
        if (heartTree != null)
        {
            SetCurSelectedBuilding(null);
            Messenger.Broadcast("UNSELECT_BUSINESSMAN");
            Messenger.Broadcast("UNSELECT_CARRIAGE");
        }
    }

    public GameObject GetCurSelectedBusinessman()
    {
        return mCurSelectedBusinessman;
    }

    public void SetCurSelectedBusinessman(GameObject businessman)
    {
        mCurSelectedBusinessman = businessman;
        if (businessman != null)
        {
            SetCurSelectedBuilding(null);
            Messenger.Broadcast("UNSELECT_HEART_TREE");
            Messenger.Broadcast("UNSELECT_CARRIAGE");
        }
    }

    public GameObject GetCurSelectedCarriage()
    {
        return mCurSelectedCarriage;
    }

    public void SetCurSelectedCarriage(GameObject carriage)
    {
        mCurSelectedCarriage = carriage;
        if (carriage != null)
        {
            SetCurSelectedBuilding(null);
            Messenger.Broadcast("UNSELECT_HEART_TREE");
            Messenger.Broadcast("UNSELECT_BUSINESSMAN");
        }
    }
    #endregion

    #region hold and drag
    /// <summary>The selected building while the pointer holds it down; the camera does not pan then.</summary>
    public GameObject GetCurHoldBuilding()
    {
        return mCurHoldBuilding;
    }

    public void SetCurHoldBuilding(GameObject building)
    {
        mCurHoldBuilding = building;
    }

    public void SetCurDragingBuilding(GameObject building)
    {
        mCurDragingBuilding = building;
    }

    /// <summary>
    /// A drag left open (dropped where it may not stand) ends: the building goes back to its cell
    /// and the grids are hidden.
    /// </summary>
    public void CancelDrag()
    {
        GameObject go = mCurDragingBuilding;
        mCurDragingBuilding = null;
        if (go == null)
        {
            return;
        }
        Building building = go.GetComponent<Building>();
        if (building.IsDraging())
        {
            MapBuilding data = building.GetBuildingData();
            building.SetDraging(false);
            building.SetDragingGridIndex(data.GridPosIndexForPlace);
            go.transform.position = Building.GetCenterPos(data.GridPosIndexForPlace, data.BuildingGridSize);
            go.GetComponent<AttachmentRender>().SetGridsActive(false);
        }
        GameObject gridPlane = GameObject.Find("GridPlane");
        if (gridPlane != null)
        {
            gridPlane.GetComponent<GridPlane>().SetGridPlaneActive(false);
        }
    }
    #endregion

    #region create and confirm bar
    /// <summary>
    /// Puts a new building (dataId buildingID) on the first free footprint found from the cell at
    /// the middle of the screen outwards, selects it and opens the confirm bar. A trap or totem
    /// that the player owns is named by its UID (PitfallTotemID); -1 makes a new one (map editor).
    /// </summary>
    public void BuildingCreate(int buildingID, int PitfallTotemID, bool isPitfallOrTotem)
    {
        MapBuilding data = null;
        if (isPitfallOrTotem && PitfallTotemID >= 0)
        {
            Dictionary<int, TrapAndStatueBase> owned = Util.GetHighestBitOfPitfallOrTotemID(buildingID) == 2 ?
                Singleton<PlayerData>.GetInstance().GetMyAllTotem() : Singleton<PlayerData>.GetInstance().GetMyAllPitfall();
            data = owned[PitfallTotemID];
        }
        else
        {
            int id = MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ?
                Util.GetNewBuildId() : Singleton<PlayerData>.GetInstance().GetNextBuildingID();
            data = MapParser.InitMapBuildingData(id, buildingID, 0, 0, isPitfallOrTotem);
            data.SerialNum = ++mSerialNum;
        }

        GridIndex cell = FindFreeCell(data);
        bool canPlace = CanPlaceForBuilding(cell, data.BuildingGridSize, data);
        data.GridPosIndexForPlace = cell;
        data.CenterPos = Building.GetCenterPos(cell, data.BuildingGridSize);
        data.GridPosIndexForPath = MapParser.GetLeftDownGrid(data.PathGridSize, data.CenterPos);

        GameObject go = Singleton<BuildingFactory>.GetInstance().createBuilding(data, 0);
        Building building = go.GetComponent<Building>();
        building.SetDragingGridIndex(cell);
        building.SetCanDropDown(canPlace);

        // Opened before the selection, so the new building shows no handle panel meanwhile.
        mCreateBuildingConfirmCanvasOpen = true;
        MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmCanvasBtnPanel.OpenPanel();
        SetCurSelectedBuilding(go);
        SetCreateBuildingConfirmCanvasPos(go.transform.position, cell);
        SetCreateBuildingConfirmBtnState(canPlace);

        GameObject gridPlane = GameObject.Find("GridPlane");
        if (gridPlane != null)
        {
            gridPlane.GetComponent<GridPlane>().SetGridPlaneActive(true);
        }
    }

    public bool IsCreateBuildingConfirmCanvasOpen()
    {
        return mCreateBuildingConfirmCanvasOpen;
    }

    public void CloseCreateBuildingConfirmCanvas()
    {
        if (!mCreateBuildingConfirmCanvasOpen)
        {
            return;
        }
        mCreateBuildingConfirmCanvasOpen = false;
        MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmCanvasBtnPanel.ClosePanel();
    }

    /// <summary>
    /// While the bar is open it stands at the front corner cell of the footprint (gridIndex), at
    /// the building's height.
    /// </summary>
    public void SetCreateBuildingConfirmCanvasPos(Vector3 position, GridIndex gridIndex)
    {
        if (!mCreateBuildingConfirmCanvasOpen)
        {
            return;
        }
        Vector3 pos = GridPlane.GetBuildingGridPosition(gridIndex);
        pos.y = position.y;
        Util.SetAttachmentUIPosition(MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmCanvasBtnPanel.gameObject, pos, 0);
    }

    /// <summary>The OK button works only while the building may be put down where it is.</summary>
    public void SetCreateBuildingConfirmBtnState(bool canConfirm)
    {
        if (!mCreateBuildingConfirmCanvasOpen)
        {
            return;
        }
        MonoSceneSingleton<CreateBuildingConfirm>.GetInstance().CreateBuildingConfirmOkBtn.interactable = canConfirm;
    }

    /// <summary>
    /// The cell under the middle of the screen (the grid's middle without a camera), or the nearest
    /// cell around it, ring by ring, where the building fits; the first cell if none does.
    /// </summary>
    private GridIndex FindFreeCell(MapBuilding data)
    {
        int xCount = GridPlane.GetXGridCountForBuilding();
        int zCount = GridPlane.GetZGridCountForBuilding();
        GridIndex start = new GridIndex(xCount / 2, zCount / 2);
        Camera camera = Camera.main;
        if (camera != null)
        {
            Ray ray = camera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
            if (ray.direction.y < 0f)
            {
                Vector3 ground = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
                start = GridPlane.GetBuildingGridIndex(ground);
            }
        }
        int maxRing = Mathf.Max(xCount, zCount);
        for (int ring = 0; ring <= maxRing; ring++)
        {
            for (int dx = -ring; dx <= ring; dx++)
            {
                for (int dz = -ring; dz <= ring; dz++)
                {
                    if (Mathf.Abs(dx) != ring && Mathf.Abs(dz) != ring)
                    {
                        continue;
                    }
                    GridIndex cell = new GridIndex(start.XIndex + dx, start.ZIndex + dz);
                    if (CanPlaceForBuilding(cell, data.BuildingGridSize, data))
                    {
                        return cell;
                    }
                }
            }
        }
        return start;
    }
    #endregion

    #region placement checks
    /// <summary>
    /// The city's fixed scene objects that stand on the building grid (the heart tree and the
    /// carriage) take the cells under their box collider (or the one cell under them); no building
    /// may cover those. Run once the grid plane is set up.
    /// </summary>
    public void InitCannotPlaceAreaList()
    {
        mCannotPlaceAreas.Clear();
        foreach (Object tree in Object.FindObjectsOfType(typeof(HeartTreeController)))
        {
            AddCannotPlaceArea(((HeartTreeController)tree).gameObject);
        }
        foreach (Object carriage in Object.FindObjectsOfType(typeof(CarriageController)))
        {
            AddCannotPlaceArea(((CarriageController)carriage).gameObject);
        }
    }

    private void AddCannotPlaceArea(GameObject go)
    {
        Vector3 centre = go.transform.position;
        Vector3 half = Vector3.zero;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null)
        {
            centre += Vector3.Scale(box.center, go.transform.localScale);
            half = Vector3.Scale(box.size, go.transform.localScale) / 2f;
        }
        GridIndex min = GridPlane.GetBuildingGridOriginIndex(centre - half);
        GridIndex max = GridPlane.GetBuildingGridOriginIndex(centre + half);
        GridArea area = new GridArea();
        area.Start = min;
        area.XCount = max.XIndex - min.XIndex + 1;
        area.ZCount = max.ZIndex - min.ZIndex + 1;
        mCannotPlaceAreas.Add(area);
    }

    /// <summary>
    /// A footprint of TempDimension x TempDimension cells at TempGrid is free when it lies inside the
    /// building grid, off the cannot-place areas, and off every other building on the map (the
    /// buildings, traps, totems and static objects that BuildingManager holds); building is the one
    /// being placed, which does not block itself.
    /// </summary>
    public static bool CanPlaceForBuilding(GridIndex TempGrid, int TempDimension, MapBuilding building)
    {
        if (AttachmentRender.IsOutOfRange(TempGrid, TempDimension, GridPlane.GetXGridCountForBuilding(), GridPlane.GetZGridCountForBuilding()))
        {
            return false;
        }
        List<GridArea> cannotPlaceAreas = GetInstance().mCannotPlaceAreas;
        for (int i = 0; i < cannotPlaceAreas.Count; i++)
        {
            GridArea area = cannotPlaceAreas[i];
            if (AttachmentRender.IsOverlap(TempGrid, TempDimension, TempDimension, area.Start, area.XCount, area.ZCount))
            {
                return false;
            }
        }
        BuildingManager manager = MonoSceneSingleton<BuildingManager>.GetInstance();
        if (OverlapsAny(manager.GetNormalBuildings().Values, TempGrid, TempDimension, building) ||
            OverlapsAny(manager.GetPitfallAndTotem().Values, TempGrid, TempDimension, building))
        {
            return false;
        }
        foreach (MapBuilding other in manager.GetStaticGameObjectsInfo().Values)
        {
            if (other != building && AttachmentRender.IsOverlap(TempGrid, TempDimension, other.GridPosIndexForPlace, other.BuildingGridSize))
            {
                return false;
            }
        }
        return true;
    }

    private static bool OverlapsAny(IEnumerable<GameObject> buildings, GridIndex grid, int dimension, MapBuilding self)
    {
        foreach (GameObject go in buildings)
        {
            if (go == null)
            {
                continue;
            }
            MapBuilding other = go.GetComponent<Building>().GetBuildingData();
            if (other != self && AttachmentRender.IsOverlap(grid, dimension, other.GridPosIndexForPlace, other.BuildingGridSize))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
