using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("GameCollectionsLast", "Game.Tests")]

/// <summary>
/// The one run of the game that the Player's tests share: the server stand-in on free ports and the Player host on
/// src/Resources, walked by a player's hands to the name screen of a new player; EnterCity names him and waits for
/// the main city.
/// </summary>
public static class GameSession
{
    public const string kName = "Aria";
    public const string kNameField = "LoginCanvas/mCreatPanel/mNewName";
    public const string kCreate = "LoginCanvas/mCreatPanel/mCreatBtn";

    static Server sServer;

    public static Server Server
    {
        get { return Start(); }
    }

    public static Server Start()
    {
        if (sServer != null)
            return sServer;
        sServer = Server.Start(0, 0);
        // The other jobs' player has finished the guide (on in the Player's login scene).
        sServer.State.FinishGuide();
        PlayerHost.Start(Player.Program.FindResources() ?? throw new DirectoryNotFoundException("src/Resources"));
        PointAtServer();

        Tap("LoginCanvas/goSDKPanle/goChoosePlatform/btnGuest");
        Tap("MessageBoxCanvas(Clone)/btnOK");
        FramesUntil(() => Shows(kCreate + " [tap]"), "name screen");
        return sServer;
    }

    /// <summary>At the login screen, a fresh server stand-in takes the run's place: its player is new (no name, no
    /// chapter of the guide done). The old one keeps running, as the closed links' threads still read from it.</summary>
    public static void NewServer()
    {
        sServer = Server.Start(0, 0);
        PointAtServer();
    }

    /// <summary>Once the game has read Config/GameConfig (at its start, and again after a logout), the client is
    /// pointed at this run's login port.</summary>
    public static void PointAtServer()
    {
        FramesUntil(() => Common.Base.Singleton<GlobalConfig>.GetInstance().LoginServerHost != null, "GameConfig read");
        Common.Base.Singleton<GlobalConfig>.GetInstance().LoginServerPort = sServer.LoginPort;
    }

    /// <summary>The new player named, in the main city.</summary>
    public static void EnterCity()
    {
        Start();
        string city = Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName;
        if (EngineHost.ActiveSceneName != city)
        {
            PlayerHost.Run("type " + kNameField + " " + kName);
            PlayerHost.Run("click " + kCreate);
        }
        FramesUntil(InCity, "the main city");
    }

    /// <summary>The main city's scene shows the player's name.</summary>
    static bool InCity()
    {
        return EngineHost.ActiveSceneName == Common.Base.Singleton<GlobalConfig>.GetInstance().MainSceneName
            && Shows("MainCanvas/TopBar/playerName \"" + Server.State.Name + "\"");
    }

    /// <summary>Back at the login screen, the saved guest logs in again, until the main city shows.</summary>
    public static void LogInAgain()
    {
        PointAtServer();
        AnswerLoginUntil(InCity, "the main city");
    }

    /// <summary>At a login the platform SDK's failed init asks whether to go on; the ask is answered each time it shows
    /// (it can show again after a tap) until the condition holds.</summary>
    public static void AnswerLoginUntil(Func<bool> condition, string what)
    {
        FramesUntil(() =>
        {
            if (Shows("MessageBoxCanvas(Clone)/btnOK [tap]"))
                PlayerHost.Run("click MessageBoxCanvas(Clone)/btnOK");
            return condition();
        }, what);
    }

    /// <summary>Taps the reward canvas away once all its gifts have shown.</summary>
    public static void CloseRewards()
    {
        FramesUntil(() => Shows("GeneralGetObjsCanvas/MGeneralGetObjsPanel/TextClickPmt \"Tap to close\""), "the rewards shown");
        Tap("GeneralGetObjsCanvas/MGeneralGetObjsPanel");
    }

    /// <summary>Taps the building's object until its name shows over it (a tap on the selected one unselects it).</summary>
    public static void SelectBuilding(string building, string name)
    {
        for (int i = 0; i < 3 && !Shows("GameObjectHandle/NamePanel/NameText \"" + name + "\""); i++)
        {
            Tap(building);
            PlayerHost.Run("frames 5");
        }
    }

    /// <summary>Taps the function entry beside the city's menu that shows the name.</summary>
    public static void TapEntry(string name)
    {
        TapEntry("MainCanvas/tfFuntionOpenGrid/", "/TextDesDown", name);
    }

    /// <summary>Taps the row under the list whose label (the path's end) shows the name.</summary>
    public static void TapEntry(string list, string label, string name)
    {
        string line = label + " \"" + name + "\"";
        string[] entries = new string[0];
        FramesUntil(() => (entries = Lines(list, line)).Length > 0, "the row " + name);
        Tap(entries[0].Substring(0, entries[0].Length - line.Length));
    }

    /// <summary>The lines that show displays with this start and end.</summary>
    public static string[] Lines(string start, string end)
    {
        return PlayerHost.Run("show").Split('\n').Where(l => l.StartsWith(start) && l.EndsWith(end)).ToArray();
    }

    public static bool Shows(string line)
    {
        return PlayerHost.Run("show").Contains(line);
    }

    /// <summary>Taps the object once it takes taps and still does a few frames after it shows (as a hand would), when
    /// its scripts have started and the guide's lock on a scene's entry holds.</summary>
    public static void Tap(string path)
    {
        FramesUntil(() =>
        {
            if (!Shows(path + " [tap]"))
                return false;
            PlayerHost.Run("frames 3");
            return Shows(path + " [tap]");
        }, path);
        Assert.Equal("", PlayerHost.Run("click " + path));
    }

    /// <summary>Runs frames until the condition holds, for at most 20 seconds (or the seconds given).</summary>
    public static void FramesUntil(Func<bool> condition, string what, int seconds = 20)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > seconds)
                Assert.Fail("no " + what + " after " + seconds + " s:\n" + PlayerHost.Run("show"));
            PlayerHost.Run("frames 1");
        }
    }
}

/// <summary>The engine's own tests first (they load empty scenes), then the game's collections by name.</summary>
public class GameCollectionsLast : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
    {
        return testCollections.OrderBy(c => c.DisplayName.StartsWith("Game ") ? 1 : 0).ThenBy(c => c.DisplayName, StringComparer.Ordinal);
    }
}
