using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The user guide, on in the Player's login scene: a new player (of a fresh server stand-in) is guided through the
/// defence of his city, each finished chapter is kept by the server, and the next login goes on from there: to the
/// guided attack on the raiders' camp, and home; and a new player past those chapters is guided through all the later
/// ones to the guide's end. The later chapters' test runs first, from the other jobs' city, whose settings it leaves
/// free at the end.
/// </summary>
[Collection("Game 9c: guide")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class GuideTests
{
    const string kWords = "GuideWordCanvas(Clone)";
    const string kArmies = "UIFight/herosContainer/ArmyButton";
    const string kCamp = "MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea";
    const string kPointer = "MonoSingleton/GuideCanvas/ImagedMessagePanel/WordText \"The enemy came from the north. Tap Map to find them.\"";

    [Fact]
    public void TheGuideGoesOnFromTheCastleThroughEveryChapterToItsEnd()
    {
        // A new player who has finished the first three chapters logs in for the first time.
        LogOutToANewPlayer();
        State.FinishGuideAttack();
        GameSession.AnswerLoginUntil(() => GameSession.Shows(GameSession.kCreate + " [tap]"), "the name screen");
        PlayerHost.Run("type " + GameSession.kNameField + " " + GameSession.kName);
        GameSession.Tap(GameSession.kCreate);

        // The castle to level 2; while the guide points at it, the settings don't open.
        ReadWords("The raiders are beaten - but more will come.");
        GameSession.FramesUntil(() => GameSession.Shows("b_castle(Clone) [tap]"), "the guide pointing at the castle");
        PlayerHost.Run("click MainCanvas/SetButton");
        PlayerHost.Run("frames 10");
        Assert.False(GameSession.Shows("SetCanvas/"));
        Taps("b_castle(Clone)", "GameObjectHandle/ThreeButtonNormalBase/LevelUPButton", "BuildingUpgradesCanvas/mainBaseBuildingUpgrade/BtUpgradeTime");
        // When it stands, the hall is built, and the tavern gives a hero.
        ReadWords("Heroes need a hall to gather in. Let us build one.");
        Assert.Equal(10102, State.Buildings[0].DataId);
        Build("Hall");
        ReadWords("A tavern stands in your city - heroes drink there.");
        Taps("b_tavern(Clone)", "GameObjectHandle/OneButtonPub/InfoButton", "UIPubShowHeroPanel/pubHomePage/pubSummons0/goExploreOne");
        // The new hero's page closes after its first second.
        PlayerHost.Run("frames 40");
        Taps("GeneralGetObjsCanvas/MGeneralGetHeroPanel/goBg", "UIPubShowHeroPanel/pubHomePage/goClose");
        Assert.Equal(5, State.Heroes.Count);

        // The knight's level from the experience pool (a row is tapped to choose it, then again), his talent, his grade.
        ReadWords("Your heroes grow stronger with training.");
        Taps("MainCanvas/HeroButton", "HerosListBasePanel/BtnUpLevel");
        ReadWords(null);
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem10020109");
        PlayerHost.Run("frames 10");
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem10020109");
        GameSession.Tap("HerosListBasePanel/BtnHero");
        ReadWords("A hero's talent can rise too. Tap your knight.");
        const string kTalent = "HerosListBasePanel/MHeroInformationTopPanel/";
        Taps("HerosListBasePanel/ListContainer/HeroListItem10020110", kTalent + "ButtonTalentUplevel", kTalent + "MHeroUpSkillSurePanel/ButtonAdd",
            kTalent + "MHeroUpSkillSurePanel/Container/UpSkillStoneItem(Clone)", kTalent + "MHeroUpSkillSurePanel/ButtonOk",
            kTalent + "MHeroUpSkillSurePanel/ButtonCancel", kTalent + "BtClose", "HerosListBasePanel/BtnUpGrade",
            "HerosListBasePanel/ListContainer/HeroListItem10020110", "HerosListBasePanel/MHeroUpgradeSurePanel/ButtonOk",
            "HerosListBasePanel/MHeroUpgradeSuccessPanel/ButtonSure", "HerosListBasePanel/CloseBtn");
        Assert.Contains(State.Heroes, h => h.DataId == 10020210 && h.SkillLevel == 3);

        // Its words go on to the map room's, then the dragons' nest gives the player his commander.
        ReadWords("Your knight has risen a grade!");
        Build("Map Room");
        ReadWords("A dragon answers to your castle.");
        Taps("DragonNest", "GeneralGetObjsCanvas/MGeneralGetCaptainPanel/goBg", "CaptainShowPanel/BtnClose");
        ReadWords("A dragon fights beside your heroes.");
        Assert.Contains((uint)GuideGroupEnum.DragonsUnlock, State.GuideChapters);

        // On the map the cloud over the pass opens on its bandits' camp; the squad takes three heroes and the commander the
        // guide points at, and attacks the camp, where the armies land where the guide marks.
        GameSession.Tap("MainCanvas/MapButton");
        ReadWords("Clouds hide the Windy Pass. Tap them to explore it.");
        Taps("BigMap/100002", "UIMapCanvas/ExplorePanel(Clone)/BtOpen");
        ReadWords("Bandits hold the pass. Tap their camp.");
        Taps("MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea", "UIMapCanvas/EnemyStrongholdPanelShort(Clone)/BtAttack");
        ReadWords("Tap a free place to set a hero.");
        Taps("UISquadCanvas/ShowNowSettingPnl/herosContainer/UIHeroDesplayItemForSquadBase(Clone)", "UISquadCanvas/UIBattleHerosListPanel/Container/heroListItem10010101",
            "UISquadCanvas/UIBattleHerosListPanel/Container/heroListItem10020210", "UISquadCanvas/UIBattleHerosListPanel/Container/heroListItem10020101",
            "UISquadCanvas/UIBattleHerosListPanel/BtnSure");
        ReadWords("Now choose your commander.");
        Taps("UISquadCanvas/ShowNowSettingPnl/ImageAddBg", "UISquadCanvas/UIBattleCommandersListPanel/Container/BattleCommanderListItem(Clone)",
            "UISquadCanvas/UIBattleCommandersListPanel/BtnSure", "UISquadCanvas/ShowNowSettingPnl/BtAttack");
        GameSession.FramesUntil(() => Armies() == 3, "the fight at the pass");
        LandEach();
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win", 90);
        Assert.DoesNotContain(State.BossPoints, b => b.dataid == 100003);
        // Back on the map the pass's gold mine is the player's; he collects it and goes home.
        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        ReadWords("The gold mine of the pass is yours. Tap Collect to take its gold.");
        Taps("MapRoot/CollectResource", "MapRoot/BtMain");

        // In the city the interior hall is built, the gold mine levelled up there, the treasury and the timber store built,
        // and the castle's level 3 begun.
        ReadWords("An interior hall runs your mines. Let us build one.");
        Build("Interior Hall");
        ReadWords("Raise your gold mine's level at the interior hall.");
        Taps("b_interior(Clone)", "GameObjectHandle/ThreeButtonNormal/EnterButton", "UIBuildingScience/SelectInfosContainer/ButtonSelectRsBuildingUpLevelTime",
            "UIBuildingScience/ButtonClose");
        ReadWords("Gold needs a treasury. Let us build one.");
        Build("Treasury");
        ReadWords("Wood needs a store too.");
        Build("Timber Store");
        ReadWords("Your castle can rise again. Raise it to level 3.");
        Taps("b_castle(Clone)", "GameObjectHandle/ThreeButtonNormalBase/LevelUPButton", "BuildingUpgradesCanvas/mainBaseBuildingUpgrade/BtUpgradeTime");
        GameSession.FramesUntil(() => State.Buildings[0].LevelUpTime > 0, "the castle rising to level 3");
        Assert.All(new[] { 60301, 60401, 61201, 61301 }, id => Assert.Contains(State.Buildings, b => b.DataId == id));
        Assert.Equal(10101UL, State.ResPoints[0].dataid);

        // The hall's achievement is claimed, a photo chosen, and the carriage that waits for an account ends the guide.
        ReadWords("Achievements bring rewards.");
        Taps("MainCanvas/AchievementButton", "TasksCanvas/grid/TasksCanvasItem(Clone)/goBtn");
        GameSession.CloseRewards();
        GameSession.Tap("TasksCanvas/goClose");
        ReadWords("Well done - take your rewards as you go.");
        Taps("MainCanvas/SetButton", "SetCanvas/ButtonChangePhoto", "SetCanvas/MChangePhotoPanel/Container/PlayerHeadBg(Clone)#2", "SetCanvas/CloseUIBtn");
        ReadWords("Link your account to keep your city safe - tap the carriage.");
        GameSession.Tap("Carriage");
        GameSession.FramesUntil(() => State.GuideChapters.Contains((uint)GuideGroupEnum.GuideEnd), "the guide's end");
        Assert.Equal(2u, State.PhotoId);
        GameSession.FramesUntil(() => new[] { "MainCanvas/BuildButton", "MainCanvas/MapButton", "b_tower(Clone)", "b_castle(Clone)" }.All(o => GameSession.Shows(o + " [tap]")),
            "the city free");
    }

    [Fact]
    public void ANewPlayerIsGuidedThroughTheDefenceOfHisCity()
    {
        LogOutToANewPlayer();
        GameSession.AnswerLoginUntil(() => GameSession.Shows(GameSession.kCreate + " [tap]"), "the name screen");
        PlayerHost.Run("type " + GameSession.kNameField + " " + GameSession.kName);
        GameSession.Tap(GameSession.kCreate);

        // The guided defence opens on the guide's words; then the build button is the only thing that takes taps.
        ReadWords("Welcome to your city - my lord.");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/BuildButton [tap]") && !GameSession.Shows("MainCanvas/SetButton [tap]"),
            "the guide pointing at the build button");
        PlayerHost.Run("click MainCanvas/SetButton");
        PlayerHost.Run("frames 10");
        Assert.False(GameSession.Shows("SetCanvas/"));
        GameSession.Tap("MainCanvas/BuildButton");
        GameSession.Tap("BuildingUpgradesCanvas/ListContainerPanel/DefenseGrid/Tower");
        GameSession.Tap("GameObjectHandle/CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/CreateBuildingConfirmOkBtn");
        GameSession.FramesUntil(() => State.GuideChapters.Contains((uint)GuideGroupEnum.BuildJianTa), "the first chapter kept");
        Assert.Equal(2, State.Buildings.Count(b => b.DataId == 20101));

        // When the tower stands the invaders come; the towers shoot, the scripted spell falls, the heroes arrive.
        ReadWords("Your city will fall today!");
        while (!State.GuideChapters.Contains((uint)GuideGroupEnum.ShowDefenceFight))
            ReadWords(null);
        GameSession.FramesUntil(() => GameSession.Shows(kPointer), "the guide pointing at the map");
        // On the map the guided attack on the raiders' camp (boss 100001) begins: only the camp takes taps.
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.FramesUntil(() => GameSession.Shows(kCamp + " [tap]") && !GameSession.Shows("MapRoot/BtMain [tap]"), "the guide pointing at the camp");

        // The next login (after the server's restart) goes on from the kept chapters: the main city, and the map again.
        GameSession.Server.Restart();
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "login", "the login screen");
        GameSession.LogInAgain();
        GameSession.FramesUntil(() => GameSession.Shows(kPointer), "the guide pointing at the map in the city");
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kCamp);
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/BtAttack");
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        ReadWords("There - the raiders' camp!");
        LandArmies(7, true);
        ReadWords("Good. Another company!");
        LandArmies(6, true);
        // The spell burns the first barracks; the other's training bar flashes.
        ReadWords("Their barracks - burn them with a spell! Tap the spell - then the barracks.");
        GameSession.Tap("UIFight/SkillButtons0");
        GameSession.Tap("b_barracks(Clone)");
        ReadWords("Their barracks are ash!");
        ReadWords("Look - their other barracks are training more raiders.");
        Assert.Contains("GameObjectHandle/BarrackGenerateProgress(Clone)/ProgressText", PlayerHost.Run("show"));
        ReadWords("Send another company before they are ready!");
        LandArmies(5, true);
        // The rest land where the guide marks, one by one, and take the second barracks; reinforcements and the
        // commander come, whose breath ends the fight.
        ReadWords("All companies - forward!");
        LandArmies(0, false);
        ReadWords("Raiders! More of them!");
        ReadWords("Your commander has come!");
        ReadWords("Drag the commander's skill onto the raiders.");
        Vector3 castle = Camera.main.WorldToScreenPoint(GameObject.Find("b_castle(Clone)").transform.position);
        PlayerHost.Run(string.Format("drag UIFight/UIPanel/CommanderSkill {0} {1}", castle.x - Screen.width / 2, castle.y - Screen.height / 2));
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win", 90);
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)/Text \"200\"", PlayerHost.Run("show"));
        GameSession.FramesUntil(() => State.GuideChapters.Contains((uint)GuideGroupEnum.ShowFight), "the attack's chapter kept");
        Assert.DoesNotContain(State.BossPoints, b => b.dataid == 100001);

        // Back on the map the guide sends the player home, where the next chapter begins at the castle.
        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        ReadWords("The camp is ours.");
        GameSession.Tap("MapRoot/BtMain");
        ReadWords("The raiders are beaten - but more will come.");
        GameSession.FramesUntil(() => GameSession.Shows("b_castle(Clone) [tap]") && !GameSession.Shows("MainCanvas/SetButton [tap]"), "the guide pointing at the castle");
    }

    /// <summary>From the main city, the player logs out, and a new player of a fresh server stand-in is to log in.</summary>
    static void LogOutToANewPlayer()
    {
        GameSession.EnterCity();
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap("SetCanvas/BtLogOut");
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "login", "the login screen");
        // Only the new start's map data stands: one of an ended session, found again, threw on the next start's broadcast.
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MapDataManager)));
        GameSession.NewServer();
    }

    /// <summary>Taps each object in turn, as the guide points at it.</summary>
    static void Taps(params string[] paths)
    {
        foreach (string path in paths)
            GameSession.Tap(path);
    }

    /// <summary>Builds the building of the function list that the guide points at, and waits for it to stand.</summary>
    static void Build(string row)
    {
        Taps("MainCanvas/BuildButton", "BuildingUpgradesCanvas/ListContainerPanel/Grid/" + row,
            "GameObjectHandle/CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/CreateBuildingConfirmOkBtn");
    }

    /// <summary>Lands armies until the given number is left: the army button the guide points at (if asked), then the
    /// marked ground in the landing area, tapped again where the guide's camera move left a drag to end.</summary>
    static void LandArmies(int left, bool pick)
    {
        while (Armies() > left)
        {
            int before = Armies();
            // Once the guide points, its army's button is the only one that takes taps.
            if (pick)
                TapArmy(taking => taking == 1, "the guide's army");
            Land(before);
        }
    }

    /// <summary>Lands every army, each at the guide's mark: the first of the army buttons that take taps, then the
    /// ground.</summary>
    static void LandEach()
    {
        for (int before = Armies(); before > 0; before--)
        {
            TapArmy(taking => taking > 0, "an army to land");
            Land(before);
        }
    }

    /// <summary>Once the number of army buttons that take taps is as asked, taps the first of them.</summary>
    static void TapArmy(System.Func<int, bool> asked, string what)
    {
        string[] armies = new string[0];
        GameSession.FramesUntil(() => asked((armies = GameSession.Lines(kArmies, " [tap]")).Length), what);
        GameSession.Tap(armies[0].Substring(0, armies[0].Length - " [tap]".Length));
    }

    /// <summary>Taps the landing area until the chosen army has landed (of the armies before).</summary>
    static void Land(int before)
    {
        GameSession.FramesUntil(() =>
        {
            PlayerHost.Run("click PlaceArmyArea(Clone)");
            PlayerHost.Run("frames 10");
            return Armies() < before;
        }, "the army landed");
    }

    static int Armies()
    {
        return GameSession.Lines(kArmies, "\"").Count(l => l.Contains("/TextHeroLv "));
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    /// <summary>Waits for the guide's words (the first line given, or any) and taps them away line by line.</summary>
    static void ReadWords(string first)
    {
        GameSession.FramesUntil(() => GameSession.Shows(kWords + " [tap]") && (first == null || GameSession.Shows(kWords + "/WordText \"" + first + "\"")),
            "the guide's words " + first, 90);
        while (GameSession.Shows(kWords + " [tap]"))
        {
            PlayerHost.Run("click " + kWords);
            PlayerHost.Run("frames 3");
        }
    }
}
