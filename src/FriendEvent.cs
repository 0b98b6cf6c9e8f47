/// <summary>
/// Message names of the friend pushes; the same strings as in MessageEventType, which the
/// friend screens listen to.
/// </summary>
public class FriendEvent
{
    public const string FRIEND_REQ_ADD_PUSH_COME = MessageEventType.FRIEND_REQ_ADD_PUSH_COME;
    public const string FRIEND_DEAL_REQ_PUSH_COME = MessageEventType.FRIEND_DEAL_REQ_PUSH_COME;
    public const string FRIEND_DELETE_ME_PUSH_COME = MessageEventType.FRIEND_DELETE_ME_PUSH_COME;
    public const string FRIEND_SEND_CHAT_PUSH_COME = MessageEventType.FRIEND_SEND_CHAT_PUSH_COME;
    public const string FRIEND_SEND_POWER_PUSH_COME = MessageEventType.FRIEND_SEND_POWER_PUSH_COME;
    public const string FRIEND_FRD_DATA_CHANGE_PUSH = MessageEventType.FRIEND_FRD_DATA_CHANGE_PUSH;
}
