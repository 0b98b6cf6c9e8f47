// The main city scene and the world map scene.
using System.Reflection;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class CityScenes
    {
        /// <summary>The main city (GameConfig MainSceneName): the city camera and grid, the building manager, UIMain with its panels, the notices.</summary>
        public static void City()
        {
            Camera uiCamera = CityGround(SceneType.Main);
            Add<BuildingManager>(new GameObject("BuildingManager"));
            MainCanvas(uiCamera);
            Alerts(uiCamera);
        }

        /// <summary>What the main city and the fight scenes share: the city camera on its path, the UI camera, the event
        /// system, the scene's settings, the building grid and the canvas of the objects' handles. Answers the UI camera.</summary>
        public static Camera CityGround(SceneType type)
        {
            Camera camera = MainCamera();
            Add<CameraController>(camera.gameObject);
            Camera uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            EventSystem();
            Config(type);
            CameraPath(camera);
            BuildingGrid();
            Canvas("GameObjectHandle", camera);
            return uiCamera;
        }

        /// <summary>The main canvas: UIMain, the top bar of the player's name and money, and the panels in UIMain's list
        /// (indexed by PanelName; UIMain itself has no slot).</summary>
        public static UIMain MainCanvas(Camera uiCamera)
        {
            GameObject canvas = Canvas("MainCanvas", uiCamera);
            UIMain main = Add<UIMain>(canvas);
            Add<UIMainUpdateDatas>(Child(canvas, "TopBar"));
            UIPanel[] panels =
            {
                null,
                Panel<HerosListBasePanel>(uiCamera),
                Panel<UISailingItemsCanvas>(uiCamera),
                Panel<UIBuildingScience>(uiCamera),
                Panel<UITechupgradeCanvas>(uiCamera),
                Panel<UIBuildingUpgradesList>(uiCamera),
                Panel<UITreasureList>(uiCamera),
                Panel<SetCanvas>(uiCamera),
                Panel<UIVIPList>(uiCamera),
                Tasks(uiCamera),
                Panel<UISignInList>(uiCamera),
                Panel<UIBarracksList>(uiCamera),
                Panel<UIPubShowHeroPanel>(uiCamera),
                Panel<ShopCanvas>(uiCamera),
                Panel<UISquadCanvas>(uiCamera),
                Panel<RankCanvas>(uiCamera),
                Panel<MailCanvas>(uiCamera),
                Panel<ActivityCanvas>(uiCamera),
                Panel<FriendCanvas>(uiCamera),
                Panel<BindAccountSetDoneCanvas>(uiCamera),
                Panel<SevenDaysCanvas>(uiCamera),
                Panel<SaveDragonCanvas>(uiCamera),
            };
            typeof(UIMain).GetField("uiPanels", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, panels);
            return main;
        }

        /// <summary>The task panel; its liveness row holds four reward boxes.</summary>
        static TasksCanvas Tasks(Camera uiCamera)
        {
            TasksCanvas tasks = Panel<TasksCanvas>(uiCamera);
            TasksLiveness liveness = tasks.tasksLiveness;
            liveness.boxes = new ItemSlot[4];
            liveness.goGot = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject box = Child(liveness.gameObject, "Box" + (i + 1));
                liveness.boxes[i] = Add<ItemSlot>(box);
                liveness.goGot[i] = Child(box, "Got");
            }
            return tasks;
        }

        /// <summary>The world map: the map camera, BigMap and the map's canvas (UIMap).</summary>
        public static void Map()
        {
            Camera camera = MainCamera();
            Add<MapCameraController>(camera.gameObject);
            EventSystem();
            Config(SceneType.Map);
            GameObject canvas = Canvas("UIMapCanvas", camera);
            Add<UIMap>(canvas);
            BigMap map = Add<BigMap>(new GameObject("Map"));
            map.UIMapCanvasTransform = canvas.transform;
            Alerts(camera);
        }
    }
}
