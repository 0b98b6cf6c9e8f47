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
            Camera uiCamera = CityScenes.CityGround(SceneType.Fight);
            Add<FightManager>(new GameObject("FightManager"));
            Canvas("EnemyCanvas", uiCamera);
            Add<UIFight>(Canvas("UIFight", uiCamera));
            CityScenes.MainCanvas(uiCamera);
            Alerts(uiCamera);
        }
    }
}
