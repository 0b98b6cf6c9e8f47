/// <summary>
/// Shared numeric constants.
/// </summary>
public static class Constant
{
    /// <summary>
    /// Milliseconds in a second.
    /// </summary>
    public const int S_TO_MS = 1000;
}
