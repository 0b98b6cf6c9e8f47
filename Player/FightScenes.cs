// The fight scenes (the defence of the main base and the fights on the map): the battlefield grid, FightManager,
// UIFight, the enemy's panel and the main canvas that drives the guided defence.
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
            // The enemy's panel of a spied or attacked city: his name, level, cups and spoils, the attack and the way back.
            EnemyUI enemy = Add<EnemyUI>(Canvas("EnemyCanvas", uiCamera));
            Child(enemy.gameObject, "UIPanel");
            Slots(enemy, "ObtainResourceNormalImage", 4);
            Slots(enemy, "ObtainResourceNormalCount", 4);
            enemy.ReturnBtn.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(enemy.OnBack);
            enemy.AttackBtn.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(enemy.OnAttack);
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
