/*
 * Runs the settings screen's flows against GameSession.Server's PlayerState: rename, photo, gift
 * code, account binding, music switch and logout. The constructor re-enters the city before each
 * test, and each test closes the settings again so that the next one can open them. State returns
 * the server's current state on each access, so the polled conditions see changes as they arrive.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings' jobs in the shared game, by a player's taps from the main city, against the server stand-in's
/// state: a paid rename, the photo, a gift code, a binding the SDK stand-in refuses, the music switch, and logging out and in again.
/// </summary>
[Collection("Game 2b: settings")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class SettingsTests
{
    const string kSet = "SetCanvas/";

    public SettingsTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    [Fact]
    public void ARenameAfterTheFirstNameCostsDiamonds()
    {
        // The rename must take exactly 100 diamonds off the count read here.
        uint diamonds = State.Money[(int)SourceType.Diamond];
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "ButtonNameChange");
        PlayerHost.Run("type " + kSet + "MChangNamePanel/MInputField Bria");
        GameSession.Tap(kSet + "MChangNamePanel/BtChangeName");
        // The confirm box must be accepted before the new name is sent.
        GameSession.Tap("MessageBoxSelectCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => State.Name == "Bria", "the new name");
        Assert.Equal(diamonds - 100, State.Money[(int)SourceType.Diamond]);
        GameSession.Tap(kSet + "CloseUIBtn");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TopBar/playerName \"Bria\""), "the new name shown");
    }

    [Fact]
    public void ThePhotoIsChosenAmongTheUnlockedOnes()
    {
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "ButtonChangePhoto");
        // The second head in the container is photo 2.
        GameSession.Tap(kSet + "MChangePhotoPanel/Container/PlayerHeadBg(Clone)#2");
        GameSession.FramesUntil(() => State.PhotoId == 2, "the second photo");
        GameSession.Tap(kSet + "CloseUIBtn");
    }

    [Fact]
    public void AGiftCodeGivesItsGiftsOnceAndAnUnknownOneNothing()
    {
        uint chests = State.Items[10002];
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "BtGiftBagFor");
        // An unknown code is tried first; with nothing to wait for, a fixed 20 frames pass before
        // the chest count is checked as unchanged.
        PlayerHost.Run("type " + kSet + "MGiftBagForPanel/MInputField NOPE");
        GameSession.Tap(kSet + "MGiftBagForPanel/BtOk");
        PlayerHost.Run("frames 20");
        Assert.Equal(chests, State.Items[10002]);
        // SettingsHandlers.kGiftCode is the code the server accepts, and it gives two of item
        // 10002.
        PlayerHost.Run("type " + kSet + "MGiftBagForPanel/MInputField " + SettingsHandlers.kGiftCode);
        GameSession.Tap(kSet + "MGiftBagForPanel/BtOk");
        GameSession.FramesUntil(() => State.Items[10002] == chests + 2, "the two chests");
        // The reward display must be closed before the gift button can be tapped again.
        GameSession.CloseRewards();
        // The same code again gives nothing.
        GameSession.Tap(kSet + "BtGiftBagFor");
        PlayerHost.Run("type " + kSet + "MGiftBagForPanel/MInputField " + SettingsHandlers.kGiftCode);
        GameSession.Tap(kSet + "MGiftBagForPanel/BtOk");
        PlayerHost.Run("frames 20");
        Assert.Equal(chests + 2, State.Items[10002]);
        GameSession.Tap(kSet + "CloseUIBtn");
    }

    [Fact]
    public void BindingToFacebookGoesNowhereWithoutItsSignIn()
    {
        string uid = State.Uid;
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "ButtonFacebook");
        GameSession.FramesUntil(() => GameSession.Shows("MessageBoxCanvas(Clone)/ContextText \"Bind this account to Facebook?\""), "the question");
        // The Facebook stand-in signs nobody in, so no binding is asked of the server.
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        PlayerHost.Run("frames 30");
        // The Uid staying the same shows that no binding reached the server.
        Assert.Equal(uid, State.Uid);
        GameSession.Tap(kSet + "CloseUIBtn");
    }

    [Fact]
    public void TheMusicSwitchTurnsTheMusicOffAndOn()
    {
        AudioPlayer audio = Common.Base.MonoSingleton<AudioPlayer>.GetInstance();
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "BtBasic");
        // The starting setting is read once the panel is open, and the second tap restores it so
        // that later tests keep it.
        bool music = audio.EnableMusic;
        GameSession.Tap(kSet + "ScrollbarMusicToggle");
        GameSession.FramesUntil(() => audio.EnableMusic != music, "the music switched");
        GameSession.Tap(kSet + "ScrollbarMusicToggle");
        GameSession.FramesUntil(() => audio.EnableMusic == music, "the music switched back");
        GameSession.Tap(kSet + "CloseUIBtn");
    }

    [Fact]
    public void LoggingOutShowsTheLoginScreenAndTheGameComesBack()
    {
        GameSession.Tap("MainCanvas/SetButton");
        GameSession.Tap(kSet + "BtLogOut");
        GameSession.Tap("MessageBoxCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => EngineHost.ActiveSceneName == "login", "the login screen");
        // LogInAgain brings the game back, so the following tests find a logged-in session.
        GameSession.LogInAgain();
    }
}
