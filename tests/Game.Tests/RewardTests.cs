using System;
using Player;
using Xunit;

/// <summary>
/// The rewards' jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// the monthly sign-in.
/// </summary>
[Collection("Game 3: rewards")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class RewardTests
{
    public RewardTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    [Fact]
    public void TodaysSignInGivesItsRewardOnce()
    {
        uint gold = State.Money[(int)SourceType.Gold];
        GameSession.Tap("MainCanvas/SignButton");
        GameSession.Tap("UISignInList/BtSingIn");
        GameSession.FramesUntil(() => GameSession.Shows("UISignInList/TextHaveSignDays \"1\""), "the day signed");
        // The month's first day gives 1000 gold.
        Assert.Equal(gold + 1000, State.Money[(int)SourceType.Gold]);
        GameSession.FramesUntil(() => GameSession.Shows("GeneralGetObjsCanvas/MGeneralGetObjsPanel/Container/Pos0/test0/TextObjName \"Gold\""), "the gold shown");
        GameSession.Tap("GeneralGetObjsCanvas/MGeneralGetObjsPanel");

        // A second sign-in the same day is refused.
        GameSession.Tap("UISignInList/BtSingIn");
        PlayerHost.Run("frames 30");
        Assert.Equal(1, State.SignDays);
        Assert.Equal(gold + 1000, State.Money[(int)SourceType.Gold]);
        Assert.Contains("UISignInList/TextHaveSignDays \"1\"", PlayerHost.Run("show"));
        GameSession.Tap("UISignInList/BtColse");
    }
}
