/*
 * Drives the king defense entry panel. On open it wires the button and network handlers, reads the
 * stored cooldown and asks the server for the current state. The load reply either resumes a
 * started run or shows the cooldown countdown, which Update redraws once a second through
 * RefreshTime while mRun is set. A difficulty button sends a start request; that reply, like a
 * resumed run, stores map entry data, closes the panel and moves the camera before loading the
 * battle scene. The speed-up button prices the remaining cooldown in diamonds and can send a clear
 * request.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;
using Common.Base;

public class KingDefensePanel : UIPanel
{
    public Text mDesText;
    public GameObject mCloseBtn;
    public GameObject mGrid;
    public GameObject mSpeedUpBtn;
    public GameObject CountDownLabel;
    public Slider mTimeSlider;
    public Text mTime;
    public GameObject[] mDefenseBtn;
    /// <summary>
    /// Not a duration: RefreshTime subtracts it from server time in seconds, so it acts as the
    /// cooldown's start stamp. A value of 0 lets the difficulty buttons send.
    /// </summary>
    int mCD;
    /// <summary>
    /// World point captured when the panel opens, used as the target of the camera tween in
    /// DoMoveToTarget.
    /// </summary>
    Vector3 mAttackTargetPos;
    bool mRun = false;
    /// <summary>
    /// Time.time of the last RefreshTime call, which Update uses to redraw the countdown about once
    /// per second.
    /// </summary>
    float mLastRefreshTime;

    void Start()
    {
    }

    void Update()
    {
        if (mCD != 0 && mRun)
        {
            if (Time.time - mLastRefreshTime >= 1)
                RefreshTime();
        }
    }

    void OnOpenKingDefensePanel()
    {
        OpenPanel();
    }

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        for (int i = 0; i < mDefenseBtn.Length; i++)
        {
            EventTriggerManager.SetClickHandler(mDefenseBtn[i], DefenseBtn);
        }
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mSpeedUpBtn, SpeedUpBtnClick);
        // These handlers are registered before SendKingDefenceLoad below so that its reply is
        // caught, and OnClosePanel removes the same three.
        NetMsgQueue.AddHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_LOAD, OnLoadKingDefenceResponse);
        NetMsgQueue.AddHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_START, OnLoadKingDefenceStartResponse);
        NetMsgQueue.AddHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_CLEAR, OnClearCDResponse);
        // The screen point under the cursor, at a depth of the camera's height minus 200, becomes
        // the camera's tween target.
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200));
        mCD = MapDataManager.GetInstance().king_cd;
        // Draws the countdown from the stored cooldown before the server reply arrives; if no time
        // remains, the difficulty buttons are enabled.
        RefreshTime();
        SendKingDefenceLoad();
    }

    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mSpeedUpBtn, null);
        NetMsgQueue.RemoveHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_LOAD, OnLoadKingDefenceResponse);
        NetMsgQueue.RemoveHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_START, OnLoadKingDefenceStartResponse);
        NetMsgQueue.RemoveHandler((int)NetProto.MSGID.MSG_G2C_KINGDEFENCE_CLEAR, OnClearCDResponse);
    }

    void SendKingDefenceLoad()
    {
        NetProto.msg_c2g_kingdefence_load kload = new NetProto.msg_c2g_kingdefence_load();
        kload.charguid = PlayerManager.GetInstance().guid;
        NetController.Send((int)NetProto.MSGID.MSG_C2G_KINGDEFENCE_LOAD, kload);
    }

    private void OnLoadKingDefenceResponse(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_kingdefence_load kload = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_kingdefence_load>();
        if (kload.result == NetProto.ERROR_CODE.SUCCEED)
        {
            //未完成
            if (kload.is_started == false)
            {
                // Not started: the reply carries the cooldown stamp, and a positive stamp grays
                // the difficulty buttons and starts the per-second countdown in Update.
                MapDataManager.GetInstance().ishalfKingDef = false;
                MapDataManager.GetInstance().king_cd = (int)kload.cd_tm;
                mCD = MapDataManager.GetInstance().king_cd;
                if (mCD > 0)
                {
                    CountDownLabel.SetActive(true);
                    SetDefenseBtnType(false);
                    mRun = true;
                }
                RefreshTime();
            }
            else
            {
                // Already started: the run's level, skill points, coin and magic state are
                // restored for the battle scene, and the map is then entered the same way as after
                // a fresh start.
                MapDataManager.GetInstance().ishalfKingDef = true;
                MapDataManager.GetInstance().level_id = (int)kload.level_id;
                MapDataManager.GetInstance().skill_point = (int)kload.skill_point;
                MapDataManager.GetInstance().magic_coin = (int)kload.magic_coin;
                MapDataManager.GetInstance().magic_id = kload.magic_id;
                MapDataManager.GetInstance().magic_info = kload.magic_info;
                MapDataManager.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE;
                MapDataManager.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)kload.defenc_id, true);
                SetCommanderInfo();
			    // Handlers are removed before the camera tween, so replies that arrive during the
			    // move are no longer handled here.
			    OnClosePanel();
			    DoMoveToTarget();
            }
        }
    }

    /// <summary>
    /// diff_lv is the 1-based index of the pressed difficulty button, as computed in DefenseBtn.
    /// </summary>
    void SendKingDefenceStart(uint diff_lv)
    {
        NetProto.msg_c2g_kingdefence_start kstart = new NetProto.msg_c2g_kingdefence_start();
        kstart.charguid = PlayerManager.GetInstance().guid;
        kstart.diff_lv = diff_lv;
        NetController.Send((int)NetProto.MSGID.MSG_C2G_KINGDEFENCE_START, kstart);
    }

    private void OnLoadKingDefenceStartResponse(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_kingdefence_start kstart = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_kingdefence_start>();
        if (kstart.result == NetProto.ERROR_CODE.SUCCEED)
        {
            // A fresh start marks the first wave and stores the magic ids from the server, then
            // takes the same enter path as a resumed run.
            MapDataManager.GetInstance().isfristwava = true;
            MapDataManager.GetInstance().magic_uint_info = kstart.magic_ids;
            MapDataManager.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE;
            MapDataManager.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)kstart.defenc_id, true);
            SetCommanderInfo();
            OnClosePanel();
            DoMoveToTarget();
        }
    }

	void DoMoveToTarget()
	{
		// The scene load waits for the half-second camera tween to finish, and the scene name
		// comes from the entry info set just before.
		Camera.main.transform.DOMove (mAttackTargetPos, 0.5f).OnComplete (() => {
			SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
		});
	}

    void SendClearCd()
    {
        NetProto.msg_c2g_kingdefence_clear kclear = new NetProto.msg_c2g_kingdefence_clear();
        kclear.charguid = PlayerManager.GetInstance().guid;
        NetController.Send((int)NetProto.MSGID.MSG_C2G_KINGDEFENCE_CLEAR, kclear);
    }

    private void OnClearCDResponse(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_kingdefence_clear kclear = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_kingdefence_clear>();
        if (kclear.result == NetProto.ERROR_CODE.SUCCEED)
        {
            // Zeroing the stamp makes RefreshTime find no time left, so it re-enables the buttons
            // and hides the countdown. The money balance is taken from the reply.
            mCD = 0;
            PlayerManager.GetInstance().SetMoney(kclear.money, FirebaseAnalytics.Param.kingdefence_clear, 0);
            RefreshTime();
        }
    }

    /// <summary>
    /// Passes the battle commander's hero id and skill step to MapDataManager, or null when no
    /// commander is set for battle.
    /// </summary>
    public void SetCommanderInfo()
    {
        NetProto.msg_Captain cap = new NetProto.msg_Captain();
        CommanderHeroData commander = CommanderHeroManager.GetInstance().GetIsBattleCommander();
        if (commander != null)
        {
            cap.dataid = (uint)commander.heroID;
            cap.skill_step = (uint)commander.curSkill;
            MapDataManager.GetInstance().SetAttendCommanderInfo(cap);
        }
        else
        {
            MapDataManager.GetInstance().SetAttendCommanderInfo(null);
        }
    }

    public void RefrshData()
    {

    }

    /// <summary>
    /// Remaining seconds are the configured total minus the time since the stamp, clamped at 0.
    /// Example: a total of 3600, a stamp of 1000 and a server time of 1600 leave 3000 seconds and a
    /// slider of 1 - 3000/3600 ≈ 0.17. When less than one second remains, the countdown stops, the
    /// stamp resets to 0 and the buttons are enabled.
    /// </summary>
    void RefreshTime()
    {
        mLastRefreshTime = Time.time;
        int totalTime = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100109, "value"));
        // Server time is in milliseconds, so dividing by 1000 matches the stamp's seconds.
        int curTime = (int)(ServerTimer.GetInstance().GetServerTime() / 1000);
        int remainTime = totalTime - (curTime - mCD);
        remainTime = Math.Max(remainTime, 0);
        if (remainTime >= 1)
        {
            mTime.text = AttachmentRender.FormatTimeStr(remainTime * Constant.S_TO_MS);
            mTimeSlider.value = 1 - remainTime * 1.0f / totalTime;
        }
        else
        {
            mRun = false;
            mCD = 0;
            SetDefenseBtnType(true);
            CountDownLabel.SetActive(false);
        }
    }

    /// <summary>
    /// Ignored while a cooldown stamp is set. Button index 0 sends difficulty 1, index 1 sends 2,
    /// and so on.
    /// </summary>
    void DefenseBtn(GameObject go, PointerEventData eventData)
    {
        if (mCD != 0)
            return;
        for (uint i = 0; i < mDefenseBtn.Length; i++)
        {
            if (go == mDefenseBtn[i])
            {
                SendKingDefenceStart(i + 1);
            }
        }
    }

    /// <summary>
    /// Runs after the player answers the price dialog. The balance check uses DiamondManeger's
    /// price for the remaining seconds, and a shortfall offers the diamond shop instead of sending
    /// the clear request.
    /// </summary>
    void OnIfImmediateCheck(bool Tempb)
    {
        if (Tempb == false)
        {
            return;
        }
        int totalTime = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100109, "value"));
        int curTime = (int)(ServerTimer.GetInstance().GetServerTime() / 1000);
        int remainTime = totalTime - (curTime - mCD);

        int neddiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(remainTime, SourceType.Time);
        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < neddiamond)
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            SendClearCd();
        }
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (Tempb == false)
        {
            return;
        }
        UIHellper.GoToBuyDiamond();
    }

    void SpeedUpBtnClick(GameObject go, PointerEventData eventData)
    {
        int totalTime = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100109, "value"));
        int curTime = (int)(ServerTimer.GetInstance().GetServerTime() / 1000);
        int remainTime = totalTime - (curTime - mCD);
        // The price is the per-hour config value times the started hours, so 3000 seconds left
        // rounds up to 1 hour and 3700 to 2.
        int needDiamond = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100110, "value")) * Mathf.CeilToInt((remainTime*1.0f)/3600);
		string strContent = string.Format(Lang.GetUIString(211308), needDiamond);
		MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(strContent, OnIfImmediateCheck, SourceType.Diamond, needDiamond);
    }

    /// <summary>
    /// true removes the material so the buttons draw normally, and false applies the gray material.
    /// </summary>
    void SetDefenseBtnType(bool b)
    {
        if (b)
        {
            for (uint i = 0; i < mDefenseBtn.Length; i++)
            {
                mDefenseBtn[i].GetComponent<Image>().material = null;
            }
        }
        else
        {
            for (uint i = 0; i < mDefenseBtn.Length; i++)
            {
                mDefenseBtn[i].GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            }
        }
    }
}
