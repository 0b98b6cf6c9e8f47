using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common.Base;
using NetProto;
using Player;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// The login job as a new player: the server stand-in on free ports, the Player host on src/Resources, and a player's
/// hands: guest, "continue" on the payment box, then the name screen. The refusal runs first, as both share the one
/// run of the game.
/// </summary>
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class LoginTests : IClassFixture<LoginTests.Session>
{
    const string kNameField = "LoginCanvas/mCreatPanel/mNewName";
    const string kCreate = "LoginCanvas/mCreatPanel/mCreatBtn";

    readonly Session mSession;

    public LoginTests(Session session)
    {
        mSession = session;
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndTheNameScreenStays()
    {
        msg_g2c_change_name reply = null;
        EventHandler onReply = (sender, e) => reply = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_change_name>();
        NetMsgQueue.AddHandler(20003, onReply);
        try
        {
            PlayerHost.Run("type " + kNameField);
            PlayerHost.Run("click " + kCreate);
            FramesUntil(() => reply != null, "the name reply");
        }
        finally
        {
            NetMsgQueue.RemoveHandler(20003, onReply);
        }

        Assert.Equal(msg_g2c_change_name.status.len_err, reply.result);
        PlayerHost.Run("frames 15");
        Assert.Equal("login", EngineHost.ActiveSceneName);
        Assert.Contains(kCreate + " [tap]", PlayerHost.Run("show"));
        Assert.Contains("#", Singleton<PlayerManager>.GetInstance().Name);
    }

    [Fact]
    public void ANewPlayerNamedGoesToTheMainCityWithTheServersResources()
    {
        PlayerHost.Run("type " + kNameField + " Aria");
        PlayerHost.Run("click " + kCreate);
        string city = Singleton<GlobalConfig>.GetInstance().MainSceneName;
        FramesUntil(() => EngineHost.ActiveSceneName == city && PlayerHost.Run("show").Contains("MainCanvas/TopBar/playerName \"Aria\""), "the main city");

        PlayerManager player = Singleton<PlayerManager>.GetInstance();
        PlayerState state = mSession.Server.State;
        Assert.Equal("Aria", player.Name);
        Assert.Equal("Aria", state.Name);
        foreach (SourceType type in new SourceType[] { SourceType.Diamond, SourceType.Gold, SourceType.Wood, SourceType.Stone })
            Assert.Equal((int)state.Money[(int)type], player.GetMoney(type));
        Assert.Contains("MainCanvas/TopBar/TextGoldCount \"" + state.Money[(int)SourceType.Gold] + "\"", PlayerHost.Run("show"));
    }

    /// <summary>Runs frames until the condition holds, for at most 20 seconds.</summary>
    static void FramesUntil(Func<bool> condition, string what)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > 20)
                Assert.Fail("no " + what + " after 20 s:\n" + PlayerHost.Run("show"));
            PlayerHost.Run("frames 1");
        }
    }

    /// <summary>One run of the game for the class: server and Player started, walked to the name screen.</summary>
    public class Session : IDisposable
    {
        public readonly Server Server;

        public Session()
        {
            Server = Server.Start(0, 0);
            PlayerHost.Start(Player.Program.FindResources() ?? throw new DirectoryNotFoundException("src/Resources"));
            // Once the game has read Config/GameConfig, the client is pointed at this run's login port.
            GlobalConfig config = Singleton<GlobalConfig>.GetInstance();
            FramesUntil(() => config.LoginServerHost != null, "GameConfig read");
            config.LoginServerPort = Server.LoginPort;

            Tap("LoginCanvas/goSDKPanle/goChoosePlatform/btnGuest");
            Tap("MessageBoxCanvas(Clone)/btnOK");
            FramesUntil(() => PlayerHost.Run("show").Contains(kCreate + " [tap]"), "name screen");
        }

        static void Tap(string path)
        {
            FramesUntil(() => PlayerHost.Run("show").Contains(path + " [tap]"), path);
            Assert.Equal("", PlayerHost.Run("click " + path));
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}

/// <summary>Runs a class's tests in the order they are written.</summary>
public class DeclarationOrderer : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
    {
        return testCases.OrderBy(t => t.TestMethod.Method.ToRuntimeMethod().MetadataToken);
    }
}
