/*
 * A tappable zone for placing an army during battle setup. It shows itself on the pre-placement
 * message, except when the map was entered in one of the three defense modes. While placement is
 * allowed it pulses its transparency every frame, and it hides again once an army is placed. A tap
 * stores the grid cell under the click and broadcasts this area. Listeners can then call
 * CalculateArmyPos, which puts the hero on that cell and lays out the soldiers from the army
 * matrix table. Init must run first, because the area's position category picks the table rows.
 */
using UnityEngine;
using Common.Base;
using System;

/// <summary>
/// Carrier for the tapped area; OnMouseUpByTrace fills one but broadcasts only its area field.
/// </summary>
public class PlaceArmyAreaEventAgrs : EventArgs
{
    public PlaceArmyArea area;
}
	
public class PlaceArmyArea : MonoBehaviour
{
	/// <summary>
	/// Both camera handlers are empty; they are removed in OnDestroy together with the placement
	/// listeners.
	/// </summary>
	private void Start()
	{
		Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
	}

    /// <summary>
    /// The placement listeners stay registered until OnDestroy, so hiding the object in OnArmyPlace
    /// does not stop a later PRE_ARMY_PLACE from showing it again.
    /// </summary>
    private void Awake()
    {
        Messenger.AddListener("PRE_ARMY_PLACE", OnPreArmyPlace);
        Messenger.AddListener("ARMYPLACE", OnArmyPlace);
		
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("PRE_ARMY_PLACE", OnPreArmyPlace);
        Messenger.RemoveListener("ARMYPLACE", OnArmyPlace);
		Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
    }

