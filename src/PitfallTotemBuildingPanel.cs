/*
 * Card for one trap (Flag type, PitfallBuilding) or totem (Snare type, TotemBuilding) with a front
 * and a back face. The front shows icon, level, name, quality frame and placement state; the back
 * shows name, level and description. Init must run before Start, because Start calls InitFront,
 * which reads mMapBuilding. Placement is capped by the "heroslots" row of the building id from
 * GetTieJiangPuBuildingID: index 0 caps placed Flag items and index 1 placed Snare items. OnPlace
 * rechecks those caps, then either opens level selection in the map editor or creates the
 * building.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using UnityEngine.UI;

public class PitfallTotemBuildingPanel : MonoBehaviour {

    public AtlasImage ImageTriggerGradeBg;

    public Button PlaceButton;

    public Image BackgroundImage;
    
    // 正面
    //正面带面朝下的GameObject
    public GameObject FrontGameObject;

    //已放置
    public Text Placed;

    //换面
    public Button GoBack;

    //建筑图标
    public AtlasImage BuildingIcon;

    //建筑等级
    public Text LevelNum;

    //建筑名字
    public Text BuildingName;

    //反面
    //反面带面朝上的属性介绍

    public GameObject BackGameObject;

    public Text BackBuildingName;

    public Text BackBuildingLevel;

    public Text[] BackAttibuteName;

    public Text[] BackAttibuteValue;

    //描述
    public Text Backdescribe;

    //换面
    public Button BackGoFront;

    private MapBuilding mMapBuilding;
	bool mBackInited = false;
    /// <summary>
    /// Set true only in InitFront, when the item is under its cap and not already placed.
    /// </summary>
    private bool mCanCreate = false;    //若能够创建

    
    public bool CanCreate
    {
        get { return mCanCreate; }
    }

    void Start()
    {
        InitFront();
        GoBack.onClick.AddListener(OnGoBack);
        BackGoFront.onClick.AddListener(OnGoFront);
        PlaceButton.onClick.AddListener(OnPlace);

    }


    void Update () {
	
	}

    /// <summary>
    ///使用放置操作按钮驱动正式建造的的逻辑
    /// </summary>
    public void OnPlace()
    {
        int id = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        int[] heroslots = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(id, "heroslots");
        // Caps are checked again at click time because placed counts can change after the front
        // was built.
        if (mMapBuilding.type == MapBuildingType.Flag && Singleton<PlayerData>.GetInstance().GetAlreadyPlacedPitfallNum() >= heroslots[0])
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211310), MessageAlertType.CENTRE);
            return;
        }
        if (mMapBuilding.type == MapBuildingType.Snare && Singleton<PlayerData>.GetInstance().GetAlreadyPlacedTotemNum() >= heroslots[1])
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211310), MessageAlertType.CENTRE);
            return;
        }
        // In the map editor no building is created; level selection opens for this dataId and the
        // upgrades canvas is hidden.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.GetComponent<BuildingLevelSelectUI>().SetCurSelectBuildingID(mMapBuilding.dataId, true);

            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.transform.FindChild("Panel").gameObject.SetActive(true);
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas.SetActive(false);

            return;
        }

        // Holds the item's OnlyId for Flag and Snare types and stays -1 for any other type; it is
        // passed as the second argument of CreateBuildingFromUI.
        int _level = -1;

        if (mMapBuilding.type == MapBuildingType.Flag)
        {
            _level = (mMapBuilding as PitfallBuilding).OnlyId;
        }
        else if (mMapBuilding.type == MapBuildingType.Snare)
        {
            _level = (mMapBuilding as TotemBuilding).OnlyId;
        }
        BuildingPanel.CreateBuildingFromUI(mMapBuilding.dataId, _level, true);
        // Broadcasts a close request with a null panel after creation is started.
        Messenger.Broadcast<UIPanel>("CLOSE_PANEL_HANDLER", null);
    }

    /// <summary>
    /// 使用回调替换界面正反面
    /// </summary>
    public void OnGoFront()
    {
        FrontGameObject.SetActive(true);
        
        BackGameObject.SetActive(false);
    }

    /// <summary>
    /// 使用回调替换界面正反面
    /// </summary>
    public void OnGoBack()
    {
        // The back is rebuilt on every flip, so it shows whatever building Init last set.
        InitBack();
        FrontGameObject.SetActive(false);

        BackGameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化反面的属性
    /// </summary>
    private void InitBack()
    {
        BackBuildingName.text = mMapBuilding.Name;

        BackBuildingLevel.text = "Lv." + mMapBuilding.LevelNum;
        // Any type other than Flag is cast to TotemBuilding; the explicit cast throws
        // InvalidCastException for other building classes.
        if (mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding tempBuilding = (PitfallBuilding)mMapBuilding;
            Backdescribe.text = tempBuilding.Desc;
        }
        else
        {
            TotemBuilding tempBuilding = (TotemBuilding)mMapBuilding;
            Backdescribe.text = tempBuilding.Desc;
        }
    }

    /// <summary>
    /// 使用建筑地形信息初始陷阱或者图腾信息
    /// </summary>
    /// <param name="building"></param>
    public void Init(MapBuilding building)
    {
        mMapBuilding = building;
    }
    
    private void ChangeGray()
    {

        // The icon turns gray only if the material loads; otherwise it keeps its material.
        Material mat = Util.LoadResource<Material>("Materials/ImageGray");
		if (mat != null)
		{
            BuildingIcon.material = mat;
		}
    }
    /// <summary>
    /// 初始化正面的属性
    /// </summary>
    private void InitFront()
    {
        int id = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        // Caps default to {0, 0} when the id is 0, so any placed count is at or above the cap. In
        // that case every Flag or Snare card shows the limit text and cannot be placed.
        int[] heroslots = new int[2];
        if (id != 0)
            heroslots = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(id, "heroslots");
        if (mMapBuilding.type == MapBuildingType.Flag && Singleton<PlayerData>.GetInstance().GetAlreadyPlacedPitfallNum() >= heroslots[0])
        {
            Placed.text = Lang.GetUIString(211310);
            // Disabling the Button component stops clicks while the button stays visible;
            // ChangeGray marks the icon.
            PlaceButton.enabled = false;
            ChangeGray();
        }
        else if (mMapBuilding.type == MapBuildingType.Snare && Singleton<PlayerData>.GetInstance().GetAlreadyPlacedTotemNum() >= heroslots[1])
        {
            Placed.text = Lang.GetUIString(211310);
            PlaceButton.enabled = false;
            ChangeGray();
        }
        else if (mMapBuilding.type == MapBuildingType.Flag)
        {
            // Under the cap, an item already set is still blocked and shows a different message.
            if ((mMapBuilding as PitfallBuilding).IsSet)
            {
                Placed.text = Lang.GetUIString(211311);
                PlaceButton.enabled = false;
                ChangeGray();
            }
            else
            {
                mCanCreate = true;
                Placed.gameObject.SetActive(false);
            }
        }
        else if (mMapBuilding.type == MapBuildingType.Snare)
        {
            if ((mMapBuilding as TotemBuilding).IsSet)
            {
                Placed.text = Lang.GetUIString(211311);
                PlaceButton.enabled = false;
                ChangeGray();
            }
            else
            {
                Placed.gameObject.SetActive(false);
                mCanCreate = true;
            }
        }


        if (mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding tempBuilding = (PitfallBuilding)mMapBuilding;
            BuildingIcon.spriteName = tempBuilding.Icon;

            //显示品质
            LevelNum.text = "Lv." + (mMapBuilding.dataId % 10000 / 100).ToString();

            //显示名字
            BuildingName.text = tempBuilding.Name;

            // The frame sprite is chosen from the item's quality value.
            ImageTriggerGradeBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)tempBuilding.Quality);
        }
        else
        {
            TotemBuilding tempBuilding = (TotemBuilding)mMapBuilding;
            BuildingIcon.spriteName = tempBuilding.Icon;

            //显示品质
            LevelNum.text = "Lv." + (mMapBuilding.dataId % 10000 / 100).ToString();

            //显示名字
            BuildingName.text = tempBuilding.Name;

            ImageTriggerGradeBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)tempBuilding.Quality);
        }
    }
}
