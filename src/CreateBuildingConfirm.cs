/*
 * Confirms or cancels placement of the building that the editor has selected, then sends the
 * creation to the server and applies the reply. OnOK picks one of two paths. Flag and Snare
 * buildings go through ConfirmCreatePitfallOrTotem and all other buildings through
 * ConfirmCreateNormalBuilding. When online, a normal building first passes a diamond check if
 * owned resources fall short of the table cost. Each send locks the screen, and the matching reply
 * handler unlocks it, syncs server time and then keeps or destroys the building object. Every step
 * reads the selection from BuildingEditor, so it must still point at the placed building when the
 * reply arrives.
 */
using UnityEngine;
using Common.Base;
using System;
using NetProto;
using Common.Utils;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CreateBuildingConfirm : MonoSceneSingleton<CreateBuildingConfirm>
{
    //==============================================================================
    public Button CreateBuildingConfirmOkBtn;
    public CreateBuildingConfirmPanel CreateBuildingConfirmCanvasBtnPanel;
    public Button BtnCancel;

    //注册消息
    void Start()
    {
        // Reply handlers for normal buildings and for flag/snare buildings. Each one unlocks the
        // screen that was locked when its request was sent.
        NetMsgQueue.AddHandler(20101, OnNormalBuildingCreate);
        NetMsgQueue.AddHandler(20804, OnPitfallOrTotemSet);

        EventTriggerManager.SetClickHandler(CreateBuildingConfirmOkBtn.gameObject, OnOK);
        EventTriggerManager.SetClickHandler(BtnCancel.gameObject, OnCancel);

        // Shows or hides the whole confirm object whenever the main scene UI is toggled.
        Messenger.AddListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
    }
	
    //=============================================================================
    private void OnChangeScenseHandler(bool show)
    {
        this.gameObject.SetActive(show);
    }

	// Update is called once per frame
    void Update()
    {
	
    }

    void OnDisable()
    {

    }

    protected override void OnSingletonDestroy()
    {
        // Undoes exactly the registrations made in Start, so a destroyed singleton no longer
        // receives replies or clicks.
        NetMsgQueue.RemoveHandler(20101, OnNormalBuildingCreate);
        NetMsgQueue.RemoveHandler(20804, OnPitfallOrTotemSet);

        EventTriggerManager.SetClickHandler(CreateBuildingConfirmOkBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnCancel.gameObject, null);

        Messenger.RemoveListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
    }

    /// <summary>
    /// The id is the server id read from the Pitfall or Totem component. The screen stays locked
    /// until OnPitfallOrTotemSet runs.
    /// </summary>
    public static void NetSetPitfallOrTotemPos(int id, GridIndex index)
    {
        msg_c2g_trap_totem_set msg = new msg_c2g_trap_totem_set();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.id = (uint)id;
        msg.pos_x = (uint)index.XIndex;
        msg.pos_y = (uint)index.ZIndex;
        NetController.Send(10804, msg, true);
        LockCanvasManager.GetInstance().LockScreen(true);
    }

    void NetCreateNormalBuilding(int TempBuildingID, GridIndex TempGI, int TempSerialNum)
    {
        // In the map editor nothing is sent. The screen is also left unlocked, because no reply
        // will follow to unlock it.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        msg_c2g_create_build msg = new msg_c2g_create_build();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.dataid = (uint)TempBuildingID;
        msg.posx = TempGI.XIndex;
        msg.posy = TempGI.ZIndex;
        msg.serialNum = (uint)TempSerialNum;
        NetController.Send(10101, msg, true);

        // Unlocked again only by OnNormalBuildingCreate.
        LockCanvasManager.GetInstance().LockScreen(true);
    }

    //购买建筑所需钻石数量
    public static int NeedDiamondNum(int TempBuildingID)
    {
        // Adds up, over every cost entry, the diamonds needed to cover the gap between the
        // player's stock of that resource and the table cost. The result is 0 when the player can
        // pay for everything.
        int NeedDiamondNum = 0;

        int[]CostTypes = null;
        int[]CostNums = null;
        CostTypes = TableDataManager.GetInstance().buildingsTable.GetIntArray(TempBuildingID, "upgradecosttype");
        CostNums = TableDataManager.GetInstance().buildingsTable.GetIntArray(TempBuildingID, "upgradecostnumber");

        for (int i = 0;i < CostTypes.Length;++ i)
        {
            // Entries with a negative cost type add nothing to the total.
            if (CostTypes[i] < 0)
            {
                continue;
            }

            int ownNum = PlayerManager.GetInstance().GetMoney((SourceType)(CostTypes[i]));
            int costNum = CostNums[i];
            // This is negative only when the player owns less than the cost. Owning 300 against a
            // cost of 500 gives -200, so a shortfall of 200 of that resource is converted to
            // diamonds below. Owning 600 gives 100, which adds nothing.
            int diamondNum = ownNum - costNum;

            if(diamondNum < 0)
            {
                NeedDiamondNum += DiamondManeger.GetInstance().GetNeedDiamondOneSource(diamondNum * -1, (SourceType)(CostTypes[i]));
            }
        }

        return NeedDiamondNum;
    }

    /// <summary>
    /// Closes the confirm canvas and registers the selected flag/snare object under its server id
    /// in BuildingManager and PlayerData. It then sends the position if a network gate exists and
    /// shows the attachment UI. serId stays -1 when the object has neither a Pitfall nor a Totem
    /// component.
    /// </summary>
    private void ConfirmCreatePitfallOrTotem()
    {
        //关闭确定的面板
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();

        GameObject curSelectedBuilding = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building curBuilding = curSelectedBuilding.GetComponent<Building>();
        int serId = -1;
        Pitfall pitfall = curSelectedBuilding.GetComponent<Pitfall>();
        if (pitfall != null)
        {
            serId = pitfall.GetPitfallBuilding().OnlyId;//这是服务端UID
        }
        else
        {
            Totem totem = curSelectedBuilding.GetComponent<Totem>();
            if (totem != null)
            {
                serId = totem.GetTotemBuilding().OnlyId;//这是服务端UID
            }
        }

        //UI
        BuildingManager.GetInstance().BuildingAdd(serId, curSelectedBuilding, curBuilding.GetBuildingData().type);

        //data
        if (curBuilding.GetBuildingData().type == MapBuildingType.Flag)
        {
            // Flag data is stored through AddPitfallBuilding and Snare data through
            // AddTotemBuilding.
            PlayerData.GetInstance().AddPitfallBuilding(curBuilding.GetBuildingData() as PitfallBuilding, null);
        }
        else if (curBuilding.GetBuildingData().type == MapBuildingType.Snare)
        {
            PlayerData.GetInstance().AddTotemBuilding(curBuilding.GetBuildingData() as TotemBuilding, null);
        }

        //server
        if (NetController.GetInstance().NetworkGateIsNull() == false)
        {
            NetSetPitfallOrTotemPos(serId, curBuilding.GetBuildingData().GridPosIndexForPlace);
        }

        //attach
        curSelectedBuilding.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
    }

    /// <summary>
    /// Closes the confirm canvas, optionally registers the building locally, and sends the creation
    /// request only when a network gate exists.
    /// </summary>
    private void ConfirmCreateNormalBuilding()
    {
        //关闭确定的面板
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();

        GameObject curSelectedBuilding = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building curBuilding = curSelectedBuilding.GetComponent<Building>();
        // Any other building is registered under its local data id before the request goes out. A
        // failed reply later removes it from both BuildingManager and PlayerData by that same id.
        if (BuildingEditor.IsPlaceArmyBuilding(curBuilding.GetBuildingData().dataId) || BuildingEditor.IsSpecialBuildingForCameraFocus(curBuilding.GetBuildingData().dataId))
        {
            //先不刷新管理器，等待服务器消息
        }
        else
        {
            //地图管理器加入
            BuildingManager.GetInstance().BuildingAdd(curBuilding.GetBuildingData().id, curSelectedBuilding, curBuilding.GetBuildingData().type);

            //数据加入
            PlayerData.GetInstance().AddPlayertBuildingData(curBuilding.GetBuildingData());
        }

        //服务器建筑
        if (NetController.GetInstance().NetworkGateIsNull() == false)
        {
            NetCreateNormalBuilding(curBuilding.GetBuildingData().dataId, curBuilding.GetBuildingData().GridPosIndexForPlace, curBuilding.GetBuildingData().SerialNum);
        }
    }

    /// <summary>
    /// Answer from the not-enough-diamonds box. True opens the diamond shop, and false does
    /// nothing.
    /// </summary>
    private void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        UIHellper.GoToBuyDiamond();
    }

    /// <summary>
    /// Runs after the player agrees to spend diamonds. It recomputes the need from the current
    /// stock instead of reusing the number shown in the prompt.
    /// </summary>
    private void OnUseDiamondCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

        // The selection can be gone by the time the box is answered.
        if (BuildingEditor.GetInstance().GetCurSelectedBuilding() == null)
        {
            return;
        }

        MapBuilding curBuildingData = BuildingEditor.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        int needDiamondNum = CreateBuildingConfirm.NeedDiamondNum(curBuildingData.dataId);

        // Nothing is deducted on the client here. OnNormalBuildingCreate later sets money from the
        // server reply.
        if (needDiamondNum > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Common.Base.Lang.GetUIString(214102), OnBuyDiamondCheck, Common.Base.Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            if (curBuildingData.type == MapBuildingType.Flag
                || curBuildingData.type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                ConfirmCreateNormalBuilding();
            }
        }
    }

    //==============================================================================
    public void OnOK(GameObject go, PointerEventData eventData)
    {
        // Without a selected building there is nothing to confirm.
        GameObject curSelectedBuilding = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        if (curSelectedBuilding == null)
        {
            return;
        }

        // In the map editor, or with no network gate, both kinds are confirmed at once with no
        // diamond check. When online, flag/snare buildings also skip the check, so only normal
        // buildings are checked.
        Building curBuilding = curSelectedBuilding.GetComponent<Building>();
        //没有服务器用于调试
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor || NetController.GetInstance().NetworkGateIsNull())
        {
            if(curBuilding.GetBuildingData().type == MapBuildingType.Flag
                || curBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                ConfirmCreateNormalBuilding();
            }
        }
        else
        {
            if (curBuilding.GetBuildingData().type == MapBuildingType.Flag
                || curBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                ConfirmCreatePitfallOrTotem();
            }
            else
            {
                //检查是否有金钱不足，需要用钻石购买
                int needDiamondNum = CreateBuildingConfirm.NeedDiamondNum(curBuilding.GetBuildingData().dataId);
                // Any shortfall, even one diamond, opens a prompt showing the amount. The build
                // then continues only through OnUseDiamondCheck.
                if (needDiamondNum > 0)
                {
                    string strTip = string.Format(Common.Base.Lang.GetUIString(214104), (needDiamondNum));
                    MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(strTip, OnUseDiamondCheck, SourceType.Diamond, needDiamondNum);
                }
                else
                {
                    ConfirmCreateNormalBuilding();
                }
            }
        }
    }

    /// <summary>
    /// Discards the placed preview. It closes the canvas, destroys the selected object, hides the
    /// grid plane and restores the main UI.
    /// </summary>
    public void OnCancel(GameObject go, PointerEventData eventData)
    {
        BuildingEditor.GetInstance().CloseCreateBuildingConfirmCanvas();
        Destroy(BuildingEditor.GetInstance().GetCurSelectedBuilding());
        //不可见
        GameObject gridPlane = GameObject.Find("GridPlane");
        // Relies on an active object named GridPlane, since GameObject.Find does not return
        // inactive objects.
        gridPlane.GetComponent<GridPlane>().SetGridPlaneActive(false);
        //UI
        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
    }

    /// <summary>
    /// Reply to a flag/snare placement. It only affects the selected building when that building's
    /// data id equals msg.id.
    /// </summary>
    void OnPitfallOrTotemSet(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_set msg = new msg_g2c_trap_totem_set();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_trap_totem_set>();
        GameObject curBuildingGo = BuildingEditor.GetInstance().GetCurSelectedBuilding();
        Building curBuilding = null;
        if (curBuildingGo != null)
        {
            curBuilding = curBuildingGo.GetComponent<Building>();
        }
        bool bCreateInNewPos = false;
        // On success, if the matching building is not yet set, its creation time starts from the
        // current server time.
        if (msg.result == 0 && curBuilding != null && curBuilding.GetBuildingData().id == msg.id)
        {
            if (curBuilding.GetBuildingData().type == MapBuildingType.Flag || curBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                if (!((TrapAndStatueBase)curBuilding.GetBuildingData()).IsSet)
                {
                    PlayerData.GetInstance().InitPitfallOrTotemCreateTime(msg.id, curBuilding.GetBuildingData().dataId, ServerTimer.GetInstance().GetServerTime());
                    bCreateInNewPos = true;
                }
            }
        }
        else if (curBuildingGo != null && curBuilding != null && curBuilding.GetBuildingData().id == msg.id)
        {
            // On failure, a matching unset building is removed from BuildingManager, its
            // attachment UI and remaining-time bar are torn down, and its object is destroyed.
            if (curBuilding.GetBuildingData().type == MapBuildingType.Flag || curBuilding.GetBuildingData().type == MapBuildingType.Snare)
            {
                if (!((TrapAndStatueBase)curBuilding.GetBuildingData()).IsSet)
                {
                    BuildingManager.GetInstance().BuildingRemove(msg.id, true);
                    AttachmentRender ar = curBuildingGo.GetComponent<AttachmentRender>();
                    if (ar != null)
                    {
                        ar.SetAttachmentUIActive(false);
                        ar.DestroyRemainTimeProgress();
                    }

                    Destroy(curBuildingGo);
                }
            }
        }

        // Unlocking, time sync, the red-point broadcast and restoring the main UI happen for every
        // reply, whether or not it matched.
        LockCanvasManager.GetInstance().UnlockScreen();

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);

        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");

        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
    }

    /// <summary>
    /// Reply to a normal building creation. On success it keeps and starts the building; on failure
    /// it removes the preview that ConfirmCreateNormalBuilding registered.
    /// </summary>
    void OnNormalBuildingCreate(object Sender, EventArgs Pack)
    {
        msg_g2c_create_build msg = new msg_g2c_create_build();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_create_build>();
        // Time is synced first, so the creation time set below uses the server time carried by
        // this reply.
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);

        GameObject curBuildingGo = BuildingEditor.GetInstance().GetCurSelectedBuilding();

        if (msg.result == 0)
        {
            // The idle worker count drops and NOTIFY_BUILDING_CREATE fires only when PlayerData
            // already holds an entry for the returned build id.
            if (PlayerData.GetInstance().GetNormalBuildingDatas().ContainsKey((int)msg.buildId))
            {
                PlayerData.GetInstance().SubIdleWorkerCount();

                int curDataBId = PlayerData.GetInstance().GetNormalBuildingDatas()[(int)msg.buildId].dataId;
                int curBuildingType = TableDataManager.GetInstance().buildingsTable.GetInt(curDataBId, "buildtype");
                Messenger.Broadcast<int>("NOTIFY_BUILDING_CREATE", curDataBId);
            }

            PlayerData.GetInstance().InitNormalBuildingCreateTime((int)msg.buildId, ServerTimer.GetInstance().GetServerTime());

            if (curBuildingGo != null)
            {
                AttachmentRender ar = curBuildingGo.GetComponent<AttachmentRender>();
                if (ar != null)
                {
                    ar.SetAttachmentUIActive(true);
                    // The attachment UI is shown in every scene, but the model under construction
                    // is generated only outside the map editor.
                    if (SceneConfig.GetInstance().GetSceneType() != SceneType.MapEditor)
                    {
                        ar.GenerateOnBuildingModel();
                    }
                }
            }
             
            // Money is taken from the reply rather than from a local deduction.
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.building_creat, (int)msg.buildId);
            
            // The next building id also comes from the server.
            PlayerData.GetInstance().SetNextBuildingID(msg.nextBuildId);

            AudioPlayer.GetInstance().PlayAudio("snd_build_start");
        }
        else
        {
            if (curBuildingGo != null)
            {
                // The key is the local data id under which ConfirmCreateNormalBuilding registered
                // the object.
                int curBuildingKey = curBuildingGo.GetComponent<Building>().GetBuildingData().id;
                BuildingManager.GetInstance().BuildingRemove(curBuildingKey, false);
                AttachmentRender ar = curBuildingGo.GetComponent<AttachmentRender>();
                if (ar != null)
                {
                    ar.SetAttachmentUIActive(false);
                    ar.DestroyRemainTimeProgress();
                }

                Destroy(curBuildingGo);
                PlayerData.GetInstance().RemovePlayertBuildingData(curBuildingKey);
            }
        }

        LockCanvasManager.GetInstance().UnlockScreen();

        // The building queue refresh is broadcast for both success and failure.
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);

        if (MonoSceneSingleton<UIMain>.GetInstance() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().ShowMainUI(true);
        }
    }
    //==============================================================================
}
