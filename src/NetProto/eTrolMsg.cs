namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum eTrolMsg
    {
        c2g_map_pickup_diamond = 10609,
        c2g_map_res_collect = 10616
    }
}
