/*
 * Hosts the smithy screen for traps and totems and switches between a trap list, a strengthen view
 * and a confirmation box. Each open path leaves only the requested child active. Messenger events
 * and the public open methods decide which child shows. The strengthen view's close button is
 * bound to a different handler depending on which open method was used. Static helpers finish a
 * level-up by advancing the stored record, rebuilding its scene object when it is placed in the
 * main scene, and broadcasting completion to listeners such as the level-up panel.
 */
using UnityEngine;

using System.Collections.Generic;
using Common.Tools;
using EventHandler = System.EventHandler;
using EventArgs = System.EventArgs;
using Common.Base;

public class UITechupgradeCanvas: UIPanel
{


    public Transform Container;
    public BlacksmithPanel mBlacksmithPanel;
    public TrapListPanel mTrapListPanel;
    public StrengthenPanel mStrengthenPanel;
    public MsgBoxPanel mMsgBoxPanel;
    public GameObject mCloseBtn;            //技术升级继续关闭按钮

    protected override void OnOpenPanel()
    {
        // Opening the canvas shows the list for all types.
        OnOpenTrapListPanel(OpenTrapListType.All);
    }

    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        mTrapListPanel.gameObject.SetActive(false);
        mStrengthenPanel.gameObject.SetActive(false);
    }

    protected override void AddEventHandlers()
    {
        // Both strengthen messages reach overloads of OnOpenStrengthenPanel: one carries a list
        // type and record id, the other a record already in hand.
        Messenger.AddListener<OpenTrapListType, int>(EventName.OpenTotemSreengthenPanel, OnOpenStrengthenPanel);
        Messenger.AddListener<OpenTrapListType, TrapAndStatueBase>(EventName.SetTotemUplevelOrEvolution, OnOpenStrengthenPanel);

        Messenger.AddListener<OpenTrapListType>(
            EventName.OpenTotemListPanel, OnOpenTrapListPanel);

        Messenger.AddListener<int, string, string, Callback<bool>>(EventName.ShowEvolutionChenckPanel, ShowEvolutionChenckPanel);
        Messenger.AddListener(EventName.CloseSmithyPanel, ClosePanel);

        // The close button shares ClosePanel with the close-smithy message.
        EventTriggerManager.SetClickHandler(mCloseBtn, this.ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<OpenTrapListType, int>("OPEN_TOTEM_SREENGTHEN_PANEL", OnOpenStrengthenPanel);
        Messenger.RemoveListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnOpenStrengthenPanel);
        Messenger.RemoveListener<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", OnOpenTrapListPanel);
        Messenger.RemoveListener<int, string, string, Callback<bool>>("SHOW_EVOLUTIONCHENCK_PANEL", ShowEvolutionChenckPanel);

        Messenger.RemoveListener("CLOSE_SMITHY_PANEL", ClosePanel);

        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }

    #region 建造中打开面板

    /// <summary>
    /// 控制UI打开具体界面
    /// </summary>

    public void OpenPanel()
    {
        OnOpenTrapListPanel(OpenTrapListType.TRAP);
        // From this entry the strengthen view's close button only runs that view's own close
        // handler and leaves the canvas open; OnBuildOpenStrengthen binds it instead to close the
        // whole canvas.
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, OnCloseStrengthenPanel1);
    }

    public void ClosePanel()
    {
        OnClosePanel();
        // Unbinding here means the next opener must bind the strengthen close button again.
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, null);
    }

    public void OnCloseStrengthenPanel1(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        mStrengthenPanel.OnCloseBtnClick(null, null);
    }

    /// <summary>
    /// 消息控制打开图纸界面
    /// </summary>
    /// <param name="id">选中的陷阱ID类型</param>

    public void OnOpenStrengthenPanel(OpenTrapListType type, int id = -1)
    {
        gameObject.SetActive(true);
        TrapAndStatueBase traps = null;
        // The id is only looked up for upgrade or evolve types: trap types read the player's
        // pitfalls, totem types read totems; any other type, or a negative id such as the default
        // -1, passes null to RefreshTraps.
        if (id >= 0 && (type == OpenTrapListType.UPLEVELTRAP || type == OpenTrapListType.EVOTRAP))
        {
            traps = PlayerData.GetInstance().GetMyAllPitfall()[id];

        }
        else if (id >= 0 && (type == OpenTrapListType.UPLEVELTOTEM || type == OpenTrapListType.EVOTOTEM))
        {
            traps = PlayerData.GetInstance().GetMyAllTotem()[id];

        }

        mStrengthenPanel.RefreshTraps(type, traps);
        // After these four calls only the strengthen view remains active.
        mBlacksmithPanel.gameObject.SetActive(false);
        mTrapListPanel.gameObject.SetActive(false);
        mStrengthenPanel.gameObject.SetActive(true);
        mMsgBoxPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置强化界面信息 （已建造）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    public void OnBuildOpenStrengthen(OpenTrapListType type, int id = -1)
    {
        OnOpenStrengthenPanel(type, id);
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, OnCloseStrengthenPanel);
    }

    private void OnCloseStrengthenPanel(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, null);
        mStrengthenPanel.gameObject.SetActive(false);
        OnClosePanel();
    }

    /// <summary>
    /// 载入强化界面信息 （建造中）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    public void OnOpenStrengthenPanel(OpenTrapListType type, TrapAndStatueBase data)
    {
        gameObject.SetActive(true);
        TrapAndStatueBase traps = data;
        // The record is passed with type NONE, so the strengthen view gets no list type from this
        // path.
        mStrengthenPanel.RefreshTraps(OpenTrapListType.NONE, traps);
        mBlacksmithPanel.gameObject.SetActive(false);
        mTrapListPanel.gameObject.SetActive(false);
        mStrengthenPanel.gameObject.SetActive(true);
        mMsgBoxPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 消息控制打开图纸列表界面
    /// </summary>
    /// <param name="type">选中的陷阱ID类型</param>
    private void OnOpenTrapListPanel(OpenTrapListType type)
    {
        gameObject.SetActive(true);
        mBlacksmithPanel.gameObject.SetActive(false);
        mTrapListPanel.gameObject.SetActive(true);
        // The list is activated before RefreshPanel fills it for the requested type.
        mTrapListPanel.RefreshPanel(type);
        mStrengthenPanel.gameObject.SetActive(false);
        mMsgBoxPanel.gameObject.SetActive(false);
    }

    private void ShowEvolutionChenckPanel(int qt, string icon, string name, Callback<bool> callback)
    {
        mMsgBoxPanel.gameObject.SetActive(true);
        // The callback is handed on to the box unchanged.
        mMsgBoxPanel.ShowPanel(qt, icon, name, callback);
    }

    private void OnDestroy()
    {
        //remove listener
        Messenger.RemoveListener<OpenTrapListType, int>("OPEN_TOTEM_SREENGTHEN_PANEL", OnOpenStrengthenPanel);
        Messenger.RemoveListener<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", OnOpenTrapListPanel);
        Messenger.RemoveListener<int, string, string, Callback<bool>>("SHOW_EVOLUTIONCHENCK_PANEL", ShowEvolutionChenckPanel);

        Messenger.RemoveListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnOpenStrengthenPanel);
    }
    #endregion



    /// <summary>
    /// 关闭击打界面
    /// </summary>
    public void OnButtonCloseClick()
    {
        OnClosePanel();
    }

    /// <summary>
    /// 重置界面，清空内容
    /// </summary>
    private void ClearContainer()
    {
        // Empties Container by walking its children from the last index to the first and
        // destroying each child's object.
        for (int i = Container.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(Container.GetChild(i).gameObject);
        }
    }

    //陷阱、图腾等级提升完成
    public static void TrapTotemLevelUpComplete(int trapTotemID)
    {
        PlayerData pd = PlayerData.GetInstance();

        // The pitfall collection is checked first, so an id found there is never looked up among
        // totems; an id in neither does nothing and broadcasts nothing.
        if (pd.GetMyAllPitfall().ContainsKey(trapTotemID))
        {
            TrapAndStatueBase traps = pd.GetMyAllPitfall()[trapTotemID];
            // Re-initialises the same record at dataId + 100, the offset UplevelPanel also uses to
            // preview the next level, and clears LevelUPTime so it no longer counts as upgrading.
            traps.InitById(traps.OnlyId, traps.dataId + 100);
            traps.LevelUPTime = 0uL;
            //如果陷阱当前在主城场景，要刷新当前场景
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main && traps.IsSet)
            {
                // Only a placed record in the main scene has an object to rebuild; the same record
                // serves as both the old and the new building.
                RefreshPitfallAndTotemInMainScene(traps, traps);
            }
            // Listeners compare the id with the record they show, and UplevelPanel re-initialises
            // from the passed record.
            Messenger.Broadcast<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", trapTotemID, traps);


        }
        else if (pd.GetMyAllTotem().ContainsKey(trapTotemID))
        {
            TrapAndStatueBase statue = pd.GetMyAllTotem()[trapTotemID];
            statue.InitById(statue.OnlyId, statue.dataId + 100);
            statue.LevelUPTime = 0uL;
            //如果陷阱当前在主城场景，要刷新当前场景
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main && statue.IsSet)
            {
                RefreshPitfallAndTotemInMainScene(statue, statue);
            }
            Messenger.Broadcast<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", trapTotemID, statue);
        }
    }

    //刷新建筑
    public static void RefreshPitfallAndTotemInMainScene(MapBuilding oldBuilding, MapBuilding newBuilding)
    {
        // The old building's id keys both the removal and the re-add, so the new object takes the
        // old one's slot.
        int id = oldBuilding.id;
        bool IsSelectTT = false;
        Dictionary<int, GameObject> traps = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem();

        if (traps.ContainsKey(id))
        {
            if (traps[id] != null)
            {
                traps[id].GetComponent<AttachmentRender>().SetAttachmentUIActive(false);
                traps[id].GetComponent<AttachmentRender>().DestroyRemainTimeProgress();
                // The selection is noted before the object is destroyed so it can move to the
                // replacement.
                if (traps[id] == BuildingEditor.GetInstance().GetCurSelectedBuilding())
                {
                    IsSelectTT = true;
                }
            }
            Object.Destroy(traps[id]);
            traps.Remove(id);
        }

        // Created even when no old object was registered under the id.
        GameObject building = BuildingFactory.GetInstance().createBuilding(newBuilding, 0);

        if (IsSelectTT)
        {
            BuildingEditor.GetInstance().SetCurSelectedBuilding(building);
            // The attachment UI hidden on the old object is shown again, but only on a reselected
            // replacement.
            if (building != null)
            {
                building.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
            }
        }

        //添加到建造场景
        MonoSceneSingleton<BuildingManager>.GetInstance().BuildingAdd(id, building, newBuilding.type);

    }
}
/// <summary>
/// Event payload carrying one item id; TranTotemResolveEventAgrs below has the same shape.
/// </summary>
public class TechUpgradeItemSelectedEventAgrs : EventArgs
{
    public int ItemID;
}
public class TranTotemResolveEventAgrs : EventArgs
{
    public int ItemID;
}
