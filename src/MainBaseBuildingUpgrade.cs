/// <summary>
/// 基地升级界面
/// </summary>
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using Common.Tools;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Panel that previews a building's upgrade: current and next-level attribute values, unlock text,
/// time, the diamond price and the resource costs. InitBuildingUpgrade must be called with the
/// building's current data before the panel is useful. The two upgrade handlers do not use the
/// cached data; each re-reads the building selected in BuildingEditor and the next-level row at
/// dataId + 1.
/// </summary>
public class MainBaseBuildingUpgrade : MonoBehaviour {


    #region 公有参数
    public Button BtnClose;                             //关闭按钮
    public Button BtOK;                                 //升级按钮
    /// <summary>
    /// Start wires this button to LevelUPNormal, while BtOK goes to LevelUPImmediate.
    /// </summary>
    public Button BtUpgradeTime;                        //升级加速按钮

    public Text Title;                                  //显示标题
    public GameObject ModelPanel;                       //建筑模型加载的地方
    public Text NameText;                               //等级提升示意信息文字
    public Text LevelUPText;                            //升级描述文字
    public Text LevelText;                              //等级文字
    public Text NeedDiamondCount;                       //速升所需金币文字
    public Text UnLockText;                             //解锁的新功能描述
    /// <summary>
    /// Parallel slot arrays: InitBuildingUpgrade indexes AttriButeObj, BeforeAttriButeText,
    /// AfterAttriButeText, AttriButeNameTeXT and AttriButeIcon with the same i. Each must be at
    /// least as long as the longest attribute list a building type can return, or the fill loop
    /// throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] AttriButeObj;                   //五个属性面板
    public Text[] BeforeAttriButeText;                  //升级前属性数值文字
    public Text[] AfterAttriButeText;                   //升级后属性数值文字
    public Text[] AttriButeNameTeXT;                    //属性名称文字
    public AtlasImage[] AttriButeIcon;                  //属性Icon
    /// <summary>
    /// Each entry is expected to have children named "Text" and "Image", which SetNeedResourse
    /// looks up by name; entries past the number of cost types are hidden.
    /// </summary>
    public List<GameObject> NeedResourse = new List<GameObject>();         //消耗材料面板物体
    public GameObject[] ResourseObj;                    //消耗材料物体
    public AtlasImage[] ResourseIcon;                   //消耗材料物体Icon
    public Text[] ResourseNum;                          //消耗材料数量物体
    #endregion

    #region 私有变量
    private MapBuilding CurLevelBuildingData;           //当前建筑等级数据
    /// <summary>
    /// One instance is allocated here and re-initialized by InitById on every InitBuildingUpgrade
    /// call, so each call overwrites the same object.
    /// </summary>
    private MapBuilding NextLevelBuildingData = new MapBuilding();          //缓存当前建筑下一等级建筑数据
    #endregion

