/*
 * Finds grid paths for a fighting unit by A* search over the cell map of the scene's GridPlane,
 * and returns world positions through a list the caller passes in. GetPath chooses one of two
 * searches from the army's commander flag. Both searches expand cells through a neighbour walker,
 * write G, H, F and parent indices into the shared map cells, and keep candidates in a static
 * 1-based binary heap ordered by F; Trace then walks parent indices back from the target. Per-cell
 * state is reset lazily: a static stamp is bumped for each search, and any cell whose CurPathID
 * differs from it counts as untouched. The non-commander search also skips building-blocked cells
 * and raises the cost of cells that hold other units; InitOpenList has to run before any search
 * adds to the heap.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Per-unit pathfinding component; Awake looks up a FightObject on the same GameObject and a scene
/// object named GridPlane, and every search reads both.
/// </summary>
public class AStar : MonoBehaviour
{
    #region 字段成员

    // 组件对象
    private FightObject          mFightObjectComponent;
    
    /// <summary>
    /// Every instance finds the same object by name, so all per-cell search state lives in one map
    /// that every unit's searches reuse.
    /// </summary>
    private GridPlane            PlaneGrid;
    /// <summary>
    /// Cell being expanded; its indices choose the map cell whose G is the base for neighbour
    /// costs, and when the loop ends it holds the target cell that Trace starts from.
    /// </summary>
    private GridNode             CurGrid     = new GridNode();
    /// <summary>
    /// Start cell of the latest search, (-1,-1) until the first search; it ends the walk in Trace
    /// and SetAreaCost never raises its cost.
    /// </summary>
    private GridIndex            BeginGrid   = new GridIndex(-1, -1);
    /// <summary>
    /// Goal cell of the latest search; it feeds the heuristic and SetBatchBlock never stamps it.
    /// </summary>
    private GridIndex            TargetGrid  = new GridIndex(-1, -1);
    /// <summary>
    /// Binary heap of open cells ordered by F and indexed from 1: slot 0 is unused, the root is
    /// slot 1, and the children of slot k are 2k and 2k+1. It is static, so every AStar instance
    /// refills the same array, and each search restarts it by setting NumberOfItems to 1.
    /// </summary>
    private static GridNode[]    OpenList;
    /// <summary>
    /// Heap capacity; once the heap is full, AddToOpenList writes into the last slot and drops the
    /// entry that was there.
    /// </summary>
    private static int           OpenListLenth = 15680;
    /// <summary>
    /// Next free heap slot, so the heap holds NumberOfItems - 1 entries and a value of 1 means
    /// empty.
    /// </summary>
    private int                  NumberOfItems;
    /// <summary>
    /// Search stamp shared by all instances; a cell's flags and cost multiple count for the current
    /// search only when its CurPathID equals this value, so the map never has to be cleared between
    /// searches.
    /// </summary>
    private static int           RecyclePathID = 1;
    
    

    #endregion

    #region Unity回调

    // Use this for initialization
    void Awake()
    {
        // The GameObject.Find lookup depends on the scene object's name; GetPath uses both cached
        // references.
        mFightObjectComponent = gameObject.GetComponent<FightObject>();
        PlaneGrid             = GameObject.Find("GridPlane").GetComponent<GridPlane>();
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update() { }

    #endregion

    #region class-private function

    //初始化开放列表
    public static void InitOpenList()
    {
        // Every slot gets a blank node, so none is null before the first search fills it; this is
        // static and is called once, outside any instance.
        OpenList = new GridNode[OpenListLenth];
        for (int i = 0; i < OpenListLenth; i++)
        {
            OpenList[i] = new GridNode();
        }
    }

    //添加到开放列表中
    private void AddToOpenList(GridNode TempGrid)
    {
        // Heap full: step back one so the new entry overwrites the last slot instead of writing
        // past the end of the array.
        if (NumberOfItems == OpenList.Length)
        {
            NumberOfItems--;
        }
        OpenList[NumberOfItems] = TempGrid;
        int m     = NumberOfItems;
        int F_Val = TempGrid.F;
        // Sift up until the entry reaches slot 1 or its parent has a smaller F; because of <=, an
        // entry whose F ties its parent moves above it. Example: with F 30, 40, 50 in slots 1 to
        // 3, inserting F 20 at slot 4 swaps with slot 2 (40), then with slot 1 (30), and stops at
        // the root.
        while (m != 1)
        {
            int ParentID = m / 2;
            if (F_Val <= OpenList[ParentID].F)
            {
                OpenList[m] = OpenList[ParentID];
                OpenList[ParentID] = TempGrid;
                m = ParentID;
            }
            else { break; }
        }
        // The new entry now sits in heap order, so the free slot moves up by one.
        NumberOfItems++;
    }

    //将开放列表中最小值剔除
    public GridNode RemoveFromOpenList()
    {
        // The heap must not be empty; GetPath checks NumberOfItems > 1 before calling. The root
        // has the lowest F; the last entry moves into slot 1 and is sifted down.
        NumberOfItems--;
        GridNode Temp = OpenList[1];
        OpenList[1] = OpenList[NumberOfItems];
        int m = 1;
        int n = m;
        do
        {
            n = m;
            // Each pass leaves m on the lowest F among the node and its children, with the later
            // one winning a tie because of >=, and swaps that child up; the loop ends when the
            // node stays where it is.
            int LeftChild  = n * 2;//左节点索引
            if (LeftChild + 1 <= NumberOfItems)
            {
                if (OpenList[n].F >= OpenList[LeftChild].F)
                {
                    m = LeftChild;
                }
                if (OpenList[m].F >= OpenList[LeftChild + 1].F)
                {
                    m = LeftChild + 1;
                }
            }
            else if (LeftChild <= NumberOfItems && OpenList[n].F >= OpenList[LeftChild].F)
            {
                m = LeftChild;
            }
            if (n != m)
            {
                GridNode Swap = OpenList[n];
                OpenList[n] = OpenList[m];
                OpenList[m] = Swap;
            }
        } while (n != m);

        // The same cell can come out more than once, because ProcessGrid pushes a cell again when
        // its G improves and leaves its older entry in the heap.
        return Temp;
    }

    //迭代邻居节点(由寻路对象判断)
    private void IterationNeighbourForCommander(GridNode Grid)
    {
        // Visits the in-range cells among the eight around Grid, passing 10 for straight steps and
        // 14 for diagonal ones (about ten times the square root of two). The nested tests check
        // X-1, Z+1, X+1 and Z-1 in turn, and the branches that skip a test rely on the grid being
        // at least two cells wide and tall.
        if (Grid.XIndex - 1 >= 0)
        {
            ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex]    , 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath())
            {
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex + 1], 10);
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex + 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath())
                {
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex]    , 10);
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);
                    if (Grid.ZIndex - 1 >= 0)
                    {
                        ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                        ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                        ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                }
                else if (Grid.ZIndex - 1 >= 0)
                {
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                }
            }
            else
            {
                // Z+1 is past the top edge, so the Z-1 row is taken as present without a test.
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath())
                {
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex],     10);
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
        }
        else 
        {
            // X is 0, so the right column is taken as present without a test. Example on a 5x5
            // grid at (0,0): this processes (1,0), then (0,1) and (1,1), and skips the Z-1 pair.
            ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath())
            {
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex + 1], 10);
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);
                if (Grid.ZIndex - 1 >= 0)
                {
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                    ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
            else
            {
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                ProcessGridForCommander(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
            }
        }
    }

    //迭代邻居节点(由寻路对象判断)
    private void IterationNeighbourForNormal(GridNode Grid)
    {
        // Same order and costs as the commander walk, but each cell goes to ProcessGridForNormal,
        // which also rejects building-blocked cells.
        if (Grid.XIndex - 1 >= 0)
        {
            ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex]    , 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath())
            {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex + 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex + 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath())
                {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex]    , 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);
                    if (Grid.ZIndex - 1 >= 0)
                    {
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                }
                else if (Grid.ZIndex - 1 >= 0)
                {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                }
            }
            else
            {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath())
                {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex],     10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
        }
        else 
        {
            ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath())
            {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex + 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);
                if (Grid.ZIndex - 1 >= 0)
                {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
            else
            {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex]    [Grid.ZIndex - 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
            }
        }
    }

    //处理邻居节点
    private void ProcessGridForCommander(ref GridNode TempGrid, int AddG)
    {
        // Closed in this search: the cell was already expanded and is never reopened.
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.bInClose)
        {
            return;
        }
        // CostMultiple counts only when the cell was stamped in this search, which in the normal
        // search happens through SetAreaCost, so multiples left from earlier searches are ignored;
        // the int cast truncates. Example: with a multiple of 3, a straight step costs 30 and a
        // diagonal one 42.
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.CostMultiple > 1)
        {
            AddG = (int)(TempGrid.CostMultiple * AddG);
        }
        // First sight of the cell in this search (old stamp, or stamped with bInOpen cleared): set
        // its scores from the current cell and push it.
        if ((TempGrid.CurPathID != RecyclePathID) || ((TempGrid.CurPathID == RecyclePathID) && (!TempGrid.bInOpen)))
        {
            TempGrid.CurPathID  = RecyclePathID;
            TempGrid.bInOpen    = true;
            TempGrid.G        = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            // Heuristic is 10 per row or column of Manhattan distance. Example: cell (3,5) with
            // target (6,9) gets H = 10 * (3 + 4) = 70, and with G 28 its F is 98.
            TempGrid.H          = 10 * (Math.Abs(TempGrid.XIndex    - TargetGrid.XIndex) + Math.Abs(TempGrid.ZIndex - TargetGrid.ZIndex));
            TempGrid.F          = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            TempGrid.bInClose     = false;
            AddToOpenList(TempGrid);
        }
        else if ((PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG) < TempGrid.G)
        {
            // Already open and now reachable more cheaply through the current cell: re-parent it,
            // recompute F and push it again; H keeps its earlier value.
            TempGrid.G            = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            TempGrid.F            = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            AddToOpenList(TempGrid);
        }
    }

    //处理邻居节点(由寻路对象判断)
    private void ProcessGridForNormal(ref GridNode TempGrid, int AddG)
    {
        // Cells covered by a building are impassable here; SetTargetBuildingBlock clears the flag
        // on the target building's own cells while the search runs.
        if (TempGrid.BlockedByBuilding)
        {
            return;
        }
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.bInClose)
        {
            return;
        }
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.CostMultiple > 1)
        {
            AddG = (int)(TempGrid.CostMultiple * AddG);
        }
        // Same open and relax rules as ProcessGridForCommander.
        if ((TempGrid.CurPathID != RecyclePathID) || ((TempGrid.CurPathID == RecyclePathID) && (!TempGrid.bInOpen)))
        {
            TempGrid.CurPathID  = RecyclePathID;
            TempGrid.bInOpen    = true;
            TempGrid.G        = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            TempGrid.H          = 10 * (Math.Abs(TempGrid.XIndex    - TargetGrid.XIndex) + Math.Abs(TempGrid.ZIndex - TargetGrid.ZIndex));
            TempGrid.F          = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            TempGrid.bInClose     = false;
            AddToOpenList(TempGrid);
        }
        else if ((PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG) < TempGrid.G)
        {
            TempGrid.G            = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            TempGrid.F            = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            AddToOpenList(TempGrid);
        }
    }

    //获得路径
    private bool GetPathForCommander(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path)
    {
        // Clears BlockedByBuilding on the target building's footprint; the flag is set back to
        // true before the no-path return and before the success return.
        SetTargetBuildingBlock(targetBuilding, false);

        // Empties the heap, because slot 1 is the first free slot.
        NumberOfItems = 1;
        if (PlaneGrid == null)
        {
            return false;
        }
        // A new stamp makes every cell's old open and closed flags and cost multiple stale at
        // once; after 24000000 it wraps back to 1.
        RecyclePathID++;
        if (RecyclePathID > 24000000)
        {
            RecyclePathID = 1;
        }
        TargetGrid = GridPlane.GetPathGridIndex(EndPos);
        BeginGrid  = GridPlane.GetPathGridIndex(StartPos);

        CurGrid.XIndex = BeginGrid.XIndex;
        CurGrid.ZIndex = BeginGrid.ZIndex;

        PlaneGrid.GetGridMap()[BeginGrid.XIndex][BeginGrid.ZIndex].bInClose = true;
        // Each pass stops if the cell just taken is the target; otherwise it expands that cell's
        // neighbours, gives up when nothing is left open, and takes the lowest-F cell next. If
        // start and target are the same cell, the loop breaks at once and Trace adds no points.
        while (true)
        {
            if (CurGrid.XIndex == TargetGrid.XIndex && CurGrid.ZIndex == TargetGrid.ZIndex)
            {
                break;
            }

            IterationNeighbourForCommander(CurGrid);

            // Heap empty after expansion: no path. The target building's blocking is restored
            // before returning false.
            if (NumberOfItems <= 1)
            {
                SetTargetBuildingBlock(targetBuilding, true);
                return false;
            }
            CurGrid = RemoveFromOpenList();

            // The popped cell is marked closed in the shared map, so later neighbour checks in
            // this search skip it.
            PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].bInClose = true;
        }
        // CurGrid is the target cell here.
        Trace(ref Path);

        SetTargetBuildingBlock(targetBuilding, true);

        return true;
    }

    /// <summary>
    /// Same search as GetPathForCommander, except that building-blocked cells are skipped and cells
    /// holding other units cost more.
    /// </summary>
    private bool GetPathForNormal(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path)
    {
        SetTargetBuildingBlock(targetBuilding, false);

        NumberOfItems = 1;
        if (PlaneGrid == null)
        {
            return false;
        }
        RecyclePathID++;
        if (RecyclePathID > 24000000)
        {
            RecyclePathID = 1;
        }
        TargetGrid = GridPlane.GetPathGridIndex(EndPos);
        BeginGrid  = GridPlane.GetPathGridIndex(StartPos);

        // This has to come after the stamp increment and after BeginGrid is set: SetAreaCost
        // stamps cells with the new RecyclePathID, where an older stamp would read as stale, and
        // it leaves the start cell alone.
        RefreshGridRoleCost();

        CurGrid.XIndex = BeginGrid.XIndex;
        CurGrid.ZIndex = BeginGrid.ZIndex;

        PlaneGrid.GetGridMap()[BeginGrid.XIndex][BeginGrid.ZIndex].bInClose = true;
        while (true)
        {
            if (CurGrid.XIndex == TargetGrid.XIndex && CurGrid.ZIndex == TargetGrid.ZIndex)
            {
                break;
            }

            IterationNeighbourForNormal(CurGrid);

            if (NumberOfItems <= 1)
            {
                SetTargetBuildingBlock(targetBuilding, true);
                return false;
            }
            CurGrid = RemoveFromOpenList();

            PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].bInClose = true;
        }
        Trace(ref Path);

        SetTargetBuildingBlock(targetBuilding, true);

        return true;
    }

    //获得路径
    public bool GetPath(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path)
    {
        // On success, Trace inserts cell positions into Path in start-to-target order, with the
        // start cell left out and the target included, ahead of anything Path already holds; Path
        // is not cleared first.
        if (mFightObjectComponent.GetArmy().GetArmyData().isCommander)
        {
            return GetPathForCommander(StartPos, EndPos, targetBuilding, ref Path);
        }
        else
        {
            return GetPathForNormal(StartPos, EndPos, targetBuilding, ref Path);
        }
    }

    //刷新阻碍
    private void RefreshGridStaticObjectBlock()  
    {
        // Passes each static object's square footprint, PathGridSize on both axes, to
        // SetBatchBlock.
        Dictionary<int, MapBuilding>.Enumerator it = MonoSceneSingleton<BuildingManager>.GetInstance().GetStaticGameObjectsInfo().GetEnumerator();
        while (it.MoveNext())
        {
            SetBatchBlock(it.Current.Value.GridPosIndexForPath, it.Current.Value.PathGridSize, it.Current.Value.PathGridSize);
        }
    }

    /// <summary>
    /// Attacking armies are processed first, then defending ones; a cell holding units from both
    /// sides collects cost from each.
    /// </summary>
    private void RefreshGridRoleCost() 
    {
        SetRoleGridCost(MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys());
        SetRoleGridCost(MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys());
    }


    //刷新角色所在格子的代价
    private void SetRoleGridCost(Dictionary<int, Army> TempArmys)  
    {
        // Two units are never costed: this object itself and its current attack target, so the
        // search can reach the target.
        GameObject Target = mFightObjectComponent.GetAttackControllerComponent().GetTarget();

        //刷新对象代价
        Dictionary<int, Army>.Enumerator it = TempArmys.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value == null)
            {
                continue;
            }

            int AreaCount = Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath;

            //增加主将所在格子的代价
            GameObject Hero = it.Current.Value.GetHero();
            if (Hero != null && Hero != this.gameObject && Hero != Target)
            {
                GridIndex LeftDownGrid      = GridPlane.GetPathGridIndex(Hero.transform.position);
                // Moves from the unit's cell to the lower-left corner of a RoleGridCountForPath
                // square; SetAreaCost adds the same half back, so only the unit's own cell gets
                // cost. Example: count 3 at cell (10,7) gives corner (9,6), and SetAreaCost
                // returns to (10,7).
                LeftDownGrid.XIndex         = LeftDownGrid.XIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                LeftDownGrid.ZIndex         = LeftDownGrid.ZIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                SetAreaCost(LeftDownGrid, AreaCount, AreaCount);
            }

            //增加士兵所在格子的代价
            List<GameObject> soldiers = it.Current.Value.GetSoldiers();
            for (int i = 0; i < soldiers.Count; i++)
            {
                if (soldiers[i] != null && soldiers[i] != this.gameObject && soldiers[i] != Target)
                {
                    GridIndex LeftDownGrid  = GridPlane.GetPathGridIndex(soldiers[i].transform.position);
                    LeftDownGrid.XIndex     = LeftDownGrid.XIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    LeftDownGrid.ZIndex     = LeftDownGrid.ZIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    SetAreaCost(LeftDownGrid, AreaCount, AreaCount);
                }
            }
        }
    }

    /// <summary>
    /// Changes the cost of one cell only, the centre of the XCount by ZCount area, with no bounds
    /// test. The first unit found on a cell stamps it, clears its flags and sets CostMultiple to
    /// RoleGridCostMultiple; each further unit on the same cell adds RoleGridCostMultipleAdd.
    /// </summary>
    private void SetAreaCost(GridIndex LeftDownGrid, int XCount, int ZCount)
    {
        // Example: corner (9,6) with both counts 3 gives centre (10,7); an even count of 4 also
        // adds (4 - 1) / 2 = 1.
        int XIndex = LeftDownGrid.XIndex + ((XCount - 1) / 2);
        int ZIndex = LeftDownGrid.ZIndex + ((ZCount - 1) / 2);
        //触发者忽略为阻隔
        if (BeginGrid.XIndex == XIndex && BeginGrid.ZIndex == ZIndex)
        {
            return;
        }
        // Stamped earlier in this search, so the existing multiple is raised instead of replaced.
        if (PlaneGrid.GetGridMap()[XIndex][ZIndex].CurPathID == RecyclePathID)
        {
            PlaneGrid.GetGridMap()[XIndex][ZIndex].CostMultiple += Singleton<GlobalConfig>.GetInstance().RoleGridCostMultipleAdd;
        }
        else if (PlaneGrid.GetGridMap()[XIndex][ZIndex].BlockedByBuilding == false)
        {
            PlaneGrid.GetGridMap()[XIndex][ZIndex].CurPathID      = RecyclePathID;
            PlaneGrid.GetGridMap()[XIndex][ZIndex].bInOpen        = false;
            PlaneGrid.GetGridMap()[XIndex][ZIndex].bInClose       = false;
            PlaneGrid.GetGridMap()[XIndex][ZIndex].CostMultiple = Singleton<GlobalConfig>.GetInstance().RoleGridCostMultiple;
        }
    }

    //刷新袭击对象的阻挡
    private void RefreshGridRoleBlock()
    {
        // Walks the armies in the same way as RefreshGridRoleCost, but passes each unit's whole
        // square to SetBatchBlock.
        SetRoleGridBlock(MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys());
        SetRoleGridBlock(MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys());
    }

    //批量阻隔
    private void SetBatchBlock(GridIndex LeftDownGrid, int XCount, int ZCount)
    {
        // Walks the XCount by ZCount rectangle from LeftDownGrid, skipping cells outside the path
        // grid and the current target cell. Each remaining cell gets the current stamp while
        // bInOpen, bInClose and CostMultiple keep their values, so ProcessGrid then reads whatever
        // flags the cell already had.
        for (int i = 0; i < XCount; i++)
        {
            if (LeftDownGrid.XIndex + i < 0 || LeftDownGrid.XIndex + i > GridPlane.GetXGridCountForPath() - 1)
            {
                continue;
            }

            for (int j = 0; j < ZCount; j++)
            {
                if (LeftDownGrid.ZIndex + j < 0 || LeftDownGrid.ZIndex + j > GridPlane.GetZGridCountForPath() - 1)
                {
                    continue;
                }
                //目标点不设置为阻挡
                if (LeftDownGrid.XIndex + i == TargetGrid.XIndex && LeftDownGrid.ZIndex + j == TargetGrid.ZIndex)
                {
                    continue;
                }
                PlaneGrid.GetGridMap()[LeftDownGrid.XIndex + i][LeftDownGrid.ZIndex + j].CurPathID = RecyclePathID;
            }
        }
    }

    //刷新袭击对象的阻挡
    private void SetRoleGridBlock(Dictionary<int, Army> TempArmys)
    {
        GameObject Target = GetComponent<AttackController>().GetTarget();

        //刷新对象障碍
        Dictionary<int, Army>.Enumerator it = TempArmys.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value == null)
            {
                continue;
            }

            int AreaCount = Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath;

            //将主将目标者设为阻挡
            GameObject Hero = it.Current.Value.GetHero();
            if (Hero != null && Hero != this.gameObject && Hero != Target)
            {
                GridIndex LeftDownGrid      = GridPlane.GetPathGridIndex(Hero.transform.position);
                LeftDownGrid.XIndex         = LeftDownGrid.XIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                LeftDownGrid.ZIndex         = LeftDownGrid.ZIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                // Unlike SetRoleGridCost, this covers the full RoleGridCountForPath square around
                // the unit.
                SetBatchBlock(LeftDownGrid, AreaCount, AreaCount);
            }

            //将士兵目标者设为阻挡
            List<GameObject> soldiers = it.Current.Value.GetSoldiers();
            for (int i = 0; i < soldiers.Count; i++)
            {
                if (soldiers[i] != null && soldiers[i] != this.gameObject && soldiers[i] != Target)
                {
                    GridIndex LeftDownGrid  = GridPlane.GetPathGridIndex(soldiers[i].transform.position);
                    LeftDownGrid.XIndex     = LeftDownGrid.XIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    LeftDownGrid.ZIndex     = LeftDownGrid.ZIndex - (Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    SetBatchBlock(LeftDownGrid, AreaCount, AreaCount);
                }
            }
        }
    }

    //刷新自己的建筑和陷阱
    private void RefreshGridMyBuildingBlock()
    {
        // Stamps the footprints of the player's buildings first, then of pitfalls and totems, and
        // only those whose IsSet is true.
        Dictionary<int, MapBuilding>.Enumerator it1 = Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas().GetEnumerator();

        while (it1.MoveNext())
        {
            SetBatchBlock(it1.Current.Value.GridPosIndexForPath, it1.Current.Value.PathGridSize, it1.Current.Value.PathGridSize);
        }

        Dictionary<int, TrapAndStatueBase>.Enumerator it2 = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().GetEnumerator();
        while (it2.MoveNext())
        {
            if (it2.Current.Value.IsSet == false)
            {
                continue;
            }
            SetBatchBlock(it2.Current.Value.GridPosIndexForPath, it2.Current.Value.PathGridSize, it2.Current.Value.PathGridSize);
        }
        Dictionary<int, TrapAndStatueBase>.Enumerator it3 = Singleton<PlayerData>.GetInstance().GetMyAllTotem().GetEnumerator();
        while (it3.MoveNext())
        {
            if (it3.Current.Value.IsSet == false)
            {
                continue;
            }
            SetBatchBlock(it3.Current.Value.GridPosIndexForPath, it3.Current.Value.PathGridSize, it3.Current.Value.PathGridSize);
        }
    }

    //刷新建筑对象阻挡
    private void RefreshGridBuildingBlock()
    {
        GameObject Target = GetComponent<AttackController>().GetTarget();

        //刷新建筑对象障碍
        Dictionary<int, GameObject>.Enumerator it1 = MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings().GetEnumerator();
        while (it1.MoveNext())
        {
            // Null entries and the current attack target are skipped, so the target's footprint is
            // not stamped.
            if (it1.Current.Value == null)
            {
                continue;
            }
            if (Target != null && Target == it1.Current.Value)
            {
                continue;
            }

            MapBuilding building = it1.Current.Value.GetComponent<Building>().GetBuildingData();
            SetBatchBlock(building.GridPosIndexForPath, building.PathGridSize, building.PathGridSize);
        }
        
        //刷新陷阱阻挡
        Dictionary<int, GameObject>.Enumerator it3 = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem().GetEnumerator();
        while (it3.MoveNext())
        {
            if (it3.Current.Value == null)
            {
                continue;
            }
            if (Target != null && Target == it3.Current.Value)
            {
                continue;
            }

            MapBuilding building = it3.Current.Value.GetComponent<Building>().GetBuildingData();

            PitfallBuilding p = building as PitfallBuilding;
            // Pitfall buildings are stamped only once IsTriggered is true; every other entry of
            // this collection is stamped.
            if (p == null || (p != null && p.IsTriggered == true))
            {
                SetBatchBlock(building.GridPosIndexForPath, building.PathGridSize, building.PathGridSize);
            }
        }
    }

    //追寻路径
    private void Trace(ref List<Vector3> Path)
    {
        // Starts from CurGrid, which is the target after a successful loop, and follows each map
        // cell's parent indices back to BeginGrid.
        GridIndex index = new GridIndex(CurGrid.XIndex, CurGrid.ZIndex);
        Vector3 Pos = Vector3.zero;
        int TempX = 0;
        int TempZ = 0;

        while (!(index.XIndex == BeginGrid.XIndex && index.ZIndex == BeginGrid.ZIndex))
        {
            Pos = GridPlane.GetPathGridPosition(index);
            // Inserting at index 0 reverses the walk, so Path reads from start to target. Example:
            // target (2,1) with parent (1,0), whose parent is the start (0,0), gives [pos(1,0),
            // pos(2,1)] ahead of any existing items.
            Path.Insert(0, Pos);

            TempX = PlaneGrid.GetGridMap()[index.XIndex][index.ZIndex].ParentXIndex;
            TempZ = PlaneGrid.GetGridMap()[index.XIndex][index.ZIndex].ParentZIndex;
            index.XIndex = TempX;
            index.ZIndex = TempZ;
        }
    }

    //是否对角线
    private bool IsDiagonal(GridIndex Grid1, GridIndex Grid2)
    {
        // True only for cells one step apart on both axes: (3,4) and (4,5) give true, while (3,4)
        // and (3,5) give false.
        if (Math.Abs(Grid1.XIndex - Grid2.XIndex) == 1 && Math.Abs(Grid1.ZIndex - Grid2.ZIndex) == 1)
            return true;
        else
            return false;
    }

    //设置目标建筑是否阻挡
    private void SetTargetBuildingBlock(Building building, bool bBlock)
    {
        // building == null uses Unity's overloaded comparison, which also matches a destroyed
        // component.
        if (building == null || building.gameObject == null)
        {
            return;
        }

        // The footprint is square, PathGridSize on both axes from GridPosIndexForPath, and
        // out-of-range cells are skipped; each cell gets bBlock whatever its earlier value was.
        int XCount = building.GetBuildingData().PathGridSize;
        int ZCount = building.GetBuildingData().PathGridSize;
        for (int i = 0; i < XCount; i++)
        {
            if (building.GetBuildingData().GridPosIndexForPath.XIndex + i < 0 || building.GetBuildingData().GridPosIndexForPath.XIndex + i > GridPlane.GetXGridCountForPath() - 1)
            {
                continue;
            }

            for (int j = 0; j < ZCount; j++)
            {
                if (building.GetBuildingData().GridPosIndexForPath.ZIndex + j < 0 || building.GetBuildingData().GridPosIndexForPath.ZIndex + j > GridPlane.GetZGridCountForPath() - 1)
                {
                    continue;
                }
                PlaneGrid.GetGridMap()[building.GetBuildingData().GridPosIndexForPath.XIndex + i][building.GetBuildingData().GridPosIndexForPath.ZIndex + j].BlockedByBuilding = bBlock;
            }
        }
    }

    #endregion
}
