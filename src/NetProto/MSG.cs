namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum MSG
    {
        MSG_C2G_CHANGE_PHOTO = 10009,
        MSG_C2G_USE_GIFT_CODE = 11301,
        MSG_G2C_CHANGE_PHOTO = 20009,
        MSG_G2C_USE_GIFT_CODE = 21301
    }
}
