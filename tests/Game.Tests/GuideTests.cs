using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The user guide, on in the Player's login scene: a new player (of a fresh server stand-in) is guided through the
/// defence of his city, each finished chapter is kept by the server, and the next login goes on from there: to the
/// guided attack on the raiders' camp, and home.
/// </summary>
[Collection("Game 9c: guide")]
public class GuideTests
{
    const string kWords = "GuideWordCanvas(Clone)";
    const string kArmies = "UIFight/herosContainer/ArmyButton";
    const string kCamp = "MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea";
    const string kPointer = "MonoSingleton/GuideCanvas/ImagedMessagePanel/WordText \"The enemy came from the north. Tap Map to find them.\"";

    [Fact]
    public void ANewPlayerIsGuidedThroughTheDefenceOfHisCity()
    {
        GameSession.EnterCity();
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap("SetCanvas/BtLogOut");
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "login", "the login screen");
        GameSession.NewServer();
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

    /// <summary>Lands armies until the given number is left: the army button the guide points at (if asked), then the
    /// marked ground in the landing area, tapped again where the guide's camera move left a drag to end.</summary>
    static void LandArmies(int left, bool pick)
    {
        while (Armies() > left)
        {
            int before = Armies();
            if (pick)
            {
                // Once the guide points, its army's button is the only one that takes taps.
                string[] pointed = new string[0];
                GameSession.FramesUntil(() => (pointed = GameSession.Lines(kArmies, " [tap]")).Length == 1, "the guide's army");
                GameSession.Tap(pointed[0].Substring(0, pointed[0].Length - " [tap]".Length));
            }
            GameSession.FramesUntil(() =>
            {
                PlayerHost.Run("click PlaceArmyArea(Clone)");
                PlayerHost.Run("frames 10");
                return Armies() < before;
            }, "the army landed");
        }
    }

    static int Armies()
    {
        return GameSession.Lines(kArmies, "/TextHeroLv \"Lv.1\"").Length;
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
