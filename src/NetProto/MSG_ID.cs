namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum MSG_ID
    {
        MSG_C2G_TRAP_TOTEM_LEVEL_UP = 10801,
        MSG_C2G_TRAP_TOTEM_LVUP_COM = 10802,
        MSG_C2G_TRAP_TOTEM_SPEED_LEVELUP = 10803,
        MSG_G2C_TRAP_TOTEM_LEVEL_UP = 20801,
        MSG_G2C_TRAP_TOTEM_SPEED_LEVELUP = 20803
    }
}
