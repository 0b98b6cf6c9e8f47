using UnityEngine;
using Xunit;

public class LifeCycleTests : EngineScene
{
    [Fact]
    public void AutoDestroyedUiGoesAwayAfterThreeSecondsOfFrames()
    {
        UIAutoDestroy tip = Create<UIAutoDestroy>("Tip");
        GameObject go = tip.gameObject;

        RunSeconds(2.8f);
        Assert.True(go != null);

        RunSeconds(0.3f);
        Assert.True(go == null);
    }
}
