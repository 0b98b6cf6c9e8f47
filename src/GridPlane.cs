/*
 * Maps world positions onto two grids laid over this object's position, a building grid and a path
 * grid, each with its own square cell size from GlobalConfig, and keeps a node map for the path
 * grid. Awake copies the inspector counts into statics so the static converters work from
 * anywhere. InitGridPlane, run once from Start, works out both grid origins, allocates the node
 * map and prepares the display texture. Building-creation and destruction messages set and clear
 * the BlockedByBuilding flag on path cells.
 */
using UnityEngine;
using System;
using Common.Base;

[Serializable]
public struct GridIndex
{
    public int XIndex;
    public int ZIndex;
    public GridIndex(int x, int z)
    {
        XIndex = x;
        ZIndex = z;
    }
}

public struct GridNode
{
    public int F, G, H;
	//default 0
	private int Flags;
	/// <summary>
	/// Packs the node's own X index into bits 8 to 15 and its Z index into bits 0 to 7.
	/// </summary>
	private int IndexFlag ; 

    public bool BlockedByBuilding;
    public int CurPathID;
    public float CostMultiple;

    public GridNode(int i = 0)
    {
        F = G = H = Flags = 0;
        ParentXIndex = 0;
        ParentZIndex = 0;
        // CostMultiple starts at -1 and the parent indexes start at 0. IndexFlag is not set here
        // and keeps its default of 0.
        CostMultiple = -1;
        BlockedByBuilding = false;
    }

    /// <summary>
    /// Parent Z is stored in bits 15 to 22 of Flags, so it holds 0 to 255. The setter clears that
    /// field and then ORs in the value unmasked, so a larger value would spill into the parent-X
    /// bits.
    /// </summary>
    public int ParentZIndex
    {
        get { return ((Flags >> 15) & 0xFF); }
        set
        {
            Flags = Flags & (~(0xFF << 15));
            Flags = Flags | (value << 15);
        }
    }

    /// <summary>
    /// Example for x = 5 and z = 7: IndexFlag = 5 &lt;&lt; 8 | 7 = 1287, so XIndex reads (1287
    /// &amp; 0xFFFF) &gt;&gt; 8 = 5 and ZIndex reads 1287 &amp; 0xFF = 7. Both must lie in 0 to
    /// 255.
    /// </summary>
    public int XIndex
    {
        get { return ((IndexFlag & 0xFFFF) >> 8); }
        set
        {
            IndexFlag = IndexFlag & (~(0xFF << 8));
            IndexFlag = IndexFlag | (value << 8);
        }
    }
    
    public int ZIndex
    {
        get { return (IndexFlag & 0xFF); }
        set
        {
            IndexFlag = IndexFlag & (~(0xFF));
            // The value is ORed in unmasked, so a Z of 256 or more would change the stored X.
            IndexFlag = IndexFlag | value;
        }
    }
    /// <summary>
    /// Parent X takes bit 23 and up. The getter shifts without a mask, and the setter keeps only
    /// bits 0 to 22 before ORing in the new value.
    /// </summary>
    public int ParentXIndex
    {
        get { return (Flags >> 23); }
        set
        {
            Flags = Flags & 0x7FFFFF;
            Flags = Flags | (value << 23);
        }
    }
    /// <summary>
    /// Bits 0, 1 and 2 of Flags hold these three flags, below the parent fields that start at bit
    /// 15.
    /// </summary>
    public bool bIsBlock { get{ return ( ( Flags & ( 1 << 0 ) ) != 0 ) ; } set{ if ( value ) {Flags |= ( 1 << 0 ) ; } else {Flags &= ( ~ ( 1 << 0 )) ; }   } }
    public bool bInOpen { get{ return ( ( Flags & ( 1 << 1 ) ) != 0 ) ; } set{ if ( value ) {Flags |= ( 1 << 1 ) ; } else {Flags &= ( ~ ( 1 << 1 )) ; }   } }
    public bool bInClose { get{ return ( ( Flags & ( 1 << 2 ) ) != 0 ) ; } set{ if ( value ) {Flags |= ( 1 << 2 ) ; } else {Flags &= ( ~ ( 1 << 2 )) ; }   } }
};
public class GridPlane : MonoBehaviour
{
    public int XGridCountForBuilding;
    public int ZGridCountForBuilding;
    
    public int XGridCountForPath;
    public int ZGridCountForPath;

    static int sXGridCountForBuilding;
    static int sZGridCountForBuilding;
   
