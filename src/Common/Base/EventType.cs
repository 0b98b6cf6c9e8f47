namespace Common.Base
{
    /// <summary>
    /// Kind of a game event. The friend screens name this type (over UnityEngine's EventType) and use
    /// no value of it.
    /// </summary>
    public enum EventType
    {
    }
}
