/*
 * Drives the compact enemy stronghold panel, showing the attack cost in red when gold is short and
 * difficulty stars. Rewards appear in red when they would push a resource over its cap, alongside
 * the fight cooldown. Init takes an integer mode, a map table id or reward list, and the world
 * point under the mouse, then fills the widgets and broadcasts an open notification after 0.2
 * seconds. Filling the rewards counts the over-cap entries in mOverproof. DoAttack reads that
 * count to ask for confirmation before Attack records the enter-map mode and opens the squad
 * screen.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using NetProto;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class EnemyStrongholdPanelShort : MonoBehaviour
{
    //资源区
    public List<GameObject> ObtainResourceList = new List<GameObject>();
    public Text NeedResourceCountForAttack;
    public GameObject Kuang;
    public Button BtSpyOn;
    public Button BtAttack;
    public GameObject mAttTextObj;
    public Text mCd;
    public Text mNameText;
    private int MapID = -1;
    private int Position;
    public GameObject[] mDiffStat;
    private ulong mTargetGuidForPVP; //当前选中PVP的目标托玩家GUID
    private List<uint> ObtainRes = new List<uint>();
    /// <summary>
    /// Number of shown rewards that would exceed the player's cap. It is reset in OnDisable and at
    /// every refill, and a nonzero value makes DoAttack ask before attacking.
    /// </summary>
    private int mOverproof = 0;
    private int mIsPVE = -1; //-1表示默认的，0是PVE（野外）1是PVP,2探险

    /// <summary>
    /// World point captured in Init and used as the camera tween target in DoMoveToTarget.
    /// </summary>
    private Vector3 mAttackTargetPos = new Vector3();
    private bool mRun;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, DoDetect);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, DoAttack);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the cooldown every frame, but only while RefreshTime reported a running countdown.
        if (mRun)
        {
            RefreshTime();
        }
    }
    void OnDisable()
    {
        // Resets the over-cap count when the panel is disabled; Init recomputes it on the next
        // open.
        mOverproof = 0;
    }
    public void RefreshTime()
    {
        
        int sec = PlayerData.GetInstance().GetCurFightCDTime();
        if (sec == 0)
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
            mCd.text = AttachmentRender.FormatTimeStr(sec * Constant.S_TO_MS);
        }
    }

    //初始化
    public void Init(int TempMapID, int TempPos, int isPVE , List<uint> TempObtainRes = null)
    {
        mIsPVE = isPVE;
        MapID = TempMapID;
        Position = TempPos;
        ObtainRes = TempObtainRes;
        // Converts the mouse position at open time. The z value is the distance from the camera,
        // here its height minus 200.
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200));
        InitUIItems();
        RefreshTime();
        this.Invoke("Delay01", 0.2f);
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL");
    }

    void InitUIItems()
    {
        if (NeedResourceCountForAttack != null)
        {
            int needForce = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost");
            // A cost above current gold is shown in red markup; the number itself is the same in
            // both branches.
            if (needForce <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
            {
                NeedResourceCountForAttack.text = needForce.ToString();
            }
            else
            {
                NeedResourceCountForAttack.text = string.Format("<color=#DC0A0AFF>{0}</color>", needForce);
            }         
        }

        if (MapID > 0)
        {
            InitObtainResource(MapID);
            // Name and difficulty come from the map table only on the table-driven path; the list
            // path leaves them as they are.
            mNameText.text = TableDataManager.GetInstance().mapidTable.GetString(MapID, "name");
            int diff = TableDataManager.GetInstance().mapidTable.GetInt(MapID, "levelgrade");
            // Shows as many stars as the levelgrade value: with 5 stars and grade 3, stars 0 to 2
            // are on and 3 to 4 are off.
            for (int i = 0; i < mDiffStat.Length; i++)
            {
                if (i < diff)
                {
                    mDiffStat[i].SetActive(true);
                }
                else
                {
                    mDiffStat[i].SetActive(false);
                }
            }
        }
        else
        {
            InitObtainResource();
        }
    }

    //初始化获得的资源
    void InitObtainResource()
    {
        int nIdx = 0;
        PlayerManager Manager = PlayerManager.GetInstance();
        mOverproof = 0;
        // Index i is the resource type, so it picks both the icon and the SourceType used for the
        // cap check. Zero amounts are skipped and the shown slots are packed to the front.
        for (int i = 0; i < ObtainRes.Count; ++i)
        {
            if (ObtainRes[i] == 0)
            {
                continue;
            }
            if (nIdx > ObtainResourceList.Count - 1 || ObtainResourceList[nIdx] == null)
            {
                break;
            }

            ObtainResourceList[nIdx].GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource(i);

            Transform t = ObtainResourceList[nIdx].transform.FindChild("Text");
            if (t != null)
            {
                string temp = string.Empty;
                // Example: a reward of 300 with 900 held and a cap of 1000 gives 1200 > 1000, so
                // the amount turns red and mOverproof rises. A reward of 100 stays white.
                if (ObtainRes[i] + Manager.GetMoney((SourceType)(i)) > Manager.GetMoneyMax((SourceType)(i)))
                {
                    mOverproof++;
                    temp = string.Format("<color=#ff0000>{0}</color>", ObtainRes[i]);
                }
                else
                {
                    temp = string.Format("<color=#ffffff>{0}</color>", ObtainRes[i]);
                }
                t.gameObject.GetComponent<Text>().text = temp;
            }
            nIdx++;
        }
        // Unused slots after the packed ones are hidden.
        for (int i = nIdx; i < ObtainResourceList.Count; ++i)
        {
            if (ObtainResourceList[i] == null)
                continue;
            ObtainResourceList[i].SetActive(false);
        }
    }
    void InitObtainResource(int DataID)
    {
        int[] ResourceType = TableDataManager.GetInstance().mapidTable.GetIntArray(DataID, "gaintype");
        int[] ResourceCount = TableDataManager.GetInstance().mapidTable.GetIntArray(DataID, "gainamount");
        PlayerManager Manager = PlayerManager.GetInstance();
        mOverproof = 0;
        for (int i = 0; i < ObtainResourceList.Count; i++)
        {
            if (ObtainResourceList[i] == null)
                continue;
            // A negative type or an index beyond the gaintype array hides the slot. Types and
            // amounts are parallel arrays read with the same index.
            if (i >= ResourceType.Length || (ResourceType[i] < 0))
            {
                ObtainResourceList[i].SetActive(false);
                continue;
            }
            ObtainResourceList[i].GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource(ResourceType[i]);
            Transform resourceImage = ObtainResourceList[i].transform.FindChild("Text");
            if (resourceImage != null)
            {
                string temp = string.Empty;
                // Same cap check as the list overload, but the SourceType comes from the table's
                // type value rather than from the index.
                if (ResourceCount[i] + Manager.GetMoney((SourceType)(ResourceType[i])) > Manager.GetMoneyMax((SourceType)ResourceType[i]))
                {
                    mOverproof++;
                    temp = string.Format("<color=#ff0000>{0}</color>", ResourceCount[i]);
                }
                else
                {
                    temp = string.Format("<color=#ffffff>{0}</color>", ResourceCount[i]);
                }
                resourceImage.gameObject.GetComponent<Text>().text = temp;
            }
        }
    }

    //点击探查
    public void DoDetect(GameObject go, PointerEventData eventData)
    {
        // Records the detect mode, then starts detection. Modes 0 and 1 send a request, while mode
        // 2 loads the scene named by MapDataManager and plays the spy sound. The panel stays open
        // after detecting.
        if (mIsPVE == 0)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.DETECT_PVE, 0, false);
        }
        else if (mIsPVE == 1)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.DETECT_PVP, 0, false);
        }
        else if (mIsPVE == 2)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT, 0, false);
        }
        if (mIsPVE == 0)
        {
            MapDataManager.GetInstance().NetDoDetectPVE(Position);
        }
        else if (mIsPVE == 1)
        {
            MapDataManager.GetInstance().NetDoDetectPVP(Position, mTargetGuidForPVP);
        }
        else if (mIsPVE == 2)
        {
            //由于路点比较近，所有直接跳转不先执行移动
            Common.Base.Singleton<SceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");
        }
    }
    //点击攻击
    public void DoAttack(GameObject go, PointerEventData eventData)
    {
        int sec = PlayerData.GetInstance().GetCurFightCDTime();
        // A running cooldown sends the click to the cooldown-clear flow, and no attack starts.
        if (sec != 0)
        {
            PlayerData.GetInstance().OnClearFightCDClick();
            return;
        }
        // Any over-cap reward asks for confirmation first; OnContinueCheck calls Attack only on a
        // positive answer.
        if (mOverproof > 0)
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(13920), OnContinueCheck, Lang.GetUIString(10521), Lang.GetUIString(10520), true);
        }
        else
        {
            Attack();
        }
    }

    //询问点继续
    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
            return;
        Attack();
    }

    void Attack()
    {
        // Modes 0 and 1 record the attack mode and open the squad screen with NetDoAttack. Mode 2
        // also stores the adventure position and opens the activity squad screen with
        // AdventureAttack. It then returns early so the PVE squad screen is not opened as well.
        if (mIsPVE == 0)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVE, 0, false);
        }
        else if (mIsPVE == 1)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVP, 0, false);
        }
        else if (mIsPVE == 2)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ACTIVITY_EXPLORE_HAR, 0, false);
            MapDataManager.GetInstance().SetAdventurePosId(Position);
            SquadUIBridge.GetInstance().ShowSquad(SquadShowType.Activity_pve, MapDataManager.GetInstance().AdventureAttack, null);
            return;
        }
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().NetDoAttack, null);
    }

    void DoMoveToTarget(TweenCallback cb)
    {
        // Moves the camera to the point captured in Init over 0.5 seconds and runs cb when the
        // tween completes.
        Camera.main.transform.DOMove(mAttackTargetPos, 0.5f).OnComplete(cb);
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
            return;
    }


    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        // After an accepted diamond top-up, records the mode and opens the squad screen. Mode 2
        // also stores the adventure position and uses AdventureAttack as the callback.
        if (!Tempb)
            return;
        if (mIsPVE == 0)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVE, 0, false);
        }
        else if (mIsPVE == 1)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ATTACK_PVP, 0, false);
        }
        else if (mIsPVE == 2)
        {
            MapDataManager.GetInstance().SetEnterMapInfo(MapID, Position, EnterMapModle.ACTIVITY_EXPLORE_HAR, 0, false);
            MapDataManager.GetInstance().SetAdventurePosId(Position);
            SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().AdventureAttack, null);
            return;
        }
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().NetDoAttack, null);
    }
}
