using System;
using Player;
using Xunit;

/// <summary>
/// The game's own workings in the shared game against the server stand-in: the GM command box, the heartbeat and the
/// reconnect after the gate drops the link.
/// </summary>
[Collection("Game 6: system")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class SystemTests
{
    public SystemTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    [Fact]
    public void AGmCommandChangesThePlayersState()
    {
        uint gold = State.Money[(int)SourceType.Gold];
        GameSession.Tap("MainCanvas/CmdToggle/MToggle");
        PlayerHost.Run("type MainCanvas/CmdToggle/MInputField addmoney 1 700");
        GameSession.Tap("MainCanvas/CmdToggle/MButton");
        GameSession.FramesUntil(() => State.Money[(int)SourceType.Gold] == gold + 700, "the gold added");
        // An unknown command changes nothing.
        PlayerHost.Run("type MainCanvas/CmdToggle/MInputField give me everything");
        GameSession.Tap("MainCanvas/CmdToggle/MButton");
        PlayerHost.Run("frames 20");
        Assert.Equal(gold + 700, State.Money[(int)SourceType.Gold]);
        GameSession.Tap("MainCanvas/CmdToggle/MToggle");
    }

    [Fact]
    public void TheHeartbeatRunsAndADroppedLinkIsRejoined()
    {
        // The heartbeat goes each minute of the game's time, which the earlier jobs have run past.
        GameSession.FramesUntil(() => State.Heartbeats > 0, "a heartbeat");
        int reconnects = State.Reconnects;
        GameSession.Server.DropGateLinks();
        GameSession.FramesUntil(() => State.Reconnects > reconnects, "the reconnect");
        // The game goes on over the new link.
        uint gold = State.Money[(int)SourceType.Gold];
        GameSession.Tap("MainCanvas/CmdToggle/MToggle");
        PlayerHost.Run("type MainCanvas/CmdToggle/MInputField addmoney 1 1");
        GameSession.Tap("MainCanvas/CmdToggle/MButton");
        GameSession.FramesUntil(() => State.Money[(int)SourceType.Gold] == gold + 1, "a request over the new link");
        GameSession.Tap("MainCanvas/CmdToggle/MToggle");
    }

    [Fact]
    public void AReconnectTheServerRefusesBringsTheLoginBack()
    {
        GameSession.Server.Restart();
        GameSession.FramesUntil(() => GameSession.Shows("\"The link to the server was lost. Log in again.\""), "the lost link's notice");
        GameSession.FramesUntil(() => UnityEngine.EngineHost.ActiveSceneName == "login", "the login screen");
        GameSession.LogInAgain();
    }
}