    static int sXGridCountForPath;
    static int sZGridCountForPath;

    Texture2D GreenGridTexture;
    static Vector3 BuildingPlaneOriginCoordinate;
    static Vector3 PathPlaneOriginCoordinate;

    GridNode[][] GridMap;

    /// <summary>
    /// Guards InitGridPlane so that it runs only once per instance.
    /// </summary>
    bool GridPlaneNotInit = true;

    public static int GetXGridCountForBuilding()
    {
        return sXGridCountForBuilding;
    }
    public static int GetZGridCountForBuilding()
    {
        return sZGridCountForBuilding;
    }
    public static int GetXGridCountForPath()
    {
        return sXGridCountForPath;
    }
    public static int GetZGridCountForPath()
    {
        return sZGridCountForPath;
    }
    public void InitGridPlane()
    {
        if (!GridPlaneNotInit)
        {
            return;
        }
        else
        {
            GridPlaneNotInit = false;
        }

        Vector3 size = Vector3.one;
        size.x = sXGridCountForBuilding * 10;
        size.z = sZGridCountForBuilding * 10;
        // The scale grows with the building cell counts, and ReSetTexture tiles the texture once
        // per building cell to match.
        this.gameObject.transform.localScale = size;

        //计算出建筑地板的原点世界坐标
        BuildingPlaneOriginCoordinate.x = this.gameObject.transform.position.x - Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * sXGridCountForBuilding * 1.0f / 2;
        BuildingPlaneOriginCoordinate.y = this.gameObject.transform.position.y;
        BuildingPlaneOriginCoordinate.z = this.gameObject.transform.position.z - Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding * sZGridCountForBuilding * 1.0f / 2;

        //计算出寻路地板的原点世界坐标
        PathPlaneOriginCoordinate.x = this.gameObject.transform.position.x - Singleton<GlobalConfig>.GetInstance().GridSizeForPath * sXGridCountForPath * 1.0f / 2;
        // The path origin sits at y = 0, while the building origin takes the object's height.
        PathPlaneOriginCoordinate.y = 0;
        PathPlaneOriginCoordinate.z = this.gameObject.transform.position.z - Singleton<GlobalConfig>.GetInstance().GridSizeForPath * sZGridCountForPath * 1.0f / 2;

        //分配网格物体
        GridMap = new GridNode[sXGridCountForPath][];

        // The node map is indexed [x][z], and each node records its own indexes through the packed
        // fields.
        for (int x = 0; x < sXGridCountForPath; x++)
        {
            GridMap[x] = new GridNode[sZGridCountForPath];
            for (int z = 0; z < sZGridCountForPath; z++)
            {
                GridMap[x][z] = new GridNode(1);
                GridMap[x][z].XIndex = x;
                GridMap[x][z].ZIndex = z;
            }
        }

        //保存显示用的贴图
        GreenGridTexture = Resources.Load<Texture2D>("Textures/GridDefault");
        // Starts hidden. AStar.InitOpenList runs only after the node map exists.
        SetGridPlaneActive(false);
        ReSetTexture();
        AStar.InitOpenList(); 
    }

    void Awake()
    {
        // Copying the counts in Awake, before any Start, means InitGridPlane and the static
        // helpers read filled-in values.
        sXGridCountForBuilding = XGridCountForBuilding;
        sZGridCountForBuilding = ZGridCountForBuilding;
        sXGridCountForPath = XGridCountForPath;
        sZGridCountForPath = ZGridCountForPath;
        Messenger.AddListener<MapBuilding>("BUILDING_DESTROY", OnBuildingDestroy);
        Messenger.AddListener("BUILDING_CREATE_END_FOR_FIGHT", AllBuildingsCreateEnd);
    }

