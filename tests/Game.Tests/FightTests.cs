/*
 * Drives the fight flows end to end through GameSession taps and PlayerHost commands, then checks
 * both the shown scene lines and GameSession.Server's PlayerState. Every test starts in the city,
 * because xUnit builds a new instance per test and the constructor re-enters it, and every test
 * taps back to the city so the next one's first map-button tap works. The tests share one server
 * state and rely on what earlier ones left, such as the heroes sent to battle and the raid in the
 * map log, so their declared order matters. LandAll is the common step: it waits for a fight scene
 * and puts every army and then the commander on the field.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The fights in the shared game, by a player's taps from the main city's map button, against the server stand-in's
/// rival, raider and boss: an attack on the city or the boss's map through the squad, or a fight back from the map's
/// log, the armies placed in the landing area, the commander's skill, the battle to its result; the city's defence
/// against an intrusion; the map's PvE activity, the throne's fight and the king defence.
/// </summary>
[Collection("Game 9b: fights")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class FightTests
{
    /// <summary>
    /// Path of the rival's point; the attack test appends CanClickArea to tap it and, after the
    /// win, checks that the whole path is gone from the listing.
    /// </summary>
    const string kRival = "MapRoot/MapPlane/Map/Map_PVPPoint(Clone)";
    /// <summary>
    /// The player's own city point on the map, tapped to reach the king defence.
    /// </summary>
    const string kSelf = "MapRoot/MapPlane/Map/Map_SelfPoint(Clone)/CanClickArea";

    public FightTests()
    {
        GameSession.EnterCity();
    }

    [Fact]
    public void AnAttackOnARivalIsFoughtToItsWinAndTakesHisStock()
    {
        // The same state object is read before and after the fight, so the later reads see what
        // the server changed during it.
        PlayerState state = GameSession.Server.State;
        // Index 2 is read as wood here; the win must raise it by exactly the 200 that the second
        // reward icon shows.
        uint wood = state.Money[2];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kRival + "/CanClickArea");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtAttack");
        // A few frames let a cool-down box appear before the check; without them a running
        // cool-down would be missed and the squad tap below would find no panel.
        PlayerHost.Run("frames 10");
        if (GameSession.Shows("MessageBoxSelectAddIconCanvas(Clone)/btnOK [tap]"))
        {
            // The army still musters (the map's tests end it): its end is bought first.
            GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
            // The attack is tapped again only once the server has cleared the cool-down, otherwise
            // the same box would come back.
            GameSession.FramesUntil(() => state.AttackCdEnd == 0, "the cool-down ended");
            GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/BtAttack");
        }
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        // True makes LandAll first tap the tower, which checks that such a tap places no army.
        LandAll(true);
        // The commander's breath, dragged from its button (at the screen's centre) onto his tower, burns it down.
        Vector3 tower = Camera.main.WorldToScreenPoint(GameObject.Find("b_tower(Clone)").transform.position);
        // The drag target is an offset from the screen's centre: a tower at screen point (700,
        // 500) on a 1280 by 720 screen gives (60, 140). Screen.width / 2 is integer division, so
        // an odd width loses half a pixel.
        PlayerHost.Run(string.Format("drag UIFight/UIPanel/CommanderSkill {0} {1}", tower.x - Screen.width / 2, tower.y - Screen.height / 2));
        PlayerHost.Run("frames 30");
        // The tower's name missing from the scene listing is the proof that the skill destroyed
        // it.
        Assert.DoesNotContain("b_tower(Clone)", PlayerHost.Run("show"));
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win");
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)#2/Text \"200\"", PlayerHost.Run("show"));
        // The beaten rival's point leaves the server's list, which is why the map no longer shows
        // it after the return.
        Assert.Empty(state.PvpPoints);
        Assert.Equal(wood + 200, state.Money[2]);

        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        // Both conditions are needed, because the scene switch comes before the map's main button
        // can be tapped.
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows("MapRoot/BtMain [tap]"), "the map");
        Assert.DoesNotContain(kRival, PlayerHost.Run("show"));
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void AFightBackOnARaiderTakesBackWhatHeTook()
    {
        PlayerState state = GameSession.Server.State;
        // Gold must rise by the 120 the raid took, the same figure that the map log's raid page
        // shows.
        uint gold = state.Money[PlayerState.kGold];
        // The attack before sent both heroes; this fight's reply names one of them, and only he fights.
        PlayerState.Hero benched = state.Heroes.Find(h => h.InBattle && h.SoldierCount > 0);
        benched.InBattle = false;
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/BtLog");
        GameSession.Tap("MapRoot/LogPanel/MapLogContainer/Log(Clone)#2");
        GameSession.Tap("MapRoot/LogPanel/mPvpPointFaildPanel/mFCBtn");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName.StartsWith("fight_base")
            && GameSession.Lines("UIFight/herosContainer/ArmyButton", " [tap]").Length > 0, "the fight's armies");
        // An army button's path ends in its hero's Id, so the benched hero's button must be
        // absent.
        Assert.DoesNotContain("UIFight/herosContainer/ArmyButton" + benched.Id + " [tap]", PlayerHost.Run("show"));
        // Restored so that later tests find both heroes in battle again.
        benched.InBattle = true;
        LandAll(false);
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win");
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)/Text \"120\"", PlayerHost.Run("show"));
        Assert.Equal(gold + 120, state.Money[PlayerState.kGold]);
        // The raider's log entry records this fight back with is_fight_back set to 2.
        Assert.Equal(2u, state.MapLogs.Find(l => l.enemy_name == "Edric").is_fight_back);

        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void ABossSpiedOnIsFoughtOnItsMapAndLeavesItsCastleToThePlayer()
    {
        PlayerState state = GameSession.Server.State;
        // Index 3 is read as stone here; the boss's map offers 300 of it, and the win must add
        // exactly that amount.
        uint stone = state.Money[3];
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea");
        // The panel's text carries color tags, so the expected line includes them verbatim.
        GameSession.FramesUntil(() => GameSession.Shows("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/Res1/Text \"<color=#ffffff>300</color>\""), "the boss's panel");
        GameSession.Tap("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/BtSpyOn");
        GameSession.FramesUntil(() => GameSession.Shows("EnemyCanvas/EnemyName \"Grassland\""), "the boss's map");
        Assert.Contains("EnemyCanvas/ObtainResourceNormalCount1 \"300\"", PlayerHost.Run("show"));
        GameSession.Tap("EnemyCanvas/AttackBtn");
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        LandAll(false);
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win");
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)#2/Text \"300\"", PlayerHost.Run("show"));
        Assert.Equal(stone + 300, state.Money[3]);
        // The beaten boss, dataid 101, leaves the server's boss list, and its castle then shows as
        // held on the map.
        Assert.DoesNotContain(state.BossPoints, b => b.dataid == 101);

        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/MapPlane/Map/Map_BigCastlePointHolded(Clone)/Name \"Gold Mine of the Hills\""), "the castle held");
        GameSession.Tap("MapRoot/BtMain");
    }

    /// <summary>Once the fight scene shows the armies' buttons, each hero's army and then the commander land in the
    /// landing area; first, if asked, a tap elsewhere (on his tower), which lands nothing.</summary>
    [Fact]
    public void AnIntrusionIsBeatenOffByTheCommanderAndPaysItsReward()
    {
        PlayerState state = GameSession.Server.State;
        uint gold = state.Money[PlayerState.kGold];
        // Held(10001) counts the item that the defence rewards along with gold; one more is
        // expected after the win.
        uint speedUps = state.Held(10001);
        GameSession.Tap("MainCanvas/mIntrusionBtn");
        Assert.Contains("MainCanvas/mKingIntrusionPanel/mLevelAndName \"Lv.1 Archer\"", PlayerHost.Run("show"));
        GameSession.Tap("MainCanvas/mKingIntrusionPanel/mBeginDefBtn");
        GameSession.Tap("UIFight/ActivityKingDefenseUI/mStarDefBtn");
        // The result is polled, since the defence plays on by itself after the start tap.
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/ActivityKingDefenseUI/mSettlemenPanel/mOkBtn [tap]"), "the defence won");
        // The rewards turn over one by one: the speed-up, then the gold.
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/ActivityKingDefenseUI/mSettlemenPanel/mGrid/RewardIcon(Clone)#2/Text \"800\""), "the gold");
        Assert.Equal(gold + 800, state.Money[PlayerState.kGold]);
        Assert.Equal(speedUps + 1, state.Held(10001));

        GameSession.Tap("UIFight/ActivityKingDefenseUI/mSettlemenPanel/mOkBtn");
        // Re-entering the city returns to the screen that the next taps start from.
        GameSession.EnterCity();
        // The next intrusion waits for its hour: a start now stays in the city.
        GameSession.Tap("MainCanvas/mIntrusionBtn");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/mKingIntrusionPanel/mTimeInfoText \"The next invasion in 00:5"), "the wait");
        GameSession.Tap("MainCanvas/mKingIntrusionPanel/mBeginDefBtn");
        // The wait is a fixed one because a refused start shows nothing new; the close button
        // still listed proves the panel stayed.
        PlayerHost.Run("frames 30");
        Assert.Contains("MainCanvas/mKingIntrusionPanel/mCloseBtn [tap]", PlayerHost.Run("show"));
        GameSession.Tap("MainCanvas/mKingIntrusionPanel/mCloseBtn");
    }

    [Fact]
    public void APveActivityLevelIsRefreshedFoughtToItsWinAndAFightBought()
    {
        PlayerState state = GameSession.Server.State;
        // The heroes' summons spent the diamonds; the server's state grants the refresh's fifty and a fight's ten.
        state.Money[PlayerState.kDiamond] += 60;
        uint gold = state.Money[PlayerState.kGold];
        const string panel = "MapRoot/PveActivityPanel/";
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/mPveBtn");
        // Three fights left is the starting count; buying one makes it four, and the won fight
        // leaves three on the map's tip.
        GameSession.FramesUntil(() => GameSession.Shows(panel + "mAttacksNumText \"Fights left 3\""), "the activity");
        GameSession.Tap(panel + "mRefreshBtn");
        GameSession.Tap(panel + "mRefreshOKPanel/mOkRefreshBtn");
        GameSession.FramesUntil(() => GameSession.Shows(panel + "mShowInfoText \"Bandits camp in the grassland\""), "the new level");
        GameSession.Tap(panel + "mAddNumBtn");
        GameSession.Tap(panel + "mBuyNumPanel/mBuyNumOkBtn");
        GameSession.FramesUntil(() => GameSession.Shows(panel + "mAttacksNumText \"Fights left 4\""), "the fight bought");
        // PveFightsBought counts purchases on the server; this single buy makes it 1.
        Assert.Equal(1u, state.PveFightsBought);

        GameSession.Tap(panel + "mStartFughtBtn");
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        LandAll(false);
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win");
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)/Text \"500\"", PlayerHost.Run("show"));
        Assert.Equal(gold + 500, state.Money[PlayerState.kGold]);
        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        // Worked: four fights after the purchase, minus the one just fought, gives the 3 on the
        // map button's tip.
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows("MapRoot/mPveBtnTipNum \"3\""), "the fights left");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void AThroneFightOnItsHolderIsWonForScoreAndRefusedWithNoPowerLeft()
    {
        PlayerState state = GameSession.Server.State;
        const string panel = "MapRoot/PvpGroupPanel/";
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap("MapRoot/mPvpBtn");
        // The group's ranking must list the throne's holder before the fight button is tapped.
        GameSession.FramesUntil(() => GameSession.Shows(panel + "mRankGrid/PvpGroupInfoItem(Clone)/mNameText \"Edric\""), "the group");
        GameSession.Tap(panel + "mFightBtn");
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        LandAll(false);
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/SuccessCanves/ReturnBtn [tap]"), "the win");
        Assert.Contains("EnemyCanvas/EnemyName \"Edric\"", PlayerHost.Run("show"));
        Assert.Contains("UIFight/SuccessCanves/RewardContainer/RewardIcon(Clone)/Text \"10\"", PlayerHost.Run("show"));
        // The throne score is kept per player, keyed by the player's Guid; one win gives 10.
        Assert.Equal(10u, state.ThroneScores[state.Guid]);

        GameSession.Tap("UIFight/SuccessCanves/ReturnBtn");
        // The power counter on the throne button reads 2 after the fight.
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows("MapRoot/mPvpBtnTimNum \"2\""), "the power left");
        GameSession.Tap("MapRoot/mPvpBtn");
        GameSession.FramesUntil(() => GameSession.Shows(panel + "mMarkText \"10\""), "the score");
        // With no power left the fight is refused and the map stays.
        state.ThronePower = 0;
        GameSession.Tap(panel + "mFightBtn");
        GameSession.Tap("UISquadCanvas/ShowNowSettingPnl/BtAttack");
        // The squad's attack is still tapped, but with zero power no fight scene loads, so the
        // scene is still map after the fixed wait.
        PlayerHost.Run("frames 30");
        Assert.Equal("map", EngineHost.ActiveSceneName);
        // The score from the first fight is unchanged, so the refused fight counted nothing.
        Assert.Equal(10u, state.ThroneScores[state.Guid]);
        GameSession.Tap(panel + "goClose");
        GameSession.Tap("MapRoot/BtMain");
    }

    [Fact]
    public void AKingDefenceBuysMagicFightsItsWavesResumesAndEndsInItsRewardAndCoolDown()
    {
        PlayerState state = GameSession.Server.State;
        // The heroes' summons spent the diamonds; the server's state grants those of the cool-down's end, which the
        // defence's result brings to the client.
        state.Money[PlayerState.kDiamond] += 100;
        uint gold = state.Money[PlayerState.kGold];
        uint speedUps = state.Held(10001);
        const string ui = "UIFight/ActivityKingDefenseUI/";
        const string magic = ui + "mMagicAdditionPanel/";
        GameSession.Tap("MainCanvas/MapButton");
        GameSession.Tap(kSelf);
        GameSession.Tap("UIMapCanvas/DefenseNotInProgress(Clone)/DefenseButton");
        GameSession.Tap("MapRoot/KingDefensePanel/mDefenseBtn0");
        // The first defence button opens the magic panel before any fight; its first item is the
        // one bought.
        GameSession.FramesUntil(() => GameSession.Shows(magic + "mGrid/MagicAdditionItem(Clone)/mName \"Skill power +2\""), "the magic");
        GameSession.Tap(magic + "mGrid/MagicAdditionItem(Clone)/mBuyBtn");
        // KingDefBought grows by one per purchase on the server; the token count then reads 0, so
        // this one buy spent every token.
        GameSession.FramesUntil(() => state.KingDefBought.Count == 1, "the magic bought");
        Assert.Contains(magic + "mTokenNum \"0\"", PlayerHost.Run("show"));
        GameSession.Tap(magic + "mOkbtn");
        // The rewards of its difficulty are listed, and closed again.
        GameSession.Tap(ui + "RewardBtn");
        GameSession.FramesUntil(() => GameSession.Shows(ui + "DefenseRewardPanel/mGrid/DefenseRewardItem(Clone)/Title \"Hold 15 waves\""), "the rewards");
        Assert.Contains(ui + "DefenseRewardPanel/mGrid/DefenseRewardItem(Clone)/Reward0/Num \"1000\"", PlayerHost.Run("show"));
        GameSession.Tap(ui + "DefenseRewardPanel/mCloseBtn");
        // The panel's path missing from the listing shows that the close button removed the panel.
        Assert.DoesNotContain(ui + "DefenseRewardPanel", PlayerHost.Run("show"));
        GameSession.Tap(ui + "mStarDefBtn");
        // A fixed run of frames lets the first wave play out before polling for the second.
        PlayerHost.Run("frames 420");
        GameSession.FramesUntil(() => GameSession.Shows(ui + "ActivityKingDefenseAttackLevel \"Wave 2/15\""), "the second wave");
        // The server must also have recorded wave 2, because the resume below reads its wave from
        // the state.
        GameSession.FramesUntil(() => state.KingDefWave == 2, "the second wave kept");

        // Left during its second wave, the defence resumes at its wave; its earlier waves are taken as fought.
        GameSession.Tap("UIFight/BtnExit");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows("MapRoot/mKingDefBtn [tap]"), "the map");
        // Setting the saved wave to the last one makes the resumed defence start at wave 15 of 15,
        // so a single wave ends it.
        state.KingDefWave = 15;
        GameSession.Tap(kSelf);
        // With a defence in progress, the city's tip offers DefenseInProgress in place of
        // DefenseNotInProgress.
        GameSession.Tap("UIMapCanvas/DefenseInProgress(Clone)/DefenseButton");
        GameSession.FramesUntil(() => GameSession.Shows(ui + "ActivityKingDefenseAttackLevel \"Wave 15/15\""), "the last wave");
        // The magic panel comes up again on the resume and must be dismissed before the start.
        GameSession.Tap(magic + "mOkbtn");
        GameSession.Tap(ui + "mStarDefBtn");
        PlayerHost.Run("frames 420");
        GameSession.FramesUntil(() => GameSession.Shows(ui + "mSettlemenPanel/mGrid/RewardIcon(Clone)/Text \"1\""), "the defence won");
        Assert.Contains(ui + "mSettlemenPanel/mDefNum \"15\"", PlayerHost.Run("show"));
        // The 1000 gold matches the reward listed above for holding 15 waves.
        Assert.Equal(gold + 1000, state.Money[PlayerState.kGold]);
        Assert.Equal(speedUps + 1, state.Held(10001));

        // During the cool-down a start does nothing, until diamonds clear it.
        GameSession.Tap(ui + "mSettlemenPanel/mOkBtn");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "map" && GameSession.Shows("MapRoot/mKingDefBtn [tap]"), "the map");
        GameSession.Tap("MapRoot/mKingDefBtn");
        GameSession.FramesUntil(() => GameSession.Shows("MapRoot/KingDefensePanel/CountDownLabel/mTime \"00:5"), "the cool-down");
        GameSession.Tap("MapRoot/KingDefensePanel/mDefenseBtn0");
        PlayerHost.Run("frames 30");
        // KingDefGuard staying 0 shows that the start tap during the cool-down began no defence.
        Assert.Equal(0u, state.KingDefGuard);
        uint diamonds = state.Money[PlayerState.kDiamond];
        GameSession.Tap("MapRoot/KingDefensePanel/CountDownLabel/mSpeedUpBtn");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        // The countdown line vanishing from the panel marks the cool-down as cleared.
        GameSession.FramesUntil(() => !GameSession.Shows("MapRoot/KingDefensePanel/CountDownLabel/mTime"), "the cool-down cleared");
        // Clearing the cool-down costs exactly 10 diamonds.
        Assert.Equal(diamonds - 10, state.Money[PlayerState.kDiamond]);
        GameSession.Tap("MapRoot/KingDefensePanel/mCloseBtn");
        GameSession.Tap("MapRoot/BtMain");
    }

    /// <summary>
    /// Lands every army and then the commander once the fight scene is ready; tapElsewhere first
    /// taps the tower and checks that this tap selected nothing.
    /// </summary>
    static void LandAll(bool tapElsewhere)
    {
        // Starts empty and is refilled on each poll below, so after the wait it holds the last
        // non-empty list of army lines.
        string[] armies = new string[0];
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName.StartsWith("fight_base")
            && (armies = GameSession.Lines("UIFight/herosContainer/ArmyButton", " [tap]")).Length > 0, "the fight's armies");
        if (tapElsewhere)
        {
            GameSession.Tap("b_tower(Clone)");
            PlayerHost.Run("frames 5");
            // The first army's line, still marked tappable, shows that the tower tap neither used
            // nor disabled that button.
            Assert.True(GameSession.Shows(armies[0]));
        }
        foreach (string army in armies)
        {
            // Each listed line ends in " [tap]", and cutting that suffix gives the path to tap:
            // "…/ArmyButton7 [tap]" becomes "…/ArmyButton7".
            GameSession.Tap(army.Substring(0, army.Length - " [tap]".Length));
            // An army is chosen by its button and then placed by a tap on the landing area, so the
            // two taps must come in this order.
            GameSession.Tap("PlaceArmyArea(Clone)");
        }
        // The commander lands last, in the same way, through his icon.
        GameSession.Tap("UIFight/herosContainer/ImageCommandIconKuang(Clone)/ImageCommandIconKuang");
        GameSession.Tap("PlaceArmyArea(Clone)");
    }
}
