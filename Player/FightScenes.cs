// The fight scenes (the defence of the main base and the fights on the map): the battlefield grid, FightManager,
// UIFight, the enemy's panel and the main canvas that drives the guided defence.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class FightScenes
    {
        public static void Fight()
        {
            Camera uiCamera = CityScenes.CityGround(SceneType.Fight);
            // The shake of a building's fall.
            Add<CameraShake>(Camera.main.gameObject);
            // A tapped building's level and name, hidden until a building is tapped.
            Text level = Label(GameObject.Find("GameObjectHandle"), "LevelText");
            Label(level.gameObject, "NameText");
            level.gameObject.SetActive(false);
            CityScenes.BuildingConfirm(GameObject.Find("GameObjectHandle"));
            Add<FightManager>(new GameObject("FightManager"));
            // The battlefield's ground, which takes the drops on the land.
            Ground();
            // The enemy's panel of a spied or attacked city: his name, level, cups and spoils, the attack and the way back.
            EnemyUI enemy = Add<EnemyUI>(Canvas("EnemyCanvas", uiCamera));
            Child(enemy.gameObject, "UIPanel");
            Slots(enemy, "ObtainResourceNormalImage", 4);
            Slots(enemy, "ObtainResourceNormalCount", 4);
            enemy.ReturnBtn.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(enemy.OnBack);
            enemy.AttackBtn.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(enemy.OnAttack);
            UIFight ui = Add<UIFight>(Canvas("UIFight", uiCamera));
            ScaleCanvas(ui.gameObject);
            // The guided attack points at the armies' buttons in turn.
            Add<GuideAgentContainerController>(ui.herosContainer.gameObject).Ids = GuideSteps(GuideGroupEnum.ShowFight, 30020, 30220, 30820);
            // The guide's fight at the pass points at the armies' buttons for its first three landings.
            GuideAgent(ui.herosContainer.gameObject, GuideGroupEnum.Mission1_1, 6, 7, 8);
            // The treasures' spells, a button a treasure place, hidden until a treasure's spell is there; the guided attack
            // points at the first.
            Slots(ui, "SkillButtons", 4);
            foreach (GameObject button in ui.SkillButtons)
            {
                Add<FightSkillPanel>(button);
                Add<FightSkillPanelHandler>(button);
                button.SetActive(false);
            }
            GuideAgent(ui.SkillButtons[0], GuideGroupEnum.ShowFight, 30400);
            // The fight's own controls, which a look at another city hides: among them the commander's skill, dragged
            // onto the battlefield.
            Add<CommanderSkillPanelController>(Child(Child(ui.gameObject, "UIPanel"), "CommanderSkill"));
            // The result: the won fight's rewards and losses, or the lost fight's, each with the way back.
            FightSuccess success = Add<FightSuccess>(ui.SuccessCanves);
            Add<FightDeaths>(success.FightDeaths);
            success.ReplayBtn.gameObject.AddComponent<UnityEngine.UI.Image>();
            FightFailed failed = Add<FightFailed>(ui.FailedCanves);
            Add<FightDeaths>(failed.FightDeaths);
            failed.ReplayBtn.gameObject.AddComponent<UnityEngine.UI.Image>();
            // And at the way back once it is over.
            GuideAgent(success.ReturnBtn.gameObject, GuideGroupEnum.Mission1_1, 10);
            GuideAgent(failed.ReturnBtn.gameObject, GuideGroupEnum.Mission1_1, 10);
            success.gameObject.SetActive(false);
            failed.gameObject.SetActive(false);
            // The defence of the city: its panel (the start and the result) and the commander's revival.
            KingDefenseCanvas defence = Add<KingDefenseCanvas>(ui.ActivityKingDefenseUI);
            Add<SettlementPanel>(defence.mSettlemenPanel);
            defence.mSettlemenPanel.SetActive(false);
            Nest(defence.mSettlemenFaildPanel, defence.FaildOkBtn);
            defence.mSettlemenFaildPanel.SetActive(false);
            // The king defence's magic to buy with its tokens, and the attackers' list.
            Slots(Add<MagicAdditionPanel>(defence.mMagicAdditionPanel), "mAddNum", 6);
            defence.mMagicAdditionPanel.SetActive(false);
            Add<AttackingSideInfoPanel>(defence.mAttackingSideInfoPanel).ItemTemplate.gameObject.SetActive(false);
            defence.mAttackingSideInfoPanel.SetActive(false);
            // The king defence's rewards at its difficulty, a row a reward.
            Add<DefenseRewardPanel>(defence.DefenseRewardPanel);
            defence.DefenseRewardPanel.SetActive(false);
            ui.RevivalCommander.gameObject.AddComponent<Image>();
            // The looked-at player's name, level and cups, with the way back to the city.
            Add<RankLookPlayerInfo>(Child(ui.gameObject, "RankLookPlayerInfo"));
            CityScenes.MainCanvas(uiCamera);
            Alerts(uiCamera);
        }
    }
}
