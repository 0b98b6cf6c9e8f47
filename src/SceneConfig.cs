/*
 * A per-scene singleton that holds the scene type and inspector camera settings and runs setup for
 * that scene. On awake it clears SceneManager's scene-changing flag in every scene except loading,
 * so the next LoadScene call is accepted. Start prepares the main scene, wires the map editor UI,
 * picks background music, may start a camera path and broadcasts ENTER_SCENE_NO_DELAY. About one
 * real-time second later, Update broadcasts ENTER_SCENE once for scenes other than Main, unless
 * Start started a camera path.
 */
using UnityEngine;
using Common.Base;

public class SceneConfig : MonoSceneSingleton<SceneConfig>
{
    /// <summary>
    /// Every branch in awake, Start and Delay01 depends on this inspector value.
    /// </summary>
    public SceneType type;
    /// <summary>
    /// 摄像机缩放速度
    /// </summary>
    public float ZoomSpeed = 8f;

    /// <summary>
    /// 移动摄像机到指定位置总时间
    /// </summary>
    public float TotalMoveTime = 3f;

    /// <summary>
    /// 摄像机移动到指定位置。最大距离
    /// </summary>
    public int MoveMaxDistance = 15000;

    /// <summary>
    /// 摄像机移动到指定位置。最小距离
    /// </summary>
    public int MoveMinDistance = 5000;
    /// <summary>
    /// 摄像机默认位置
    /// </summary>
    public Vector3 CameraDefaultPos = Vector3.zero;
    public bool CameraLimit = false;
    public Vector3 InitPos;
    public float LeftDistanceFromMapCenter;
    public float RightDistanceFromMapCenter;
    public float UpDistanceFromMapCenter;
    public float DownDistanceFromMapCenter;
    public float CameraMaxY;
    public float CameraMinY;

    #region Time

    /// <summary>
    /// Start sets timer to the real time at which it finished; toggle gates the one-shot delayed
    /// broadcast in Update.
    /// </summary>
    private float timer;
    private bool toggle = true;
    #endregion

    #region UnityMethod

