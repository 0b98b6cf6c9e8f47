/// <summary>
/// A game server of the server list: its id, name, state (1 smooth, 2 normal, 3 busy, 4 full,
/// 5 under maintenance), address and the maintenance message.
/// </summary>
public class ServerInfo
{
    public int ID;
    public string Name;
    public int State;
    public string IP;
    public string Msg;
}
