// Stand-in for the Google Play expansion-file (OBB) downloader plugin: not running on Android,
// so no expansion files are needed and none are fetched.
public static class GooglePlayDownloader
{
    /// <summary>The licensing key the plugin is set up with; none here.</summary>
    public static readonly string GOOGLE_BASE64_PUBLIC_KEY = "";

    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
    }
}
