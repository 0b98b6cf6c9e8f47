/*
 * Displays one defense entry in a Unity panel. Init takes an id and a cooldown, then fills a
 * countdown text, a level and name line, nine hero slots and up to four reward slots from table
 * lookups. While a cooldown is pending, Update refreshes the countdown about once per second until
 * it reaches zero. Reaching zero clears the cooldown and restores the start button. The start
 * button acts only at zero cooldown: it records the entry in MapDataManager, hides the panel and
 * tweens the main camera before loading the scene MapDataManager names.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;
using DG.Tweening;
using NetProto;


/// <summary>
/// 王城防卫 面板
/// </summary>
public class KingIntrusionPanel : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject mCloseBtn;

    /// <summary>
    /// 出征按钮
    /// </summary>
    public GameObject mBeginDefBtn;

    /// <summary>
    /// mLevel and name
    /// </summary>
    public Text mLevelAndName;

    /// <summary>
    ///  防卫关卡
    /// </summary>
    public Text mTitle;

    /// <summary>
    ///  OpenInfomation
    /// </summary>
    public Text mTimeInfoText;


    /// <summary>
    ///  Hero frames
    /// </summary>
    public AtlasImage[] mHeroFreams;

    /// <summary>
    ///  Hero Icons
    /// </summary>
    public AtlasImage[] mHeroIcons;

    /// <summary>
    ///  Reward Frames
    /// </summary>
    public AtlasImage[] mRewardFreams;

    /// <summary>
    ///  Reward Icons
    /// </summary>
    public AtlasImage[] mRewardIcons;

    
    /// <summary>
    /// ID
    /// </summary>
    private int DefID;

    /// <summary>
    /// Row key into defenseTable, read from the intrusion table's defenseid column in Init;
    /// UpDataReward reads rewards with it, so it must be set first.
    /// </summary>
    private int MapID;

    /// <summary>
    /// 冷却时间
    /// </summary>
    private int mCD;

    /// <summary>
    /// 攻击目标坐标
    /// </summary>
    private Vector3 mAttackTargetPos;

    /// <summary>
    /// CD刷新控制
    /// </summary>
   private bool mRun;

    /// <summary>
    /// 记录上次刷新时的系统时间
    /// </summary>
    private float mLastRefreshTime;


    void Start()
    {

    }

    /// <summary>
    /// Click handlers are registered on each enable and cleared again in OnDisable, so a hidden
    /// panel keeps no handlers.
    /// </summary>
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseBtnClick);
        EventTriggerManager.SetClickHandler(mBeginDefBtn, OnBeginBtnClick);
        // ScreenToWorldPoint takes its depth along the camera's view, here the camera's height
        // minus 200, giving the world point under the cursor when the panel opens.
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200));

    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mBeginDefBtn, null);
    }

    private void OnCloseBtnClick(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }

    private void OnBeginBtnClick(GameObject go, PointerEventData eventData)
    {
        // A pending cooldown blocks the start; mCD only returns to zero inside RefreshTime once no
        // time is left.
        if (mCD != 0)
        {
            return;
        }
        MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE;
        // Entry data is stored before the scene load, because DoMoveToTarget reads the target
        // scene name back from MapDataManager.
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.INTRUSION_KING_DEFENSE, DefID, true);
        SetCommanderInfo();
        Messenger.Broadcast<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", false);
        // Hiding the panel runs OnDisable and clears both click handlers; the camera tween belongs
        // to another object and keeps running.
        gameObject.SetActive(false);
         DoMoveToTarget();
    }

    /// <summary>
    /// Passes the commander currently marked for battle, as hero id and current skill step, or null
    /// when there is none.
    /// </summary>
    public void SetCommanderInfo()
    {
        msg_Captain captain = new msg_Captain();
        CommanderHeroData herodata = Singleton<CommanderHeroManager>.GetInstance().GetIsBattleCommander();
        if (herodata != null)
        {
            captain.dataid = (uint)herodata.heroID;
            captain.skill_step = (uint)herodata.curSkill;
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(captain);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(null);
        }
    }

    void DoMoveToTarget()
    {
        // Moves the camera to a fixed local position over 0.6 seconds with cubic ease-in; the
        // scene load starts only in OnComplete, after the move ends.
        Camera.main.transform.DOLocalMove(new Vector3(-19554, 17147, -21930), 0.6f).SetEase(Ease.InCubic).OnComplete(() =>
        {
            Singleton<SceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        });
    }

    private void Update()
    {
        // Ticks only while a cooldown is pending and mRun is set; the one-second check limits
        // RefreshTime to about once per second of game time.
        if (mCD != 0 && mRun)
        {
            if (Time.time - mLastRefreshTime >= 1)
            {
                RefreshTime();
            }
        }
    }

    /// <summary>
    /// Must run before the start button is used, since DefID is set only here. RefreshTime runs
    /// before MapID is read, and UpDataReward must come after MapID is set.
    /// </summary>
    public void Init(int id, int cd)
    {
        DefID = id;
        mCD = cd;
        if (mCD > 0)
        {
            // The grey material marks the button as unavailable; RefreshTime sets the material
            // back to null when time runs out.
            mBeginDefBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            mRun = true;
        }
        RefreshTime();
        MapID = Singleton<TableDataManager>.GetInstance().intrusionTable.GetInt(DefID, "defenseid");
        UpDataHero();
        UpDataReward();
    }

    /// <summary>
    /// Remaining seconds are the table time minus (server seconds minus mCD). Example: time 3600,
    /// server time 10,000,000 ms gives 10,000 s; with mCD 7000 the elapsed part is 3000, so 600 s
    /// remain.
    /// </summary>
    private void RefreshTime()
    {
        mLastRefreshTime = Time.time;
        int openTime = Singleton<TableDataManager>.GetInstance().intrusionTable.GetInt(DefID, "time");
        // Server milliseconds are divided by 1000 so the formula runs in whole seconds; the
        // display converts back with Constant.S_TO_MS.
        int upTime = (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000L);
        int leftTime = openTime - (upTime - mCD);
        // Clamping keeps a passed time at 0, so it takes the else branch instead of showing a
        // negative countdown.
        leftTime = Math.Max(leftTime, 0);
        if (leftTime >= 1)
        {
            string ss = AttachmentRender.FormatTimeStr(leftTime * Constant.S_TO_MS);
            mTimeInfoText.text = string.Format(Lang.GetUIString(17505), ss);
        }
        else
        {
            // The countdown ends for good here. Update stops ticking, mCD clears so the start
            // button works, and the grey material is removed.
            mRun = false;
            mCD = 0;
            mTimeInfoText.text = Lang.GetUIString(17504);
            mBeginDefBtn.GetComponent<Image>().material =null;
        }
    }

    /// <summary>
    /// Hero ids are split by digits. id % 100 is the level, (id / 100) % 100 is the grade for the
    /// frame, and (id / 100) * 100 + 1 is the heroes-table row for name and head. Example: 123456
    /// gives level 56, grade 34 and row 123401.
    /// </summary>
    private void UpDataHero()
    {
        int[] heros =
          Singleton<TableDataManager>.GetInstance().intrusionTable.GetIntArray(
              DefID, "heroid");

        // heros[0] is read without a length check, so the heroid column is expected to hold at
        // least one id.
        int MonsterLevel = heros[0] % 100;

        string monsterName = Singleton<TableDataManager>.GetInstance().
            heroesTable.GetString((heros[0] / 100) * 100 + 1, "name");

        mLevelAndName.text = string.Format("Lv.{0} {1}", MonsterLevel, monsterName);

        // Nine slots are filled and ids past the ninth are not shown. Slots without a hero keep a
        // frame with the default sprite and hide the icon. Both image arrays need at least nine
        // elements.
        for (int i = 0; i < 9; i++)
        {
            if (i < heros.Length)
            {
                mHeroIcons[i].gameObject.SetActive(true);

                int treasureGrade = (heros[i] / 100) % 100;

                mHeroFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)treasureGrade);

                mHeroIcons[i].spriteName = Singleton<TableDataManager>.GetInstance().
            heroesTable.GetString((heros[i] / 100) * 100 + 1, "fighthead");
            }
            else
            {
                mHeroFreams[i].spriteName = "btn_hero02";
                mHeroIcons[i].gameObject.SetActive(false);
            }


        }

    }

    /// <summary>
    /// Fills reward slots in order: currencies, then items, then treasure grades. A column whose
    /// first value is -1 counts as empty. The method returns once four slots are used, dropping
    /// later groups. Example: 2 currencies and 3 items fill slots 0 to 3, and the third item and
    /// all treasures are skipped.
    /// </summary>
    private void UpDataReward()
    {
        int[] Currency =
          Singleton<TableDataManager>.GetInstance().defenseTable.GetIntArray(
              MapID, "gaintype");
        int[] Item =
          Singleton<TableDataManager>.GetInstance().defenseTable.GetIntArray(
              MapID, "itemtype");
        int[] treasureGrade =
         Singleton<TableDataManager>.GetInstance().defenseTable.GetIntArray(
             MapID, "treasuregrade");

        int index = 0;

        if (Currency.Length > 0 && Currency[0] != -1)
        {
            for (int i = 0; i < Currency.Length; i++)
            {
                mRewardIcons[index].gameObject.SetActive(true);
                mRewardFreams[index].spriteName = "btn_hero02";
                // Currency icons come from the Currency atlas, with the sprite name taken from the
                // resource table's icon_bg column.
                mRewardIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Currency");
                mRewardIcons[index].spriteName = Singleton<TableDataManager>.GetInstance().
                        resource.GetString(Currency[i], "icon_bg"); ;
                index++;
                if (index >= 4)
                {
                    return;
                }
            }
        }

        if (Item.Length > 0 && Item[0] != -1)
        {
            for (int i = 0; i < Item.Length; i++)
            {
                mRewardIcons[index].gameObject.SetActive(true);
                // Item frames follow the item's quality from the items table.
                mRewardFreams[index].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().
                        itemsTable.GetInt(Item[i], "quality"));
                mRewardIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Goods");
                mRewardIcons[index].spriteName = Singleton<TableDataManager>.GetInstance().
                        itemsTable.GetString(Item[i], "icon");
                index++;
                if (index >= 4)
                {
                    return;
                }
            }
        }

        if (treasureGrade.Length > 0 && treasureGrade[0] != -1)
        {
            for (int i = 0; i < treasureGrade.Length; i++)
            {
                mRewardIcons[index].gameObject.SetActive(true);
                // Treasure rewards show a frame by grade and the same generic sprite for every
                // grade.
                mRewardFreams[index].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)treasureGrade[i]);
                mRewardIcons[index].atlas = Util.LoadResource<Atlas>("Atlas/Teasure");
                mRewardIcons[index].spriteName = "Treasure_suiji";
                index++;
                if (index >= 4)
                {
                    return;
                }
            }
        }


        // Only reached with fewer than four rewards; the unused slots are hidden.
        for (int j = index; j < 4; j++)
        {
            mRewardIcons[j].gameObject.SetActive(false);
        }

    }








}
