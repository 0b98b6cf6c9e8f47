/*
 * Drives the info panel for an enemy stronghold on the map, showing the gold cost of an attack,
 * the rewards and the fight cooldown. It routes the detect, attack and change buttons to
 * MapDataManager. Init stores the target and either a map table id or reward lists, fills the
 * widgets, starts the cooldown display and broadcasts an open notification after 0.2 seconds. Each
 * attack path first records the enter-map mode with SetEnterMapInfo, then opens the squad screen
 * with NetDoAttack as its callback. Detect and change send their request and then destroy the
 * panel.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using NetProto;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

public class EnemyStrongholdPanel : MonoBehaviour
{
    //资源区
    public Text NeedResourceCountForAttack;
    public List<AtlasImage> ObtainResourceList = new List<AtlasImage>();
    public List<Text> ObtainTextList = new List<Text>();
    public GameObject ButtonForChange;
    public GameObject PropAreaGameObject;
    public Button BtSpyOn;
    public Button BtAttack;
    public Button BtChange;
    public GameObject mAttTextObj;
    public Text mCd;
    /// <summary>
    /// Stays -1 until Init. A value above zero selects the table-driven reward display; any other
    /// value uses the lists passed to Init.
    /// </summary>
    private int MapID = -1;
    private int Position;
    private bool bCanChange;
    private bool mIsPVE;
    private ulong mTargetGuidForPVP; //当前选中PVP的目标托玩家GUID

    private List<uint> ObtainRes = new List<uint>();
    private List<uint> ObtainProp = new List<uint>();
    /// <summary>
    /// True while a fight cooldown is counting, so Update keeps refreshing the countdown every
    /// frame.
    /// </summary>
    private bool mRun;
    // Use this for initialization
    void Start()
    {
        // Clicks go through EventTriggerManager, and OnDestroy sets the same three handlers back
        // to null.
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, DoDetect);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, DoAttack);
        EventTriggerManager.SetClickHandler(BtChange.gameObject, DoChange);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtSpyOn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
        EventTriggerManager.SetClickHandler(BtChange.gameObject, null);
    }

    // Update is called once per frame
    void Update()
    {
        if (mRun)
        {
            RefreshTime();
        }
    }
    public void RefreshTime()
    {
        // Zero means no cooldown, so the attack label shows and polling stops. Otherwise the
        // seconds are scaled to milliseconds for the formatter and polling continues.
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
    public void Init(int TempMapID, int TempPos, bool bTempCanChange, bool isPVE, ulong targetGuidForPVP = 0, List<uint> TempObtainRes = null, List<uint> TempObtainProp = null)
    {
        mIsPVE = isPVE;
        MapID = TempMapID;
        Position = TempPos;
        ObtainRes = TempObtainRes;
        ObtainProp = TempObtainProp;
        bCanChange = bTempCanChange;
        mTargetGuidForPVP = targetGuidForPVP;

        InitUIItems();

        RefreshTime();

        // Invoke calls Delay01 by its name as a string, so renaming that method silently stops the
        // notification.
        this.Invoke("Delay01", 0.2f);
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL");
    }

    void InitUIItems()
    {
        //是否需要显示更换按钮
        if (!bCanChange)
        {
            ButtonForChange.SetActive(false);
        }
        //需要资源显示初始化
        if (NeedResourceCountForAttack != null)
        {
            // Attack cost comes from the character table row 100000 plus the player's level; for
            // example, level 12 reads row 100012.
            NeedResourceCountForAttack.text = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost").ToString();
        }

        if (MapID > 0)
        {
            InitObtainResource(MapID);
            InitObtainProp(MapID);
        }
        else
        {
            InitObtainResource();
            InitObtainProp();
        }
    }

    //隐藏道具区域
    void HidePropArea()
    {
        if (PropAreaGameObject != null)
        {
            PropAreaGameObject.SetActive(false);
        }
    }
    //初始化获得的道具
    void InitObtainProp()
    {
        // A null or empty prop list hides the whole prop area instead of individual slots.
        if (ObtainProp == null || ObtainProp.Count == 0)
        {
            HidePropArea();
            return;
        }

        Atlas mPropItemAtlas = Util.LoadResource<Atlas>("Atlas/Goods");
        for (int i = 0; i < ObtainResourceList.Count; i++)
        {
            if (i >= ObtainProp.Count)
            {
                ObtainResourceList[i].gameObject.SetActive(false);
                continue;
            }
            ObtainResourceList[i].atlas = mPropItemAtlas;
            ObtainResourceList[i].spriteName = UIHellper.GetSpriteNameDependOnSource((int)ObtainProp[i]);
        }
    }
    void InitObtainProp(int DataID)
    {
        int[] ObtainProp = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(DataID, "gainitems");
        // A first entry of -1 marks a map without item rewards.
        if (ObtainProp[0] == -1)
        {
            HidePropArea();
            return;
        }

        Atlas mPropItemAtlas = Util.LoadResource<Atlas>("Atlas/Goods");
        for (int i = 0; i < ObtainResourceList.Count; i++)
        {
            if (i >= ObtainProp.Length)
            {
                ObtainResourceList[i].gameObject.SetActive(false);
                continue;
            }
            ObtainResourceList[i].atlas = mPropItemAtlas;
            // Icons here come from the items table by item id, whereas the parameterless overload
            // converts the id through UIHellper.
            ObtainResourceList[i].spriteName = TableDataManager.GetInstance().itemsTable.GetString(ObtainProp[i], "icon");
        }
    }

    //初始化获得的资源
    void InitObtainResource()
    {
        int nIdx = 0;
        Atlas mPropItemAtlas = Util.LoadResource<Atlas>("Atlas/Currency");
        // ObtainRes is indexed by resource type, so the index i itself picks the icon. Zero
        // amounts are skipped and the shown slots are packed: [0, 50, 0, 20] puts type 1 with 50
        // in slot 0, type 3 with 20 in slot 1, and hides the rest.
        for ( int i = 0; i < ObtainRes.Count; ++i )
        {
            if ( ObtainRes[i] == 0 )
            {
                continue;
            }
            // Stops when the slots run out or a slot is unassigned; any remaining rewards are not
            // shown.
            if ( nIdx > ObtainResourceList.Count -1 || ObtainResourceList[nIdx] == null )
            {
                break;
            }
            ObtainResourceList[nIdx].atlas = mPropItemAtlas;
            ObtainResourceList[nIdx].spriteName = UIHellper.GetSpriteNameDependOnSource(i);
            ObtainTextList[nIdx].text = ObtainRes[i].ToString();
            nIdx++;
        }
        for ( int i = nIdx; i < ObtainResourceList.Count; ++i )
        {
            ObtainResourceList[i].gameObject.SetActive( false );
        }
    }
    void InitObtainResource(int DataID)
    {
        int[] ResourceType = TableDataManager.GetInstance().mapidTable.GetIntArray(DataID, "gaintype");
        int[] ResourceCount = TableDataManager.GetInstance().mapidTable.GetIntArray(DataID, "gainamount");
        for (int i = 0; i < ObtainResourceList.Count; i++)
        {
            if (ObtainResourceList[i] == null)
                continue;
            // A negative type marks an empty reward entry. Such slots and those beyond the table
            // array are hidden, while null slots are skipped.
            if (i >= ResourceType.Length || (ResourceType[i] < 0))
            {
                ObtainResourceList[i].gameObject.SetActive(false);
                continue;
            }
            ObtainResourceList[i].spriteName = UIHellper.GetSpriteNameDependOnSource(ResourceType[i]);
            // The amount label is the child named Text; if it is missing, only the icon is
            // updated.
            Transform resourceImage = ObtainResourceList[i].transform.FindChild("Text");
            if (resourceImage != null)
            {
                resourceImage.gameObject.GetComponent<Text>().text = ResourceCount[i].ToString();
            }
        }
    }

    //点击探查
    public void DoDetect(GameObject go, PointerEventData eventData)
    {
        // Records the detect mode for the scene entered next. Then it sends the PVE request by
        // position, or the PVP request with the target's guid.
        if ( mIsPVE )
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.DETECT_PVE, 0, false );
        }
        else
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.DETECT_PVP, 0, false );
        }
        if (mIsPVE)
        {
            MapDataManager.GetInstance().NetDoDetectPVE(Position);
        }
        else
        {
            MapDataManager.GetInstance().NetDoDetectPVP(Position, mTargetGuidForPVP);
        }
        // The panel is destroyed right after sending, so a new one needs Init again.
        Destroy(gameObject);
    }
    //点击攻击
    public void DoAttack(GameObject go, PointerEventData eventData)
    {
        int sec = PlayerData.GetInstance().GetCurFightCDTime();
        // With a running cooldown, the click goes to the cooldown-clear flow instead and no attack
        // starts.
        if (sec != 0)
        {
            PlayerData.GetInstance().OnClearFightCDClick();
            return;
        }
        if ( mIsPVE )
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVE, 0, false );
        }
        else
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVP, 0, false );
        }
        
        // The squad screen is opened with SquadShowType.PVE in both modes, with NetDoAttack passed
        // as its callback.
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().NetDoAttack, null);
    }
    //询问点继续
    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
            return;
        Attack();
    }


    /// <summary>
    /// Repeats the attack start of DoAttack without the cooldown check.
    /// </summary>
    void Attack()
    {
        if ( mIsPVE )
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVE, 0, false );
        }
        else
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVP, 0, false );
        }
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().NetDoAttack, null);
    }
    //替换
    public void DoChange(GameObject go, PointerEventData eventData)
    {
        // Sends the change request for this position, then closes the panel.
        MapDataManager.GetInstance().NetDoChange(Position);
        Destroy(gameObject);
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
            return;
    }


    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        // Declining the diamond top-up returns without attacking; accepting starts the same attack
        // as Attack.
        if (!Tempb)
            return;
        if ( mIsPVE )
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVE, 0, false );
        }
        else
        {
            MapDataManager.GetInstance().SetEnterMapInfo( MapID, Position, EnterMapModle.ATTACK_PVP, 0, false );
        }
        SquadUIBridge.GetInstance().ShowSquad(SquadShowType.PVE, MapDataManager.GetInstance().NetDoAttack, null);
    }
}
