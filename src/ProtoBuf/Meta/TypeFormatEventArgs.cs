namespace ProtoBuf.Meta
{
    /// <summary>
    /// User hook to determine textual output for a type
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
