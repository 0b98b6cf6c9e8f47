/*
 * Provides a default Android SDK implementation. Init creates the connector GameObject once. Every
 * other member is a no-op or returns a fixed placeholder such as 0, false, an empty string, "not
 * found" or "null". Subclasses such as `AGoogleSDK` override the members they support.
 */
using System;
using UnityEngine;

public class AndroidSDKBase : ISDKInterface
{
	public int IsDebug;
	public string Appid =  string.Empty;
	public string Appkey = string.Empty;

	private  GameObject mConnector;
	/// <summary>
	/// This value is both the connector GameObject's name and the name `AGoogleSDK` passes to the
	/// Java `InitSDK`, so changing it affects both.
	/// </summary>
	protected string connectorName = "SDK";

	public AndroidSDKBase (){}

	public virtual void Init ()
	{
		// The null check keeps repeated Init calls to one connector. `DontDestroyOnLoad` keeps it
		// alive across scene loads so its handlers remain reachable.
		if (mConnector == null) {
			Common.Base.GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK,"AndroidSDKBase","creat mConnector");
			mConnector = new GameObject (this.connectorName);
			UnityEngine.Object.DontDestroyOnLoad (mConnector);
			mConnector.AddComponent<AndroidConnector>();
		}
	}

	public virtual void Login (string param)
	{
	}

	public virtual string CheckInfo (string param)
	{
		return string.Empty;
	}

	public virtual void GuestLogin ()
	{
	}

	public virtual bool IsLogined ()
	{
		return false;
	}

	public virtual int IsSdkPause ()
	{
		return 0;
	}

	public virtual int Logout (string param)
	{

		return 0;
	}

	public virtual void Pay (string orderId, string productId, string productName, float price, int count, string desc, params object[] param)
	{
		
	}

	public virtual void Pay (string name,string payLoad)
	{
		
	}

	public virtual void ShowTips(string msg)
	{

	}

	public virtual void OpenWifiSetting()
	{
		
	}

	public virtual void SetAlarm(string msg)
	{

	}

	public virtual void QuitGame(string msg)
	{

	}

	public virtual string GetDeviceID()
	{
		// This is a fixed placeholder string, not a real device id.
		return "not found";
	}

	public virtual bool UpdatedAppVersion()
	{
		return false;
	}

	public virtual string getMacAddress ()
	{
		// This returns the literal text "null", not a null reference, so callers testing for null
		// will not detect it.
		return "null";
	}

	public virtual void CrashInfo(string msg){}

	public virtual void SetUserProperty(string key,string value){}

	public virtual void LogEvent(string key,string json){}

	public virtual void Share(int id){}

	public virtual string extraInfo { get{ return string.Empty;} }

	public virtual string loginUin { get{ return string.Empty;} }

	public virtual string nickName { get{ return string.Empty;} }

	public virtual string sessionId { get{ return string.Empty;} }
}