    /// <summary>
    /// Building type to attribute-type list, stored as int values of BuildAttributeType; filled
    /// once by InitType and read through _GetTypeArr.
    /// </summary>
    Dictionary<MapBuildingCreateableType, int[]> mTypeDic = new Dictionary<MapBuildingCreateableType, int[]>();
    /// <summary>
    /// Guards InitType, because Dictionary.Add throws on a duplicate key and a second fill would
    /// fail.
    /// </summary>
    bool mIsFirst = true;
    #region 接口实现
    /// <summary>
    /// 初始化
    /// </summary>
    void Start () {
        // Handlers registered here are cleared in OnDestroy by passing null for the same objects.
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, CloseUI);
        EventTriggerManager.SetClickHandler(BtOK.gameObject, LevelUPImmediate);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, LevelUPNormal);
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtOK.gameObject, null);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, null);
    }
    #endregion

    #region 升级条面板初始化设置
    /// <summary>
    /// 设置描述文字层
    /// </summary>
    private void SetLevelUPText()
    {
        // The title shows the player experience from the next level's table row, not the current
        // one.
        Title.text = string.Format(Lang.GetUIString(211301), Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "gainplayerexp"));

        // Seconds from the next-level row; cast to ulong because that is the type
        // Util.GetNeedTimeStr takes.
        int NeedTime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "requiretime");
        LevelUPText.text = string.Format(Lang.GetUIString(211306), Util.GetNeedTimeStr((ulong)NeedTime));
	}

    /// <summary>
    /// 新建物体层的初始化数据
    /// </summary>
    /// <param name="TempBuildingData">基础数据</param>
    public void InitBuildingUpgrade(MapBuilding TempBuildingData)
    {
        // The type table is built lazily on the first init rather than in Start, so it exists even
        // if init runs before Start.
        if (mIsFirst)
        {
            mIsFirst = false;
            InitType();
        }
        int i = 0;
        // Hide every attribute slot first, so slots left over from a building with more attributes
        // stay hidden. For example, a 5-attribute tower followed by a 3-attribute building leaves
        // slots 3 and 4 off.
        for (; i < AttriButeObj.Length; ++i)
		{
			AttriButeObj[i].SetActive(false);
		}
        CurLevelBuildingData = TempBuildingData;
        // The next level is taken as the table row at dataId + 1, with the same instance id as the
        // current building.
        NextLevelBuildingData.InitById(CurLevelBuildingData.id, CurLevelBuildingData.dataId + 1);

        // The slot list comes from UIHellper.GetTypeArr, not from mTypeDic; its length decides how
        // many slots are shown.
        int[] tempArr = UIHellper.GetTypeArr(CurLevelBuildingData.CreateableType);
        for (i = 0; i < tempArr.Length; ++i)
        {
            AttriButeObj[i].SetActive(true);
            AttriButeNameTeXT[i].text = UIHellper.GetShowNameByType((BuildAttributeType)tempArr[i], CurLevelBuildingData);
            AttriButeIcon[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)tempArr[i], CurLevelBuildingData);
            // Displayed values come back as strings and are parsed so the two levels can be
            // subtracted. float.Parse throws FormatException on non-numeric text and uses the
            // current culture's number format.
            float CurLeveTemp = float.Parse(UIHellper.GetShowValuesByBuildData((BuildAttributeType)tempArr[i], CurLevelBuildingData));
            BeforeAttriButeText[i].text = CurLeveTemp.ToString();
            float NextLevelTemp = float.Parse(UIHellper.GetShowValuesByBuildData((BuildAttributeType)tempArr[i], NextLevelBuildingData));
            // Only the gain is shown after the arrow. For example, current 120 and next 150
            // display "120" and "+ 30".
            AfterAttriButeText[i].text = string.Format("+ {0}", NextLevelTemp - CurLeveTemp);
        }

        // Uses the current name with the next level's number, so the text reads as the level being
        // reached.
        NameText.text = string.Format(Lang.GetUIString(211307), CurLevelBuildingData.Name, NextLevelBuildingData.LevelNum);
        // The small level label shows the current level, prefixed with "LV".
        LevelText.text = "LV" + CurLevelBuildingData.LevelNum.ToString();
        // Each '|' in the unlock string becomes a line break, so "A|B" shows on two lines.
        string sLanguage = NextLevelBuildingData.unlockfunction.Replace("|", "\r\n");
        UnLockText.text = sLanguage;      
        SetLevelUPText();
        SetNeedDiamondCount();
        SetNeedResourse();
        // The preview model is built from the next level's data.
        BuildingNamePanel.SetModel(ModelPanel, NextLevelBuildingData);
        // Invoke looks the method up by its name string, so renaming Delay01 silently stops the
        // broadcast. The 0.2-second delay lets listeners receive the open notice after the panel
        // has been filled.
        Invoke("Delay01", 0.2f);
    }
    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN");
    }
    /// <summary>
    /// 设置立即升级需要扣除的钻石数目
    /// </summary>
    private void SetNeedDiamondCount()
    {
        // Same next-level diamondcost value that LevelUPImmediate and OnIfImmediateCheck read, so
        // the label matches the confirm dialog while the selection is the building passed to init.
        NeedDiamondCount.text = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "diamondcost").ToString();
    }

    /// <summary>
    /// 设置普通升级需要的资源数
    /// </summary>
    private void SetNeedResourse()
    {
        // Index-matched arrays: typeArr[i] is a resource type and costArr[i] its amount; costArr
        // must be at least as long as typeArr.
        int[] typeArr = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecosttype");
        int[] costArr = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecostnumber");
        // Loops over the UI slots, not the cost types, so cost types beyond NeedResourse.Count are
        // never shown.
        for (int i = 0; i < NeedResourse.Count; ++i)
        {
            // Slots past the last cost type are hidden and skipped.
            if (i >= typeArr.Length)
            {
                NeedResourse[i].SetActive(false);
                continue;
            }
            Transform textTransform = NeedResourse[i].transform.FindChild("Text");
            if (textTransform != null)
            {
                // Compares the cost with the player's current amount of that resource type; an
                // equal amount counts as affordable.
                if (costArr[i] <= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)typeArr[i]))
                {
                    textTransform.gameObject.GetComponent<Text>().text = costArr[i].ToString();
                }
                else
                {
                    // Unaffordable amounts are wrapped in a red rich-text color tag; the Text
                    // component must have rich text enabled to show it as color.
                    textTransform.gameObject.GetComponent<Text>().text = string.Format("<color=#DC0A0AFF>{0}</color>", costArr[i].ToString());
                }

            }
            //icon
            Transform image = NeedResourse[i].transform.FindChild("Image");
            if (image != null)
            {
                image.gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource(typeArr[i]);
            }

            // Activated only after text and icon are filled, so a reused slot never shows stale
            // values.
            NeedResourse[i].SetActive(true);
        }
    }

    public void AddDiamond()
    {
        
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// 关闭UI界面
    /// </summary>
    private void CloseUI(GameObject go, PointerEventData eventData)
    {
        // Does nothing when no object named "MainCanvas" exists.
        GameObject canvas = GameObject.Find("MainCanvas");
        if (canvas == null) return;
        // Asks a message listener for the Building panel and casts it; the cast throws if the
        // returned panel is not a UIBuildingUpgradesList. Closing that panel is how this upgrade
        // view goes away.
        var tempPanel = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
        if (tempPanel == null) return;
        tempPanel.CloseUI(null, null);
    }

    /// <summary>
    /// 选择钻石不同的回调函数 （升级一般）
    /// </summary>
    /// <param name="Tempb">玩家所做的选择</param>
    private void OnBuyDiamondCheck(bool Tempb)
    {
        // Only a confirmed choice opens the diamond store; declining just closes the dialog.
        if (!Tempb) return;

        UIHellper.GoToBuyDiamond();
    }

    /// <summary>
    /// 是否确定使用钻石进行速升的操作（普通升级）
    /// </summary>
    /// <param name="Tempb">玩家所做的选择</param>
    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb) return;

        // Runs after the confirm dialog and assumes a building is still selected, since it has no
        // null check.
        MapBuilding TempBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // 若钻石不足
        int NeedDiamondNum = CreateBuildingConfirm.NeedDiamondNum(TempBuildingData.dataId + 1);
        // Recomputes the diamond need for the next level at confirm time. If it exceeds the
        // player's diamonds, the buy-diamonds prompt is shown instead of upgrading.
        if (NeedDiamondNum > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), new Callback<bool>(OnBuyDiamondCheck), Lang.GetUIString(14103), "");
            return;
        }

		// false is passed on both normal-upgrade paths; only OnIfImmediateCheck passes true.
		BuildingUpgrade.NetBuildingLevelUP(TempBuildingData.id, false);
		// Closes only after the upgrade request is sent; the failing diamond check above returns
		// without closing.
		CloseUI(null, null);
    }

    /// <summary>
    /// 普通的升级(记得扣除资源)
    /// </summary>
    /// <param name="obj">被操作的物体</param>
    /// <param name="eventData">拖动操作的相关数据</param>
    public void LevelUPNormal(GameObject obj, PointerEventData eventData)
    {
        // Clicking with no building selected does nothing.
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null) return;
        MapBuilding TempBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        int NeedDiamondNum = CreateBuildingConfirm.NeedDiamondNum(TempBuildingData.dataId + 1);
        // A positive diamond need routes the upgrade through a confirm dialog showing the diamond
        // icon and amount, and OnUseDiamondSupplyCheck finishes it. With a need of 0, the upgrade
        // is requested at once.
        if (NeedDiamondNum > 0)
        {
            string content = string.Format(Lang.GetUIString(214104), NeedDiamondNum);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(content, new Callback<bool>(OnUseDiamondSupplyCheck), SourceType.Diamond, NeedDiamondNum);
            return;
        }

        BuildingUpgrade.NetBuildingLevelUP(TempBuildingData.id, false);
        CloseUI(null, null);
    }

    /// <summary>
    /// 是否确定进行立刻升级
    /// </summary>
    /// <param name="Tempb">玩家所做的选择</param>
    private void OnIfImmediateCheck(bool Tempb)
    {
        if (!Tempb) return;

        // 若钻石不足
        int TempId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        // Re-reads diamondcost for the next row at confirm time rather than reusing the number
        // from LevelUPImmediate.
        int NeedDiamondNum = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempId + 1, "diamondcost");
        // Too few diamonds opens the same buy-diamonds prompt as the normal path.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < NeedDiamondNum)
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), new Callback<bool>(OnBuyDiamondCheck), Lang.GetUIString(14103), "");
            return;
        }

        MapBuilding TempBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        // true selects the immediate upgrade.
        BuildingUpgrade.NetBuildingLevelUP(TempBuildingData.id, true);
        CloseUI(null, null);
    }

    /// <summary>
    /// 立刻升级（提示扣除消耗的钻石）
    /// </summary>
    /// <param name="obj">被操作的物体</param>
    /// <param name="eventData">拖动操作的相关数据</param>
    public void LevelUPImmediate(GameObject obj, PointerEventData eventData)
    {
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null) return;
        int TempId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        // This is the price shown in the confirm text; the balance is only checked after the
        // player confirms.
        int NeedDiamondNum = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempId + 1, "diamondcost");

        string content = string.Format(Lang.GetUIString(211308), NeedDiamondNum);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(content, new Callback<bool>(OnIfImmediateCheck), SourceType.Diamond, NeedDiamondNum);
    }
    #endregion

    /// <summary>
    /// Towers get five attributes, most other buildings three, and traps and statues two to five.
    /// Because Add throws on duplicate keys, this must run only once, which mIsFirst ensures.
    /// </summary>
    void InitType()
    {
        mTypeDic.Add(MapBuildingCreateableType.JianTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.TuShiChe, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.JuNuTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,(int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.ShanDianTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,(int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.FaShiTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,(int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.BingTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,(int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });
        mTypeDic.Add(MapBuildingCreateableType.HUOYANTA, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.Range, (int)BuildAttributeType.SwitchTargetProbabilty });

        mTypeDic.Add(MapBuildingCreateableType.BingYing, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.QiShiDaTing, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.TieJiangPu, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.NeiZhengDaTing, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.HuiTuShi, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.XueShiTa, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.TanXianXueHui, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.ZhuJidi, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.JiuGuan,new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.LongXue, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency });

        mTypeDic.Add(MapBuildingCreateableType.DiLeiXianJing, new[] { (int)BuildAttributeType.Range, (int)BuildAttributeType.ArmorReduce,
            (int)BuildAttributeType.XianJingRange });

        mTypeDic.Add(MapBuildingCreateableType.DingShenXianJing, new[] { (int)BuildAttributeType.Range, (int)BuildAttributeType.ArmorReduce,
            (int)BuildAttributeType.XianJingRange, (int)BuildAttributeType.DeathTrgRange });

        mTypeDic.Add(MapBuildingCreateableType.ChaoFengXianJing, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec,
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.ArmorReduce, (int)BuildAttributeType.XianJingRange });

        mTypeDic.Add(MapBuildingCreateableType.ZhaoHuanXianJing, new[] { (int)BuildAttributeType.ArmorReduce, (int)BuildAttributeType.SummonNum,
            (int)BuildAttributeType.SummonHP, (int)BuildAttributeType.SummonDamage});

        mTypeDic.Add(MapBuildingCreateableType.DEBUFF_XIANJING, new[] { (int)BuildAttributeType.ArmorReduce, (int)BuildAttributeType.DeathTrgRange});

        mTypeDic.Add(MapBuildingCreateableType.GongJiDiaoXiang, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, 
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.DeathTrgRange});
              
        mTypeDic.Add(MapBuildingCreateableType.WULI_FANGYU_DiaoXiang, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, 
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.DeathTrgRange});

        mTypeDic.Add(MapBuildingCreateableType.MOFA_FANGYU_Diaoxiang, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, 
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.DeathTrgRange});

        mTypeDic.Add(MapBuildingCreateableType.ShengMingDiaoxiang, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, 
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.DeathTrgRange});

        mTypeDic.Add(MapBuildingCreateableType.HuiFuDiaoxiang, new[] { (int)BuildAttributeType.Damage, (int)BuildAttributeType.DamagePerSec, 
            (int)BuildAttributeType.IncreaseFrequency, (int)BuildAttributeType.DeathTrgRange});
    }

	/// <summary>
	/// Unregistered types get an empty array, so a loop over the result does nothing instead of
	/// throwing KeyNotFoundException.
	/// </summary>
	int[] _GetTypeArr(MapBuildingCreateableType type)
	{
		if (mTypeDic.ContainsKey(type))
		{
			return mTypeDic[type];
		}
		return new int[0];
	}
}
