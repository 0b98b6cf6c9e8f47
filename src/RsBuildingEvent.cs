/// <summary>
/// Message names of the resource buildings; the same strings as in MessageEventType.
/// </summary>
public class RsBuildingEvent
{
    public const string RSBUILDING_UPLEVEL_TIME_OVER = MessageEventType.RSBUILDING_UPLEVEL_TIME_OVER;
}
