namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum S2CMsgID
    {
        _MSG_G2C_DESTROY_BUILD = 20102,
        _MSG_G2C_BUILDING_LEVELUP = 20103,
        _MSG_G2C_CANCEL_BUILDING_LEVELUP = 20104,
        _MSG_G2C_BUILDING_SPEED_LEVELUP = 20105,
        _MSG_G2C_BUILDING_LEVELUP_COMPLETED = 20108,
        _MSG_G2C_TRAP_TOTEM_RECOVER = 20805
    }
}
