using System;
using Player;
using Xunit;

/// <summary>
/// The treasures' jobs in the shared game, by a player's taps from the main city, against the server stand-in's
/// state: the treasure list of the academy (built by the city's building job), and the warehouse's items.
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

    [Fact]
    public void TheBagSellsComposesAndUsesItems()
    {
        PlayerState state = GameSession.Server.State;
        uint gold = state.Money[PlayerState.kGold];
        uint speedUps = state.Items[10001];
        uint chests = state.Items[10002];
        GameSession.Tap("MainCanvas/BagButton");
        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem10001");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonSellItem");
        // The count stops at what the bag holds.
        for (int i = 0; i < speedUps; i++)
            GameSession.Tap("UIWarehouseList/SailingItemsCanvas/ButtonPlus");
        Assert.Contains("UIWarehouseList/SailingItemsCanvas/TextInputNum \"" + speedUps + "/" + speedUps + "\"", PlayerHost.Run("show"));
        GameSession.Tap("UIWarehouseList/SailingItemsCanvas/goOkBtn");
        GameSession.FramesUntil(() => state.Items[10001] == 0, "the speed-ups sold");
        Assert.Equal(gold + speedUps * 20, state.Money[PlayerState.kGold]);

        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem100021");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonComposeItem");
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonOk");
        GameSession.FramesUntil(() => state.Items[100021] == 2, "the shards composed");
        GameSession.CloseRewards();
        // Two shards are too few for another chest.
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonOk");
        GameSession.FramesUntil(() => GameSession.Shows("\"Not enough pieces to compose.\""), "the refusal");
        Assert.Equal(2u, state.Items[100021]);
        GameSession.Tap("UIWarehouseList/DebrisComposePanel/ButtonCancel");

        GameSession.Tap("UIWarehouseList/ListContainer/WarehouseListItem10002");
        GameSession.Tap("UIWarehouseList/ItemInformation/ButtonUseItem");
        GameSession.FramesUntil(() => GameSession.Shows("UIWarehouseList/GetingItem/GettingSourcesRoot/ItemsGetting(Clone)/TextItemNum \"2\""), "the chest's speed-ups");
        GameSession.Tap("UIWarehouseList/GetingItem/SureBtn");
        GameSession.FramesUntil(() => GameSession.Shows("UIWarehouseList/ListContainer/WarehouseListItem10001/TextItemCount \"2\""), "the speed-ups in the bag");
        Assert.Equal(chests, state.Items[10002]);
        GameSession.Tap("UIWarehouseList/CloseBtn");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextGoldCount \"" + state.Money[PlayerState.kGold] + "\""), "the gold");
    }
}
