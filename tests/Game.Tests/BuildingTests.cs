using System;
using Common.Base;
using Player;
using Xunit;

/// <summary>
/// The city's building jobs in the shared game, by a player's taps on the buildings and their buttons, against the
/// server stand-in's state: build, upgrade (the builder queue busy, then the new level), speed up, cancel, remove an
/// obstacle, move, an upgrade that can't be paid, and the resource nodes' level-ups from the interior hall.
/// </summary>
[Collection("Game 2: city")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class BuildingTests
{
    /// <summary>
    /// Prefix of the tip panel shown over a selected building; the button paths in the tests are
    /// appended to it.
    /// </summary>
    const string kTips = "GameObjectHandle/";
    const string kUpgradePage = "BuildingUpgradesCanvas/BuildingUpgradesPanel/";
    /// <summary>
    /// The first queue row in the top bar: its mTimeText shows while the builder is busy, its
    /// mFreeLabel when it is idle.
    /// </summary>
    const string kBuilderQueue = "MainCanvas/TopBar/MainQueueGrid/MainQueueItem(Clone)/";

    public BuildingTests()
    {
        // xUnit makes a new instance for each test, so the city is entered again before every one
        // of them.
        GameSession.EnterCity();
    }

    /// <summary>
    /// Read fresh on each use, so a FramesUntil lambda sees state changes that arrive while frames
    /// run.
    /// </summary>
    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    /// <summary>
    /// The kind is the DataId without its last two digits, which hold the level: 60501 / 100 = 605,
    /// the academy at level 1, and 20102 is the tower (201) at level 2. Gives the first match, or
    /// null when none is left, as after the tree is removed.
    /// </summary>
    static PlayerState.Building Find(int kind)
    {
        return State.Buildings.Find(b => b.DataId / 100 == kind);
    }

    /// <summary>
    /// Money is indexed by the SourceType's integer value.
    /// </summary>
    static uint Money(SourceType type)
    {
        return State.Money[(int)type];
    }

    /// <summary>Taps the building until its tip panel shows the button (a tap on the selected one unselects it).</summary>
    static void Select(string building, string button)
    {
        // At most three taps, each followed by 5 frames, stopping as soon as the button is shown
        // tappable; the assert below fails the test if three taps were not enough.
        for (int i = 0; i < 3 && !GameSession.Shows(kTips + button + " [tap]"); i++)
        {
            GameSession.Tap(building);
            PlayerHost.Run("frames 5");
        }
        Assert.Contains(kTips + button + " [tap]", PlayerHost.Run("show"));
    }

    /// <summary>
    /// Pays by time on the upgrade page and returns at once; callers wait for LevelUpTime or handle
    /// a message box that follows.
    /// </summary>
    static void StartUpgrade(string building, string levelUpButton)
    {
        Select(building, levelUpButton);
        GameSession.Tap(kTips + levelUpButton);
        GameSession.Tap(kUpgradePage + "BtUpgradeTime");
    }

    [Fact]
    public void ABuildingChosenFromTheListIsBuiltAndPaid()
    {
        // The academy is expected to cost exactly 400 gold from this snapshot.
        uint gold = Money(SourceType.Gold);
        GameSession.Tap("MainCanvas/BuildButton");
        GameSession.Tap("BuildingUpgradesCanvas/ListContainerPanel/Grid/Academy");
        GameSession.Tap(kTips + "CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/CreateBuildingConfirmOkBtn");

        // The new building appears in the server state first; the top bar and the city object
        // catch up over later frames.
        GameSession.FramesUntil(() => Find(605) != null, "the new academy");
        Assert.Equal(gold - 400, Money(SourceType.Gold));
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextGoldCount \"" + (gold - 400) + "\""), "the gold paid");
        GameSession.FramesUntil(() => GameSession.Shows("b_academy(Clone) [tap]"), "the academy");
        // Built by time: the client asks for the completion when its 5 seconds are up.
        GameSession.FramesUntil(() => Find(605).LevelUpTime == 0, "the academy built");
        Assert.Equal(60501, Find(605).DataId);
    }

    [Fact]
    public void ABuildingPastItsCountIsRefusedFromTheList()
    {
        // The list shows the barracks at its limit of 1 built, so choosing it must not add a
        // building or open the confirm canvas.
        int count = State.Buildings.Count;
        GameSession.Tap("MainCanvas/BuildButton");
        Assert.Contains("Grid/Barracks/AlreadyCreateNum \"1/1\"", PlayerHost.Run("show"));
        GameSession.Tap("BuildingUpgradesCanvas/ListContainerPanel/Grid/Barracks");

        GameSession.FramesUntil(() => GameSession.Shows("AlertCanvas/AlertTemplate(Clone)/txt \"No more of this building can be built\""), "the refusal");
        Assert.Equal(count, State.Buildings.Count);
        Assert.False(Common.Base.Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen());
        // The player takes a tower instead and thinks better of it: nothing is built, and the city is back.
        GameSession.Tap("BuildingUpgradesCanvas/ListContainerPanel/DefenseGrid/Tower");
        GameSession.Tap(kTips + "CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/BtnCancel");
        // The player name in the top bar shows again only once the list has closed.
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/playerName"), "the city");
        Assert.Equal(count, State.Buildings.Count);
    }

    [Fact]
    public void ABuildingsInfoPageShowsItsAttributesAndTheBuildingPanelCloses()
    {
        // Rows are numbered from 0: Attributes0 to Attributes4 hold the tower's five attributes.
        const string kInfo = "BuildingUpgradesCanvas/BuildingNamePanel/";
        Select("b_tower(Clone)", "TwoButtonNormalLU/InfoButton");
        GameSession.Tap(kTips + "TwoButtonNormalLU/InfoButton");
        GameSession.FramesUntil(() => GameSession.Shows(kInfo + "Attributes0/AttributeNames0 \"Life\""), "the tower's page");
        string page = PlayerHost.Run("show");
        Assert.Contains(kInfo + "Attributes3/AttributeValues3 \"100\"", page);
        // The tower has five attributes: the sixth row stays hidden.
        Assert.DoesNotContain(kInfo + "Attributes5", page);
        // The page's own close closes it.
        GameSession.Tap(kInfo + "CloseUIBtn");
        GameSession.FramesUntil(() => !GameSession.Shows(kInfo), "the page closed");
        // The list, which hides the main canvas, closes too and brings it back.
        GameSession.Tap("MainCanvas/BuildButton");
        // Waits for the bare path to be gone, not just its tappable form, so the main canvas is
        // really hidden.
        GameSession.FramesUntil(() => !GameSession.Shows("MainCanvas/BuildButton"), "the main canvas hidden");
        GameSession.Tap("BuildingUpgradesCanvas/BtClose");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/BuildButton [tap]"), "the main canvas back");
        Assert.DoesNotContain("BuildingUpgradesCanvas/", PlayerHost.Run("show"));
    }

    [Fact]
    public void AnUpgradeKeepsTheBuilderBusyUntilItsTimeIsUp()
    {
        // The tower's upgrade is expected to take 500 gold from this snapshot.
        uint gold = Money(SourceType.Gold);
        StartUpgrade("b_tower(Clone)", "TwoButtonNormalLU/LevelUPButton");

        GameSession.FramesUntil(() => Find(201).LevelUpTime > 0, "the tower's upgrade");
        Assert.Equal(gold - 500, Money(SourceType.Gold));
        GameSession.FramesUntil(() => GameSession.Shows(kBuilderQueue + "mTimeText"), "the builder busy");

        // 20102 means the tower at level 2, reached once the upgrade time has run out without any
        // speed-up.
        GameSession.FramesUntil(() => Find(201).DataId == 20102, "the tower at level 2");
        GameSession.FramesUntil(() => GameSession.Shows(kBuilderQueue + "mFreeLabel \"Builder idle\""), "the builder idle");
        Select("b_tower(Clone)", "TwoButtonNormalLU/LevelUPButton");
        Assert.Contains(kTips + "NamePanel \"Lv.2\"", PlayerHost.Run("show"));

        // Level 3 needs the castle at level 2: the limit page shows, without the upgrade page of level 2.
        GameSession.Tap(kTips + "TwoButtonNormalLU/LevelUPButton");
        GameSession.FramesUntil(() => GameSession.Shows("BuildingUpgradesCanvas/BuildingUpgradesLimitPanel/NeedBaseLevelText \"2\""), "the limit page");
        Assert.DoesNotContain(kUpgradePage, PlayerHost.Run("show"));
        GameSession.Tap("BuildingUpgradesCanvas/BuildingUpgradesLimitPanel/BtnClose");
    }

    [Fact]
    public void ASpeedUpFinishesTheUpgradeForDiamonds()
    {
        // The upgrade must be running, in the state and in the queue row, before the hall's tip
        // panel offers SpeedUpButton.
        StartUpgrade("b_hall(Clone)", "ThreeButtonNormal/LevelUPButton");
        GameSession.FramesUntil(() => Find(601).LevelUpTime > 0 && GameSession.Shows(kBuilderQueue + "mTimeText"), "the hall's upgrade");
        // Snapshotted only after the upgrade has started, so the difference below is the speed-up
        // alone.
        uint diamonds = Money(SourceType.Diamond);

        Select("b_hall(Clone)", "FourButtonLevelUP/SpeedUpButton");
        GameSession.Tap(kTips + "FourButtonLevelUP/SpeedUpButton");

        GameSession.FramesUntil(() => Find(601).DataId == 60102, "the hall at level 2");
        // Ten minutes less a moment: 600 s at 60 s a diamond, plus one.
        Assert.Equal(diamonds - 11, Money(SourceType.Diamond));
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextDiamondCount \"" + (diamonds - 11) + "\""), "the diamonds paid");
    }

    [Fact]
    public void ACancelledUpgradeGivesBackHalfItsCost()
    {
        StartUpgrade("b_smithy(Clone)", "ThreeButtonNormal/LevelUPButton");
        GameSession.FramesUntil(() => Find(602).LevelUpTime > 0 && GameSession.Shows(kBuilderQueue + "mTimeText"), "the smithy's upgrade");
        // Taken after the upgrade was paid, so the +500 checked below is the refund alone.
        uint stone = Money(SourceType.Stone);

        Select("b_smithy(Clone)", "FourButtonLevelUP/CancelButton");
        GameSession.Tap(kTips + "FourButtonLevelUP/CancelButton");
        // Cancelling asks for confirmation first; the request goes ahead only after the box's OK.
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");

        GameSession.FramesUntil(() => Find(602).LevelUpTime == 0, "the upgrade stopped");
        Assert.Equal(60201, Find(602).DataId);
        Assert.Equal(stone + 500, Money(SourceType.Stone));
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextStoneCount \"" + (stone + 500) + "\""), "the stone back");
    }

    [Fact]
    public void ARemovedTreeCostsGoldAndGivesWood()
    {
        // Removing the tree should take 200 gold and give 100 wood.
        uint gold = Money(SourceType.Gold);
        uint wood = Money(SourceType.Wood);
        Select("b_tree(Clone)", "OneButtonDel/RemoveButton");
        GameSession.Tap(kTips + "OneButtonDel/RemoveButton");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");

        GameSession.FramesUntil(() => Find(901) == null, "the tree removed");
        Assert.Equal(gold - 200, Money(SourceType.Gold));
        Assert.Equal(wood + 100, Money(SourceType.Wood));
        GameSession.FramesUntil(() => !GameSession.Shows("b_tree(Clone)"), "the tree gone from the city");
    }

    [Fact]
    public void ADraggedBuildingStaysWhereItIsPut()
    {
        int x = Find(501).PosX;
        // Selecting it first makes the barracks the selected building that the drag command then
        // moves.
        Select("b_barracks(Clone)", "ThreeButtonNormal/LevelUPButton");
        PlayerHost.Run("drag b_barracks(Clone) -40 0");
        GameSession.FramesUntil(() => Find(501).PosX != x, "the barracks moved");
        // A drag of -40 on x is expected to move the barracks exactly three grid units toward
        // lower x.
        Assert.Equal(x - 3, Find(501).PosX);
    }

    [Fact]
    public void AnUpgradeBeyondTheMoneyIsRefusedAndNothingChanges()
    {
        // The whole money array as one string, so a change to any resource fails the check at the
        // end.
        string money = string.Join(",", State.Money);
        StartUpgrade("b_barracks(Clone)", "ThreeButtonNormal/LevelUPButton");
        // 80000 gold: the rest in diamonds is more than the player has.
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => GameSession.Shows("MessageBoxSelectCanvas(Clone)/ContextText \"Not enough diamonds. Buy some?\""), "the refusal");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnCancel");

        // A fixed wait, since nothing is meant to change; 30 frames were not needed to prove it.
        PlayerHost.Run("frames 10");
        // LevelUpTime is an unsigned long, hence 0UL.
        Assert.Equal(0UL, Find(501).LevelUpTime);
        Assert.Equal(50101, Find(501).DataId);
        Assert.Equal(money, string.Join(",", State.Money));
        // The upgrade page stays open after the refusal and is closed here so the next test starts
        // from the city.
        GameSession.Tap(kUpgradePage + "BtnClose");
    }

    [Fact]
    public void ResourceNodesLevelUpByTimeAndForDiamonds()
    {
        const string kPanel = "UIBuildingScience/";
        // Building the first gold mine is expected to cost 1000 gold.
        uint gold = Money(SourceType.Gold);
        GameSession.SelectBuilding("b_interior(Clone)", "Interior Hall");
        GameSession.Tap(kTips + "ThreeButtonNormal/EnterButton");
        // The first node is chosen: the hills' gold mine, not built yet; its level-up takes 5 seconds.
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "SelectInfosContainer/TextSelectRsBuildingName \"Gold Mine of the Hills\""), "the resource panel");
        GameSession.Tap(kPanel + "SelectInfosContainer/ButtonSelectRsBuildingUpLevelTime");
        // ResPoints[0] is the hills' gold mine; dataid 10101 is its level 1.
        GameSession.FramesUntil(() => State.ResPoints[0].dataid == 10101, "the gold mine at level 1");
        Assert.Equal(gold - 1000, Money(SourceType.Gold));
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "SelectInfosContainer/TextSelectRsBuildingNowLevel \"Lv.1\""), "the new level shown");

        // The lumber camp's ten minutes are cut short from the queue's row.
        GameSession.Tap(kPanel + "Tabs/BtCreateWood");
        GameSession.Tap(kPanel + "SelectInfosContainer/ButtonSelectRsBuildingUpLevelTime");
        GameSession.Tap(kPanel + "UpLevelLineContainer/ButtonUpLevelLineSpeedUp");
        // Snapshotted before the speed-up is confirmed, so the 11 checked below is its price
        // alone.
        uint diamonds = Money(SourceType.Diamond);
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => State.ResPoints[1].dataid == 20101, "the lumber camp at level 1");
        Assert.Equal(diamonds - 11, Money(SourceType.Diamond));
        // Tapping the tab again reloads the panel, which then shows the new production.
        GameSession.Tap(kPanel + "Tabs/BtCreateWood");
        GameSession.FramesUntil(() => GameSession.Shows(kPanel + "ResValuePanel/TextTotalProductValue \"600/h\""), "the wood's production");

        // A gold mine's level 2 takes the hall level of its level 1 row, which the hall has.
        GameSession.Tap(kPanel + "Tabs/BtCreateGold");
        GameSession.Tap(kPanel + "SelectInfosContainer/ButtonSelectRsBuildingUpLevelTime");
        // Checked with Exists because the level-2 upgrade is known only by its dataid and running
        // timer, not by its place in the list.
        GameSession.FramesUntil(() => State.ResPoints.Exists(n => n.dataid == 10101 && n.levelTM > 0), "a gold mine's level 2 begun");
        GameSession.Tap(kPanel + "ButtonClose");
    }
}
