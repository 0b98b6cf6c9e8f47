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

    /// <summary>A logout destroys the singletons' root, and with it the message queue and the handlers of its session
    /// (NetController never removes its own). A script under the root that asks for the queue as it goes
    /// (ProtocolReceiveManager's OnDestroy) makes none: a copy left behind kept each session's handlers, so every later
    /// login was answered once more per logout.</summary>
    [Fact]
    public void AHandlerOfASessionThatALogoutEndedAnswersNoLaterMessage()
    {
        int answers = 0;
        for (int session = 0; session < 2; session++)
        {
            NetMsgQueue.AddHandler(1100, (sender, e) => answers++);
            Common.Base.MonoSingleton<ProtocolReceiveManager>.GetInstance();
            EngineHost.Frame();
            Object.Destroy(GameObject.Find("MonoSingleton"));
            Common.Base.SingletonManager.DestroySingletons();
            Common.Base.SingletonManager.sSingletons.Clear();
            EngineHost.Frame();
        }
        NetPackage login = new NetPackage();
        login.SetProtoData(1100, new NetProto.msg_l2c_login());
        Common.Base.MonoSingleton<NetMsgQueue>.GetInstance().AddMsg(new EventArgsNetPackage(login));
        EngineHost.Frame();
        Assert.Equal(0, answers);
        Object.DestroyImmediate(GameObject.Find("MonoSingleton"));
        Common.Base.SingletonManager.DestroySingletons();
        Common.Base.SingletonManager.sSingletons.Clear();
    }

    /// <summary>On a device whose locale writes decimals with a comma, the config and the tables still read their
    /// dotted decimals as written.</summary>
    [Fact]
    public void TheConfigAndTheTablesReadTheirDecimalsUnderACommaLocale()
    {
        EngineHost.ResourcesRoot = Player.Program.FindResources();
        if (!PlayerPrefs.HasKey("language"))
            PlayerPrefs.SetString("language", ELanguage.CHINESE.ToString());
        System.Globalization.CultureInfo saved = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
        try
        {
            GlobalConfig config = new GlobalConfig();
            config.InitGlobalConfigs();
            Assert.Equal(0.1f, config.S_repart_ratio);
            Assert.Equal(0.5f, config.SearchEnemyInterval);
            // impacts, row 2: parameter1 is 0.1.
            Assert.Equal(0.1f, new TableInfo("impacts").GetFloat(2, "parameter1"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = saved;
        }
    }

    /// <summary>A server address that the socket can't even start a connect to is tried twice and then told to the
    /// player as a lost connection, instead of leaving the socket connecting for ever.</summary>
    [Fact]
    public void AConnectToABadAddressEndsInTheDisconnectBox()
    {
        EngineHost.ResourcesRoot = Player.Program.FindResources();
        if (!PlayerPrefs.HasKey("language"))
            PlayerPrefs.SetString("language", ELanguage.CHINESE.ToString());
        SocketNetwork network = new SocketNetwork();
        try
        {
            network.Connect("::1", 18000, connected => { });
            Assert.True(GameObject.Find("MessageBoxCanvas(Clone)") != null);
        }
        finally
        {
            network.Dispose();
            Common.Base.TimerManager.Clear();
            Object.DestroyImmediate(GameObject.Find("MonoSingleton"));
            Common.Base.SingletonManager.DestroySingletons();
            Common.Base.SingletonManager.sSingletons.Clear();
        }
    }
}
