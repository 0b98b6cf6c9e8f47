/*
 * Shows a popup for an adventure point on the map: Init sets the name from the map table and picks
 * an icon by the point's chapter type, and Start binds the spy and attack buttons. Spying records
 * the explore-detect mode and loads the scene MapDataManager names right away, with a spy sound.
 * Attacking is blocked while a fight cooldown runs; otherwise it records the explore mode and the
 * adventure position, then opens the squad screen with AdventureAttack as callback. Update polls
 * the cooldown only while it is non-zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;
using Common.Base;

public class Enemyhelunbao : MonoBehaviour
{
    public GameObject SpyBtn;
    public GameObject AttackBtn;

    public Text mCd;
    public GameObject mAttTextObj;

    public Text mName;
    public Common.Tools.AtlasImage mIcon;

    int MapID;
    /// <summary>
    /// Row id in adventureTable for this point, used to read its chapter type and rewards.
    /// </summary>
    int Dataid;
    public int Position;

    bool mRun;
    void Start()
    {
        EventTriggerManager.SetClickHandler(SpyBtn, DoDetect);
        EventTriggerManager.SetClickHandler(AttackBtn, DoAttack);
    }

    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(SpyBtn, null);
        EventTriggerManager.SetClickHandler(AttackBtn, null);
    }

    private void Update()
    {
        if (mRun)
        {
            RefreshTime();
        }
    }

    public void RefreshTime()
    {
        int time = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();

        if (time == 0)
        {
            mAttTextObj.SetActive(true);
            mCd.gameObject.SetActive(false);
            mRun = false;
        }
        else
        {
            mAttTextObj.SetActive(false);
            mCd.gameObject.SetActive(true);
            mRun = true;
            mCd.text = AttachmentRender.FormatTimeStr(time * Constant.S_TO_MS);
        }
    }

    public void Init(int id, int temppos, int dataid)
    {
        MapID = id;
        Dataid = dataid;
        Position = temppos;

        // The title is the name column of mapidTable row MapID.
        mName.text = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(MapID, "name");

        int tempType = Singleton<TableDataManager>.GetInstance().adventureTable.GetInt(Dataid, "chaptertype");

        // Types 1 to 3 use a fixed sprite from a fixed atlas; type 4 shows the icon of the first
        // reward item; any other value leaves the icon as set on the prefab.
        switch (tempType)
        {
            case 1:
                mIcon.atlas = Util.LoadResource<Common.Tools.Atlas>("Atlas/Herohead");
                mIcon.spriteName = "herohead_suiji";
                break;
            case 2:
                mIcon.atlas = Util.LoadResource<Common.Tools.Atlas>("Atlas/Totemandtrap");
                mIcon.spriteName = "xj_suiji";
                break;
            case 3:
                mIcon.atlas = Util.LoadResource<Common.Tools.Atlas>("Atlas/Teasure");
                mIcon.spriteName = "Treasure_suiji";
                break;
            case 4:
                mIcon.atlas = Util.LoadResource<Common.Tools.Atlas>("Atlas/Goods");
                // Takes element 0, so an empty rewarditemid array throws here.
                int TempId = Singleton<TableDataManager>.GetInstance().adventureTable.GetIntArray(Dataid, "rewarditemid")[0];
                string TempName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(TempId, "icon");
                mIcon.spriteName = TempName;
                break;
            default:
                break;
        }
        // Sets the cooldown display and starts polling if a cooldown remains.
        RefreshTime();
    }

    /// <summary>
    /// 勘测
    /// </summary>
    public void DoDetect(GameObject go, PointerEventData eventData)
    {
        // Entry info is recorded first, then the scene name is requested from MapDataManager and
        // loaded.
        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT, 0);
        Singleton<SceneManager>.GetInstance().LoadScene( MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");  
    }

    //攻击
    public void DoAttack(GameObject go, PointerEventData eventData)
    {
        // A running cooldown goes to PlayerData's clear-cooldown flow and no attack starts on this
        // click.
        int hourForAttCd = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();

        if (hourForAttCd != 0)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            return;
        }

        Attack();
    }

    void Attack()
    {

        MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ACTIVITY_EXPLORE_HAR, 0);
        // Besides the entry info, the position is stored as the adventure position before the
        // squad screen opens.
        MonoSingleton<MapDataManager>.GetInstance().SetAdventurePosId(Position);
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve,
            new Callback(MonoSingleton<MapDataManager>.GetInstance().AdventureAttack));
    }
}
