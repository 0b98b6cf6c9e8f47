using NetProto;

/// <summary>
/// Packet ids that the captain and heartbeat code sends and listens to, taken from the protocol's
/// packet id lists.
/// </summary>
public enum NETWORK_EVENT
{
    PKT_C2G_HEARTBEAT = c2g_packet_id.packet_c2g_heartbeat,
    PKT_G2C_HEARTBEAT = g2c_packet_id.packet_g2c_heartbeat,
    PKT_C2G_CAPTAIN_LOAD = c2g_packet_id.packet_c2g_captain_load,
    PKT_G2C_CAPTAIN_LOAD = g2c_packet_id.packet_g2c_captain_load,
    PKT_C2G_CAPTAIN_RECOVER_COMPLETE = c2g_packet_id.packet_c2g_captain_recover_complete,
    PKT_G2C_CAPTAIN_RECOVER_COMPLETE = g2c_packet_id.packet_g2c_captain_recover_complete,
}
