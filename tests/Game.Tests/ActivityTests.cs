using System;
using Player;
using Xunit;

/// <summary>
/// The activities' jobs in the shared game, by a player's taps from the main city, against the server stand-in's
/// state: the dragon that the new player's seven pieces save before its deadline.
/// </summary>
[Collection("Game 8: activities")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class ActivityTests
{
    public ActivityTests()
    {
        GameSession.EnterCity();
    }

    [Fact]
    public void TheSevenPiecesSaveTheDragonOnce()
    {
        GameSession.Tap("MainCanvas/mSaveDragonBtn");
        GameSession.FramesUntil(() => GameSession.Shows("SaveDragonCanvas/TextProgressValue \"7/7\""), "the seven pieces");
        GameSession.Tap("SaveDragonCanvas/ButtonGet");
        GameSession.FramesUntil(() => GameSession.Server.State.DeadlineStatus == 1, "the saved dragon");
        Assert.Equal(0u, GameSession.Server.State.Items[100011]);
        GameSession.Tap("GeneralGetObjsCanvas/MGeneralGetCaptainPanel/goBg");

        // Taken twice: the game sends nothing more, and the dragon is had once.
        GameSession.Tap("SaveDragonCanvas/ButtonGet");
        PlayerHost.Run("frames 30");
        Assert.Single(GameSession.Server.State.Captains, c => c.dataid == PlayerState.kSavedDragon);
        GameSession.Tap("SaveDragonCanvas/ButtonClose");
        Assert.DoesNotContain("MainCanvas/mSaveDragonBtn", PlayerHost.Run("show"));
    }
}
