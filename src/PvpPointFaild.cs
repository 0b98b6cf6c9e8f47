/*
 * Fills one battle-log row for a PvP loss from a msg_LogInfos record: the enemy's name, level,
 * cups and head icon, up to eight hero slots, four lost resource amounts, and the look of the
 * fight-back button. Init stores the record and redraws everything, and both click handlers read
 * that stored record, so Init has to run before a click is handled. The check button sends a
 * look-up request for the enemy and handles the reply itself. On success it hands the enemy data
 * to MapDataManager and loads the map scene. The fight-back button sends its own request, and
 * MapDataManager handles that reply.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Utils;
using Common.Tools;
using NetProto;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PvpPointFaild : MonoBehaviour
{
    public GameObject mCheckBtn;
    public GameObject mFCBtn;
    public AtlasImage mHeadIcon;
    public Text mLevelText;
    public Text mNameText;
    public AtlasImage mCupIcon;
    public Text mCupNum;

    public AtlasImage[] mFreams;
    public AtlasImage[] mIcons;
    public Text[] mTroopsNum;
    

    public GameObject[] mResBg;
    public AtlasImage[] mResIcon;
    public Text[] mResName;
    public Text[] mNum;

    /// <summary>
    /// The log record shown by this row; only Init assigns it, and every handler and redraw method
    /// reads it.
    /// </summary>
    NetProto.msg_LogInfos mData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        // Handlers are attached each time the object is enabled, so a disabled and re-enabled row
        // stays clickable.
        EventTriggerManager.SetClickHandler(mCheckBtn, OnCheckBtnClick);
        EventTriggerManager.SetClickHandler(mFCBtn, SendFightBack);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCheckBtn, null);
        EventTriggerManager.SetClickHandler(mFCBtn, SendFightBack);

    }
    private void OnCheckBtnClick(GameObject go, PointerEventData eventData)
    {
        // The screen stays locked until the reply handler unlocks it, which blocks repeat clicks
        // while the request is pending.
        LockCanvasManager.GetInstance().LockScreen(true);

        NetProto.msg_c2g_check_other_by_guid msg = new NetProto.msg_c2g_check_other_by_guid();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.check_guid = mData.enemy_guid;
        // The reply handler is registered before Send so that it is already listening when the
        // server answers.
        NetMsgQueue.AddHandler(AreaNetMsg.MsgErrorCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);
        NetController.Send(AreaNetMsg.MsgID.MSG_C2G_CHECK_OTHER_BY_GUID, msg, true);
    }
    private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        // The handler removes itself, so each click's request is answered once and no stale
        // listener stays on the queue.
        NetMsgQueue.RemoveHandler(AreaNetMsg.MsgErrorCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);

        // The event args are expected to be an EventArgsNetPackage carrying the check-other reply.
        NetProto.msg_g2c_check_other_by_guid msg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_check_other_by_guid>();
        if (msg.result == ErrorCode.MSG_SUCCEED)
        {
            //成功
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0, false);

            // Enter-map mode is set first, then the enemy's data is stored as a deep copy, so
            // later changes to the reply do not reach MapDataManager.
            MapDataManager.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy(msg.check_player));
            MapDataManager.GetInstance().SetTargetPlayerBuildingInfoForRanking(msg.check_player_build);

            // Server time is synced from the reply on both branches, before the scene load here.
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);

            SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
        else
        {
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
            LockCanvasManager.GetInstance().UnlockScreen();
        }
    }

    public void SendFightBack(GameObject go, PointerEventData eventData)
    {
        // A positive is_fight_back means this log was already answered, so nothing is sent;
        // UpdataFightBack greys the button in the same case.
        if (mData.is_fight_back > 0)
        {
            return;
        }
        NetProto.msg_c2g_map_log_fight_back msg = new NetProto.msg_c2g_map_log_fight_back();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.log_id = mData.log_id;
        // The log id is stored as the enter-map id, with FIGHT_BACK_PVP as the mode, before the
        // request goes out.
        MapDataManager.GetInstance().SetEnterMapInfo(0, (int)msg.log_id, EnterMapModle.FIGHT_BACK_PVP, 0, false);
        // The reply is routed to MapDataManager.OnFightBackResponse rather than to this row, and
        // the full log record is left in BackOtherInfo.
        NetMsgQueue.AddHandler(AreaNetMsg.MsgErrorCode.MSG_G2C_MAP_LOG_FIGHT_BACK, MapDataManager.GetInstance().OnFightBackResponse);

        MapDataManager.GetInstance().BackOtherInfo = mData;

        NetController.Send(AreaNetMsg.MsgID.MSG_C2G_MAP_LOG_FIGHT_BACK, msg, true);   
    }

    public void Init(NetProto.msg_LogInfos data)
    {
        mData = data;


        // The three redraws only read mData, so their order does not matter.
        UpdataPlayerInfo();

        UpdataRes();

        UpdataFightBack();
    }

    public void UpdataPlayerInfo()
    {
        mNameText.text = mData.enemy_name;
        mLevelText.text = string.Format("Lv.{0}", mData.enemy_lev);
        mCupNum.text = mData.enemy_cups.ToString();
        mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int)mData.enemy_ph, "icon");


        // Exactly eight slots are drawn, so mFreams, mIcons and mTroopsNum each need at least
        // eight entries, and heroes past the eighth are not shown; a slot without a hero only
        // hides its frame object.
        for (int i = 0; i < 8; i++)
        {
            if (i < mData.hero_arr.Count)
            {
                mFreams[i].gameObject.SetActive(true);
                // The table row is the hero id rounded down to a thousand plus 101, e.g. hero_id
                // 12345 gives 12000 + 101 = 12101; grade and fighthead both come from that row.
                int grade = TableDataManager.GetInstance().heroesTable.GetInt(((int)mData.hero_arr[i].hero_id/1000)*1000 + 101, "grade");
                mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)grade);
                mIcons[i].spriteName = TableDataManager.GetInstance().heroesTable.GetString(((int)mData.hero_arr[i].hero_id / 1000) * 1000 + 101, "fighthead");
                mTroopsNum[i].text = mData.hero_arr[i].soldier_die.ToString();
            }
            else
            {
                mFreams[i].gameObject.SetActive(false);
            }

        }
    }

    public void UpdataRes()
    {
        mResIcon[0].spriteName = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Gold, "icon");
        mResName[0].text = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Gold, "name");
        // Slots map to lost_money indices 1 (gold), 3 (food), 2 (stone) and 4 (iron); index 0 is
        // never read, so the list needs at least five entries.
        mNum[0].text = mData.lost_money[1].ToString();


        mResIcon[1].spriteName = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Food, "icon");
        mResName[1].text = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Food, "name");
        mNum[1].text = mData.lost_money[3].ToString();


        mResIcon[2].spriteName = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Stone, "icon");
        mResName[2].text = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Stone, "name");
        mNum[2].text = mData.lost_money[2].ToString();


        mResIcon[3].spriteName = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Iron, "icon");
        mResName[3].text = TableDataManager.GetInstance().resource.GetString((int)ResourceType.Iron, "name");
        mNum[3].text = mData.lost_money[4].ToString();
    }

    public void UpdataFightBack()
    {
        if (mData.is_fight_back > 0)
        {
            // The grey material is loaded from resources each time; the else branch clears it back
            // to the default.
            mFCBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            mFCBtn.GetComponent<Image>().material = null;
        }
    }
}
