/*
 * Handles app-wide startup. On singleton awake it applies the frame-rate cap and the debug-log
 * switch and subscribes to the asset-bundle download message, which triggers loading of the global
 * configs. Start initialises the SDKs and logs an app-open analytics event, and the subscription
 * is removed on uninit.
 */
using UnityEngine;
using Common.Base;
public class InitController : MonoSingleton<InitController>
{
    public int FrameRate = 35;

    // Use this for initialization
    void Start()
    {
        AppsFlayerSDK.Init();

        //-- sdk begin
        DranoNexRestApi.XSellPopupAPI();
        //-- sdk end
        
        // firebase analytics
        var firebase = SDKFactory.GetInterface;
        firebase.LogEvent(FirebaseAnalytics.Event.APP_OPEN, null);
    }

    void OnAssetLoadComplete()
    {
        Singleton<GlobalConfig>.GetInstance().InitGlobalConfigs();
    }

    void OnDestroy()
    {
    }

    protected override void OnSingletonAwake()
    {
        Application.targetFrameRate = FrameRate;
        Debug.logger.logEnabled = GLogger.EnableDebug;
        Messenger.AddListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);
    }

    public override void OnUninitSingleton()
    {
        Messenger.RemoveListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);
    }
}
