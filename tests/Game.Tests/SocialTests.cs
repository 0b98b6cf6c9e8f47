using System;
using Player;
using Xunit;

/// <summary>
/// The social jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// mail.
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

        // Take all takes the wood of the mail not yet opened (the panel shows no money it takes so); delete all then
        // empties the list.
        GameSession.Tap("MailCanvas/goAllGet");
        GameSession.FramesUntil(() => State.Money[(int)SourceType.Wood] == wood + 500, "the wood taken");
        GameSession.Tap("MailCanvas/goAllClear");
        GameSession.FramesUntil(() => State.Mails.Count == 0, "the mails deleted");
        GameSession.FramesUntil(() => !GameSession.Shows("MailCanvas/tfGrid/MailCanvasItem(Clone)"), "the empty list");
        GameSession.Tap("MailCanvas/goClose");
    }
}
