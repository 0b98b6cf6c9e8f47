/// <summary>Owner of a map resource point, as msg_ResPoint.own_type carries it: 1 is the player's own resource building.</summary>
public enum OWNER_TYPE
{
    RESOURCES = 1
}
