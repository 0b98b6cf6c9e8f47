using System;
using Player;
using Xunit;

/// <summary>
/// The heroes' jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// the commanders, the tavern's summons, heroes' level-ups and their sending away, a barracks' defender.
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

    /// <summary>The player logs out and in again: the game hears of the server's state anew.</summary>
    static void LogOutAndIn()
    {
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap("SetCanvas/BtLogOut");
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => UnityEngine.EngineHost.ActiveSceneName == "login", "the login screen");
        GameSession.LogInAgain();
    }

    /// <summary>The gold the talent's test sets aside for the grade's, which gives it back.</summary>
    static uint sGoldAside;

    static NetProto.msg_Captain Captain(uint family)
    {
        return State.Captains.Find(c => c.dataid / 100 == family);
    }

    [Fact]
    public void CommandersAreBoughtAndRecoverByTimeAndByTheirItem()
    {
        const string kPanel = "CaptainShowPanel/";
        GameSession.SelectBuilding("b_castle(Clone)", "Castle");
        GameSession.Tap("GameObjectHandle/ThreeButtonNormalBase/EnterButton");
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "mLivePanel/TextCaptainName \"Frost Dragon\""), "the leading commander");
        Assert.Contains(kPanel + "mLivePanel/TextCaptainExpValue \"0/200\"", PlayerHost.Run("show"));
        // The Ember Dragon, fallen at the city's founding, has recovered by its eight seconds.
        GameSession.FramesUntil(() => Captain(1003).recover_tm == 0, "the Ember Dragon recovered");

        // The Storm Dragon is bought for 100 diamonds.
        uint diamonds = State.Money[(int)SourceType.Diamond];
        PlayerHost.Run("drag " + kPanel + "ImageBg -150 0");
        GameSession.Tap(kPanel + "mNotHavePanel/GoCaptainBuyPath/ButtonBuy");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => Captain(1002) != null, "the Storm Dragon bought");
        Assert.Equal(diamonds - 100, State.Money[(int)SourceType.Diamond]);
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "mLivePanel/TextCaptainName \"Storm Dragon\""), "the Storm Dragon up");

        // The Stone Dragon's hour of recovery is cut short with a dragon tear.
        PlayerHost.Run("drag " + kPanel + "ImageBg -150 0");
        PlayerHost.Run("drag " + kPanel + "ImageBg -150 0");
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "mDeadPanel/TextCaptainName \"Stone Dragon\""), "the fallen Stone Dragon");
        GameSession.Tap(kPanel + "mDeadPanel/ButtonRelive");
        GameSession.FramesUntil(() => Captain(1004).recover_tm == 0, "the Stone Dragon recovered");
        Assert.Equal(0u, State.Items[100004]);
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "mLivePanel/TextCaptainName \"Stone Dragon\""), "the Stone Dragon up");
        GameSession.Tap(kPanel + "BtnClose");

        // Each dragon's new-dragon page showed once, with his first sight: the leading one's shows no more.
        GameSession.Tap("GeneralGetObjsCanvas/MGeneralGetCaptainPanel/goBg");
        GameSession.SelectBuilding("b_castle(Clone)", "Castle");
        GameSession.Tap("GameObjectHandle/ThreeButtonNormalBase/EnterButton");
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "mLivePanel/TextCaptainName \"Frost Dragon\""), "the leading commander again");
        Assert.DoesNotContain("MGeneralGetCaptainPanel", PlayerHost.Run("show"));
        GameSession.Tap(kPanel + "BtnClose");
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
        // Its page, tapped twice while it shrinks away, closes once.
        const string kPage = "GeneralGetObjsCanvas/MGeneralGetHeroPanel/goBg";
        int closes = 0;
        Callback<GetObj> onClose = shown => closes++;
        Messenger.AddListener<GetObj>("OnShowHeroOrCaptainClose", onClose);
        try
        {
            GameSession.FramesUntil(() => GameSession.Shows(kPage + " [tap]"), "the hero's page");
            PlayerHost.Run("frames 40");
            PlayerHost.Run("click " + kPage);
            PlayerHost.Run("click " + kPage);
            PlayerHost.Run("frames 30");
        }
        finally
        {
            Messenger.RemoveListener<GetObj>("OnShowHeroOrCaptainClose", onClose);
        }
        Assert.Equal(1, closes);
        GameSession.FramesUntil(() => GameSession.Shows(kHome + "pubSummons0/TextLeftTime \"Free 0/1\""), "the free summon used");

        // Ten for 250 diamonds.
        uint diamonds = State.Money[(int)SourceType.Diamond];
        GameSession.Tap(kHome + "pubSummons1/goExploreTen");
        GameSession.FramesUntil(() => State.Heroes.Count == heroes + 11, "the ten heroes");
        Assert.Equal(diamonds - 250, State.Money[(int)SourceType.Diamond]);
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

    [Fact]
    public void AHeroLevelsUpFromTheExperiencePoolWhileItLasts()
    {
        const string kArcher = "HerosListBasePanel/ListContainer/HeroListItem10010101";
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/BtnUpLevel");
        GameSession.FramesUntil(() => GameSession.Shows(kArcher + "/TextExpValue \"0/200\""), "the archer's level-up price");
        // The first tap chooses the hero, the second levels it up: 200 of the pool's 300.
        GameSession.Tap(kArcher);
        GameSession.Tap(kArcher);
        GameSession.FramesUntil(() => State.Heroes[0].DataId == 10010102, "the archer at level 2");
        Assert.Equal(100u, State.Money[(int)SourceType.Hero_EXP]);
        GameSession.FramesUntil(() => GameSession.Shows(kArcher + "/TextHeroLevel \"Lv.2/10\""), "the new level shown");

        // Level 3 costs 300: the game says the experience is short and nothing changes.
        GameSession.Tap(kArcher);
        GameSession.FramesUntil(() => GameSession.Shows("/txt \"Not enough hero experience.\""), "the refusal");
        Assert.Equal(10010102, State.Heroes[0].DataId);

        // A summoned hero, of the first grade, takes the pool's last 100 to his level 2.
        int summoned = State.Heroes.Find(h => h.DataId % 10000 == 1).DataId;
        string row = "HerosListBasePanel/ListContainer/HeroListItem" + summoned;
        GameSession.FramesUntil(() => GameSession.Shows(row + "/TextExpValue \"0/100\""), "the summoned hero's price");
        Assert.Contains(row + "/TextHeroGrade \"White\"", PlayerHost.Run("show"));
        GameSession.Tap(row);
        GameSession.Tap(row);
        GameSession.FramesUntil(() => State.Heroes.Exists(h => h.DataId == summoned + 1), "the summoned hero at level 2");
        Assert.Equal(0u, State.Money[(int)SourceType.Hero_EXP]);
        GameSession.Tap("HerosListBasePanel/CloseBtn");
    }

    [Fact]
    public void AHerosMissingSoldiersAreTrainedAtOnce()
    {
        const string kPage = "HerosListBasePanel/MHeroInformationTopPanel/";
        // At level 2 the archer leads 12 soldiers; he has 10.
        PlayerState.Hero archer = State.Heroes.Find(h => h.DataId == 10010102);
        uint gold = State.Money[PlayerState.kGold];
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem10010102");
        GameSession.Tap(kPage + "ButtonSoldierAttribute");
        GameSession.FramesUntil(() => GameSession.Shows(kPage + "TextCarrySoldierCount \"10/12\""), "the soldiers missing");
        Assert.Contains(kPage + "ContainerTroopsQuantity/TextTrangningCostValue \"4\"", PlayerHost.Run("show"));
        GameSession.Tap(kPage + "ContainerTroopsQuantity/ButtonSoldierSpeedTraning");
        GameSession.FramesUntil(() => GameSession.Shows(kPage + "TextCarrySoldierCount \"12/12\""), "the soldiers trained");
        // None missing: the training's cost and button are gone.
        Assert.DoesNotContain(kPage + "ContainerTroopsQuantity", PlayerHost.Run("show"));
        Assert.Equal(12u, archer.SoldierCount);
        Assert.Equal(gold - 4, State.Money[PlayerState.kGold]);
        GameSession.Tap(kPage + "BtClose");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
    }

    [Fact]
    public void AHeroSentAwayLeavesItsSkillStones()
    {
        const string kMage = "HerosListBasePanel/ListContainer/HeroListItem10030101";
        int heroes = State.Heroes.Count;
        uint stones;
        State.Items.TryGetValue(100005, out stones);
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/BtnRepatriate");
        GameSession.Tap(kMage);
        GameSession.Tap("HerosListBasePanel/MHeroRepatriatePanel/ButtonOk");
        // The server's thread removes the hero before it gives the stones.
        GameSession.FramesUntil(() => State.Heroes.Count == heroes - 1 && State.Held(100005) == stones + 2, "the mage gone and his stones");
        Assert.DoesNotContain(State.Heroes, h => h.DataId == 10030101);
        GameSession.CloseRewards();
        GameSession.FramesUntil(() => !GameSession.Shows(kMage), "the mage gone from the list");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
    }

    [Fact]
    public void AHeroTakesTheBarracksOneDefenderSlot()
    {
        GameSession.SelectBuilding("b_barracks(Clone)", "Barracks");
        GameSession.Tap("GameObjectHandle/ThreeButtonNormal/EnterButton");
        // A level 1 barracks holds one defender; the next slot opens at level 2.
        GameSession.FramesUntil(() => GameSession.Shows("BarracksCanvas/1/ImageLock/TextUnlockPromt \"Opens at barracks level 2\""), "the barracks' slots");
        GameSession.Tap("BarracksCanvas/ListContainer/BarracksHeroListItem(Clone)10020101");
        PlayerState.Hero knight = State.Heroes.Find(h => h.DataId == 10020101);
        GameSession.FramesUntil(() => knight.DefenceBarrackId == State.Buildings.Find(b => b.DataId / 100 == 501).Id, "the knight defending");
        GameSession.FramesUntil(() => GameSession.Shows("BarracksCanvas/0/ImageHeroBG/BrkHeroNameTxt \"Knight\""), "the knight in the slot");
        // Tapped in his slot, he is taken back and the slot is free.
        GameSession.Tap("BarracksCanvas/0");
        GameSession.FramesUntil(() => knight.DefenceBarrackId == 100000, "the knight taken back");
        GameSession.FramesUntil(() => !GameSession.Shows("BarracksCanvas/0/ImageHeroBG"), "the slot free");
        GameSession.Tap("BarracksCanvas/CloseBtn");
    }

    [Fact]
    public void AHeroChosenForTheSquadFights()
    {
        GameSession.Tap("MainCanvas/SquadButton");
        string overview = "UISquadCanvas/ShowNowSettingPnl/";
        GameSession.FramesUntil(() => GameSession.Shows(overview + "TextComanderName \"Frost Dragon\""), "the squad");
        // The levelled-up warrior leads more soldiers now; the missing ones are filled for gold.
        PlayerState.Hero warrior = State.Heroes.Find(h => h.DataId / 10000 == 1001);
        GameSession.Tap(overview + "BtOneKeySupplySoldier");
        GameSession.FramesUntil(() => GameSession.Shows(overview + "SupplySoldierNeedGoldCount \"0\""), "the soldiers filled");
        Assert.True(warrior.SoldierCount > 10);

        int fighting = State.Heroes.FindAll(h => h.InBattle).Count;
        // The first free place takes a hero from the list.
        GameSession.Tap(overview + "herosContainer/UIHeroDesplayItemForSquadBase(Clone)#" + (fighting + 1));
        PlayerState.Hero hero = State.Heroes.Find(h => !h.InBattle);
        GameSession.Tap("UISquadCanvas/UIBattleHerosListPanel/Container/heroListItem" + hero.DataId);
        GameSession.FramesUntil(() => GameSession.Shows("UISquadCanvas/UIBattleHerosListPanel/TextHeroLimit \"" + (fighting + 1) + "/4\""), "the hero chosen");
        GameSession.Tap("UISquadCanvas/UIBattleHerosListPanel/BtnSure");
        GameSession.FramesUntil(() => hero.InBattle, "the hero fighting");
        GameSession.FramesUntil(() => GameSession.Shows(overview + "herosContainer/UIHeroDesplayItemForSquadBase(Clone)#" + (fighting + 1) + "/TextHeroLevel"), "the hero in the squad");

        // The bought Storm Dragon leads instead.
        GameSession.Tap(overview + "ImageComamderIcon");
        GameSession.TapEntry("UISquadCanvas/UIBattleCommandersListPanel/Container/", "/CommanderNameTxt", "Storm Dragon");
        GameSession.Tap("UISquadCanvas/UIBattleCommandersListPanel/BtnSure");
        GameSession.FramesUntil(() => GameSession.Shows(overview + "TextComanderName \"Storm Dragon\""), "the new leader");
        Assert.Equal(1u, State.Captains.Find(c => c.dataid / 100 == 1002).state);

        // The war horn is carried in the amulet's place.
        GameSession.Tap(overview + "Treasure0");
        GameSession.TapEntry("UISquadCanvas/UIBattbleTreasureListPanel/Container/", "/TextTreasureName", "Amulet");
        GameSession.TapEntry("UISquadCanvas/UIBattbleTreasureListPanel/Container/", "/TextTreasureName", "War Horn");
        GameSession.Tap("UISquadCanvas/UIBattbleTreasureListPanel/BtnSure");
        GameSession.FramesUntil(() => State.EquippedTreasures.Count == 1 && State.Treasures[State.EquippedTreasures[0]] / 10000 == 2, "the horn carried");
        GameSession.Tap(overview + "BtnClose");
    }

    [Fact]
    public void AHerosTalentLevelsUpWithASkillStone()
    {
        const string kSure = "HerosListBasePanel/MHeroInformationTopPanel/MHeroUpSkillSurePanel/";
        PlayerState.Hero archer = State.Heroes.Find(h => h.DataId / 100 == 100101);
        // The talent's reply leaves the game 300 gold, short of the veteran's grade next, and 21 diamonds more to pay
        // the rest.
        sGoldAside = State.Money[PlayerState.kGold] - 1300;
        State.Money[PlayerState.kGold] = 1300;
        State.Money[PlayerState.kDiamond] += 21;
        uint stones = State.Items[100005];
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem" + archer.DataId);
        GameSession.FramesUntil(() => GameSession.Shows("HerosListBasePanel/MHeroInformationTopPanel/TextTalentLevel \"Lv.1/3\""), "the archer's page");
        GameSession.Tap("HerosListBasePanel/MHeroInformationTopPanel/ButtonTalentUplevel");
        GameSession.Tap(kSure + "ButtonAdd");
        // The stone's skill degree meets the second level's: a sure level-up for 1000 gold.
        GameSession.Tap(kSure + "Container/UpSkillStoneItem(Clone)");
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "TextTalentSuccessRate \"100%\""), "the stone chosen");
        GameSession.Tap(kSure + "ButtonOk");
        GameSession.FramesUntil(() => archer.SkillLevel == 2, "the talent at level 2");
        Assert.Equal(300u, State.Money[PlayerState.kGold]);
        Assert.Equal(stones - 1, State.Items[100005]);
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "TextTalentNowLevel \"Lv.2\""), "the new level shown");
        GameSession.Tap(kSure + "ButtonCancel");
        GameSession.Tap("HerosListBasePanel/MHeroInformationTopPanel/BtClose");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
    }

    [Fact]
    public void AVeteranRisesAGradeForGoldAndDiamondsForTheGoldShort()
    {
        const string kVeteran = "HerosListBasePanel/ListContainer/HeroListItem10020110";
        PlayerState.Hero knight = State.Heroes.Find(h => h.DataId == 10020110);
        uint diamonds = State.Money[PlayerState.kDiamond];
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/BtnUpGrade");
        // Only a hero at his top level with his talent at its top is listed.
        GameSession.FramesUntil(() => GameSession.Shows(kVeteran + "/TextHeroTalentLevel \"3/3\""), "the veteran listed");
        Assert.DoesNotContain("HeroListItem10010102", PlayerHost.Run("show"));
        GameSession.Tap(kVeteran);
        GameSession.FramesUntil(() => GameSession.Shows("HerosListBasePanel/MHeroUpgradeSurePanel/UpgradeCostContainer/HeroUpGradeNeedSourcePrefab(Clone)/TextNeedCountPerAll"), "the grade's price");
        GameSession.Tap("HerosListBasePanel/MHeroUpgradeSurePanel/ButtonOk");
        // The grade's 500 gold are 200 beyond the 300 held: 21 diamonds pay them.
        GameSession.FramesUntil(() => GameSession.Shows("MessageBoxSelectAddIconCanvas(Clone)/ContextText \"Pay with diamonds?\""), "the diamonds asked");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => knight.DataId == 10020210, "the knight a grade up");
        Assert.Equal(0u, State.Money[PlayerState.kGold]);
        Assert.Equal(diamonds - 21, State.Money[PlayerState.kDiamond]);
        GameSession.Tap("HerosListBasePanel/BtnHero");
        GameSession.FramesUntil(() => GameSession.Shows("HerosListBasePanel/ListContainer/HeroListItem10020210/TextHeroGrade \"Blue\""), "the new grade shown");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
        // The gold set aside is back in the server's state; the game hears of it at its next login.
        State.Money[PlayerState.kGold] += sGoldAside;
    }

    [Fact]
    public void ATalentLevelShortOfGoldTakesDiamondsForTheRestOnceAccepted()
    {
        const string kSure = "HerosListBasePanel/MHeroInformationTopPanel/MHeroUpSkillSurePanel/";
        const string kBox = "MessageBoxResourcesCanvas(Clone)/";
        PlayerState.Hero archer = State.Heroes.Find(h => h.DataId / 100 == 100101);
        // 1000 gold, short of the third level's 2000, and the 101 diamonds that pay the rest, which the game hears of
        // at a new login.
        uint goldAside = State.Money[PlayerState.kGold];
        State.Money[PlayerState.kGold] = 1000;
        State.Money[PlayerState.kDiamond] += 101;
        uint diamonds = State.Money[PlayerState.kDiamond];
        LogOutAndIn();
        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem" + archer.DataId);
        GameSession.Tap("HerosListBasePanel/MHeroInformationTopPanel/ButtonTalentUplevel");
        GameSession.Tap(kSure + "ButtonAdd");
        GameSession.Tap(kSure + "Container/UpSkillStoneItem(Clone)");
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "TextTalentSuccessRate \"100%\""), "the stone chosen");

        // Refused, nothing is paid and the level waits.
        GameSession.Tap(kSure + "ButtonOk");
        GameSession.FramesUntil(() => GameSession.Shows(kBox + "TextShort \"Gold x1000\""), "the gold short");
        Assert.Contains(kBox + "TextDiamond \"101\"", PlayerHost.Run("show"));
        GameSession.Tap(kBox + "btnCancel");
        PlayerHost.Run("frames 30");
        Assert.Equal(2u, archer.SkillLevel);
        Assert.Equal(1000u, State.Money[PlayerState.kGold]);
        Assert.Equal(diamonds, State.Money[PlayerState.kDiamond]);

        // Accepted, the gold and the diamonds are paid and the talent rises.
        GameSession.Tap(kSure + "ButtonOk");
        GameSession.Tap(kBox + "btnOK");
        GameSession.FramesUntil(() => archer.SkillLevel == 3, "the talent at level 3");
        Assert.Equal(0u, State.Money[PlayerState.kGold]);
        Assert.Equal(diamonds - 101, State.Money[PlayerState.kDiamond]);
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "TextTalentNowLevel \"Lv.3\""), "the new level shown");
        GameSession.Tap(kSure + "ButtonCancel");
        GameSession.Tap("HerosListBasePanel/MHeroInformationTopPanel/BtClose");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
        State.Money[PlayerState.kGold] += goldAside;
    }

    [Fact]
    public void AFirstGradeHeroRisesAGradeForASkillStoneAndASecondOfHim()
    {
        const string kSure = "HerosListBasePanel/MHeroUpgradeSurePanel/";
        // Two tavern-drawn archers at level 10 with their talent at its top, and a skill stone; the game hears of them
        // (and of the gold set aside) at its next login.
        State.AddHero(10010010, 10, false).SkillLevel = 3;
        State.AddHero(10010010, 10, false).SkillLevel = 3;
        State.Items[100005] = 1;
        LogOutAndIn();

        GameSession.Tap("MainCanvas/HeroButton");
        GameSession.Tap("HerosListBasePanel/BtnUpGrade");
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem10010010");
        // The grade takes the stone and the other archer, and 100 gold.
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "UpgradeCostContainer/HeroUpGradeNeedHeroPrefab(Clone)/TextNeedCountPerAll \"1/1\""), "the grade's hero");
        Assert.Contains(kSure + "UpgradeCostContainer/HeroUpGradeNeedItemPrefab(Clone)/TextNeedCountPerAll \"1/1\"", PlayerHost.Run("show"));
        uint gold = State.Money[PlayerState.kGold];
        GameSession.Tap(kSure + "ButtonOk");
        GameSession.FramesUntil(() => State.Heroes.Exists(h => h.DataId == 10010110), "the archer a grade up");
        Assert.DoesNotContain(State.Heroes, h => h.DataId == 10010010);
        Assert.Equal(0u, State.Held(100005));
        Assert.Equal(gold - 100, State.Money[PlayerState.kGold]);
        GameSession.Tap("HerosListBasePanel/MHeroUpgradeSuccessPanel/ButtonSure");

        // The knight graded before opens his next grade's page, which reads the grade after it.
        GameSession.Tap("HerosListBasePanel/ListContainer/HeroListItem10020210");
        GameSession.FramesUntil(() => GameSession.Shows(kSure + "UpgradeCostContainer/HeroUpGradeNeedSourcePrefab(Clone)/TextNeedCountPerAll"), "the knight's next grade");
        Assert.DoesNotContain("HeroListItem10010010", PlayerHost.Run("show"));
        GameSession.Tap(kSure + "ButtonCancel");
        GameSession.Tap("HerosListBasePanel/CloseBtn");
    }
}