    // Use this for initialization
    void Start()
    {
        InitGridPlane();
    }
    void OnDestroy()
    {
        Messenger.RemoveListener<MapBuilding>("BUILDING_DESTROY", OnBuildingDestroy);
        Messenger.RemoveListener("BUILDING_CREATE_END_FOR_FIGHT", AllBuildingsCreateEnd);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public static Vector3 GetBuildingPlaneOriginCoordinate()
    {
        return BuildingPlaneOriginCoordinate;
    }

    public Vector3 GetPathPlaneOriginCoordinate()
    {
        return PathPlaneOriginCoordinate;
    }

    public static GridIndex GetBuildingGridIndex(Vector3 Pos)
    {
        GridIndex GridIndex = new GridIndex(-1, -1);
        // The cast truncates toward zero before the clamp. With origin -40 and a cell size of 2, x
        // = -41 gives -0.5, which becomes 0, and x = 100 becomes the last cell.
        int XIndex = (int)((Pos.x - BuildingPlaneOriginCoordinate.x) / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        GridIndex.XIndex = Mathf.Clamp(XIndex, 0, sXGridCountForBuilding - 1);

        int ZIndex = (int)((Pos.z - BuildingPlaneOriginCoordinate.z) / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        GridIndex.ZIndex = Mathf.Clamp(ZIndex, 0, sZGridCountForBuilding - 1);

        return GridIndex;
    }

    public static GridIndex GetBuildingGridOriginIndex(Vector3 Pos)
    {
        GridIndex GridIndex = new GridIndex(-1, -1);
        // Unlike GetBuildingGridIndex there is no clamp, so positions off the grid give
        // out-of-range indexes. Truncation still maps anything less than one cell before the
        // origin to 0.
        int XIndex = (int)((Pos.x - BuildingPlaneOriginCoordinate.x) / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        GridIndex.XIndex = XIndex;

        int ZIndex = (int)((Pos.z - BuildingPlaneOriginCoordinate.z) / Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        GridIndex.ZIndex = ZIndex;

        return GridIndex;
    }

    public static GridIndex GetPathGridIndex(Vector3 Pos)
    {
        GridIndex GridIndex = new GridIndex(-1, -1);
        int XIndex = (int)((Pos.x - PathPlaneOriginCoordinate.x) / Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        GridIndex.XIndex = Mathf.Clamp(XIndex, 0, sXGridCountForPath - 1);

        int ZIndex = (int)((Pos.z - PathPlaneOriginCoordinate.z) / Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        GridIndex.ZIndex = Mathf.Clamp(ZIndex, 0, sZGridCountForPath - 1);

        return GridIndex;
    }

    public static GridIndex GetPathGridOriginIndex(Vector3 Pos)
    {
        GridIndex GridIndex = new GridIndex(-1, -1);
        int XIndex = (int)((Pos.x - PathPlaneOriginCoordinate.x) / Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        GridIndex.XIndex = XIndex;

        int ZIndex = (int)((Pos.z - PathPlaneOriginCoordinate.z) / Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        GridIndex.ZIndex = ZIndex;
        return GridIndex;
    }

    /// <summary>
    /// Takes the building cell's centre and finds the path cell holding it, without a clamp. If
    /// both origins match, with building cells of 2 and path cells of 1, building cell 3 has its
    /// centre 7 units in and maps to path cell 7.
    /// </summary>
    public static GridIndex ConvertToPathGridIndex(GridIndex buildingGridIndex)
    {
        var buildingGridPosition = GetBuildingGridPosition(buildingGridIndex);
        return GetPathGridOriginIndex(buildingGridPosition);
    }

    public GridNode[][] GetGridMap()
    {
        return GridMap;   
    }

    public static Vector3 GetBuildingGridPosition(GridIndex Grid)
    {
        Vector3 position = Vector3.zero;
        // The + 0.5 returns the centre of the cell rather than its corner. y is always 0.
        position.x = BuildingPlaneOriginCoordinate.x + ((Grid.XIndex + 0.5f) * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        position.y = 0;
        position.z = BuildingPlaneOriginCoordinate.z + ((Grid.ZIndex + 0.5f) * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding);
        return position;
    }

    public static Vector3 GetPathGridPosition(GridIndex Grid)
    {
        Vector3 position = Vector3.zero;
        position.x = PathPlaneOriginCoordinate.x + ((Grid.XIndex + 0.5f) * Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        position.y = 0;
        position.z = PathPlaneOriginCoordinate.z + ((Grid.ZIndex + 0.5f) * Singleton<GlobalConfig>.GetInstance().GridSizeForPath);
        return position;
    }

    void ReSetTexture()
    {
        // Writes the loaded texture's pixels into a new texture and puts that on the renderer's
        // material, so the asset loaded from Resources is not modified.
        Texture2D texture = new Texture2D(GreenGridTexture.width, GreenGridTexture.height);
        Color[] pixels = GreenGridTexture.GetPixels();
        texture.SetPixels(0, 0, texture.width, texture.height, pixels);
        texture.Apply();
        this.gameObject.GetComponent<Renderer>().material.mainTexture = texture;

        Vector2 textScale;
        textScale.x = sXGridCountForBuilding;
        textScale.y = sZGridCountForBuilding;
        this.gameObject.GetComponent<Renderer>().material.mainTextureScale = textScale;

    }
    public void SetGridPlaneActive(bool bActive)
    {
        Vector3 position = this.gameObject.transform.position;
        if (bActive)
        {
            position.y = Singleton<GlobalConfig>.GetInstance().SceneGridPlaneYOffset;
        }
        else
        {
            // Hiding works by moving the plane to y = -10 rather than deactivating it, so it stays
            // active and its statics stay in use.
            position.y = -10;
        }
        this.gameObject.transform.position = position;
    }

    /// <summary>
    /// The bounds are inclusive, so a point on the far edge counts as inside even though it is one
    /// cell past the end; GetBuildingGridIndex clamps such a point to the last cell.
    /// </summary>
    public static bool IsInBuildingGridPlane(Vector3 position)
    {
        if (position.x < BuildingPlaneOriginCoordinate.x)
        {
            return false;
        }
        if (position.z < BuildingPlaneOriginCoordinate.z)
        {
            return false;
        }
        if (position.x > BuildingPlaneOriginCoordinate.x + (sXGridCountForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding))
        {
            return false;
        }
        if (position.z > BuildingPlaneOriginCoordinate.z + (sZGridCountForBuilding * Singleton<GlobalConfig>.GetInstance().GridSizeForBuilding))
        {
            return false;
        }
        return true;
    }
    private void OnBuildingDestroy(MapBuilding buildingData)
    {
        // Clears a PathGridSize-square block starting at the building's path-grid corner. It has
        // no bounds skip, so the block must lie inside GridMap.
        for (int i = 0; i < buildingData.PathGridSize; i++)
        {
            for (int j = 0; j < buildingData.PathGridSize; j++)
            {
                GridMap[buildingData.GridPosIndexForPath.XIndex + i][buildingData.GridPosIndexForPath.ZIndex + j].BlockedByBuilding = false;
            }
        }
    }

    private void AllBuildingsCreateEnd()
    {
        SetGridPlaneBlockInfo();
    }

    /// <summary>
    /// Only ever sets cells to blocked. Any cell already blocked stays blocked, and unblocking is
    /// left to OnBuildingDestroy.
    /// </summary>
    void SetGridPlaneBlockInfo()
    {
        // mark the common building area blocked
        foreach (var buildingInfo in MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings())
        {
            if (null == buildingInfo.Value)
                continue;

            var mapBuilding = buildingInfo.Value.GetComponent<Building>().GetBuildingData();
            SetBatchBlock(mapBuilding.GridPosIndexForPath, mapBuilding.PathGridSize, mapBuilding.PathGridSize);
        }
        // trap and totem block
        foreach (var pitfallInfo in MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem())
        {
            if ( null == pitfallInfo.Value )
                continue;
            var mapBuilding = pitfallInfo.Value.GetComponent<Building>().GetBuildingData();
            var pitfallBuilding = mapBuilding as PitfallBuilding;
            // Anything that is not a PitfallBuilding always blocks. A pitfall blocks only once it
            // has triggered.
            if (pitfallBuilding == null || (pitfallBuilding != null && pitfallBuilding.IsTriggered))
            {
                SetBatchBlock(mapBuilding.GridPosIndexForPath, mapBuilding.PathGridSize, mapBuilding.PathGridSize);
            }
        }
        // big static obj block
        foreach (var staticObj in MonoSceneSingleton<BuildingManager>.GetInstance().GetStaticGameObjectsInfo())
        {
            SetBatchBlock(staticObj.Value.GridPosIndexForPath, staticObj.Value.PathGridSize, staticObj.Value.PathGridSize);
        }
    }

    /// <summary>
    /// Cells outside the path grid are skipped one by one, so a footprint crossing the edge is
    /// marked in part: a corner at x = -1 with a count of 3 marks x = 0 and 1.
    /// </summary>
    void SetBatchBlock(GridIndex LeftDownGrid, int XCount, int ZCount)
    {
        for (int i = 0; i < XCount; i++)
        {
            if (LeftDownGrid.XIndex + i < 0 || LeftDownGrid.XIndex + i > GetXGridCountForPath() - 1)
                continue;
            for (int j = 0; j < ZCount; j++)
            {
                if (LeftDownGrid.ZIndex + j < 0 || LeftDownGrid.ZIndex + j > GetZGridCountForPath() - 1)
                    continue;
                GridMap[LeftDownGrid.XIndex + i][LeftDownGrid.ZIndex + j].BlockedByBuilding = true;
            }
        }
    }
}
