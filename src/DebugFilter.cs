/// <summary>
/// Channel numbers for GLogger.LogInformation.
/// </summary>
public static class DebugFilter
{
    public const int Information1 = 1;
}