    /// <summary>
    /// The map editor creates its own copy of the MonoSingleton prefab and removes the
    /// VersionManager component from that copy.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        if (type == SceneType.MapEditor)
        {
            GameObject m = Object.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/MonoSingleton.prefab")) as GameObject;
            Object.Destroy(m.GetComponent<VersionManager>());
        }
        // The loading scene leaves the flag set, so further LoadScene calls are ignored until the
        // destination scene's SceneConfig wakes.
        if (type != SceneType.LODING)
        {
            Common.Base.Singleton<SceneManager>.GetInstance().SetSceneIsChanging(false);
        }
    }

    private void Start()
    {
        if (type == SceneType.Main)
        {
            // GameObject.Find returns null if no object is named GridPlane, and the GetComponent
            // call on it would then throw.
            GameObject.Find("GridPlane").GetComponent<GridPlane>().InitGridPlane();
            Common.Base.Singleton<BuildingEditor>.GetInstance().InitCannotPlaceAreaList();
            Common.Base.Singleton<PlayerData>.GetInstance().InitPlayertBuildingData();
            MonoSceneSingleton<BuildingManager>.GetInstance().CreateBuildingsForMainScene();
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_main");
        }
        else if (type == SceneType.MapEditor)
        {
            // The editor setup depends on scene objects named CreateBuildingConfirmCanvas,
            // UICamera, GameObjectHandle and MainCanvas. Only UIFight, EnemyCanvas and the second
            // MainCanvas lookup are checked for null.
            Common.Base.Singleton<GlobalConfig>.GetInstance().InitGlobalConfigs();
            GameObject m = Object.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/BuildingLevelSelect.prefab")) as GameObject;
            Common.Base.Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas = m;

            GameObject buildingUpgradesCanvas = Object.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/Scene/BuildingUpgradesCanvas.prefab")) as GameObject;
            Common.Base.Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas = buildingUpgradesCanvas;

            const string name1 = "CreateBuildingConfirmCanvas";
            GameObject createBuildingConfirmCanvas = GameObject.Find(name1);
            createBuildingConfirmCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>() as Camera;
            Common.Base.Singleton<MapEditor>.GetInstance().CreateBuildingConfirmCanvasBtnPanel = createBuildingConfirmCanvas.GetComponent<CreateBuildingConfirm>().CreateBuildingConfirmCanvasBtnPanel;

            const string name2 = "BtnPanel/BtnOk";
            Common.Base.Singleton<MapEditor>.GetInstance().CreateBuildingConfirmOkBtn = createBuildingConfirmCanvas.transform.FindChild(name2).GetComponent<UnityEngine.UI.Button>() as UnityEngine.UI.Button;

            const string name3 = "GameObjectHandle";
            GameObject gameObjectHandle = GameObject.Find(name3);
            const string name4 = "LevelText";
            Common.Base.Singleton<MapEditor>.GetInstance().NamePanel = gameObjectHandle.transform.FindChild(name4).gameObject;

            const string name5 = "MainCanvas";
            GameObject mainCanvas = GameObject.Find(name5);
            mainCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("UICamera").GetComponent<Camera>() as Camera;
            // The building upgrades canvas created above is registered as the main canvas's
            // Building panel.
            mainCanvas.GetComponent<UIMain>().SetUIPanel(PanelName.Building, buildingUpgradesCanvas.GetComponent<UIBuildingUpgradesList>());

            Object.Instantiate(Util.LoadResourceForMapEditor<GameObject>("Assets/Res/MapEditor/AudioPlayer.prefab"));
            Common.Base.Singleton<MapEditor>.GetInstance().MainCanvas = mainCanvas;

            GameObject _uiFight = GameObject.Find("UIFight");
            if (_uiFight != null)
            {
                _uiFight.SetActive(false);
            }
            GameObject _enemyCanvas = GameObject.Find("EnemyCanvas");
            if (_enemyCanvas != null)
            {
                _enemyCanvas.SetActive(false);
            }
            
            // When the editor runs in the main scene, the main canvas is hidden after it has
            // already been registered with MapEditor.
            if (Application.loadedLevelName == Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName)
            {
                GameObject _mainCanvas = GameObject.Find("MainCanvas");
                if (_mainCanvas != null)
                {
                    _mainCanvas.SetActive(false);
                }
            }
        }
        else if (type == SceneType.Fight)
        {
            //基地受到攻击，不要把时间定格到最初始的进度。所以放到Fight场景里来了。
            Common.Base.Singleton<AudioManager>.GetInstance().SetAudioTimeProgress(SceneType.Map, 0);
            // Battle music starts after the map music position has been reset to zero.
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_battle");
        }
        else if (type == SceneType.Login)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_login");
        }
        else if (type == SceneType.Map)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_main");
        }

        toggle = true;
        // In the main scene, or in a fight before the ShowDefenceFight guide is done, a camera
        // path plays. Clearing toggle then stops Update from ever calling Delay01.
        if (type == SceneType.Main || (type == SceneType.Fight && !Common.Base.Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight)))
        {
            MonoSceneSingleton<CameraPathController>.GetInstance().StartPath();
            toggle = false;
        }
        // Sent at once with the scene type and the active scene's name; ENTER_SCENE follows later
        // via Update.
        Messenger.Broadcast<SceneType, string>("ENTER_SCENE_NO_DELAY", type, Common.Base.Singleton<SceneManager>.GetInstance().GetLoadedSceneName());
        timer = Time.realtimeSinceStartup;
    }

    void Delay01()
    {
        if (type != SceneType.Main)
        {
            GLogger.LogInformation(1, "dev_user", "SceneConfig.Delay01 run..");
            Messenger.Broadcast<SceneType, string>("ENTER_SCENE", type, Common.Base.Singleton<SceneManager>.GetInstance().GetLoadedSceneName());
        }
    }

    private void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so the one-second delay holds even when the
        // game is paused; toggle makes this fire only once.
        if (Time.realtimeSinceStartup > timer + 1f && toggle)
        {
            toggle = false;
            Delay01();
        }
    }

    #endregion

    #region function

    public SceneType GetSceneType()
    {
        return type;
    }

    #endregion
}
