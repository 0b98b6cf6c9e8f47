/*
 * Lists the owned commanders as SquadCommandItem entries and lets the player choose one as battle
 * captain. An entry broadcasts SQUAD_CHOOSE_CAPTAIN, and this panel stores the ID and rebroadcasts
 * it as SQUAD_CHOOSE_COMMANDER_SURE so the entries move their check marks. Confirming sends
 * message 10901 and locks the screen. A successful 20901 reply moves the ifBattle flag to the
 * returned commander and closes the panel.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Utils;
using NetProto;
public class UIBattleCommandersListPanel : UIPanel
{
    public Transform Container;
    public Button BtnClose;
    public Button BtnSure;

    /// <summary>
    /// heroID of the pending choice, or -1 when no choice is pending.
    /// </summary>
    private int chooseCaptainID = -1;

    protected override void OnOpenPanel()
    {
        RefreshList();
        // Delay01 runs 0.1 seconds after opening to broadcast NOTIFY_SET_CAPTAIN_OPEN.
        Invoke("Delay01", 0.1f);
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_OPEN");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.OnClose);
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_PANEL_CLOSE");
    }



    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(20901, OnSendChooseCaptainIDToServerResponse);

        EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, SendChooseCaptainIDToServer);

        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_CAPTAIN", OnSquadChooseCaptain);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(20901, OnSendChooseCaptainIDToServerResponse);

        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);

        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_CAPTAIN", OnSquadChooseCaptain);
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    private void RefreshList()
    {
        foreach (var item in Container.GetComponentsInChildren<SquadCommandItem>())
        {
            Destroy(item.gameObject);
        }
        List<CommanderHeroData> valuelist = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists();
        for (int i = 0; i < valuelist.Count; i++)
        {
            // Commanders not owned get no entry. Each owned one loads the prefab and is placed at
            // zero position with unit scale under the container.
            if (valuelist[i].ifHave)
            {
                GameObject temp = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BattleCommanderListItem")) as GameObject;
                temp.transform.SetParent(Container);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.GetComponent<SquadCommandItem>().InitCommander(valuelist[i]);
            }
        }
    }

    private void SendChooseCaptainIDToServer(GameObject go, PointerEventData eventData)
    {
        // With no pending choice, the confirm button just closes the panel without contacting the
        // server.
        if (chooseCaptainID != -1)
        {
            msg_c2g_captain_fight_ready msg = new msg_c2g_captain_fight_ready();
            msg.guid = PlayerManager.GetInstance().guid;
            msg.dataid = (uint)chooseCaptainID;
            NetController.Send(10901, msg);
            Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        }
        else
        {
            ClosePanel(null, null);
        }
    }

    private void OnSendChooseCaptainIDToServerResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        var package = (pk as EventArgsNetPackage).package;
        var responeInfo = package.GetProtoData<msg_g2c_captain_fight_ready>();
        // A result of 0 counts as success here. The previous battle commander, if any, loses
        // ifBattle before the commander with the returned dataid gains it.
        if (responeInfo.result == 0)
        {
            var current = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
            if (current != null)
            {
                current.ifBattle = false;
            }
            Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetSpecialCaptainByDataId((int)responeInfo.dataid).ifBattle = true;
            Messenger.Broadcast("CURRENT_BATTLE_COMMANDER_CHANGE");
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_captain_use");
            ClosePanel(null, null);
        }
        // Runs for failures too, after the screen has been unlocked.
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    void OnSquadChooseCaptain(int arg1, bool arg2)
    {
        // A false flag clears the choice to -1, which is then broadcast to the entries like any
        // other ID.
        if (arg2)
        {
            chooseCaptainID = arg1;
        }
        else
        {
            chooseCaptainID = -1;
        }
        Messenger.Broadcast("SQUAD_CHOOSE_COMMANDER_SURE", chooseCaptainID);
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_BATTLE");
    }
}
