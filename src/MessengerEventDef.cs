/// <summary>
/// Messenger event names (the values of MessageEventType).
/// </summary>
public static class MessengerEventDef
{
    /// <summary>
    /// Each constant is the same string as its MessageEventType namesake, so either name can be
    /// used when adding a listener or sending the message.
    /// </summary>
    public const string CLICK_MY_LOCATION = MessageEventType.CLICK_MY_LOCATION;
    public const string HERO_UPGRADE_CHOOSE_CARD = MessageEventType.HERO_UPGRADE_CHOOSE_CARD;
    public const string HERO_UPGRADE_DONE = MessageEventType.HERO_UPGRADE_DONE;
    public const string NOTIFY_HERO_UP_GRADE_DONE = MessageEventType.NOTIFY_HERO_UP_GRADE_DONE;
    public const string NOTIFY_HERO_UP_GRADE_OPEN = MessageEventType.NOTIFY_HERO_UP_GRADE_OPEN;
}
