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

    /// <summary>At a logout the singletons are dropped and their object destroyed at the frame's end; a script of the
    /// old scene that asks for one before then finds it again. When it goes, its listeners go too, so the next start's
    /// broadcast reaches only the new copy, not the old one whose caches are full.</summary>
    [Fact]
    public void ASingletonFoundAgainAfterALogoutTakesItsListenersWithItWhenItGoes()
    {
        // The tables the start reads, in the language the game sets first.
        EngineHost.ResourcesRoot = Player.Program.FindResources();
        if (!PlayerPrefs.HasKey("language"))
            PlayerPrefs.SetString("language", ELanguage.CHINESE.ToString());
        GameObject old = new GameObject("MonoSingleton");
        EngineHost.AddSceneComponent(old, typeof(MapDataManager));
        Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");

        Object.Destroy(old);
        Common.Base.SingletonManager.DestroySingletons();
        Messenger.Cleanup();
        Common.Base.MonoSingleton<MapDataManager>.GetInstance();
        EngineHost.Frame();

        GameObject next = new GameObject("MonoSingleton");
        EngineHost.AddSceneComponent(next, typeof(MapDataManager));
        try
        {
            Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");
        }
        finally
        {
            Common.Base.SingletonManager.DestroySingletons();
            Common.Base.SingletonManager.sSingletons.Clear();
            Messenger.Cleanup();
            Object.DestroyImmediate(next);
        }
    }
}
