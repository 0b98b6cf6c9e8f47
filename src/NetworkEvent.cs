/// <summary>
/// Connection events; success is 1, and both failures are negative.
/// </summary>
public enum NetworkEvent
{
    Connect = 1,
    ConnectError = -1,
    Disconnect = -2,
};
