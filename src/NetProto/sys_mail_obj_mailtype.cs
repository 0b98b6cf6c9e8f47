namespace NetProto
{
    /// <summary>msg_mail.type: a text-only mail or a mail with an attachment.</summary>
    public enum sys_mail_obj_mailtype
    {
        MAIL_TYPE_ONLY_MESSAGE = 0,
        MAIL_TYPE_ATTACHMENT = 1
    }
}
