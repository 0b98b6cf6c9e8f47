// Stand-in for the Chartboost ads helper: there are no ads, so showing one shows nothing.
public class ChartboostUtil
{
    static ChartboostUtil sInstance;

    public static ChartboostUtil Instance
    {
        get
        {
            if (sInstance == null)
                sInstance = new ChartboostUtil();
            return sInstance;
        }
    }

    public void ShowInterstitialOnHomescreen()
    {
    }
}
