/// <summary>
/// Tags for GLogger.LogInformation.
/// </summary>
public static class LogTag
{
    public const string FaceBook = "FaceBook";
}
