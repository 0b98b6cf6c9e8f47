/// <summary>
/// Lazily creates one AGoogleSDK on the first GetInterface access, sets its Appid, and returns that
/// same instance on later calls.
/// </summary>
public class SDKFactory
{
    private static ISDKInterface mSdk;

    public static ISDKInterface GetInterface
    {
        get
        {
            if (mSdk == null)
            {
                var android = new AGoogleSDK();
                android.Appid = "YOUR_APP_ID";
                mSdk = android;
            }
            return mSdk;
        }
    }
}
