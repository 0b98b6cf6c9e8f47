/*
 * Handles single-string messages for the Android SDK on a component that `AndroidSDKBase.Init`
 * attaches to the connector GameObject. Handlers parse their argument as JSON or split it on
 * underscores, update `PlayerManager`, and broadcast "SDK_LOGIN_RESULT" through `Messenger`. A
 * push token is kept in `mToken` and sent with the player guid to `DranoNexRestApi.ChangeGuid`.
 * This happens at once if a guid exists, or later from a CHANGE_GUID broadcast. After a successful
 * init, a CHECK_AGG_FCM event schedules a check 60 seconds later that fetches the token when no
 * PlayerPrefs entry exists for the guid.
 */
using System;
using UnityEngine;
using LitJson;

using Common.Base;

public class AndroidConnector : MonoBehaviour
{
	bool isInitCallBack = false;
	string mToken;
	public void OnInitCallBack (string error)
	{
		// The first underscore-separated part is the status code. "0_ok" succeeds, "1_timeout"
		// takes the error branch, and a non-numeric first part makes `int.Parse` throw.
		string[] tmp = error.Split ('_');
		GLogger.Log ("OnInitCallBack:" + error);
		if (int.Parse(tmp[0]) == 0) {
			//登录成功
			Messenger.Broadcast<bool> ("SDK_LOGIN_RESULT", true);
			Messenger.AddListener ("CHECK_AGG_FCM",OnCheckAggFcm);
		} else {
			GLogger.LogError (string.Format("AndroidConnector.OnInitCallBack error:{0}", error));
			MessageBoxManager.GetInstance().ShowMessageBox("<color=#ff0000><size=50>支付功能初始化失败！如果继续您不能使用游戏购买功能,请选择继续或重启游戏？</size></color>", OnMessageCallBack,"继续游戏","重启游戏",true);
		}
	}

	void OnCheckAggFcm ()
	{
		// `Invoke` resolves the method by name, so renaming `IsRegisterFcm` silently stops the
		// delayed check.
		Invoke ("IsRegisterFcm", 60);
	}

	void IsRegisterFcm ()
	{
		// The key is the guid's decimal string. The token is only fetched and sent when that key
		// is absent.
		if (!PlayerPrefs.HasKey(PlayerManager.GetInstance().guid.ToString()))
		{
			ISDKInterface sdk =SDKFactory.GetInterface;
			if (sdk != null) {
				mToken = sdk.CheckInfo(string.Empty);
				OnChangeGuid(PlayerManager.GetInstance().guid);
			}
		}
	}

	private void OnMessageCallBack(bool ok)
	{
		if (ok) {
			//登录成功
			Messenger.Broadcast<bool> ("SDK_LOGIN_RESULT", true);
		} else {
			Debug.LogError("后期");
		}
	}

	private void SetCurrencyCode(string code){
		PlayerManager.GetInstance().CurrencyCode = code;
	}

	public void OnGoogleSignIn (string msg)
	{
		GLogger.Log ("OnGoogleSignIn:" + msg);
		JsonData data = JsonMapper.ToObject (msg);
		int isSuccess = (int)data["ret"];

		if (isSuccess == 0) {
			//登录成功
			PlayerManager.GetInstance().Uid = string.Format("{0}{1}","101",data["id"]);
			PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, "101");
		}
	}

	public void OnGoogleSignOut (string msg)
	{
		GLogger.Log ("OnGoogleSignOut:" + msg);
		JsonData data = JsonMapper.ToObject (msg);
		bool isSuccess = (bool)data["isSuccess"];

		if (isSuccess) {
		}
	}

	public void OnGoogleRevokeAccess (string msg)
	{
		JsonData data = JsonMapper.ToObject (msg);
		bool isSuccess = (bool)data["isSuccess"];
		
		if (isSuccess) {
			
		} 
	}

	void FcmTokenCallBack(string token)
	{
		if (!string.IsNullOrEmpty (token)) {
			
			mToken = token;
			// A guid of 0 is treated as not yet assigned, so sending waits for the next
			// CHANGE_GUID broadcast.
			if(PlayerManager.GetInstance().guid >0)
			{
				OnChangeGuid(PlayerManager.GetInstance().guid);
			}else
			{
				Messenger.AddListener<ulong> ("CHANGE_GUID", OnChangeGuid);
			}

		} else {
			GLogger.LogErrInfo ("FcmTokenCallBack","fcm token is null");
		}
	}


	void OnChangeGuid(ulong guid)
	{
		// Unsubscribing makes the deferred CHANGE_GUID path fire once. It also runs harmlessly on
		// direct calls.
		Messenger.RemoveListener<ulong>("CHANGE_GUID",OnChangeGuid);
		DranoNexRestApi.ChangeGuid(guid.ToString(),mToken);
	}

	/*
	 * msg="gg_sign_in"登录成功
 	 * msg="gg_sign_out"登录退出成功
	 */
	public void OnCallBackMainActivityComplete (string msg)
	{
		GLogger.Log ("OnCallBackMainActivityComplete:" + msg);
		if (msg == "gg_sign_in") {
			Messenger.Broadcast<bool> ("SDK_LOGIN_RESULT", true);
		}else if(msg=="gg_sign_out")
		{
			
		}else if(msg=="gg_sign_remove")
		{
		}
	}

	public void OnLogin(string msg)
	{
		JsonData data = JsonMapper.ToObject (msg);
		// A `ret` of 0 copies uid and session into `PlayerManager` and broadcasts true. Any other
		// value broadcasts false.
		int ret = (int)data["ret"];
			if(ret ==0)
			{
				GLogger.LogInformation(Common.Base.GLogger.Module.PLATFORM_SDK,"login",msg);
				PlayerManager.GetInstance().Uid = data["uid"].ToString();
				PlayerManager.GetInstance().Session = data ["session"].ToString();
				Messenger.Broadcast<bool> ("SDK_LOGIN_RESULT", true);
			}else
			{
				GLogger.LogErrInfo("sdk login","error:"+msg);
				Messenger.Broadcast<bool> ("SDK_LOGIN_RESULT", false);
			}
	}

	public void OnBuyCallBack (string param)
	{
		JsonData data = JsonMapper.ToObject (param);
		int ret = (int)data ["ret"];
		if (ret == 0) {
		}
	}

	public void OnBuyError(string msg)
	{
		GLogger.LogError ("AndroidConnector.OnBuyError:{0}", msg);
	}

	void LoadObbState (string msg)
	{

	}
}
