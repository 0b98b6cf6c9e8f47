/*
 * Fills one battle-log row for a PvP win from a msg_LogInfos record: the enemy's name, level,
 * cups, head icon and up to eight hero slots showing soldier losses. Init stores the record and
 * redraws. The single check button sends a look-up request for the enemy. When the request
 * succeeds, the enemy's player and building data go to MapDataManager and the map scene loads.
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

public class PvpPointWin : MonoBehaviour
{
    public GameObject mCheckBtn;
    public AtlasImage mHeadIcon;
    public Text mLevelText;
    public Text mNameText;
    public AtlasImage mCupIcon;
    public Text mCupNum;

    public AtlasImage[] mFreams;
    public AtlasImage[] mIcons;
    public Text[] mTroopsNum;
    

    /// <summary>
    /// The log record set by Init and read by the redraw and the check handler.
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
        // Attached on every enable and cleared on disable, so clicks only register while the row
        // is active.
        EventTriggerManager.SetClickHandler(mCheckBtn, OnCheckBtnClick);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCheckBtn, null);

    }
    private void OnCheckBtnClick(GameObject go, PointerEventData eventData)
    {
        // Locks the screen until the reply arrives; the handler is registered before Send so it is
        // listening in time.
        LockCanvasManager.GetInstance().LockScreen(true);

        NetProto.msg_c2g_check_other_by_guid msg = new NetProto.msg_c2g_check_other_by_guid();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.check_guid = mData.enemy_guid;
        NetMsgQueue.AddHandler(AreaNetMsg.MsgErrorCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);
        NetController.Send(AreaNetMsg.MsgID.MSG_C2G_CHECK_OTHER_BY_GUID, msg, true);
    }
    private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        // Self-removal keeps one reply per request and leaves no listener behind after the row is
        // gone.
        NetMsgQueue.RemoveHandler(AreaNetMsg.MsgErrorCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);

        NetProto.msg_g2c_check_other_by_guid msg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_check_other_by_guid>();
        if (msg.result == ErrorCode.MSG_SUCCEED)
        {
            //成功
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0, false);

            // Enter-map mode is set before the enemy's data is stored and the scene name is read
            // from MapDataManager.
            MapDataManager.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy(msg.check_player));
            MapDataManager.GetInstance().SetTargetPlayerBuildingInfoForRanking(msg.check_player_build);

            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);

            SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
        else
        {
            // A failed look-up only syncs server time and unlocks; the row stays as it was.
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
            LockCanvasManager.GetInstance().UnlockScreen();
        }
    }

    public void Init(NetProto.msg_LogInfos data)
    {
        mData = data;


        UpdataPlayerInfo();

    }

    public void UpdataPlayerInfo()
    {
        mNameText.text = mData.enemy_name;
        mLevelText.text = string.Format("Lv.{0}", mData.enemy_lev);
        mCupNum.text = mData.enemy_cups.ToString();
        mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int)mData.enemy_ph, "icon");


        // Eight fixed slots; the frame, icon and troop arrays each need at least eight entries,
        // and unused slots hide their frame object.
        for (int i = 0; i < 8; i++)
        {
            if (i < mData.hero_arr.Count)
            {
                mFreams[i].gameObject.SetActive(true);
                // The hero id is rounded down to a thousand plus 101 to pick the table row, e.g.
                // 12345 becomes 12101.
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

}
