/*
 * Calls Java methods on the current Unity Android activity through one lazily created shared
 * instance, to check for headphones and read a device identifier.
 */
using UnityEngine;

public class AndroidAdapter {
	private static AndroidAdapter s_Instance;

	public AndroidAdapter() {
	}

	/// <summary>
	/// Builds the instance on the first call and returns that same one on every later call.
	/// </summary>
	public static AndroidAdapter GetInstance() {
		if (s_Instance == null) {
			s_Instance = new AndroidAdapter();
		}

		return s_Instance;
	}

	public bool CheckHeadPhone() {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
       
		// The activity must define checkHeadPhone returning a boolean.
		bool result = jo.Call<bool>("checkHeadPhone");
		return result;
	}
	
	public string GetDeviceId() {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
       
		// The activity must define getDeviceId returning a string.
		string result = jo.Call<string>("getDeviceId");
		return result;
	}
}
