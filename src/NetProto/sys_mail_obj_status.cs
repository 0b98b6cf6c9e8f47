namespace NetProto
{
    /// <summary>msg_mail.status: 0 unread, 1 read, 2 attachment received (as MailCanvas sets them).</summary>
    public enum sys_mail_obj_status
    {
        SMOS_RECEIVED_ATTACHMENT = 2
    }
}
