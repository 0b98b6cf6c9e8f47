/*
 * Builds the tavern page from the server's tavern state. It sets up two summon panels: one paid
 * with prestige that also has free explores, and one paid with diamonds. It turns their clicks
 * into explore requests. Init reads costs and cooldowns from the shared config table, stores
 * elapsed times in PlayerManager, broadcasts that the page opened and starts a repeating
 * text-scroll timer. Refresh routes later results to the matching panel, and OnDispse stops the
 * timer, the scroll tween and both panels.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using DG.Tweening;

public class PubHomePage : MonoBehaviour
{
    public GameObject goClose;
    public PubSummonItem[] pubSummons;
    //文字滚动区域
    public RectTransform txtTalkDesc;
    //定时器
    private uint mTimerId; 


    public void Init(msg_g2c_tavern_base msg)
    {

        TableInfo tableInfo = TableDataManager.GetInstance().shareconfigTable;

        PubSummonItemVo vo = new PubSummonItemVo();
        vo.CurItemType = 0;
        vo.SourceType = SourceType.PRESTIGE;
        vo.TotalTimes = int.Parse( tableInfo.GetString(100025,"value"));
        vo.oneNeedMoney = long.Parse(tableInfo.GetString(100106, "value"));
        vo.tenNeedMoney = long.Parse(tableInfo.GetString(100108, "value"));
        vo.ResidueTimes = (int)msg.explore_free_times;
        // Milliseconds since the last free explore: the server's millisecond timestamp minus the
        // explore time in seconds scaled by 1000.
        long tempTime = (long)msg.server_timestampms - ((long)msg.explore_free_tm * 1000L);
        PlayerManager.GetInstance().HasTavernFreeTimes = vo.ResidueTimes > 0;
        PlayerManager.GetInstance().TavernFreeCDTime = tempTime;
        // Remaining cooldown in ms is the configured cooldown in seconds times 1000 minus the
        // elapsed time. Example: 300 s configured and 100,000 ms elapsed gives 200,000 ms left;
        // zero or negative means the free explore is ready now.
        vo.CDTime = (long.Parse(tableInfo.GetString(100024, "value")) * 1000) - tempTime;
        vo.CallBack = OnClickItem;
        pubSummons[0].Init(vo);

        PubSummonItemVo pubSummonItemVo = new PubSummonItemVo();
        pubSummonItemVo.CurItemType = 1;
        pubSummonItemVo.SourceType = SourceType.Diamond;
        pubSummonItemVo.oneNeedMoney = long.Parse(tableInfo.GetString(100026, "value"));
        pubSummonItemVo.tenNeedMoney =long.Parse( tableInfo.GetString(100027, "value"));
        // Fixed at 1 for the diamond panel, so its ready state depends only on CDTime.
        pubSummonItemVo.ResidueTimes = 1;
        tempTime = (long)msg.server_timestampms - ((long)msg.explore_one_tm * 1000L);
        PlayerManager.GetInstance().TavernDiamondCDTime = tempTime;
        pubSummonItemVo.CDTime = long.Parse(tableInfo.GetString(100107, "value")) * 1000 - tempTime;
        pubSummonItemVo.CallBack = OnClickItem;
        pubSummons[1].Init(pubSummonItemVo);

        Messenger.Broadcast("NOTIFY_OPEN_PUB");

        //启动ui播放文字
        if (mTimerId == 0)
        {
            // Runs OnTalkDescLoop repeatedly; the returned id is kept so OnDispse can delete the
            // timer.
            mTimerId = TimerManager.AddTimer(0, 12000, OnTalkDescLoop);
        }
    }
    /// <summary>
    /// ui文字滚动
    /// </summary>
    private void OnTalkDescLoop()
    {
        // Each run first collapses the text area to zero width, then DOTween grows only the X of
        // sizeDelta to 488 over 2 seconds, replaying the scroll from the start.
        txtTalkDesc.sizeDelta = new Vector2(0, 42);
        DOTween.ToAxis(() => (Vector3)txtTalkDesc.sizeDelta, x => txtTalkDesc.sizeDelta = x, 488, 2, AxisConstraint.X);
    }

    public void Refresh(int type ,int times = 0, long time = 0)
    {
        // Types 0 and 1 update the prestige panel, 2 and 3 the diamond panel; 1 and 3 pass zero
        // counts because the panel then only redraws its ten-pull cost and balance.
        if (type == 0)
        {
            //刷新小的白银招募状态
            pubSummons[0].Refresh(type, times, time);
        }else
        {
            if (type == 1)
            {
                pubSummons[0].Refresh(type, 0, 0);
            }else
            {
                if (type == 2)
                {
                    //刷新大的钻石招募状态
                    pubSummons[1].Refresh(type,times,time);
                }else
                {
                    if (type == 3)
                    {
                        pubSummons[1].Refresh(type, 0, 0);
                    }
                }
            }
        }
    }

    private void OnClickItem(int type)
    {
        // The screen is locked before any request is sent; nothing in this method unlocks it, and
        // a type outside 0–3 locks without sending.
        LockCanvasManager.GetInstance().LockScreen(true);

        // Codes come from PubSummonItem clicks: 0 the free single explore, 1 the single explore, 2
        // the free ten explore, 3 the ten explore, each sent with the player's guid under its own
        // message id.
        if (type == 0)
        {
            //英雄招募 白银 前端进入
            //英雄探索 免费
            msg_c2g_tavern_explore_free msg = new msg_c2g_tavern_explore_free();
            msg.guid = PlayerManager.GetInstance().guid;
            NetController.Send<msg_c2g_tavern_explore_free>(11001, msg);
        }else
        {
            if (type == 1)
            {
                msg_c2g_tavern_explore_one msg = new msg_c2g_tavern_explore_one();
                msg.guid = PlayerManager.GetInstance().guid;
                NetController.Send<msg_c2g_tavern_explore_one>(11002, msg);
            }else
            {
                if (type == 2)
                {
                    //英雄招募 白银 前端进入
                    //英雄探索 10连 免费
                    msg_c2g_tavern_explore_free_ten msg = new msg_c2g_tavern_explore_free_ten();
                    msg.guid = PlayerManager.GetInstance().guid;
                    NetController.Send<msg_c2g_tavern_explore_free_ten>(11004, msg);
                }else
                {
                    if (type == 3)
                    {
                        msg_c2g_tavern_explore_ten msg = new msg_c2g_tavern_explore_ten();
                        msg.guid = PlayerManager.GetInstance().guid;
                        NetController.Send<msg_c2g_tavern_explore_ten>(11003, msg);
                    }
                }
            }
        }
    }

    public void OnDispse()
    {
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
        }
        // Reset even when no timer was running, so a later Init starts a fresh one.
        mTimerId = 0;
        // DOKill(false) stops the scroll tween without jumping it to its end.
        txtTalkDesc.DOKill(false);
        pubSummons[0].OnDispose();
        pubSummons[1].OnDispose();
    }
}
