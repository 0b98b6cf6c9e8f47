namespace Common.Define
{
    /// <summary>
    /// The Messenger event names of the global EventName, reached by the qualified name.
    /// </summary>
    public class EventName : global::EventName
    {
    }
}
