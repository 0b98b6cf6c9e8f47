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
            UIFight ui = Add<UIFight>(Canvas("UIFight", uiCamera));
            // The fight's own controls, which a look at another city hides.
            Child(ui.gameObject, "UIPanel");
            // The looked-at player's name, level and cups, with the way back to the city.
            Add<RankLookPlayerInfo>(Child(ui.gameObject, "RankLookPlayerInfo"));
            CityScenes.MainCanvas(uiCamera);
            Alerts(uiCamera);
        }
    }
}
