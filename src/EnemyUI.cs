/*
 * Builds the panel shown on entering a map: the enemy's name, level, trophies, portrait and
 * possible spoils, plus the player's own resources and experience bar. Start hides the panel for
 * any enter mode outside its nine handled ones and otherwise routes to one fill method per mode.
 * The attack-style modes also hide the attack, return and spoils controls. OnAttack and
 * OnUseDiamondSupplyCheck open the squad screen with a mode-specific start callback, and OnBack
 * returns to the main scene or the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using System.Collections.Generic;
using NetProto;

public class EnemyUI : MonoBehaviour
{
    public GameObject AttackPower;
    public GameObject AttackBtn;
    public GameObject ReturnBtn;
    public GameObject TheSpoils;
    public Text EnemyName;
    public Text EnemyLevel;

    public Text GoldCount;
    public Text WoodCount;
    public Text StoneCount;
    public Text DiamondCount;
    public Text CrystalCount;

    public Text GoldMaxText;
    public Text WoodMaxText;
    public Text MonsterMaxText;
    public Text StoneMaxText;

    public Slider ImageExpQuan;

    public Text mTrophyNum;
    public AtlasImage mHeadImg;

    public List<AtlasImage> ObtainResourceNormalImage = new List<AtlasImage>();
    public List<Text> ObtainResourceNormalCount = new List<Text>();

    void Awake()
    {
        if (!Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
        {
            // Until the ShowDefenceFight guide group is completed, the whole panel object is
            // destroyed.
            GameObject.Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        //配置界面
        var uiPanel = gameObject.transform.FindChild("UIPanel").gameObject;

        // Unless the enter mode is one of the nine listed, the panel is hidden and nothing is
        // filled, not even the player's resources.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.DETECT_PVE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.DETECT_PVP
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ATTACK_PVP
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_BACK_PVP
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_ATTACK_PVP
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_DETECT_PVE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.DETECT_FROM_RANK
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            uiPanel.SetActive(false);
            return;
        }

        // Player resources and the experience bar are set for every shown mode before the
        // mode-specific fill; most fills then hide the experience bar again, and only the rank
        // view keeps it.
        InitPlayerResource();

        // These four detect modes share the table-driven PVE fill.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                == EnterMapModle.DETECT_PVE
           || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                == EnterMapModle.ACTIVITY_EXPEDITION_DETECT
           ||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                == EnterMapModle.ACTIVITY_DETECT_PVE)
        {
            InitPanelForPVE();
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            == EnterMapModle.DETECT_PVP)
        {
            InitPanelForPVP();
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP)
        {
            // ATTACK_PVP, fight-back and activity attack each return right after showing the
            // panel, the same end state that the fall-through path reaches.
            InitPanelGForPvpPoint();

            uiPanel.SetActive(true);
            return;
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP)
        {
            InitPanelForBackOtherInfo();

            uiPanel.SetActive(true);
            return;
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            //活动pvp行动
            InitPanelForActiviTyInfo(); 

            uiPanel.SetActive(true);
            return;
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
        {
            InitFromRank();
        }

        // The PVE-style detect modes, DETECT_PVP and the rank view all reach here.
        uiPanel.SetActive(true);
    }

    /// <summary>
    /// 活动类pve，顾问刺探数据展示
    /// </summary>
    public void InitPanelForPVE()
    {
        ImageExpQuan.gameObject.SetActive(false);

        // The map id indexes the mapid table for the name, level and the gaintype/gainamount
        // arrays, which are read by position.
        int id = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapID();

        EnemyName.text = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(id, "name");
        EnemyLevel.text = string.Format("Lv.{0}",
                Singleton<TableDataManager>.GetInstance().mapidTable.GetInt(id, "maplvl").ToString());

        int[] type = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(id, "gaintype");
        int[] num = Singleton<TableDataManager>.GetInstance().mapidTable.GetIntArray(id, "gainamount");

        // Slots stay index-aligned with the arrays, so a -1 in the middle leaves a gap. For
        // example, gaintype [1, -1, 3] with four slots shows slots 0 and 2 and hides slot 1 (the
        // -1) and slot 3 (past the array's end).
        for (var i = 0; i < ObtainResourceNormalImage.Count; ++i)
        {
            if (i >= type.Length || type[i] == -1)
            {
                ObtainResourceNormalImage[i].gameObject.SetActive(false);
                ObtainResourceNormalCount[i].gameObject.SetActive(false);
            }
            else
            {
                ObtainResourceNormalImage[i].spriteName =
                    UIHellper.GetSpriteNameDependOnSource(type[i]);
                ObtainResourceNormalCount[i].text = num[i].ToString();
            }
        }
    }


    /// <summary>
    /// pvp探索
    /// </summary>
    public void InitPanelForPVP()
    {
        ImageExpQuan.gameObject.SetActive(false);

        int id = MonoSingleton<MapDataManager>.GetInstance().GetMapPosition();

        // With no PVP point at the current position, only the experience bar has been hidden; the
        // texts and slots keep their scene values.
        if (!MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().PvpPoints.ContainsKey(id))
        {
            return;
        }
        PvpPointStruct point = MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().PvpPoints[id];

        EnemyName.text = point.Info.enemy_info.name;
        EnemyLevel.text = string.Format("Lv.{0}", point.Info.enemy_info.level);
        // Trophies are read from the money array at the KT_CUPS index.
        mTrophyNum.text = point.Info.enemy_info.money[(int)ConstProto.KeyType.KT_CUPS].ToString();
        mHeadImg.spriteName =
            Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)point.Info.enemy_info.photo, "icon");

        int count = 0;
        // reward is indexed by resource type, and positive entries are packed into slots from the
        // left, with i choosing the sprite. For example, rewards [0, 50, 0, 20] put type 1 with 50
        // in slot 0 and type 3 with 20 in slot 1, and the loop below hides the rest.
        for (int i = 0; i < point.Info.reward.Count; ++i)
        {
            if (point.Info.reward[i] <= 0)
            {
                continue;
            }
            // Rewards beyond the slot count are dropped.
            if (count >= ObtainResourceNormalImage.Count)
            {
                break;
            }

            ObtainResourceNormalImage[count].spriteName =
                UIHellper.GetSpriteNameDependOnSource(i);
            ObtainResourceNormalCount[count].text = point.Info.reward[i].ToString();

            ++count;
        }

        for (int i = count; i < ObtainResourceNormalImage.Count; ++i)
        {
            ObtainResourceNormalImage[i].gameObject.SetActive(false);
            ObtainResourceNormalCount[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the same header as the PVP detect view but shows no reward slots and hides the attack,
    /// return and spoils controls.
    /// </summary>
    public void InitPanelGForPvpPoint()
    {
        ImageExpQuan.gameObject.SetActive(false);

        AttackBtn.SetActive(false);
        TheSpoils.SetActive(false);
        ReturnBtn.SetActive(false);

        int id = MonoSingleton<MapDataManager>.GetInstance().GetMapPosition();

        // If the point is missing, the controls stay hidden and the header texts keep their scene
        // values.
        if (!MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().PvpPoints.ContainsKey(id))
        {
            return;
        }
        PvpPointStruct point = MonoSingleton<MapDataManager>.GetInstance().GetMapPoints().PvpPoints[id];

        EnemyName.text = point.Info.enemy_info.name;
        EnemyLevel.text = string.Format("Lv.{0}", point.Info.enemy_info.level);
        mTrophyNum.text = point.Info.enemy_info.money[(int)ConstProto.KeyType.KT_CUPS].ToString();
        mHeadImg.spriteName =
            Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)point.Info.enemy_info.photo, "icon");
    } 

    /// <summary>
    /// The header comes from MapDataManager.BackOtherInfo; when that is null, only the controls are
    /// hidden.
    /// </summary>
    public void InitPanelForBackOtherInfo()
    {
        ImageExpQuan.gameObject.SetActive(false);

        AttackBtn.SetActive(false);
        TheSpoils.SetActive(false);
        ReturnBtn.SetActive(false);

        if (MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo != null)
        {
            EnemyName.text = MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo.enemy_name;
            EnemyLevel.text = string.Format("Lv.{0}", MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo.enemy_lev);
            mTrophyNum.text = MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo.enemy_cups.ToString();
            mHeadImg.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString(
                (int)MonoSingleton<MapDataManager>.GetInstance().BackOtherInfo.enemy_ph, "icon");
        }
    }

    /// <summary>
    /// Same as the fight-back view, but the header comes from ActivePvpInfo.
    /// </summary>
    public void InitPanelForActiviTyInfo()
    {
        ImageExpQuan.gameObject.SetActive(false);

        AttackBtn.SetActive(false);
        TheSpoils.SetActive(false);
        ReturnBtn.SetActive(false);

        if (MonoSingleton<MapDataManager>.GetInstance().ActivePvpInfo != null)
        {
            EnemyName.text = MonoSingleton<MapDataManager>.GetInstance().ActivePvpInfo.name;
            EnemyLevel.text = string.Format("Lv.{0}", MonoSingleton<MapDataManager>.GetInstance().ActivePvpInfo.level);
            mTrophyNum.text = MonoSingleton<MapDataManager>.GetInstance().ActivePvpInfo.money[(int)ConstProto.KeyType.KT_CUPS].ToString();
            mHeadImg.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString(
                (int)MonoSingleton<MapDataManager>.GetInstance().ActivePvpInfo.photo, "icon");
        }
    }

    /// <summary>
    /// The rank view hides the spoils and the attack button but keeps the return button and the
    /// experience bar; it reads tmpInfo without a null check.
    /// </summary>
    private void InitFromRank()
    {
        TheSpoils.SetActive(false);
        AttackBtn.SetActive(false);
        msg_PlayerInfo tmpInfo = MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBaseInfo();
        EnemyName.text = tmpInfo.name;
        EnemyLevel.text = string.Format("Lv.{0}", tmpInfo.level);
        mTrophyNum.text = tmpInfo.money[(int)ConstProto.KeyType.KT_CUPS].ToString();
        mHeadImg.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)tmpInfo.photo, "icon");
    }

    public void OnClick()
    {
        AttackPower.SetActive(true);
    }

    /// <summary>
    /// Each enter mode maps to a squad type and a start callback. Expedition detect uses PVE with
    /// NetDoActivityAttack, activity PVE uses Activity_pve with NetDoActivePveStartFight, explore
    /// detect uses PVE with AdventureAttack, and every other mode falls back to NetDoAttack.
    /// </summary>
    public void OnAttack()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
            == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
                MonoSingleton<MapDataManager>.GetInstance().NetDoActivityAttack,null);
        } 
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                 == EnterMapModle.ACTIVITY_DETECT_PVE)
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve,
                MonoSingleton<MapDataManager>.GetInstance().NetDoActivePveStartFight,null);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                    == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT)
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
                MonoSingleton<MapDataManager>.GetInstance().AdventureAttack, null);
        }
        else
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.PVE,
                MonoSingleton<MapDataManager>.GetInstance().NetDoAttack,null);
        }
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (Tempb == false)
        {
            return;
        }
    }

    /// <summary>
    /// On a true answer this opens the PVE squad screen, picking AdventureAttack for explore detect
    /// and NetDoAttack for every other mode; a false answer does nothing.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (Tempb == false)
        {
            return;
        }
        else
        {
           if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle()
                    == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT)
           {
               MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad
                   (SquadShowType.PVE,MonoSingleton<MapDataManager>.GetInstance().AdventureAttack, null);
           }
            else
           {
               MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad
                   (SquadShowType.PVE, MonoSingleton<MapDataManager>.GetInstance().NetDoAttack, null);
           }
        }
    }

    public void OnBack()
    {
        // The main scene is loaded when MapDataManager reports the previous scene was main;
        // otherwise the "map" scene is loaded.
        if (MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain())
        {
            Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
        }
        else
        {
            Singleton<SceneManager>.GetInstance().LoadScene("map");
        }
    }

    ////显示本地存储的资源
    void InitPlayerResource()
    {
        //宝石
        DiamondCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond).ToString();
        GoldCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold).ToString();
        WoodCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Wood).ToString();
        StoneCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Stone).ToString();
        CrystalCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Obsidian).ToString();

        //站点的等级等信息需要根据从服务器获取到的站点Id来确定
        //不是玩家升级了就改变站点的等级
        int CurrentLevelId = 0;

        // Picks the character table row for the next level. With player level 5 and 30 rows, 6 <
        // 30 gives 100006; once level + 1 reaches the row count, the id clamps to 100000 + count.
        if (Singleton<PlayerManager>.GetInstance().GetPlayerLevel() + 1 < Singleton<TableDataManager>.GetInstance().characterTable.GetIDList().Count)
        {
            CurrentLevelId = Singleton<PlayerManager>.GetInstance().GetPlayerLevel() + 100001;
        }
        else
        {
            CurrentLevelId = 100000 + Singleton<TableDataManager>.GetInstance().characterTable.GetIDList().Count; ;
        }

        int PreviousExp = 0;
        // PreviousExp sums the exp column of rows 100001 up to, but not including, CurrentLevelId.
        for (int i = 100001; i < CurrentLevelId; i++)
        {
            PreviousExp = PreviousExp + Singleton<TableDataManager>.GetInstance().characterTable.GetInt(i, "exp");
        }

        // The bar shows progress within the current row: total exp minus PreviousExp, divided by
        // that row's exp. For example, 1200 total, 1000 previous and 400 needed gives 0.5.
        ImageExpQuan.value =
            (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Player_EXP) * 1.0f - PreviousExp) /
            (1.0f * Singleton<TableDataManager>.GetInstance().characterTable.GetInt(CurrentLevelId, "exp"));
    }
}
