using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The user guide, on in the Player's login scene: a new player (of a fresh server stand-in) is guided through the
/// defence of his city, each finished chapter is kept by the server, and the next login goes on from there.
/// </summary>
[Collection("Game 9c: guide")]
public class GuideTests
{
    const string kWords = "GuideWordCanvas(Clone)";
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
        GameSession.Tap("BuildingUpgradesCanvas/ListContainerPanel/Grid/Tower");
        GameSession.Tap("GameObjectHandle/CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/CreateBuildingConfirmOkBtn");
        GameSession.FramesUntil(() => State.GuideChapters.Contains((uint)GuideGroupEnum.BuildJianTa), "the first chapter kept");
        Assert.Equal(2, State.Buildings.Count(b => b.DataId == 20101));

        // When the tower stands the invaders come; the towers shoot, the scripted spell falls, the heroes arrive.
        ReadWords("Your city will fall today!");
        while (!State.GuideChapters.Contains((uint)GuideGroupEnum.ShowDefenceFight))
            ReadWords(null);
        GameSession.FramesUntil(() => GameSession.Shows(kPointer), "the guide pointing at the map");
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/BtMain");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName
            && GameSession.Shows(kPointer), "the main city with the guide's pointer");

        // The next login (after the server's restart) goes on from the kept chapters: the main city again.
        GameSession.Server.Restart();
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "login", "the login screen");
        GameSession.LogInAgain();
        GameSession.FramesUntil(() => GameSession.Shows(kPointer), "the guide pointing at the map in the city");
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
