/*
 * Implements the platform SDK interface for Android by forwarding each call to a same-named Java
 * method on the current Unity activity through JNI. Init first lets the base class create the
 * connector GameObject, then passes that object's name to the Java `InitSDK`. Methods that return
 * data use `Call<string>` and hand back the Java result. `Share` builds its message from the share
 * table, sends it, and then logs a Firebase share event through the factory's SDK interface.
 */
using System;
using System.Text;
using UnityEngine;
using LitJson;

public class AGoogleSDK : AndroidSDKBase
{
	private AndroidJavaObject mJo;
	public AGoogleSDK () {}
	public override void Init ()
	{
		// The base call runs first so that the GameObject named `connectorName` already exists
		// when its name is given to `InitSDK`.
		base.Init ();
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "call method name: InitSDK");
		Jo.Call("InitSDK",new object[]{connectorName,"com.example.game"});
	}

	public override void Pay (string name, string payload)
	{ 
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "Pay " );
		Jo.Call("Buy",new object[]{name,payload});
	}

	public override void Login (string param)
	{	
		base.Login (param);
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "SignHandler:gg_signIn");
		Jo.Call("SignHandler",new object[]{"gg_sign_in"});
	}
	
	public override string CheckInfo (string param)
	{
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "CheckInfo param : " + param);
		// `param` is only logged. The string from the Java `Register` method is returned as is,
		// and `AndroidConnector.IsRegisterFcm` stores it as the push token.
		string result = Jo.Call<string>("Register");
		return result;
	}
	
	public override int Logout (string param)
	{
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "SignHandler:gg_signOut");
		Jo.Call("SignHandler",new object[]{"gg_sign_out"});
		// The Java sign-out request is sent first, and the base result is then returned, which is
		// 0 in `AndroidSDKBase`.
		return base.Logout (param);
	}

	public override void ShowTips (string msg)
	{
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", string.Format("ShowTips msg:{0}",msg));
		Jo.Call("XSellPopupAPI",new object[]{msg});
	}

	public override void OpenWifiSetting ()
	{
		Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK, "AGoogleSDK", "OpenWifiSetting" );
		Jo.Call("openWifiSetting");
	}

	public override string getMacAddress ()
	{
		return Jo.Call<string> ("getMacAddress");
	}

	public override void SetAlarm (string msg)
	{
		Jo.Call ("SetAlarm", new object[]{ msg });;
	}

	public override void QuitGame (string msg)
	{
		Jo.Call ("QuitGame", new object[]{ msg });
	}

	public override string GetDeviceID ()
	{
		return Jo.Call<string> ("DeviceID",new object[]{ string.Empty});
	}

	public override bool UpdatedAppVersion ()
	{
		// Only the exact string "true" yields true. "True", an empty string or any other value
		// yields false.
		return Jo.Call<string> ("UpdatedAppVersion",new object[]{string.Empty}) == "true" ? true : false;
	}

	public override void CrashInfo (string msg)
	{
		Jo.Call ("CrashInfo", new object[]{ msg });
	}

	public override void SetUserProperty (string msg, string value)
	{
		Jo.Call ("SetUserProperty", new object[]{ msg,value });
	}

	public override void LogEvent (string msg, string json)
	{
		Jo.Call ("LogEvent", new object[]{ msg,json });
	}

	public override void Share (int id)
	{
		TableInfo tableInfo = TableDataManager.GetInstance().shareTable;
		string url = tableInfo.GetString(id,"link");
		string title = tableInfo.GetString(id,"title");
		// The link is appended with no separator. For example, content "Join now" and link "x.io"
		// give "Join nowx.io".
		string description = tableInfo.GetString(id,"content")+ url;
		string picUrl = tableInfo.GetString(id,"url");
		string[] picParts = picUrl.Split('/');
		// The third argument is always an empty string, so the picture URL read above is not
		// passed on.
		Jo.Call ("ShareMsg", new object[]{ title,description,string.Empty});
		System.Collections.Generic.Dictionary<string,string> dic = new System.Collections.Generic.Dictionary<string, string>();
		dic.Add(Firebase.Analytics.FirebaseAnalytics.Param.CONTENT_TYPE,"other");
		dic.Add(Firebase.Analytics.FirebaseAnalytics.Param.ITEM_ID,id.ToString());
		// The event is routed through `SDKFactory.GetInterface`, not `this`. The dictionary
		// serializes to a JSON object with content type "other" and the item id set to the share
		// row id, e.g. `id` 3 gives "3".
		SDKFactory.GetInterface.LogEvent (Firebase.Analytics.FirebaseAnalytics.Event.SHARE,JsonMapper.ToJson(dic));
	}

	/// <summary>
	/// Each access re-reads `currentActivity` and overwrites `mJo`, so `mJo` never serves as a
	/// cache. The `using` block disposes only the `UnityPlayer` class wrapper, not the returned
	/// activity object.
	/// </summary>
	private AndroidJavaObject Jo {
		get{ 
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				mJo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
			return mJo;
		}
	}
}
