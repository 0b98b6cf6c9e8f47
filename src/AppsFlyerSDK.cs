using System.Collections.Generic;
using UnityEngine;
public class AppsFlayerSDK
{
    static readonly string Key = "YOUR_APPSFLYER_DEV_KEY";

    static GameObject mAppsFlyerConnector;
    static readonly string mConnector = "AppsFlayerConnector";
    
    static readonly string AppId = "YOUR_APP_ID";

    public static void Init()
    {
        if (mAppsFlyerConnector == null)
        {
            mAppsFlyerConnector = new GameObject(mConnector);
            UnityEngine.Object.DontDestroyOnLoad(mAppsFlyerConnector);
            mAppsFlyerConnector.AddComponent<AppsFlyerTrackerCallbacks>();
        }

        AppsFlyer.init(Key);
		AppsFlyer.setIsDebug(Common.Base.GLogger.EnableDebug);
        AppsFlyer.setAppID(Application.bundleIdentifier);

#if UNITY_ANDROID
		AppsFlyer.loadConversionData (mConnector,"didReceiveConversionData","didReceiveConversionDataWithError");
#endif
		AppsFlyer.createValidateInAppListener (mConnector, "onInAppBillingSuccess", "onInAppBillingFailure");
    }

	public static void Purchase(string revenue,string num,string currency = "USD")
	{
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("af_revenue", revenue);
        eventValues.Add("af_currency", currency);
        eventValues.Add("af_quantity", num);
        eventValues.Add("af_content_type", "category_a");
		eventValues.Add("af_content_id", Common.Base.Singleton<PlayerManager>.GetInstance().guid.ToString());
        AppsFlyer.trackRichEvent("af_purchase", eventValues);
	}

	public static void Event(string name,Dictionary<string,string> eventValue)
	{
		AppsFlyer.trackRichEvent(name,eventValue);
	}
}

public class AFInAppEventParameterName
{
    public static readonly string LEVEL = "af_level";
    public static readonly string SCORE = "af_score";
}

public class AFInAppEventType
{
    public static readonly string LEVEL_ACHIEVED = "af_level_achieved";
}
