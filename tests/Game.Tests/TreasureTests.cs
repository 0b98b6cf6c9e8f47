using System;
using Player;
using Xunit;

/// <summary>
/// The treasures' jobs in the shared game, by a player's taps from the main city, against the server stand-in's
/// state: the treasure list of the academy (built by the city's building job).
/// </summary>
[Collection("Game 7: treasures")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class TreasureTests
{
    public TreasureTests()
    {
        GameSession.EnterCity();
    }

    [Fact]
    public void TheAcademyListsTheEquippedTreasures()
    {
        GameSession.SelectBuilding("b_academy(Clone)", "Academy");
        GameSession.Tap("GameObjectHandle/ThreeButtonNormal/EnterButton");
        GameSession.FramesUntil(() => GameSession.Shows("UITreasureList/ListContainer/TreasureListItem(Clone)/TextTreasureName \"Amulet\""), "the amulet");
        Assert.Contains("UITreasureList/LimitValueTxt \"" + GameSession.Server.State.Treasures.Count + "/1\"", PlayerHost.Run("show"));
        GameSession.Tap("UITreasureList/CloseBtn");
    }
}
