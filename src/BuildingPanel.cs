/*
 * Drives one entry in a building construction list. InitBuilding shows the building's name, icon,
 * costs and build time, plus how many of its type exist against the cap from the common table, and
 * greys the icon when the cap is reached. Clicking the entry opens level selection in the map
 * editor; in play it first checks for an idle worker and the cap, then CreateBuildingFromUI starts
 * placement. The scene type from SceneConfig is checked throughout, and the map editor skips the
 * counts and limits. EventArgsBuildingCreate carries a new building's type so that only matching
 * entries refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;

public class EventArgsBuildingCreate : System.EventArgs
{
    /// <summary>
    /// Compared in OnBuildingCreate with this entry's CreateableType to decide whether its count
    /// text needs a redraw.
    /// </summary>
    public MapBuildingCreateableType CreateableType;

    public EventArgsBuildingCreate(MapBuildingCreateableType TempType)
    {
        this.CreateableType = TempType;
    }
}
/// <summary>
/// 单个建筑物模型框上的组件 存放建筑物数据
/// </summary>
public class BuildingPanel : MonoBehaviour
{
    public Text Name;
    public Text Represent;
    public AtlasImage Head;//建筑物Head
    public GameObject CheckPanel;
    public Text CreateNeedTime;//建造时间
    public Text AlreadyCreateNum;
    public Text AlreadyCreateText;
    public GameObject CannotCreateMaskPanel;
    public Text CannotCreateText;
    public GameObject ResourcePanel;
    /// <summary>
    /// Cost slots: slot i shows UpgradeCostType[i] and upgradecostnumber[i], so both arrays are
    /// read with the same index.
    /// </summary>
    public List<GameObject> NeedResource = new List<GameObject>();//资源Item组
    public BuildingData mBuildingData;//建筑物数据
    public Button CheckBtn;
    public Button CheckPanelBtn;
    /// <summary>
    /// Icon material saved before the first greying, so that SetBuildingIconGray(false) can restore
    /// it.
    /// </summary>
    private Material mBuildingIconOriginMaterial;
    /// <summary>
    /// Set to true when the built count is below the cap; exposed through CanCreate.
    /// </summary>
    private bool mCanCreate = false;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data">data</param>
    public void InitBuilding(BuildingData data)
    {
        mBuildingData = data;
        this.Name.text = mBuildingData.name;
        // SetNeedResource and SetAlreadyCreateText read mBuildingData, so it must be assigned
        // before these calls.
        this.SetNeedResource();
        this.CreateNeedTime.text = Util.GetNeedTimeStr((ulong)mBuildingData.UpgradeNeedTime);
        this.SetAlreadyCreateText();
        this.Represent.text = mBuildingData.represent;
        // Traps and totems take their icons from a different atlas than other buildings; icon is
        // the sprite name inside whichever atlas is chosen.
        if (data.type == (int)MapRegionType.MRT_trap
              || data.type == (int)MapRegionType.MRT_totem)
        {
            this.Head.atlas = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
            this.Head.spriteName = mBuildingData.icon;
        }
        else
        {
            this.Head.atlas = Util.LoadResource<Atlas>("Atlas/Buildingico");
            this.Head.spriteName = mBuildingData.icon;
        }

        // The map editor hides the description and build time.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            this.Represent.gameObject.SetActive(false);
            this.CreateNeedTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 检查详细建筑信息
    /// </summary>
    /// <param name="go">go</param>
    /// <param name="eventData">eventData</param>
    public void CheckInfo(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Shows CheckPanelBtn and binds it to OnCheckPanelClick, so the next click on it hides it
        // again.
        this.CheckPanelBtn.gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(this.CheckPanelBtn.gameObject, OnCheckPanelClick);
        this.Represent.gameObject.SetActive(true);
        this.Represent.text = mBuildingData.represent;
    }

    public void OnCheckPanelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        this.CheckPanelBtn.gameObject.SetActive(false);
    }

    private int GetAlreadyCreateNum(BuildingData buildingData)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return 0;
        }
        // A bastion always counts as one built.
        if (buildingData.type == (int)MapRegionType.MRT_bastion)
        {
            return 1;
        }
        int sum = 0;
        var buildings = Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        // Counts the player's normal buildings that share this CreateableType and skips null
        // entries; for example, two buildings of this type give 2.
        foreach (var item in buildings)
        {
            if (item.Value == null)
                continue;
            if (item.Value.CreateableType == buildingData.CreateableType)
                ++sum;
        }
        return sum;
    }

    private int GetAllowCreateNum(int BuildingType)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return 65535;  //uint16最大值
        }
        // Checks the entry's own data type rather than the argument: a bastion is capped at one.
        if (mBuildingData.type == (int)MapRegionType.MRT_bastion)
        {
            return 1;
        }
        // The cap is the common table cell in the row of the player's base building data ID and
        // the column named by the type number as text.
        return Singleton<TableDataManager>.GetInstance().commonTable.GetInt(
            Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID(),
            BuildingType.ToString());
    }

    private void SetNeedResource()
    {
        for (int i = 0; i < NeedResource.Count; i++)
        {
            // The slot is hidden when the building has fewer cost types than there are slots, or
            // when the cost type is -1.
            if (i >= mBuildingData.UpgradeCostType.Length || mBuildingData.UpgradeCostType[i] == -1)//建筑消耗资源小于资源表数量
                this.NeedResource[i].SetActive(false);
            else
            {
                this.NeedResource[i].GetComponent<AtlasImage>().spriteName =
                    UIHellper.GetSpriteNameDependOnSource(mBuildingData.UpgradeCostType[i]);//对资源赋值
                Transform child = this.NeedResource[i].transform.Find("Value");
                // A slot without a Value child keeps its icon but gets no amount or colour.
                if (child == null)
                    continue;
                child.gameObject.GetComponent<Text>().text =
                    mBuildingData.upgradecostnumber[i].ToString();//资源后面数值

                //资源量不够消耗，变红
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mBuildingData.UpgradeCostType[i]) >= mBuildingData.upgradecostnumber[i])
                    child.gameObject.GetComponent<Text>().color = Color.white;
                else
                    child.gameObject.GetComponent<Text>().color = Color.red;
            }
        }

    }
    #region 点击
    public void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // In the editor a click opens the level chooser and closes the building list instead of
        // building anything.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)//编辑模式
        {
            // Whether the building is a trap or totem is passed to the level chooser along with
            // its data id.
            bool TBuildingType = (mBuildingData.type == (int)MapRegionType.MRT_trap
                || mBuildingData.type == (int)MapRegionType.MRT_totem) ? true : false;//陷阱和图腾
            //设置当前被选中的是哪个建筑物
            Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.GetComponent<BuildingLevelSelectUI>().SetCurSelectBuildingID(mBuildingData.dataId, TBuildingType);
            //开启按等级选择建筑物的界面
            Singleton<MapEditor>.GetInstance().
                BuildingLevelSelectCanvas.transform.Find("Panel").gameObject.SetActive(true);
            //关闭选择建筑物的界面
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas.GetComponent<UIPanel>().ClosePanel();
            Singleton<MapEditor>.GetInstance().BuildingUpgradesCanvas.SetActive(false);
            Messenger.Broadcast<UIPanel>("CLOSE_PANEL_HANDLER", null);
        }
        else
        {
            // The idle worker check runs before the cap check, so when both fail only the worker
            // alert appears.
            if (!Singleton<PlayerData>.GetInstance().HaveIdleWorker())
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(210703), MessageAlertType.CENTRE);
                return;
            }
            // Example: two built against a cap of two blocks construction and shows the cap alert.
            if (GetAlreadyCreateNum(mBuildingData) >= GetAllowCreateNum((int)mBuildingData.CreateableType))
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(10642), MessageAlertType.CENTRE);
                return;
            }
            // Only the data id is passed, so the trap and totem parameters keep their defaults of
            // -1 and false.
            CreateBuildingFromUI(mBuildingData.dataId);
            Messenger.Broadcast<UIPanel>("CLOSE_PANEL_HANDLER", null);
            Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP");
        }
    }
    #endregion


    /// <summary>
    /// Starts placement of a new building: clears any building already being placed, cancels
    /// dragging, closes the list canvas, asks BuildingEditor to create the building, broadcasts the
    /// camera stretch and then hides the main UI when one exists.
    /// </summary>
    public static void CreateBuildingFromUI(int buildingID, int PitfallTotemID = -1, bool isPitfallOrTotem = false)
    {
        //拖动中的建筑必须先销毁，不可在此方法对销毁与取消拖动的顺序进行修改(BUG:5954)
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            GameObject curNewBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
            // With the confirm canvas open but no selected building, the method returns without
            // creating anything.
            if (curNewBuilding == null)
            {
                return;
            }
            Destroy(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding());
        }
        Singleton<BuildingEditor>.GetInstance().CancelDrag();
        // GameObject.Find returns only active objects, so the canvas named BuildingUpgradesCanvas
        // must be active when this runs.
        GameObject ob = GameObject.Find("BuildingUpgradesCanvas").gameObject;
        ob.GetComponent<UIPanel>().ClosePanel();
        Singleton<BuildingEditor>.GetInstance().BuildingCreate(buildingID, PitfallTotemID, isPitfallOrTotem);
        Messenger.Broadcast("CAMERAL_STRETCH");
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(false);
        }
    }

    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CheckBtn.gameObject, null);
    }

    private void Start()
    {
        // CheckBtn opens the details; a click anywhere else on the entry goes to OnClick.
        // OnDestroy clears only the CheckBtn handler.
        EventTriggerManager.SetClickHandler(CheckBtn.gameObject, CheckInfo);
        EventTriggerManager.SetClickHandler(this.gameObject, OnClick);
    }

    public bool CanCreate { get { return mCanCreate; } }

    /// <summary>
    /// 设置已建造完成数。
    /// </summary>
    private void SetAlreadyCreateText()
    {
        // The editor hides both count labels and leaves mCanCreate and the mask as they were.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            this.AlreadyCreateNum.gameObject.SetActive(false);
            this.AlreadyCreateText.gameObject.SetActive(false);
            return;
        }
        int alreadyCreateNum = GetAlreadyCreateNum(mBuildingData);
        int allowCreateNum = GetAllowCreateNum((int)mBuildingData.CreateableType);
        int maxAllowCreateNum = GetMaxAllowCreateNum();
        if (alreadyCreateNum < allowCreateNum)
        {
            this.CannotCreateMaskPanel.SetActive(false);
            this.ResourcePanel.SetActive(true);
            this.SetBuildingIconGray(false);
            mCanCreate = true;
        }
        else
        {
            this.CannotCreateMaskPanel.SetActive(true);
            this.ResourcePanel.SetActive(false);
            this.SetBuildingIconGray(true);

            // When the current cap already equals the cap at the top base level, text 10641 is
            // shown; otherwise text 10640 is formatted with the base level at which the cap first
            // grows.
            if (allowCreateNum == maxAllowCreateNum)
            {
                this.CannotCreateText.text = Lang.GetUIString(10641);
            }
            else
            {
                int  baseBuildingLevelForCreate = GetNextBaseBuildingLevelForCanCreate(allowCreateNum);
                this.CannotCreateText.text = string.Format(Lang.GetUIString(10640),
                    baseBuildingLevelForCreate);
            }

        }

        // Shown as built/cap, for example 2/3.
        this.AlreadyCreateNum.text = alreadyCreateNum.ToString() + "/" + allowCreateNum.ToString();
    }

    private void SetBuildingIconGray(bool bGray)
    {
        if (bGray)
        {
            // The original is stored only once, so greying twice never records the grey material
            // as the original.
            if (mBuildingIconOriginMaterial == null)
            {
                mBuildingIconOriginMaterial = Head.material;
            }
            // If the grey material does not load, the icon keeps its current material.
            Material mat = Util.LoadResource<Material>("Materials/ImageGray");
            if (null != mat)
            {
                Head.material = mat;
            }
        }
        else
        {
            Head.material = mBuildingIconOriginMaterial;
        }
    }

    /// <summary>
    /// Looks for the first higher base building level whose cap for this type is greater than
    /// currentCanCreateCount.
    /// </summary>
    private int GetNextBaseBuildingLevelForCanCreate(int currentCanCreateCount)
    {
        int baseBuildingLevel = Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        // Data IDs are treated as consecutive per level: ID 1003 at level 3 with a max level of 10
        // gives a last row of 1010, so rows 1004 to 1010 are searched.
        int maxLevel = baseBuildingLevel +
            Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel -
            Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
        for (int baseLevel = baseBuildingLevel + 1; baseLevel <= maxLevel; baseLevel++)
        {

            int t = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(baseLevel,
                   ((int)mBuildingData.CreateableType).ToString());
            if (t > currentCanCreateCount)
            {
                // Converts the row back to a level: row 1005 gives 10 - (1010 - 1005) = 5.
                return Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel - (maxLevel - baseLevel);
            }
        }
        return baseBuildingLevel;
    }

    private int GetMaxAllowCreateNum()
    {
        int baseBuildingLevel = Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        int maxLevel = baseBuildingLevel +
            Singleton<GlobalConfig>.GetInstance().BaseBuildingMaxLevel -
            Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
        // Cap read from the top base level row, which is derived the same way as in
        // GetNextBaseBuildingLevelForCanCreate.
        return Singleton<TableDataManager>.GetInstance().commonTable.GetInt(maxLevel,
               ((int)mBuildingData.CreateableType).ToString());
    }




    private void OnBaseBuildingLevelUP(object obj, System.EventArgs args)
    {
        // A base level change can change the cap, so the count, mask and icon are redrawn.
        SetAlreadyCreateText();
    }

    private void OnBuildingCreate(object obj, System.EventArgs args)
    {
        // Only entries of the created building's type redraw their count.
        if (((EventArgsBuildingCreate)args).CreateableType == mBuildingData.CreateableType)
        {
            SetAlreadyCreateText();
        }
    }


    //更改资源颜色
    private void RefreshNeedResourceValueColor()
    {
        // Uses the same slot rules as SetNeedResource but only recolours the amounts against the
        // player's current money.
        for (int i = 0; i < NeedResource.Count; i++)
        {
            if (i >= mBuildingData.UpgradeCostType.Length || mBuildingData.UpgradeCostType[i] == -1)//建筑消耗资源小于资源表数量
            {
                this.NeedResource[i].SetActive(false);
            }
            else
            {
                Transform child = this.NeedResource[i].transform.Find("Value");
                if (child == null)
                    continue;

                //资源量不够消耗，变红
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mBuildingData.UpgradeCostType[i]) >= mBuildingData.upgradecostnumber[i])
                    child.gameObject.GetComponent<Text>().color = Color.white;
                else
                    child.gameObject.GetComponent<Text>().color = Color.red;
            }
        }

    }

    private void OnPlayerMoneyChange(object obj, System.EventArgs args)
    {
        RefreshNeedResourceValueColor();
    }

}
