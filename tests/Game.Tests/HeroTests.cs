using System;
using Player;
using Xunit;

/// <summary>
/// The heroes' jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// the tavern's summons.
/// </summary>
[Collection("Game 5: heroes")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class HeroTests
{
    public HeroTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    /// <summary>Taps the summoned heroes' pages away as each shows (each may be closed after a second) until the
    /// show holds them all.</summary>
    static void CloseHeroPages(string shown)
    {
        const string kPage = "GeneralGetObjsCanvas/MGeneralGetHeroPanel/goBg";
        GameSession.FramesUntil(() =>
        {
            PlayerHost.Run("click " + kPage);
            PlayerHost.Run("frames 20");
            return !GameSession.Shows(kPage) && (shown == null || GameSession.Shows(shown));
        }, "the heroes' pages");
    }

    [Fact]
    public void TavernSummonsDrawHeroesForFreeAndForDiamonds()
    {
        const string kHome = "UIPubShowHeroPanel/pubHomePage/";
        int heroes = State.Heroes.Count;
        uint prestige = State.Money[(int)SourceType.PRESTIGE];
        GameSession.TapEntry("Free");
        GameSession.FramesUntil(() => GameSession.Shows(kHome + "pubSummons0/TextLeftTime \"Free 1/1\""), "the tavern");

        // The prestige summon is free once; its timer then runs.
        GameSession.Tap(kHome + "pubSummons0/goExploreOne");
        GameSession.FramesUntil(() => State.Heroes.Count == heroes + 1, "the free hero");
        Assert.Equal(prestige, State.Money[(int)SourceType.PRESTIGE]);
        CloseHeroPages(null);
        GameSession.FramesUntil(() => GameSession.Shows(kHome + "pubSummons0/TextLeftTime \"Free 0/1\""), "the free summon used");

        // Ten for 400 diamonds.
        uint diamonds = State.Money[(int)SourceType.Diamond];
        GameSession.Tap(kHome + "pubSummons1/goExploreTen");
        GameSession.FramesUntil(() => State.Heroes.Count == heroes + 11, "the ten heroes");
        Assert.Equal(diamonds - 400, State.Money[(int)SourceType.Diamond]);
        CloseHeroPages("ShowGetHeroViewItem(Clone)(Clone)#10/txtName");
        GameSession.Tap("UIPubShowHeroPanel/pubShowGetHeroView/imgBG");

        // Another ten is more than the diamonds left: the game offers to buy diamonds and draws nothing.
        PlayerHost.Run("frames 60");
        GameSession.Tap(kHome + "pubSummons1/goExploreTen");
        GameSession.FramesUntil(() => GameSession.Shows("MessageBoxSelectCanvas(Clone)/ContextText \"Not enough diamonds. Buy some?\""), "the refusal");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnCancel");
        Assert.Equal(heroes + 11, State.Heroes.Count);
        GameSession.Tap(kHome + "goClose");
    }
}
