/*
 * Drives a building-upgrade panel: InitBuildingUpgrade fills it from the given building's data and
 * from a next-level copy loaded at dataId + 1, reading attribute values, experience, time, diamond
 * cost and resource costs from the buildings table. Start connects the three buttons to closing,
 * the timed upgrade and the instant upgrade, and OnDestroy clears those handlers. Both upgrade
 * paths read the building currently selected in BuildingEditor rather than the data passed to
 * InitBuildingUpgrade. They confirm with a message box, check the diamond balance, send the
 * request through NetBuildingLevelUP and then close through the building list panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;

/// <summary>
/// 建筑升级 Panel
/// </summary>
public class BuildingUpgrade : MonoBehaviour
{
    #region Button
    public Button BtnClose;
    public Button BtOKQuickly;
    public Button BtUpgradeTime;
    #endregion

    #region Text
    public Text Title;
    public GameObject ModelPanel;
    public Text NameText;

    public Text LevelUPText;

    public Text LevelText;
    #endregion

    public Text NeedDiamondCount;

    /// <summary>
    /// Parallel arrays indexed by attribute slot; InitBuildingUpgrade touches the first six slots,
    /// so each array needs at least six entries, and one slot is shown per type returned by
    /// GetTypeArr.
    /// </summary>
    public GameObject[] AttriButeObj;
    public Text[] BeforeAttriButeText;
    public Text[] AfterAttriButeText;

    public Text[] AttriButeNameTeXT;
    public AtlasImage[] AttriButeIcon;

    public GameObject[] ResourseObj;
    public AtlasImage[] ResourseIcon;
    public Text[] ResourseNum;
    #region 
    /// <summary>
    /// Each entry is searched for children named "Text" and "Image"; entries beyond the table's
    /// cost list are hidden.
    /// </summary>
    public List<GameObject> NeedResourse = new List<GameObject>();
    #endregion

    private MapBuilding CurLevelBuildingData;
    /// <summary>
    /// Created once and re-initialised by InitById on every InitBuildingUpgrade call, so the same
    /// object is reused each time the panel is filled.
    /// </summary>
    private MapBuilding NextLevelBuildingData = new MapBuilding();

    void Start()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, CloseUI);
        EventTriggerManager.SetClickHandler(BtOKQuickly.gameObject, LevelUPImmediate);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, LevelUPNormal);
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Sets each button's handler to null, mirroring the three registrations made in Start.
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtOKQuickly.gameObject, null);
        EventTriggerManager.SetClickHandler(BtUpgradeTime.gameObject, null);
    }

    void SetLevelUPText()
    {
        // The title shows the experience gained from the next-level row, and the time text shows
        // that row's requiretime value cast to ulong and formatted by GetNeedTimeStr.
        Title.text = string.Format(Lang.GetUIString(211301), Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "gainplayerexp"));
        int Temp = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "requiretime");
        LevelUPText.text = string.Format(Lang.GetUIString(211306),Util.GetNeedTimeStr((ulong)Temp));
    }

    public void InitBuildingUpgrade(MapBuilding TempBuildingData)
    {
        // Hides all six slots first so slots left over from a building with more attributes do not
        // stay visible.
        for (int i = 0; i < 6; i++)
        {
            AttriButeObj[i].SetActive(false);
        }

        CurLevelBuildingData = TempBuildingData;
        // Keeps the same building id but reads the table row whose dataId is one higher, so the
        // next level is expected at dataId + 1.
        NextLevelBuildingData.InitById(CurLevelBuildingData.id, CurLevelBuildingData.dataId + 1);

        int[] TempTypes = UIHellper.GetTypeArr(CurLevelBuildingData.CreateableType);

        for (int i = 0; i < TempTypes.Length; i++)
        {
            AttriButeObj[i].SetActive(true);
            AttriButeNameTeXT[i].text = UIHellper.GetShowNameByType((BuildAttributeType)TempTypes[i], CurLevelBuildingData);
            AttriButeIcon[i].spriteName = UIHellper.GetShowIconByType((BuildAttributeType)TempTypes[i], CurLevelBuildingData);


            // Values arrive as strings and are parsed as floats; the after text is the difference,
            // e.g. 120 now and 150 next shows "+ 30". A non-numeric string makes float.Parse
            // throw.
            float TempValueFirst = float.Parse(UIHellper.GetShowValuesByBuildData((BuildAttributeType)TempTypes[i], CurLevelBuildingData));
            BeforeAttriButeText[i].text = TempValueFirst.ToString();

            float TempValueSecond = float.Parse(UIHellper.GetShowValuesByBuildData((BuildAttributeType)TempTypes[i], NextLevelBuildingData));
            //增加的数值最终效果
            AfterAttriButeText[i].text = string.Format("+ {0}", TempValueSecond - TempValueFirst);
        }


        //名称+Lv
        NameText.text = string.Format(Lang.GetUIString(211307), CurLevelBuildingData.Name, NextLevelBuildingData.LevelNum);
        // LevelText shows the current level while NameText above shows the next level's number.
        LevelText.text = "LV" + CurLevelBuildingData.LevelNum.ToString();


        SetLevelUPText();

        SetNeedDiamondCount();
        SetNeedResourse();
        BuildingNamePanel.SetModel(ModelPanel, NextLevelBuildingData);

        // Invoke looks up the method by its string name, so renaming Delay01 stops the 0.2-second
        // delayed broadcast without a compile error.
        Invoke("Delay01", 0.2F);
    }
    void Delay01() 
    {
        Messenger.Broadcast("NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN");
    }

    void SetNeedDiamondCount()
    {
        // Shows the next-level row's diamondcost, the same column LevelUPImmediate and
        // OnIfImmediateCheck use.
        NeedDiamondCount.text = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(NextLevelBuildingData.dataId, "diamondcost").ToString();
    }

    void SetNeedResourse()
    {
        // Cost types and amounts are parallel arrays read by the same index, so the amount array
        // must be at least as long as the type array.
        int[] ResourceArr = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecosttype");
        int[] ResourceNum = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(NextLevelBuildingData.dataId, "upgradecostnumber"); 
        for (int i = 0; i < NeedResourse.Count; i++)
        {
            if (i >= ResourceArr.Length)
            {
                NeedResourse[i].SetActive(false);
            }
            else
            {
                // If the "Text" child is missing, the amount is skipped but the slot is still
                // shown and its icon still set.
                Transform TempTransformText = NeedResourse[i].transform.FindChild("Text");
                if (TempTransformText != null)
                {
                    // Compares the required amount with the player's balance of that type: needing
                    // 500 while holding 300 shows the number in red through a rich-text colour
                    // tag.
                    if (ResourceNum[i] <= Common.Base.Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)ResourceArr[i]))
                    {
                        TempTransformText.gameObject.GetComponent<Text>().text = ResourceNum[i].ToString();

                    }
                    else
                    {
                        TempTransformText.gameObject.GetComponent<Text>().text = string.Format("<color=#DC0A0AFF>{0}</color>", ResourceNum[i]);
                    }
                }

                Transform TempTransformImage = NeedResourse[i].transform.FindChild("Image");
                if (TempTransformImage != null)
                {
                    TempTransformImage.gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource(ResourceArr[i]);
                }
                NeedResourse[i].SetActive(true);
            }
        }
    }

    public void AddDiamond()
    {

    }

    #region UI

    /// <summary>
    /// Close the Upgrade UI.
    /// </summary>
    void CloseUI(GameObject go, PointerEventData eventData)
    {
        // Returns without closing when no MainCanvas object exists; otherwise closing is delegated
        // to the building list panel fetched through Messenger.
        GameObject GameObjectT = GameObject.Find("MainCanvas");
        if(GameObjectT == null)
        {
            return;
        }

        // A direct cast, so a returned value of another type throws InvalidCastException rather
        // than giving null.
        UIBuildingUpgradesList UIBUL = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
        if(UIBUL == null)
        {
            return;
        }
        UIBUL.CloseUI(null,null);
    }

    /// <summary>
    /// Callback for the "buy diamonds?" prompt; only a true answer opens the diamond purchase.
    /// </summary>
    void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        UIHellper.GoToBuyDiamond();
    }

    //钻石补助的确认框
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if(!Tempb)
        {
            return;
        }

        //数据记录中的信息
        MapBuilding TempBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // Recomputes the diamond need at confirmation time from the selected building's next
        // level; if the balance is too low it offers a purchase and sends nothing.
        int NeedDiamond = CreateBuildingConfirm.NeedDiamondNum(TempBuilding.dataId + 1);
        if (NeedDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
            return;
        }

        //升级建筑
        NetBuildingLevelUP(TempBuilding.id, false);

        CloseUI(null, null);
    }

    /// <summary>
    /// Doing the Function -- Normally Upgrading Building.
    /// </summary>
    public void LevelUPNormal(GameObject go, PointerEventData eventData)
    {
        // Does nothing when no building is selected.
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
        {
            return;
        }

        //获取当前经数据记录中的建筑数据。
        MapBuilding TempBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        //提示是否用钻石补充
        int NeedDiamond = CreateBuildingConfirm.NeedDiamondNum(TempBuildingData.dataId + 1);
        // A positive diamond need asks the player to confirm spending it and defers to
        // OnUseDiamondSupplyCheck; otherwise the timed upgrade is sent at once. Both routes send
        // is_immediately as false.
        if (NeedDiamond > 0)
        {
            string Temp = string.Format(Lang.GetUIString(214104), NeedDiamond);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(Temp, OnUseDiamondSupplyCheck, SourceType.Diamond, NeedDiamond);
            return;
        }

        //升级建筑
        NetBuildingLevelUP(TempBuildingData.id, false);

        CloseUI(null, null);
    }

    void OnIfImmediateCheck(bool Tempb)
    {
        if(!Tempb)
        {
            return;
        }

        int dataId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        
        // Reads diamondcost from the next-level row (dataId + 1), matching the value shown in
        // NeedDiamondCount.
        int needDiamond = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId+1, "diamondcost");

        // With too few diamonds, only the purchase prompt is shown and no request is sent.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < needDiamond)
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
            return;
        }

        MapBuilding TempBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // Sends with the immediate flag set, unlike both timed-upgrade paths.
        NetBuildingLevelUP(TempBuildingData.id, true);

        CloseUI(null, null);
    }

    /// <summary>
    /// Doing the Function -- Immediately Upgrading Building.
    /// </summary>
    public void LevelUPImmediate(GameObject go, PointerEventData eventData)
    {
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding() == null)
        {
            return;
        }

        //获取当前经数据记录中的建筑数据。
        int dataId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;

        //需要的钻石数量
        int NeedDiamond = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId + 1, "diamondcost");
        string Temp = string.Format(Lang.GetUIString(211308), NeedDiamond);
       
        // This box only asks; the request is sent in OnIfImmediateCheck, which re-reads the cost
        // and balance when the player confirms.
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(Temp, OnIfImmediateCheck, SourceType.Diamond, NeedDiamond);
    }

    #endregion

    #region 网络
    /// <summary>
    /// 建筑升级
    /// </summary>
    /// <param name="BuildingNum"></param>
    /// <param name="bImmediately"></param>
    public static void NetBuildingLevelUP(int BuildingNum,bool bImmediately)
    {

        // In the MapEditor scene nothing is sent and the screen is not locked.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        NetProto.msg_c2g_building_levelup msg = new NetProto.msg_c2g_building_levelup();

        msg.guid = Common.Base.Singleton<PlayerManager>.GetInstance().guid;

        msg.buildId = (uint)BuildingNum;
        // The bool is encoded as 1 or 0 in a uint field.
        msg.is_immediately = (uint)(bImmediately ? 1 : 0);

        // Sends with message id 10103 and true as the third argument, then locks the screen; this
        // method never unlocks it.
        NetController.Send<NetProto.msg_c2g_building_levelup>(10103, msg, true);
        Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }
    #endregion
    }
