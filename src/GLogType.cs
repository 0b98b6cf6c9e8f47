/// <summary>
/// Channel number for GLogger.LogInformation: a line meant for the console.
/// </summary>
public static class GLogType
{
    public const int GLOG_TO_CONSOLE = 0;
}
