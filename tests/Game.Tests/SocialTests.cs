using System;
using System.Linq;
using Player;
using Xunit;

/// <summary>
/// The social jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// mail, friends, world chat, rank.
/// </summary>
[Collection("Game 4: social")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class SocialTests
{
    public SocialTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    [Fact]
    public void MailsAreReadTheirGiftsTakenAndDeleted()
    {
        const string kOpen = "MailCanvas/mailOpenView/GoIngos/";
        uint gold = State.Money[(int)SourceType.Gold];
        uint wood = State.Money[(int)SourceType.Wood];
        // The newest mail opens first, which reads it.
        GameSession.Tap("MainCanvas/MailButton");
        GameSession.FramesUntil(() => GameSession.Shows(kOpen + "txtTitel \"Welcome\""), "the first mail");
        Assert.Equal(1u, State.Mails[0].status);
        GameSession.Tap(kOpen + "goGet");
        GameSession.FramesUntil(() => State.Mails[0].status == 2, "the gifts taken");
        Assert.Equal(gold + 1000, State.Money[(int)SourceType.Gold]);
        GameSession.CloseRewards();
        Assert.Contains(kOpen + "goGet/txtBtnName \"Delete\"", PlayerHost.Run("show"));

        // The letter is opened and deleted.
        GameSession.Tap("MailCanvas/tfGrid/MailCanvasItem(Clone)#3");
        GameSession.FramesUntil(() => GameSession.Shows(kOpen + "txtTitel \"Greetings\""), "the letter");
        GameSession.Tap(kOpen + "goGet");
        GameSession.FramesUntil(() => State.Mails.Count == 2, "the letter deleted");
        GameSession.FramesUntil(() => !GameSession.Shows("MailCanvas/tfGrid/MailCanvasItem(Clone)#3"), "the letter gone from the list");

        // Opened again, the newest mail is read already and opens without a request. Take all takes the wood of the
        // mail not yet opened (the panel shows no money it takes so), and the top bar shows it; delete all then
        // empties the list.
        GameSession.Tap("MailCanvas/goClose");
        GameSession.Tap("MainCanvas/MailButton");
        GameSession.FramesUntil(() => GameSession.Shows(kOpen + "txtTitel \"Welcome\""), "the first mail again");
        GameSession.Tap("MailCanvas/goAllGet");
        GameSession.FramesUntil(() => State.Money[(int)SourceType.Wood] == wood + 500, "the wood taken");
        GameSession.Tap("MailCanvas/goAllClear");
        GameSession.FramesUntil(() => State.Mails.Count == 0, "the mails deleted");
        GameSession.FramesUntil(() => !GameSession.Shows("MailCanvas/tfGrid/MailCanvasItem(Clone)"), "the empty list");
        GameSession.Tap("MailCanvas/goClose");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/TextWoodCount \"" + (wood + 500) + "\""), "the wood on the client");
    }

    [Fact]
    public void FriendsAreAnsweredFoundAskedSentPowerChattedWithAndDeleted()
    {
        const string kRow = "FriendCanvas/FrdContainerGrid/FriendListItem(Clone)";
        const string kChat = "FriendCanvas/mFriendChatsPanel/";
        GameSession.Tap("MainCanvas/FrdButton");
        GameSession.FramesUntil(() => GameSession.Shows(kRow + "/TextFrdName \"Aldric\""), "the friends");

        // Power to Aldric, then a chat line that he answers.
        GameSession.Tap(kRow + "/BaseContainer/ButtonGiveEnergy");
        GameSession.FramesUntil(() => State.PowerSentTo.Contains(20001), "the power sent");
        GameSession.Tap(kRow + "/BaseContainer/ButtonChat");
        GameSession.FramesUntil(() => GameSession.Shows(kChat + "TextFrdChatTitle \"Chat with Aldric\""), "the chat's title");
        GameSession.Tap(kChat + "ButtonSendChat");
        PlayerHost.Run("frames 10");
        Assert.DoesNotContain("ChatSeltListItem", PlayerHost.Run("show"));
        PlayerHost.Run("type " + kChat + "InputFieldChat Hello there");
        GameSession.Tap(kChat + "ButtonSendChat");
        GameSession.FramesUntil(() => GameSession.Shows("ChatFrdListItem(Clone)/TextChatContent \"Well met, " + State.Name + "!\""), "Aldric's answer");
        GameSession.Tap(kChat + "ButtonClose");

        // Corwin's request is agreed to.
        GameSession.Tap("FriendCanvas/ButtonFriendRequest");
        GameSession.Tap(kRow + "/ReqContainer/ButtonAgree");
        GameSession.FramesUntil(() => State.Friends.Exists(f => f.Name == "Corwin"), "Corwin a friend");

        // A name no one has finds no one; Edric's is found and asked.
        GameSession.Tap("FriendCanvas/ButtonFriendAdd");
        PlayerHost.Run("type FriendCanvas/FrdAddContainer/InputFieldFriendName Nobody");
        GameSession.Tap("FriendCanvas/FrdAddContainer/ButtonFriendSearch");
        PlayerHost.Run("frames 10");
        Assert.Contains(kRow + "#2/TextFrdName \"Edric\"", PlayerHost.Run("show"));
        PlayerHost.Run("type FriendCanvas/FrdAddContainer/InputFieldFriendName Edric");
        GameSession.Tap("FriendCanvas/FrdAddContainer/ButtonFriendSearch");
        GameSession.FramesUntil(() => !GameSession.Shows(kRow + "#2"), "the search's one row");
        GameSession.Tap(kRow + "/AddContainer/ButtonAdd");
        GameSession.FramesUntil(() => State.FriendsAsked.Contains(20005), "Edric asked");

        // Brena is deleted from the row's menu.
        GameSession.Tap("FriendCanvas/ButtonFriendAll");
        GameSession.Tap(kRow + "#2");
        GameSession.Tap("FriendCanvas/MoreContainer/ButtonDeleteFriend");
        GameSession.FramesUntil(() => !State.Friends.Exists(f => f.Name == "Brena"), "Brena deleted");
        GameSession.FramesUntil(() => !GameSession.Shows("/TextFrdName \"Brena\""), "Brena gone from the list");
        GameSession.Tap("FriendCanvas/ButtonClose");
    }

    [Fact]
    public void WorldChatLinesAreLoadedSaidAndTheirSpeakersAsked()
    {
        const string kChat = "MainCanvas/goWorldChatCanvas/";
        GameSession.Tap("MainCanvas/TalkButton");
        GameSession.FramesUntil(() => GameSession.Shows("/TextChatContent \"Anyone for a raid tonight?\""), "the world's lines");
        // An empty line is not sent.
        int lines = State.WorldChat.Count;
        GameSession.Tap(kChat + "ButtonSendChat");
        PlayerHost.Run("frames 10");
        Assert.Equal(lines, State.WorldChat.Count);
        PlayerHost.Run("type " + kChat + "InputFieldChat Hello world");
        GameSession.Tap(kChat + "ButtonSendChat");
        GameSession.FramesUntil(() => GameSession.Shows("ChatListPool0/TextChatContent \"Hello world\""), "the line on top");
        Assert.Equal("Hello world", State.WorldChat[lines].msg);

        // Dara's line asks her to be friends.
        GameSession.TapEntry(kChat, "/TextPersonName", "Dara");
        GameSession.Tap(kChat + "MoreContainer/ButtonAddFriend");
        GameSession.FramesUntil(() => State.FriendsAsked.Contains(20004), "Dara asked");
        GameSession.Tap(kChat + "BtTalk");
    }

    [Fact]
    public void RankListsThePlayersByCupsAndShowsAnothersCity()
    {
        const string kRows = "RankCanvas/tfGrid/RankCanvasItem(Clone)(Clone)";
        GameSession.Tap("MainCanvas/RankButton");
        GameSession.FramesUntil(() => GameSession.Shows(kRows + "/txtUserName \"Edric\""), "the rank list");
        Assert.Contains(kRows + "/txtMedalNum \"8\"", PlayerHost.Run("show"));
        Assert.Contains("RankCanvas/goMyRankList/txtMyRank \"My rank: 6\"", PlayerHost.Run("show"));

        // Edric's row asks to look at his city, which the fight scene shows with his name and cups.
        GameSession.Tap(kRows);
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => GameSession.Shows("UIFight/RankLookPlayerInfo/txtName \"Edric\""), "Edric's city");
        GameSession.FramesUntil(() => GameSession.Shows("b_castle(Clone) [tap]"), "his castle");
        Assert.Contains("UIFight/RankLookPlayerInfo/txtNum \"8\"", PlayerHost.Run("show"));

        // Back in the city the rank list opens again where it was.
        GameSession.Tap("UIFight/RankLookPlayerInfo/goClose");
        GameSession.FramesUntil(() => GameSession.Shows(kRows + "/txtUserName \"Edric\""), "the rank list again");
        GameSession.Tap("RankCanvas/btnClose");
        GameSession.EnterCity();
    }
}
