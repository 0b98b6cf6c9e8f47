using System;
using Player;
using Xunit;

/// <summary>
/// The treasures' jobs in the shared game, by a player's taps from the main city, against the server stand-in's
/// state: the treasure list of the academy (built by the city's building job), the warehouse's items, and the
/// smithy's traps and totems.
/// </summary>
[Collection("Game 7: treasures")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class TreasureTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts by entering the main city
    /// before its first tap.
    /// </summary>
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
        // The limit text reads the server's treasure count over 1, so one equipped treasure should
        // show "1/1".
        Assert.Contains("UITreasureList/LimitValueTxt \"" + GameSession.Server.State.Treasures.Count + "/1\"", PlayerHost.Run("show"));
        GameSession.Tap("UITreasureList/CloseBtn");
    }

    [Fact]
    public void TheBagSellsComposesAndUsesItems()
    {
        PlayerState state = GameSession.Server.State;
        // The starting gold and item counts are captured before any tap, so the later checks can
        // compare against them.
        uint gold = state.Money[PlayerState.kGold];
        uint speedUps = state.Items[10001];
        uint chests = state.Items[10002];
        GameSession.Tap("MainCanvas/BagButton");
        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem10001");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonSellItem");
        // The count stops at what the bag holds.
        for (int i = 0; i < speedUps; i++)
            GameSession.Tap("UIWarehouseList/SailingItemsCanvas/ButtonPlus");
        // The input reads chosen/held, so with 3 speed-ups it should show "3/3".
        Assert.Contains("UIWarehouseList/SailingItemsCanvas/TextInputNum \"" + speedUps + "/" + speedUps + "\"", PlayerHost.Run("show"));
        GameSession.Tap("UIWarehouseList/SailingItemsCanvas/goOkBtn");
        GameSession.FramesUntil(() => state.Items[10001] == 0, "the speed-ups sold");
        // Each speed-up sells for 20 gold, so selling 3 should add 60.
        Assert.Equal(gold + speedUps * 20, state.Money[PlayerState.kGold]);

        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem100021");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonComposeItem");
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonOk");
        // Composing uses up shards, and 2 should be left over in the bag.
        GameSession.FramesUntil(() => state.Items[100021] == 2, "the shards composed");
        // The reward display is closed first so the next tap reaches the compose panel.
        GameSession.CloseRewards();
        // Two shards are too few for another chest.
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonOk");
        GameSession.FramesUntil(() => GameSession.Shows("\"Not enough pieces to compose.\""), "the refusal");
        // The refused compose must leave the shard count unchanged.
        Assert.Equal(2u, state.Items[100021]);
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonCancel");

        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem10002");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonUseItem");
        GameSession.FramesUntil(() => GameSession.Shows("UIWarehouseList/GetingItem/GettingSourcesRoot/ItemsGetting(Clone)/TextItemNum \"2\""), "the chest's speed-ups");
        GameSession.Tap("UIWarehouseList/GetingItem/SureBtn");
        // Every speed-up was sold earlier, so the 2 now in the bag can only have come from the
        // chest.
        GameSession.FramesUntil(() => GameSession.Shows("UIWarehouseList/ListContainer/WarehouseListItem10001/TextItemCount \"2\""), "the speed-ups in the bag");
        // The starting chest count plus the one composed, minus the one used, gives the starting
        // count again.
        Assert.Equal(chests, state.Items[10002]);
        GameSession.Tap("UIWarehouseList/CloseBtn");
        // After closing, the top bar must show the gold the server now holds, including the sale.
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextGoldCount \"" + state.Money[PlayerState.kGold] + "\""), "the gold");
    }

    /// <summary>
    /// Path prefixes for the smithy's list of traps and totems and for its upgrade page.
    /// </summary>
    const string kTrapList = "UITechupgradeCanvas/mTrapListPanel/mGrid/";
    const string kTrapPage = "UITechupgradeCanvas/mStrengthenPanel/mUplevelPanel/";

    /// <summary>
    /// Opens the smithy from the city; each visit closes the smithy canvas, so this step is needed
    /// again before every new visit.
    /// </summary>
    static void OpenSmithy()
    {
        GameSession.SelectBuilding("b_smithy(Clone)", "Smithy");
        GameSession.Tap("GameObjectHandle/ThreeButtonNormal/EnterButton");
    }

    [Fact]
    public void TheSmithyLevelsUpTrapsAndTotems()
    {
        PlayerState state = GameSession.Server.State;
        // The assertions read these entries after the server has changed them, so they must be the
        // same entries held in the state list.
        NetProto.msg_TrapTotem trap = state.TrapTotems.Find(t => t.id == 101);
        NetProto.msg_TrapTotem totem = state.TrapTotems.Find(t => t.id == 102);
        uint gold = state.Money[PlayerState.kGold];
        OpenSmithy();
        GameSession.TapEntry(kTrapList, "/mName", "Spike Trap");
        GameSession.Tap(kTrapPage + "mUpLevelBtn");
        // The level rises when the row's five seconds are up.
        GameSession.FramesUntil(() => GameSession.Shows(kTrapPage + "mItemLevelText \"Lv.2\""), "the trap at level 2");
        Assert.Equal(10010200u, trap.data_id);
        // The first level-up costs 1000 gold.
        Assert.Equal(gold - 1000, state.Money[PlayerState.kGold]);
        // The next level's 200000 gold are beyond the diamonds too.
        GameSession.Tap(kTrapPage + "mUpLevelBtn");
        // The message box's OK only leads to the diamond refusal. It does not start a level-up.
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => GameSession.Shows("\"Not enough diamonds. Buy some?\""), "the refusal");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnCancel");
        Assert.Equal(10010200u, trap.data_id);
        // A zero lvup_tm together with an unchanged data_id shows that no level-up began.
        Assert.Equal(0ul, trap.lvup_tm);
        GameSession.Tap("UITechupgradeCanvas/mCloseBtn");

        // The heroes' summons spent the diamonds; the server's state grants the totem's ten.
        state.Money[PlayerState.kDiamond] += 10;
        // The diamond count is captured after the grant, so paying for the speed-up should bring
        // it back down by 10.
        uint diamonds = state.Money[PlayerState.kDiamond];
        OpenSmithy();
        GameSession.TapEntry(kTrapList, "/mName", "War Totem");
        GameSession.Tap(kTrapPage + "mUpLevelBtn");
        // During its minute, the same button finishes it for the row's diamonds.
        GameSession.FramesUntil(() => GameSession.Shows(kTrapPage + "mUpLevelBtnText \"Speed up\""), "the totem's level-up");
        GameSession.Tap(kTrapPage + "mUpLevelBtn");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => GameSession.Shows(kTrapPage + "mItemLevelText \"Lv.2\""), "the totem at level 2");
        Assert.Equal(20010200u, totem.data_id);
        Assert.Equal(diamonds - 10, state.Money[PlayerState.kDiamond]);
        GameSession.Tap("UITechupgradeCanvas/mCloseBtn");
    }

    [Fact]
    public void ATrapIsPlacedAndTakenBackAndATotemDecomposedButNotAPlacedTrap()
    {
        PlayerState state = GameSession.Server.State;
        NetProto.msg_TrapTotem trap = state.TrapTotems.Find(t => t.id == 101);
        NetProto.msg_TrapTotem totem = state.TrapTotems.Find(t => t.id == 102);
        GameSession.Tap("MainCanvas/BuildButton");
        GameSession.Tap("BuildingUpgradesCanvas/TrapTotemContainerPanel/Grid/Spike Trap/PlaceButton");
        GameSession.Tap("GameObjectHandle/CreateBuildingConfirm/CreateBuildingConfirmCanvasBtnPanel/CreateBuildingConfirmOkBtn");
        // Placing the trap sets is_set to 1 in the server's state.
        GameSession.FramesUntil(() => trap.is_set == 1, "the trap set");
        Assert.Contains("t_spike_trap(Clone) [tap]", PlayerHost.Run("show"));

        // The trap in the city is not decomposed; the totem in the store is.
        uint gold = state.Money[PlayerState.kGold];
        OpenSmithy();
        GameSession.Tap("UITechupgradeCanvas/mTrapListPanel/mUIButtonsTopParent/mRecoveryBtn");
        GameSession.TapEntry(kTrapList, "/mName", "Spike Trap");
        GameSession.Tap("UITechupgradeCanvas/mTrapListPanel/RecoveryInfoObj/RecoveryOkBtn");
        // No change is expected here, so the test runs a fixed 20 frames instead of waiting on a
        // condition.
        PlayerHost.Run("frames 20");
        Assert.Contains(trap, state.TrapTotems);
        GameSession.TapEntry(kTrapList, "/mName", "War Totem");
        // The honor shown for the totem, 200, is the amount of gold the decompose should add.
        Assert.Contains("UITechupgradeCanvas/mTrapListPanel/RecoveryInfoObj/mHonorNum \"200\"", PlayerHost.Run("show"));
        GameSession.Tap("UITechupgradeCanvas/mTrapListPanel/RecoveryInfoObj/RecoveryOkBtn");
        // One of four slots stays used because the placed trap is still there.
        GameSession.FramesUntil(() => GameSession.Shows("UITechupgradeCanvas/mTrapListPanel/mHaveNumText \"Traps and totems 1/4\""), "the totem gone");
        Assert.DoesNotContain(totem, state.TrapTotems);
        Assert.Equal(gold + 200, state.Money[PlayerState.kGold]);
        GameSession.Tap("UITechupgradeCanvas/mCloseBtn");

        GameSession.SelectBuilding("t_spike_trap(Clone)", "Spike Trap");
        GameSession.Tap("GameObjectHandle/TrapTotemPanelThreeButton/RetrieveButton");
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");
        // Wait until the trap object is gone from the city, then check that the server has cleared
        // is_set.
        GameSession.FramesUntil(() => !GameSession.Shows("t_spike_trap(Clone)"), "the trap taken back");
        Assert.Equal(0u, trap.is_set);
    }
}
