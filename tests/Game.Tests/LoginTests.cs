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
/// The login job as a new player, in the run of the game that the Player's tests share (GameSession), walked to the
/// name screen: the refusal runs first, then the name that takes the player to the main city.
/// </summary>
[Collection("Game 1: login")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class LoginTests
{
    const string kNameField = GameSession.kNameField;
    const string kCreate = GameSession.kCreate;

    public LoginTests()
    {
        GameSession.Start();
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
            GameSession.FramesUntil(() => reply != null, "the name reply");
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
        GameSession.EnterCity();

        PlayerManager player = Singleton<PlayerManager>.GetInstance();
        PlayerState state = GameSession.Server.State;
        Assert.Equal(GameSession.kName, player.Name);
        Assert.Equal(GameSession.kName, state.Name);
        foreach (SourceType type in new SourceType[] { SourceType.Diamond, SourceType.Gold, SourceType.Wood, SourceType.Stone })
            Assert.Equal((int)state.Money[(int)type], player.GetMoney(type));
        Assert.Contains("MainCanvas/TopBar/TextGoldCount \"" + state.Money[(int)SourceType.Gold] + "\"", PlayerHost.Run("show"));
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
