// Stand-in for the game server's settings: the player's photo among those unlocked, and the one gift code the
// stand-in knows, good once.
using System;
using System.Collections.Generic;
using NetProto;

public static class SettingsHandlers
{
    /// <summary>The invented gift code and what it gives: two gold chests.</summary>
    public const string kGiftCode = "WELCOME2026";

    public static void Register(Server server, Dictionary<int, Server.Handler> handlers)
    {
        PlayerState s = server.State;
        GateHandlers.Answer(handlers, (int)MSG.MSG_C2G_CHANGE_PHOTO, package => ChangePhoto(s, package.GetProtoData<msg_c2g_change_photo>()));
        GateHandlers.Answer(handlers, (int)MSG.MSG_C2G_USE_GIFT_CODE, package => UseGiftCode(s, package.GetProtoData<msg_c2g_use_gift_code>()));
    }

    static msg_g2c_change_photo ChangePhoto(PlayerState s, msg_c2g_change_photo request)
    {
        msg_g2c_change_photo reply = new msg_g2c_change_photo();
        reply.guid = s.Guid;
        reply.result = s.PhotoIds.Contains(request.photo) ? msg_g2c_change_photo.status.success : msg_g2c_change_photo.status.failed;
        if (reply.result == msg_g2c_change_photo.status.success)
            s.PhotoId = request.photo;
        Server.Log("change photo to {0}: {1}", request.photo, reply.result);
        reply.photo = s.PhotoId;
        reply.server_timestamps = PlayerState.Now();
        return reply;
    }

    static msg_g2c_use_gift_code UseGiftCode(PlayerState s, msg_c2g_use_gift_code request)
    {
        msg_g2c_use_gift_code reply = new msg_g2c_use_gift_code();
        reply.char_guid = s.Guid;
        string code = (request.code ?? string.Empty).Trim();
        if (code != kGiftCode)
            reply.result = msg_g2c_use_gift_code.status.invalid_code;
        else if (s.GiftCodesUsed.Contains(code))
            reply.result = msg_g2c_use_gift_code.status.has_used;
        else
        {
            s.GiftCodesUsed.Add(code);
            RewardHandlers.GiveItem(s, reply.item, 10002, 2);
            reply.result = msg_g2c_use_gift_code.status.succeed;
        }
        Server.Log("gift code \"{0}\": {1}", code, reply.result);
        reply.server_timestampms = PlayerState.Now();
        return reply;
    }
}
