/*
 * Checks the world map's points, boxes, clouds, tips, log, attack cool-down and rival change
 * through taps and the scene listing, comparing them with GameSession.Server's PlayerState. The
 * constructor re-enters the city before each test, and each test ends by tapping back to the city.
 * The tests run in their declared order on one shared server state, so later tests see what
 * earlier ones changed, such as the opened cloud, the taken box and the replaced rival.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The world map's jobs in the shared game, by a player's taps from the main city's map button, against the server
/// stand-in's map: the points of the open cloud, a box's diamonds.
/// </summary>
[Collection("Game 9: map")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class MapTests
{
    /// <summary>
    /// Prefix of every map point's path; the tests append the point's clone name and its
    /// CanClickArea.
    /// </summary>
    const string kMap = "MapRoot/MapPlane/Map/";

    public MapTests()
    {
        GameSession.EnterCity();
    }

    [Fact]
    public void TheMapShowsThePointsOfItsOpenCloud()
    {
        GameSession.Tap("MainCanvas/MapButton");
        // The second box point being tappable is taken as the sign that the map and its points
        // have loaded.
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows(kMap + "Map_BoxPoint(Clone)#2/CanClickArea [tap]"), "the map");
        string map = PlayerHost.Run("show");
        Assert.Contains(kMap + "Map_BossPoint(Clone)/Name \"Grassland\"", map);
        Assert.Contains(kMap + "Map_PVPPoint(Clone)/PlayerName \"Fenn\"", map);
        Assert.Contains(kMap + "Map_BigCastlePoint(Clone)/BossPointProgress \"1/3\"", map);
        Assert.Contains(kMap + "Map_SelfPoint(Clone)/PointIcon/Name \"My city\"", map);
        // The open cloud is gone from over the map; the closed one shows its name and cost.
        Assert.DoesNotContain("BigMap/1 ", map);
        // Cloud 2's label is its opening cost, the 1000 gold that the next test pays.
        Assert.Contains("BigMap/2/Text \"1000\"", map);
        Assert.Contains("BigMap/100002/Text \"Needs the Map Room at level 1\"", map);
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void ABoxGivesItsDiamondsAndACloudOpensForItsGold()
    {
        PlayerState state = GameSession.Server.State;
        uint diamonds = state.Money[PlayerState.kDiamond];
        uint gold = state.Money[PlayerState.kGold];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kMap + "Map_BoxPoint(Clone)/CanClickArea");
        // The map's diamond label must read exactly 50 above the count read before the tap; for
        // example, 230 becomes 280.
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/TextDiamondCount \"" + (diamonds + 50) + "\""), "the box's diamonds");
        // One of the two boxes remains on the server after the tap.
        Assert.Single(state.BoxPoints);
        Assert.DoesNotContain(kMap + "Map_BoxPoint(Clone)#2", PlayerHost.Run("show"));

        GameSession.Tap("BigMap/2");
        GameSession.Tap("UIMapCanvas/ExplorePanel(Clone)/BtOpen");
        // Opening cloud 2 reveals a second boss point, and that point becoming tappable marks the
        // opening as done.
        GameSession.FramesUntil(() => GameSession.Shows(kMap + "Map_BossPoint(Clone)#2/CanClickArea [tap]"), "the cloud's boss");
        Assert.Equal(gold - 1000, state.Money[PlayerState.kGold]);
        Assert.DoesNotContain("BigMap/2", PlayerHost.Run("show"));

        GameSession.Tap("MapRoot/BtMain");
        // The city's top bar must show the same total, including the 50 diamonds gained on the
        // map.
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextDiamondCount \"" + (diamonds + 50) + "\""), "the city");
    }

    [Fact]
    public void SpyingOnARivalShowsHisCityAndWhatAWinTakes()
    {
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kMap + "Map_PVPPoint(Clone)/CanClickArea");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtSpyOn");
        GameSession.FramesUntil(() => GameSession.Shows("EnemyCanvas/EnemyName \"Fenn\""), "the rival's city");
        GameSession.FramesUntil(() => GameSession.Shows("b_tower(Clone) [tap]"), "his tower");
        Assert.Contains("EnemyCanvas/ObtainResourceNormalCount0 \"300\"", PlayerHost.Run("show"));
        // The spy sets is_view to 1 on the first rival point.
        Assert.Equal(1u, GameSession.Server.State.PvpPoints[0].is_view);
        GameSession.Tap("EnemyCanvas/ReturnBtn");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void TheHeldCastleGivesItsStock()
    {
        PlayerState state = GameSession.Server.State;
        uint wood = state.Money[(int)SourceType.Wood];
        uint gold = state.Money[PlayerState.kGold];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kMap + "Map_BigCastlePointHolded(Clone)/CanClickArea");
        // Any gain of at least 100 is accepted, so wood that keeps coming in while the test polls
        // does not fail the check.
        GameSession.FramesUntil(() => state.Money[(int)SourceType.Wood] >= wood + 100, "the camp's wood");
        // The bar is compared with the wood the state holds at that moment, wrapped in the same
        // color tags the label uses.
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/TextWoodCount \"<color=#ffffff>" + state.Money[(int)SourceType.Wood] + "</color>\""), "the wood on the bar");
        // The gold mines stand in castles that their bosses still hold.
        Assert.Equal(gold, state.Money[PlayerState.kGold]);
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void ALockedMineAndASmallCastleTellWhatTheyGiveAndTipsCloseAtATapElsewhere()
    {
        GameSession.Tap("MainCanvas/MapButton");
        // The city's tip stays while its button is tapped, and goes at a tap on the panel it opened.
        GameSession.Tap(kMap + "Map_SelfPoint(Clone)/CanClickArea");
        GameSession.Tap("UIMapCanvas/DefenseNotInProgress(Clone)/DefenseButton");
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/KingDefensePanel/mCloseBtn [tap]"), "the defence's panel");
        // The DefenseButton line still listed shows that the tip stayed open after its button was
        // tapped.
        Assert.Contains("UIMapCanvas/DefenseNotInProgress(Clone)/DefenseButton", PlayerHost.Run("show"));
        GameSession.Tap("MapRoot/KingDefensePanel/mCloseBtn");
        GameSession.FramesUntil(() => !GameSession.Shows("UIMapCanvas/DefenseNotInProgress"), "the city's tip closed");

        GameSession.Tap(kMap + "Map_BigCastlePoint(Clone)/CanClickArea");
        GameSession.FramesUntil(() => GameSession.Shows("UIMapCanvas/BossPointTipWhenLock(Clone)/Content \"This point's Gold is yours once its cloud's bosses are beaten.\""), "the mine's tip");
        GameSession.Tap(kMap + "Map_SmallCastlePoint1(Clone)#2/CanClickArea");
        // Tapping the small castle's point replaces the mine's tip, which the next check requires
        // to be gone.
        GameSession.FramesUntil(() => GameSession.Shows("UIMapCanvas/SmallCastleTip(Clone)/ProdeceSpeed \"0\""), "the small castle's tip");
        Assert.DoesNotContain("UIMapCanvas/BossPointTipWhenLock", PlayerHost.Run("show"));
        // A tap on the world (a cloud that opens nothing) closes it.
        GameSession.Tap("BigMap/100002");
        GameSession.FramesUntil(() => !GameSession.Shows("UIMapCanvas/SmallCastleTip"), "the small castle's tip closed");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void TheLogShowsARaidBuysAFightBackAndLooksAtTheRaider()
    {
        PlayerState state = GameSession.Server.State;
        uint diamonds = state.Money[PlayerState.kDiamond];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/BtLog");
        // The second log entry is the raid that the fight tests answer with a fight back.
        GameSession.Tap("MapRoot/LogPanel/MapLogContainer/Log(Clone)#2");
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/LogPanel/mPvpPointFaildPanel/mNameText \"Edric\""), "the raid's page");
        Assert.Contains("MapRoot/LogPanel/mPvpPointFaildPanel/mNum0 \"120\"", PlayerHost.Run("show"));

        GameSession.Tap("MapRoot/LogPanel/mAddNum");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        // Buying one fight back brings the count to 4 and costs 20 diamonds.
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/LogPanel/mVengeanceNum \"Fight backs left: 4\""), "the fight back bought");
        Assert.Equal(diamonds - 20, state.Money[PlayerState.kDiamond]);

        GameSession.Tap("MapRoot/LogPanel/mPvpPointFaildPanel/mCheckBtn");
        GameSession.FramesUntil(() => GameSession.Shows("EnemyCanvas/EnemyName \"Edric\""), "the raider's city");
        GameSession.Tap("EnemyCanvas/ReturnBtn");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void AnAttackDuringTheCoolDownOffersToEndItForDiamonds()
    {
        PlayerState state = GameSession.Server.State;
        uint diamonds = state.Money[PlayerState.kDiamond];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kMap + "Map_PVPPoint(Clone)/CanClickArea");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtAttack");
        // Cancel keeps the cool-down running; the fixed wait lets any reply arrive before
        // AttackCdEnd is checked as non-zero.
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnCancel");
        PlayerHost.Run("frames 10");
        Assert.NotEqual(0UL, state.AttackCdEnd);

        // The box's tap closed the rival's panel; his point opens it again.
        GameSession.Tap(kMap + "Map_PVPPoint(Clone)/CanClickArea");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtAttack");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => state.AttackCdEnd == 0, "the cool-down ended");
        // Only a drop in diamonds is checked, since the price of ending the cool-down is not fixed
        // here.
        Assert.True(state.Money[PlayerState.kDiamond] < diamonds);
        // The panel's cool-down label disappearing shows that the attack is open again.
        GameSession.FramesUntil(() => !GameSession.Shows("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/mCd"), "the attack open");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void ARivalsPointTakesAnotherRival()
    {
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kMap + "Map_PVPPoint(Clone)/CanClickArea");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtChange");
        // The server hands a different rival to the same point, and both the map label and
        // PvpPoints[0] must name that rival.
        GameSession.FramesUntil(() => GameSession.Shows(kMap + "Map_PVPPoint(Clone)/PlayerName \"Dara\""), "the other rival");
        Assert.Equal("Dara", GameSession.Server.State.PvpPoints[0].enemy_info.name);
        GameSession.Tap("MapRoot/BtMain");
    }
}
