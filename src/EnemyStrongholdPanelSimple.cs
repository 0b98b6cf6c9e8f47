/*
 * Drives a small popup for an enemy map point. Init fills it from a PvP point message and two
 * flags, Start binds the spy, attack and move buttons, and OnDestroy clears them. Spying and
 * attacking both first record the map, position and PVE or PVP mode with MapDataManager, then send
 * the spy request or open the squad screen. While the fight cooldown is non-zero, attacking is
 * blocked, and Update keeps polling the cooldown to show a countdown instead of the attack label.
 * The move action works only when Init allowed it, and the panel removes itself after sending it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;
using NetProto;
using Common.Utils;
using Common.Base;
using DG.Tweening;



public class EnemyStrongholdPanelSimple : MonoBehaviour
{
    public Text NeedResourceCountForAttack;
    /// <summary>
    /// Map position copied from point.pos in Init; every MapDataManager call in this class passes
    /// it.
    /// </summary>
    private int Position;
    private bool mIsPVE;
    private int mMapID;
    /// <summary>
    /// Enemy guid from the point, sent only with the PVP spy request.
    /// </summary>
    private ulong mTargetGuidForPVP;

    public Button BtSpyOn;
    public Button BtAttack;
    public Button BtChange;

    public GameObject mAttTextObj;
    public Text mCd;
    public Common.Tools.AtlasImage mHeadIcon;
    public Text mTrophyNum;
    public Text mLevel;
    public Text mName;
    public Text mInfoText;


    /// <summary>
    /// Point message kept from Init; the header texts are read from its enemy_info.
    /// </summary>
    NetProto.msg_PvpPoint FightPoint;
    bool mIsChange;

    /// <summary>
    /// True while a fight cooldown remains, so Update calls RefreshTime only then; RefreshTime
    /// itself sets and clears this flag.
    /// </summary>
    bool mRun;
    /// <summary>
    /// World point under the cursor at Init time, the target DoMoveToTarget moves the camera to.
    /// </summary>
    private Vector3 mAttackTargetPos;

    // Use this for initialization
    void Start()
    {
        // These handlers are cleared again with null in OnDestroy.
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, DoDetect);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, DoAttack);
        EventTriggerManager.SetClickHandler(BtChange.gameObject, DoChange);
    }

    private void OnDestroy()
    {

        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
        EventTriggerManager.SetClickHandler(BtChange.gameObject, null);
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

        // Zero means the cooldown is over: show the attack label, hide the countdown and stop
        // polling; any other value shows the countdown and keeps Update calling back each frame.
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
            // The cooldown value is scaled by Constant.S_TO_MS before formatting, so FormatTimeStr
            // receives milliseconds.
            mCd.text = AttachmentRender.FormatTimeStr(time * Constant.S_TO_MS);
        }
    }

    public void Init(NetProto.msg_PvpPoint point, bool isPVE, int mapID, bool iscanChange = false)
    {
        mMapID = mapID;
        mIsPVE = isPVE;
        FightPoint = point;
        Position = point.pos;
        mTargetGuidForPVP = point.enemy_info.guid;
        mIsChange = iscanChange;
        // Fills UI string 13018 with the value column of shared config row 100095.
        mInfoText.text = string.Format(Lang.GetUIString(13018), Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100095, "value"));

        // The trophy count is the entry of the enemy money array at the AttType.TROPHY index.
        mTrophyNum.text = FightPoint.enemy_info.money[(int)PlayerData.AttType.TROPHY].ToString();
        mLevel.text = string.Format("Lv.{0}", FightPoint.enemy_info.level);
        mName.text = FightPoint.enemy_info.name;
        mHeadIcon.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)FightPoint.enemy_info.photo, "icon");

        // The z passed to ScreenToWorldPoint is the distance in front of the camera, here the
        // camera height minus 200; a camera at y 500 gives a point 300 units out along the view.
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
            Camera.main.transform.position.y - 200f));

        // The move button is only tinted, not disabled: a null material restores the default look,
        // the gray material marks it unusable, and DoChange checks mIsChange itself.
        if (mIsChange)
        {
            BtChange.GetComponent<Image>().material = null;
        }
        else
        {
            BtChange.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");

        }

        // Sets mRun and the label/countdown pair for the current cooldown before the panel shows.
        RefreshTime();
        // Invoke calls Delay01 by name after 0.2 seconds, so renaming that method stops the
        // broadcast without a compile error.
        Invoke("Delay01", 0.2f);
    }

    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL");
    }

    /// <summary>
    /// 勘测
    /// </summary>
    public void DoDetect(GameObject go, PointerEventData eventData)
    {
        // Entry info with the spy mode is recorded before the spy request is sent; PVE sends only
        // the position, PVP also the enemy guid.
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.DETECT_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.DETECT_PVP, 0);
        }

        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().NetDoDetectPVE(Position);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().NetDoDetectPVP(Position, mTargetGuidForPVP);
        }


    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (true != Tempb) return;
    }

    /// <summary>
    /// Confirmation callback: on true it records attack mode and opens the squad screen the same
    /// way Attack does; on false nothing happens.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (true != Tempb) return;
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.ATTACK_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.ATTACK_PVP, 0);
        }

        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
            new Callback(MonoSingleton<MapDataManager>.GetInstance().NetDoAttack));
    }

    //攻击
    public void DoAttack(GameObject go, PointerEventData eventData)
    {
        // A running cooldown hands the click to PlayerData's clear-cooldown flow and returns, so
        // no attack starts on this click even if the cooldown is then cleared.
        int hourForAttCd = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();

        if (hourForAttCd != 0)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            return;
        }

        Attack();
    }

    /// <summary>
    /// Confirmation callback that runs Attack only when the answer is true.
    /// </summary>
    void OnContinueCheck(bool tempb)
    {
        if (true != tempb) return;
        Attack();
    }

    /// <summary>
    /// Records attack mode for PVE or PVP, then opens the squad screen with the PVE show type in
    /// both cases, passing NetDoAttack as the callback to run from it.
    /// </summary>
    void Attack()
    {
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.ATTACK_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mMapID, Position, EnterMapModle.ATTACK_PVP, 0);
        }

        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
            new Callback(MonoSingleton<MapDataManager>.GetInstance().NetDoAttack));
    }

    /// <summary>
    /// Moves the main camera to mAttackTargetPos over 0.5 seconds and calls cb when the tween ends.
    /// </summary>
    private void DoMoveToTarget(TweenCallback cb)
    {
        Camera.main.transform.DOMove(mAttackTargetPos, 0.5f).OnComplete(cb);
    }

    //挪物品
    public void DoChange(GameObject go, PointerEventData eventData)
    {
        // Ignored unless Init was called with iscanChange true.
        if (!mIsChange) return;
        MonoSingleton<MapDataManager>.GetInstance().NetDoChange(Position);
        // The panel removes itself once the move request is sent.
        Destroy(this.gameObject);
    }
}
