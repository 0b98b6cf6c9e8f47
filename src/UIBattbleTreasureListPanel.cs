/*
 * Lets the player pick which treasures go into battle, capped by a slot count read from the
 * buildings table. Opening copies TreasureManager's battle list into cacheBattleTreasureIDs, and
 * all edits touch only that copy. List items raise SQUAD_CHOOSE_TREASURE, and the panel answers
 * with SQUAD_CHOOSE_TREASURE_SURE carrying the updated list. Confirming sends the whole list as
 * message 10501 and locks the screen. Only a successful 20501 reply writes the list back, resets
 * skills and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Debug = Common.Base.GLogger;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Utils;
using NetProto;

/// <summary>
/// 宝物界面
/// </summary>
public class UIBattbleTreasureListPanel : UIPanel
{
    public Transform Container;
    public GameObject BtnClose;
    public Button BtnSure;
    public Text TextTreasureLimit;
    private int BachelorHallLevel = 0;//单身公寓等级
    private int CurSlotTreasureNumber = 0;//单身公寓等级对应的可上阵宝物数量
    /// <summary>
    /// Working copy of the selected treasure unique IDs; it differs from TreasureManager's list
    /// until the server confirms.
    /// </summary>
    private List<int> cacheBattleTreasureIDs = new List<int>();
    private Coroutine listLoadCoroutine;
    protected override void OnOpenPanel()
    {
        // The level is the last two digits of the ID, with 0 treated as 1. An ID ending in 03
        // reads row 60503, and the first value of its heroslots column becomes the cap.
        BachelorHallLevel = Singleton<PlayerData>.GetInstance().GetBachelorTowerID() % 100;
        if (BachelorHallLevel == 0)
        {
            BachelorHallLevel = 1;
        }
        CurSlotTreasureNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];
        // An over-cap list is only logged, and the panel still opens with every treasure from the
        // manager in the cache.
        if (Singleton<TreasureManager>.GetInstance().GetBattleTreasureList().Count > CurSlotTreasureNumber)
        {
            Debug.LogErrInfo("DevA", "上阵宝物数量大于解锁数量");
        }
        // The IDs are copied one by one into a fresh list, so selection changes leave the
        // manager's list alone until confirmed.
        cacheBattleTreasureIDs = new List<int>();
        for (int i = 0; i < Singleton<TreasureManager>.GetInstance().GetBattleTreasureList().Count; i++)
        {
            cacheBattleTreasureIDs.Add(Singleton<TreasureManager>.GetInstance().GetBattleTreasureList()[i]);
        }
        RefreshList();
    }
    protected override void OnClosePanel()
    {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.treasurePanel, PanelOperation.OnClose);
    }
    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(20501, OnSureResponse);
        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_TREASURE", OnBattleTreasureChoose);
        EventTriggerManager.SetClickHandler(BtnClose, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, OnButtonSettingSureClick);
    }

    void OnBattleTreasureChoose(int arg1, bool arg2)
    {
        if (arg2)
        {
            AddACasheBattleTreasure(arg1);
        }
        else
        {
            RemoveACasheBattleTreasure(arg1);
        }
        // Sent after every choice, including an add that was refused because the cap was reached
        // or the ID was already cached.
        Messenger.Broadcast<List<int>>("SQUAD_CHOOSE_TREASURE_SURE", this.cacheBattleTreasureIDs);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(20501, OnSureResponse);
        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_TREASURE", OnBattleTreasureChoose);
        EventTriggerManager.SetClickHandler(BtnClose, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }
    public void RefreshList(int type = 0)
    {
        BachelorHallLevel = Singleton<PlayerData>.GetInstance().GetBachelorTowerID() % 100;
        if (BachelorHallLevel == 0)
        {
            BachelorHallLevel = 1;
        }
        CurSlotTreasureNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];
        // Stopping the earlier loader keeps two coroutines from filling the container at once
        // after a quick refresh.
        if (listLoadCoroutine != null)
        {
            StopCoroutine(listLoadCoroutine);
        }
        foreach (var item in Container.GetComponentsInChildren<BattleTreasureListItem>())
        {
            Destroy(item.gameObject);
        }
        List<TreasureData> valuelist = Singleton<TreasureManager>.GetInstance().GetTreasures();
        // Sorted on ifInBattle, then quality, then level, then equipid, each with its own flag.
        List<TreasureData> newlist = Util.AutoSort(valuelist, new MemberInfoStringBool("ifInBattle", true), new MemberInfoStringBool("quality", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("equipid", false));
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/BattleTreasureListItem");
        listLoadCoroutine = StartCoroutine(IEBatttleTreasureListLoad(type, newlist, temp));
        // Items appear gradually through the coroutine, while this label is set at once from the
        // cache.
        TextTreasureLimit.text = cacheBattleTreasureIDs.Count.ToString() + "/" + CurSlotTreasureNumber.ToString();

    }
    IEnumerator IEBatttleTreasureListLoad(int type, List<TreasureData> newlist, GameObject temp)
    {
        foreach (var pair in newlist)
        {
            // Type 0 shows every treasure; any other value keeps only treasures of that type.
            if (pair.type == type || type == 0)
            {
                // A short wait before each item spreads the instantiation across frames.
                yield return new WaitForSeconds(0.01f);
                GameObject treasureListItem = GameObject.Instantiate(temp);
                // Cached IDs are marked selected before InitTreasure runs on the new item.
                if (this.cacheBattleTreasureIDs.Contains(pair.equipid))
                {
                    treasureListItem.GetComponent<BattleTreasureListItem>().isselected = true;
                }
                treasureListItem.GetComponent<BattleTreasureListItem>().InitTreasure(pair);
                treasureListItem.transform.SetParent(Container.transform);
                treasureListItem.transform.localScale = Vector3.one;
                treasureListItem.transform.localPosition = Vector3.zero;
                treasureListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
        }
        yield return null;
    }

    public void OnButtonSettingSureClick(GameObject go, PointerEventData eventData)
    {
        msg_c2g_treasures_equip msg = new msg_c2g_treasures_equip();
        foreach (var battleUID in cacheBattleTreasureIDs)
        {
            msg.uniqueid.Add(battleUID);
        }

        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send(10501, msg);
        // The screen stays locked until OnSureResponse unlocks it on reply 20501.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    public void OnSureResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        var package = (pk as EventArgsNetPackage).package;
        var responeInfo = package.GetProtoData<msg_g2c_treasures_equip>();
        // On failure the cache is kept and the panel stays open; the red-point broadcast runs
        // either way.
        if (responeInfo.result == msg_g2c_treasures_equip.status.success)
        {
            Singleton<TreasureManager>.GetInstance().SetBattleTreasureList(cacheBattleTreasureIDs);
            Singleton<SkillManager>.GetInstance().SettingSkills();
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_treasure_use");
            ClosePanel(null, null);
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }
    public void AddACasheBattleTreasure(int battleuid)
    {
        // Adds nothing when the ID is already cached or the cache is full. With a cap of 3 and 3
        // cached, a fourth pick is dropped.
        if (!cacheBattleTreasureIDs.Contains(battleuid) && cacheBattleTreasureIDs.Count < CurSlotTreasureNumber)
        {
            cacheBattleTreasureIDs.Add(battleuid);
            TextTreasureLimit.text = cacheBattleTreasureIDs.Count.ToString() + "/" + CurSlotTreasureNumber.ToString();
        }
    }

    public void RemoveACasheBattleTreasure(int battleUID)
    {
        if (!cacheBattleTreasureIDs.Contains(battleUID))
        {
            return;
        }
        // Rebuilding the list drops every copy of the ID and replaces the field with a new list
        // object.
        List<int> listTemp = new List<int>();
        for (int i = 0; i < cacheBattleTreasureIDs.Count; i++)
        {
            if (cacheBattleTreasureIDs[i] != battleUID)
            {
                listTemp.Add(cacheBattleTreasureIDs[i]);
            }
        }
        cacheBattleTreasureIDs = listTemp;
        TextTreasureLimit.text = cacheBattleTreasureIDs.Count.ToString() + "/" + CurSlotTreasureNumber.ToString();
    }
}
