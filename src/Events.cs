/// <summary>
/// Messenger event names (the values of MessageEventType).
/// </summary>
public static class Events
{
    public const string MAIN_QUEUE = MessageEventType.MAIN_QUEUE;
    public const string RED_POINT_FRD_REQ_CHANGE = MessageEventType.RED_POINT_FRD_REQ_CHANGE;
    public const string RED_SEVENT_DAYS_CHANGE = MessageEventType.RED_SEVENT_DAYS_CHANGE;
    public const string Save_Dragon_Change = MessageEventType.Save_Dragon_Change;
}
