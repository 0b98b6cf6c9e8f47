/*
 * Fills a pop-up for one map battle log. Init stores the record, requests its fight video, sets a
 * title from the result, and shows the enemy's name, level and cup count. It then passes the
 * record on to LogTipCommonInfo. For a main_raided result, it also spawns one loss item for each
 * resource with a positive lost amount.
 */
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using System;

public class LogPopPanel : MonoBehaviour
{
    public Text Title;
    public Text PlayerName;
    public Text PlayerLevel;
    public Text PlayerCupCount;
    public LogTipCommonInfo LogTipCommonInfo;
    public GameObject LoseResourceContainer;

    private msg_LogInfos mLogInfo;

    public void Init(msg_LogInfos logInfo)
    {
        mLogInfo = logInfo;

        InitUIInfo();
    }

    private void InitUIInfo()
    {
        if (mLogInfo == null)
        {
            return;
        }

        // The video request is sent on every Init, before any UI is filled, and nothing here waits
        // for a reply.
        SendFight_video(mLogInfo.video_id);

        switch (mLogInfo.result)
        {
            case msg_LogInfos.status.main_defended:
                Title.text = "主基地防守成功";
                break;

            case msg_LogInfos.status.main_raided:
                Title.text = "主基地防守失败";
                InitLoseResourceUI();
                break;

            // Any other result clears the title rather than keeping an earlier one.
            default:
                Title.text = string.Empty;
                break;
        }

        PlayerName.text = mLogInfo.enemy_name;

        PlayerLevel.text = mLogInfo.enemy_lev.ToString();

        PlayerCupCount.text = mLogInfo.enemy_cups.ToString();

        if (null != this.LogTipCommonInfo)
        {
            this.LogTipCommonInfo.Init(mLogInfo);
        }
    }

    private void InitLoseResourceUI()
    {
        // The list index is the resource kind passed to each item. For example, lost_money [0,
        // 500, 20] makes only two items: Init(1, 500) and Init(2, 20).
        for (int i = 0; i < mLogInfo.lost_money.Count; i++)
        {
            if (mLogInfo.lost_money[i] <= 0)
            {
                continue;
            }

            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/LossResourceItem"));
            go.GetComponent<lossResourceItem>().Init(i, (int)mLogInfo.lost_money[i]);
            go.transform.SetParent(LoseResourceContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }
    }

    void Awake()
    {

    }

    void Update()
    {

    }

    private void SendFight_video(UInt32 video_id)
    {
        msg_c2g_map_fight_video r = new msg_c2g_map_fight_video();

        r.guid = Singleton<PlayerManager>.GetInstance().guid;
        r.video_id = video_id;

        NetController.Send((int)msg_c2g_msg_code.C2G_MAP_FIGHT_VIDEO, r, true);
    }
}
