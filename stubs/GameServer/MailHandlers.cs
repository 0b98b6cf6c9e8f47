// Stand-in for the game server's mail: the player's mails from its state, read, their attachments taken (one or all)
// and deleted (one or all).
using System;
using System.Collections.Generic;
using NetProto;

public static class MailHandlers
{
    const uint kRead = 1;
    const uint kTaken = 2;

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, (int)MessageID.ID_C2S_MAIL_LOAD, package => Load(s));
        GateHandlers.Answer(handlers, (int)MessageID.ID_C2S_MAIL_MARK_READ, package => MarkRead(s, package.GetProtoData<msg_c2g_mail_mark_read>()));
        GateHandlers.Answer(handlers, (int)MessageID.MSGID_MAIL_DELETE_C2G, package => Delete(s, package.GetProtoData<msg_c2g_mail_delete>()));
        GateHandlers.Answer(handlers, (int)MessageID.ID_C2S_MAIL_DELETE_ALL, package => DeleteAll(s));
        GateHandlers.Answer(handlers, (int)MessageID.MSGID_MAIL_RECEIVE_ATTACHEMENT_C2G, package => Receive(s, package.GetProtoData<msg_c2g_mail_receive_attachment>()));
        GateHandlers.Answer(handlers, (int)MessageID.ID_C2S_MAIL_RECEIVE_ALL, package => ReceiveAll(s));
    }

    private static msg_g2c_mail_load Load(PlayerState s)
    {
        msg_g2c_mail_load reply = new msg_g2c_mail_load();
        reply.mail.AddRange(s.Mails);
        reply.mailids.AddRange(s.Mails.ConvertAll(m => m.mailid));
        return reply;
    }

    private static msg_g2c_mail_mark_read MarkRead(PlayerState s, msg_c2g_mail_mark_read request)
    {
        msg_mail mail = s.Mails.Find(m => m.mailid == request.mailid);
        if (mail != null && mail.status == 0)
            mail.status = kRead;
        msg_g2c_mail_mark_read reply = new msg_g2c_mail_mark_read();
        reply.result = mail == null ? msg_response.RESPONSE_FAILED : msg_response.RESPONSE_SUCCESS;
        return reply;
    }

    /// <summary>A mail whose gifts wait is kept.</summary>
    private static bool Deletable(msg_mail mail)
    {
        return mail.type == 0 || mail.status == kTaken;
    }

    private static msg_g2c_mail_delete Delete(PlayerState s, msg_c2g_mail_delete request)
    {
        msg_mail mail = s.Mails.Find(m => m.mailid == request.mailid);
        msg_g2c_mail_delete reply = new msg_g2c_mail_delete();
        reply.result = mail != null && Deletable(mail) && s.Mails.Remove(mail) ? msg_response.RESPONSE_SUCCESS : msg_response.RESPONSE_FAILED;
        Server.Log("delete mail {0}: {1}", request.mailid, reply.result);
        return reply;
    }

    /// <summary>Deletes every read mail without waiting gifts.</summary>
    private static msg_g2c_mail_delete_all DeleteAll(PlayerState s)
    {
        msg_g2c_mail_delete_all reply = new msg_g2c_mail_delete_all();
        foreach (msg_mail mail in s.Mails.FindAll(m => m.status != 0 && Deletable(m)))
        {
            reply.mailids.Add(mail.mailid);
            s.Mails.Remove(mail);
        }
        Server.Log("delete all mails: {0}", reply.mailids.Count);
        return reply;
    }

    private static msg_g2c_mail_receive_attachment Receive(PlayerState s, msg_c2g_mail_receive_attachment request)
    {
        msg_mail mail = s.Mails.Find(m => m.mailid == request.mailid);
        msg_g2c_mail_receive_attachment reply = new msg_g2c_mail_receive_attachment();
        reply.result = msg_response.RESPONSE_FAILED;
        if (mail != null && !Deletable(mail))
        {
            Take(s, mail, reply.reward_res, reply.item);
            reply.result = msg_response.RESPONSE_SUCCESS;
        }
        Server.Log("take mail {0}'s attachment: {1}", request.mailid, reply.result);
        reply.money.AddRange(s.Money);
        return reply;
    }

    private static msg_g2c_mail_receive_all ReceiveAll(PlayerState s)
    {
        msg_g2c_mail_receive_all reply = new msg_g2c_mail_receive_all();
        foreach (msg_mail mail in s.Mails.FindAll(m => !Deletable(m)))
        {
            Take(s, mail, reply.reward_res, reply.item);
            reply.mailids.Add(mail.mailid);
        }
        Server.Log("take all mails' attachments: {0}", reply.mailids.Count);
        reply.money.AddRange(s.Money);
        return reply;
    }

    /// <summary>The mail's gifts join the player's, read from the protocol's form (see PlayerState.AddMail).</summary>
    private static void Take(PlayerState s, msg_mail mail, List<msg_RewardRes> money, List<msg_item> items)
    {
        foreach (ulong attachment in mail.attachments)
        {
            int kind = (int)(attachment >> 48);
            if (kind < 100)
                RewardHandlers.GiveMoney(s, money, kind, (int)((attachment >> 16) & 0xffffffff));
            else if (kind == (int)MailItem.AssetType.EAT_ITEM)
                RewardHandlers.GiveItem(s, items, (int)((attachment >> 16) & 0xffffffff), (int)(attachment & 0xffff));
        }
        mail.status = kTaken;
    }
}
