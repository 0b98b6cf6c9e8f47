/*
 * Every 60 seconds of game time, sends a heartbeat to the game server and a REST heartbeat, and
 * uses each server reply to resync ServerTimer.
 */
using UnityEngine;
using Common.Base;

public class HeartBeatManager : MonoSingleton<HeartBeatManager>
{
    // 心跳时间间隔（秒）
    int mHeartBeatInterval = 60;
    float mLastBeatTime = 0f;

    void Start()
    {
        NetMsgQueue.AddHandler((int)NETWORK_EVENT.PKT_G2C_HEARTBEAT, OnHeartBeat);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler((int)NETWORK_EVENT.PKT_G2C_HEARTBEAT, OnHeartBeat);
    }

    void Update()
    {
        // Time.time starts near 0, so the first beat goes out once a full interval has passed. The
        // timer resets even when HeartBeat skips for lack of a connection, so the next try waits a
        // full interval.
        if (Time.time - mLastBeatTime > mHeartBeatInterval)
        {
            mLastBeatTime = Time.time;
            HeartBeat();
        }
    }

    /// <summary>
    /// 向服务器发送心跳包
    /// </summary>
    void HeartBeat()
    {
        if (!NetController.GetInstance().Connected())
            return;

        NetProto.msg_c2g_heartbeat pHeartBeat = new NetProto.msg_c2g_heartbeat();
        pHeartBeat.guid = PlayerManager.GetInstance().guid;

        NetController.Send<NetProto.msg_c2g_heartbeat>((int)NETWORK_EVENT.PKT_C2G_HEARTBEAT, pHeartBeat);

        DranoNexRestApi.Heartbeat(mHeartBeatInterval);
    }

    void OnHeartBeat(object Sender, System.EventArgs Pack)
    {
        NetProto.msg_g2c_heartbeat pkt_data = new NetProto.msg_g2c_heartbeat();
        pkt_data = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_heartbeat>();

        ServerTimer.GetInstance().UpdateTime(pkt_data.server_timestamps);
    }

    public override void OnUninitSingleton()
    {
    }
}
