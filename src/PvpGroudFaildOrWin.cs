/*
 * Fills one battle log entry for a PVP fight with the enemy's name, level, score, head, up to
 * eight heroes with their soldier deaths, and one lost resource amount. The check button asks the
 * server for the enemy's base: it locks the screen, registers a response handler and sends the
 * request. On a zero result the reply's player and building data go to MapDataManager and the map
 * scene loads; otherwise only the server time is updated and the screen unlocked.
 */
using System;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PvpGroudFaildOrWin : MonoBehaviour
{
    public GameObject mCheckBtn;

    public Text mTitle;
    public AtlasImage mHeadIcon;
    public Text mLevelText;
    public Text mNameText;
    public AtlasImage mCupIcon;
    public Text mCupNum;
    public AtlasImage[] mFreams;
    public AtlasImage[] mIcons;
    public Text[] mTroopsNum;
    public Text mLossResNum;
    public Text mLossTitle;

    private msg_LogInfos mData;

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
        // Hooked in OnEnable and cleared in OnDisable, so a hidden entry does not react to the
        // button.
        EventTriggerManager.SetClickHandler(mCheckBtn, OnCheckBtnClick);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCheckBtn, null);
    }

    private void OnCheckBtnClick(GameObject go, PointerEventData eventData)
    {
        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_check_other_by_guid clickCheck = new msg_c2g_check_other_by_guid();
        clickCheck.guid = PlayerManager.GetInstance().guid;
        clickCheck.check_guid = mData.enemy_guid;
        // The handler is added before sending so the reply finds it, and it removes itself when
        // the reply arrives.
        NetMsgQueue.AddHandler((int)opcode.MSG_G2C_CHECK_OTHER_BY_ID, OnRankCheckPlayerResponse);
        NetController.Send((int)opcode.MSG_C2G_CHECK_OTHER_BY_ID, clickCheck); ;
    }

    private void OnRankCheckPlayerResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((int)opcode.MSG_G2C_CHECK_OTHER_BY_ID, OnRankCheckPlayerResponse);
        msg_g2c_check_other_by_guid removeRankPlayer = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_check_other_by_guid>();
        if (removeRankPlayer.result == 0)
        {
            // DETECT_FROM_RANK and the stored player and building data decide which scene
            // GetEnterSceneName returns below.
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK);
            MapDataManager.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy<msg_PlayerInfo>(removeRankPlayer.check_player));
            MapDataManager.GetInstance().SetTargetPlayerBuildingInfoForRanking(removeRankPlayer.check_player_build);
            ServerTimer.GetInstance().UpdateTime(removeRankPlayer.server_timestamps);
            SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
        else
        {
            ServerTimer.GetInstance().UpdateTime(removeRankPlayer.server_timestamps);
            LockCanvasManager.GetInstance().UnlockScreen();
        }
    }

    /// <summary>
    /// Must run before the check button is clicked, since OnCheckBtnClick reads mData.
    /// </summary>
    public void Init(msg_LogInfos data)
    {
        mData = data;
        UpdataPlayerInfo();
        UpdataRes();
    }

    public void UpdataPlayerInfo()
    {
        mNameText.text = mData.enemy_name;
        mLevelText.text = string.Format("Lv.{0}", mData.enemy_lev);
        mCupNum.text = mData.enemy_score.ToString();
        mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString((int)mData.enemy_ph, "icon");

        // The loop always runs eight times, so mFreams, mIcons and mTroopsNum need at least eight
        // entries; slots past hero_arr.Count have their frame hidden.
        for (int i = 0; i < 8; i++)
        {
            if (i < mData.hero_arr.Count)
            {
                mFreams[i].gameObject.SetActive(true);
                // Grade and head are read from a normalised hero id whose last three digits become
                // 101, so hero_id 23045 reads row 23101.
                int quality = TableDataManager.GetInstance().heroesTable.GetInt((int)mData.hero_arr[i].hero_id / 1000 * 1000 + 101, "grade");
                mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
                mIcons[i].spriteName = TableDataManager.GetInstance().heroesTable.GetString((int)mData.hero_arr[i].hero_id / 1000 * 1000 + 101, "fighthead");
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
        // Shows element 10 of lost_money as an int, so lost_money needs at least 11 entries.
        mLossResNum.text = ((int)mData.lost_money[10]).ToString();
    }
}
