// The fight scenes (the defence of the main base and the fights on the map): the battlefield grid, FightManager,
// UIFight and the main canvas that drives the guided defence.
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class FightScenes
    {
        public static void Fight()
        {
            Camera camera = MainCamera();
            Add<CameraController>(camera.gameObject);
            Camera uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            EventSystem();
            Config(SceneType.Fight);
            CameraPath(camera);
            BuildingGrid();
            Add<FightManager>(new GameObject("FightManager"));
            Canvas("GameObjectHandle", camera);
            Canvas("EnemyCanvas", uiCamera);
            Add<UIFight>(Canvas("UIFight", uiCamera));
            CityScenes.MainCanvas(uiCamera);
            Alerts(uiCamera);
        }
    }
}
