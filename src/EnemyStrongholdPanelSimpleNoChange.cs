/*
 * Shows a spy/attack popup for an enemy map point, set up from a plain position, map id and PVE
 * flag. Start binds the two buttons and OnDestroy clears them. Spying and attacking each record
 * the map, position and PVE or PVP mode with MapDataManager first, then send the spy request or
 * open the squad screen with NetDoAttack as its callback. A non-zero fight cooldown blocks
 * attacking, hands the click to PlayerData, and shows as a countdown that Update refreshes until
 * it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Base;

public class EnemyStrongholdPanelSimpleNoChange : MonoBehaviour
{
    public Text NeedResourceCountForAttack;
    /// <summary>
    /// Map position from Init, passed to each MapDataManager call here.
    /// </summary>
    private int Position;
    private int MapID;
    private bool mIsPVE;
    private ulong mTargetGuidForPVP;

    public Button BtSpyOn;
    public Button BtAttack;

    public GameObject mAttTextObj;
    public Text mCd;
    /// <summary>
    /// True while a cooldown remains; Update polls RefreshTime only then.
    /// </summary>
    bool mRun;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, DoDetect);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, DoAttack);

    }

    private void OnDestroy()
    {

        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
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

        // Zero ends polling and shows the attack label; any other value shows the countdown and
        // keeps polling.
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
            // Scaled by Constant.S_TO_MS so FormatTimeStr receives milliseconds.
            mCd.text = AttachmentRender.FormatTimeStr(time * Constant.S_TO_MS);
        }
    }

    public void Init(int TempPos, int TempMapID, bool isPVE)
    {
        MapID = TempMapID;
        mIsPVE = isPVE;
        Position = TempPos;
        // The cost label is optional on the prefab; when present it shows the cost column of
        // characterTable row 100000 plus the player level, so level 12 reads row 100012.
        if (NeedResourceCountForAttack != null)
        {
            NeedResourceCountForAttack.text = Singleton<TableDataManager>.GetInstance().characterTable.GetInt(100000 + Singleton<PlayerManager>.GetInstance().GetPlayerLevel(), "cost").ToString();
        }

        RefreshTime();
        // Invoke finds Delay01 by name after 0.2 seconds; renaming it stops the broadcast without
        // a compile error.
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

        // Entry info with the spy mode is recorded before the spy request goes out.
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.DETECT_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.DETECT_PVP, 0);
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

    //攻击
    public void DoAttack(GameObject go, PointerEventData eventData)
    {

        // A running cooldown goes to PlayerData's clear-cooldown flow and this click ends without
        // attacking.
        int hourForAttCd = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();

        if (hourForAttCd != 0)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            return;
        }


        Attack();
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (true != Tempb) return;
    }

    /// <summary>
    /// Runs Attack only when the confirmation answer is true.
    /// </summary>
    void OnContinueCheck(bool tempb)
    {
        if (true != tempb) return;
        Attack();
    }

    /// <summary>
    /// Records attack mode, then opens the squad screen with the PVE show type for both modes and
    /// NetDoAttack as callback.
    /// </summary>
    void Attack()
    {
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVP, 0);
        }

        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
            new Callback(MonoSingleton<MapDataManager>.GetInstance().NetDoAttack));
    }

    /// <summary>
    /// On a true answer, repeats the same steps as Attack.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (true != Tempb) return;
        if (mIsPVE)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVE, 0);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVP, 0);
        }

        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
            new Callback(MonoSingleton<MapDataManager>.GetInstance().NetDoAttack));
    }

}
