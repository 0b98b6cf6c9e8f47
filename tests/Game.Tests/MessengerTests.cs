/*
 * Checks that GuideMainUIControl switches its ControlUIs objects on or off when
 * NOTIFY_MAIN_UI_CONTROL is broadcast, and that it stops reacting once its object is destroyed.
 */
using UnityEngine;
using Xunit;

public class MessengerTests : EngineScene
{
    [Fact]
    public void GuideShowsOnlyTheNamedMainUiAndStopsListeningWhenDestroyed()
    {
        GuideMainUIControl control = Create<GuideMainUIControl>("GuideControl");
        GameObject left = new GameObject("LeftSideButtonGroup");
        GameObject build = new GameObject("BtBuild");
        GameObject map = new GameObject("BtMap");
        control.ControlUIs = new GameObject[] { left, build, map };

        // With true, only the named object stays active: BtBuild is on, while the group and BtMap
        // are off.
        Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", new MainUiNames[] { MainUiNames.BtBuild }, true);
        Assert.False(left.activeSelf);
        Assert.True(build.activeSelf);
        Assert.False(map.activeSelf);

        // With false, the named object is switched off and the others on, so the group comes back
        // while BtMap stays off.
        Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", new MainUiNames[] { MainUiNames.BtMap }, false);
        Assert.True(left.activeSelf);
        Assert.True(build.activeSelf);
        Assert.False(map.activeSelf);

        Object.Destroy(control.gameObject);
        // Destroy takes effect at the end of a frame, so one frame runs before the next broadcast.
        EngineHost.Frame();
        Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", new MainUiNames[] { MainUiNames.BtBuild }, true);
        // The group stays active after a true broadcast that would have turned it off, which shows
        // that the listener is gone.
        Assert.True(left.activeSelf);
    }
}
