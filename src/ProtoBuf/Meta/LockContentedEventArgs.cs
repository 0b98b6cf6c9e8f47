namespace ProtoBuf.Meta
{
    /// <summary>
    /// Handles a notification that checking a lock resulted in some form of wait
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