    private void Update()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            //只在主界面工作
            return;
        }
        // Without the map data manager the mode checks below cannot be evaluated, so the area is
        // left as it is.
        if (MonoSingleton<MapDataManager>.GetInstance() == null)
        {
            return;
        }
        // Because && binds tighter than ||, this reads as (placement state and not a defense mode)
        // or any of the five detect modes. In a detect mode the area keeps pulsing whatever the
        // fight state is.
        if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.PLACE_ARMY && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.DEFENSE && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            SetMyColor();
        }
        else
        {
            // Once hidden here, the area comes back only through OnPreArmyPlace.
            if (gameObject.active)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns (-1,-1) until Init or a tap has set a cell.
    /// </summary>
    public GridIndex GetPlaceHeroGridForPath()
    {
        return PlaceHeroGridForPath;
    }

    /// <summary>
    /// Copies the hero cell coordinates into the area's own index and enables the mesh collider so
    /// taps can reach this area.
    /// </summary>
    public void Init(PlaceArmyAreaPos TempPAAP, GridIndex TempHeroPos)
    {
        ArmyAreaPos = TempPAAP;
        PlaceHeroGridForPath.XIndex = TempHeroPos.XIndex;
        PlaceHeroGridForPath.ZIndex = TempHeroPos.ZIndex;
        gameObject.GetComponent<MeshCollider>().enabled = true;
    }

    public PlaceArmyAreaPos GetArmyAreaPos()
    {
        return ArmyAreaPos;
    }

    /// <summary>
    /// The hero's offset is the world position of the chosen cell; each soldier's offset is
    /// relative to that hero position. The table row is a per-side base plus the soldier count:
    /// LEFT_MIDDLE with 5 soldiers reads row 105, columns soldier1 to soldier5. A position missing
    /// from the switch keeps base 0.
    /// </summary>
    public void CalculateArmyPos(ArmyData TempAD)
    {
        TempAD.hero.offset = GridPlane.GetPathGridPosition(PlaceHeroGridForPath);
        int TableIndex = 0;
        switch (ArmyAreaPos)
        {
            case PlaceArmyAreaPos.LEFT_DOWN:
            case PlaceArmyAreaPos.LEFT_MIDDLE:
            case PlaceArmyAreaPos.LEFT_UP:
            case PlaceArmyAreaPos.SINGLE_TWO:
                TableIndex = 100;
                break;

            case PlaceArmyAreaPos.DOWN_RIGHT:
            case PlaceArmyAreaPos.DOWN_MIDDLE:
            case PlaceArmyAreaPos.DOWN_LEFT:
            case PlaceArmyAreaPos.SINGLE_EIGHT:
                TableIndex = 300;
                break;

            case PlaceArmyAreaPos.UP_LEFT:
            case PlaceArmyAreaPos.UP_MIDDLE:
            case PlaceArmyAreaPos.UP_RIGHT:
            case PlaceArmyAreaPos.SINGLE_FOUR:
                TableIndex = 400;
                break;

            case PlaceArmyAreaPos.RIGHT_UP:
            case PlaceArmyAreaPos.RIGHT_MIDDLE:
            case PlaceArmyAreaPos.RIGHT_DOWN:
            case PlaceArmyAreaPos.SINGLE_SIX:
                TableIndex = 600;
                break;

            case PlaceArmyAreaPos.LEFTANDUP:
            case PlaceArmyAreaPos.SINGLE_THREE:
                TableIndex = 700;
                break;

            case PlaceArmyAreaPos.LEFTANDDOWN:
            case PlaceArmyAreaPos.SINGLE_ONE:
                TableIndex = 200;
                break;

            case PlaceArmyAreaPos.RIGHTANDUP:
            case PlaceArmyAreaPos.SINGLE_FIVE:
                TableIndex = 500;
                break;

            case PlaceArmyAreaPos.RIGHTANDDOWN:
            case PlaceArmyAreaPos.SINGLE_SEVEN:
                TableIndex = 800;
                break;
        }

        // Each row therefore holds layouts for one side and one army size, e.g. 300 + 3 = 303 for
        // three soldiers below.
        TableIndex += TempAD.soldiers.Length;
        // Reused across iterations; only its X and Z are overwritten each time.
        GridIndex tempGI = new GridIndex(-1, -1);
        Vector3 HeroPos = GridPlane.GetPathGridPosition(PlaceHeroGridForPath);

        for (int index = 0; index < TempAD.soldiers.Length; index++)
        {
            // Columns are 1-based, and each entry must hold at least two values, [dx, dz], in grid
            // steps from the hero cell.
            int[] temps = Common.Base.Singleton<TableDataManager>.GetInstance().armymatrixTable.GetIntArray(TableIndex, "soldier" + (index + 1));
            tempGI.XIndex = PlaceHeroGridForPath.XIndex + temps[0];
            tempGI.ZIndex = PlaceHeroGridForPath.ZIndex + temps[1];
            // Subtracting the hero's world position makes the offset relative to the hero rather
            // than absolute.
            TempAD.soldiers[index].offset = GridPlane.GetPathGridPosition(tempGI) - HeroPos;
        }
    }

    public void OnMouseDownByTrace()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            //只在主界面工作
            return;
        }

        // Presses that land on a UI element are ignored.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.PLACE_ARMY)
        {
        }
    }

    /// <summary>
    /// A release that ends a land drag only clears the drag flag, so panning the camera is never
    /// taken as a placement tap.
    /// </summary>
    public void OnMouseUpByTrace(Vector3 clickPos)
    {
        if (Land.IsLandDraged())
        {
            Land.SetLandDraged(false);
        }
        else
        {
            if (Util.IsPointerOverUIObject(Input.mousePosition))
            {
                return;
            }

            // The click point is flattened to y = 0 before it is mapped to a grid cell.
            PlaceHeroGridForPath = GridPlane.GetPathGridOriginIndex(new Vector3(clickPos.x, 0f, clickPos.z));
            PlaceArmyAreaEventAgrs eventAgrs = new PlaceArmyAreaEventAgrs();
            eventAgrs.area = this;
            Messenger.Broadcast<PlaceArmyArea>("TOUCH_PLACE_ARMY_AREA", eventAgrs.area);
        }
    }

    /// <summary>
    /// Resetting the pulse start only when the area is currently hidden makes the pulse restart
    /// from its lowest point each time the area is shown again.
    /// </summary>
    private void OnPreArmyPlace()
    {
        if (!gameObject.active)
        {
            mStartSetColorTime = 0f;
        }

        // In the three defense modes the area stays hidden.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.DEFENSE && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            gameObject.SetActive(true);
        }
    }

    private void OnArmyPlace()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The alpha formula is ((sin(1.5π(t − start)) + 1) / 2) × 0.5 + 0.4, which swings between 0.4
    /// and 0.9 with a period of 4/3 s. Start is set 1/3 s ahead, so on the first call t − start =
    /// −1/3. That gives sin(−π/2) = −1, so the pulse begins at 0.4.
    /// </summary>
    void SetMyColor()
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        if (null != renderer && null != renderer.material)
        {
            // A value below 0.01 means the pulse has not started.
            if (mStartSetColorTime < 0.01f)
            {
                mStartSetColorTime = Time.time + 0.33333334f;
            }

            Color curColor = new Color(1, 1, 1, 1);
            float alpha = ((float)(Math.Sin(Math.PI * (Time.time - mStartSetColorTime) * 1.5) + 1) / 2) * 0.5f + 0.4f;
            curColor.a = curColor.a * alpha;
            renderer.material.color = curColor;
        }
    }

    public int GetAreaBuildingID()
    {
        return mAreaBuildingID;
    }
    public void SetAreaBuildingID(int id)
    {
        mAreaBuildingID = id;
    }
	private void OnCameraDrag(object obj){}
	private void OnCameraStretch(){}

    /// <summary>
    /// -1 until SetAreaBuildingID is called.
    /// </summary>
    private int mAreaBuildingID = -1;
    /// <summary>
    /// (-1,-1) means no cell has been chosen yet.
    /// </summary>
    private GridIndex PlaceHeroGridForPath = new GridIndex(-1, -1);
	private PlaceArmyAreaPos ArmyAreaPos;
    /// <summary>
    /// Zero means the pulse has not started; SetMyColor replaces it with a real start time.
    /// </summary>
    private float mStartSetColorTime = 0;
}
