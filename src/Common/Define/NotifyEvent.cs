namespace Common.Define
{
    /// <summary>
    /// Messenger event names (the values of MessageEventType).
    /// </summary>
    public static class NotifyEvent
    {
        public const string NOTIFY_PAUSE = MessageEventType.NOTIFY_PAUSE;
        public const string NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL = MessageEventType.NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL;
    }
}
