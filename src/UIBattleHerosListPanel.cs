/*
 * Lets the player choose which heroes go into battle, capped by the heroslots value in the
 * buildings table for the knights hall level. Opening takes the manager's current battle hero IDs
 * as mCacheBattleHeroIDs and loads one BattleHeroListItem per hero through a coroutine. Items
 * raise SQUAD_CHOOSE_HERO, and the panel edits the cache, answers with SQUAD_CHOOSE_HERO_SURE and
 * updates the count label. Confirming sends the cache as message 10210 and locks the screen, and a
 * successful 20210 reply stores it in ArmyHeroManager and closes the panel.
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


public class UIBattleHerosListPanel : UIPanel
{
    public Transform Container;
    public GameObject BtnClose;
    public Button BtnSure;
    public Text TextHeroLimit;
    private int HeroHallLevel = 0;//骑士大厅等级
    private int CurSlotHeroNumber = 0;//骑士大厅等级对应的可上阵英雄数量
    private int mCurrentHeroId;

    private List<int> mCacheBattleHeroIDs = new List<int>();
    private Coroutine listLoadCoroutine;

    protected override void OnOpenPanel()
    {
        // Level 0 is read as 1. Level 2 reads row 60102 of the buildings table and uses the first
        // heroslots value.
        HeroHallLevel = Singleton<PlayerData>.GetInstance().GetKnightsHallLevel();
        if (HeroHallLevel == 0)
        {
            HeroHallLevel = 1;
        }
        CurSlotHeroNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];
        // An over-cap team is only logged, and opening continues with the full current list.
        if (Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroCount() > CurSlotHeroNumber)
        {
            Debug.LogErrInfo("DevA", "上阵英雄数量大于解锁数量");
        }

        mCacheBattleHeroIDs = Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds();

        RefreshList();

        Messenger.Broadcast("NOTIFY_HIDE_FINGER");
    }

    /// <summary>
    /// Called through Invoke once the list coroutine has created every item.
    /// </summary>
    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_SQUAD_SET_HERO_PANEL");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.heroPanel, PanelOperation.OnClose);
        Messenger.Broadcast("NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL");
    }

    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(20210, OnSureResponse);
        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_HERO", OnBattleHeroChoose);

        EventTriggerManager.SetClickHandler(BtnClose, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, OnButtonSettingSureClick);
    }

    void OnBattleHeroChoose(int arg1, bool arg2)
    {
        if (arg2)
        {
            AddACasheBattleHero(arg1);
        }
        else
        {
            RemoveACasheBattleHero(arg1);
        }
        // Broadcast after every choice, even after an add that was refused by the cap or as a
        // duplicate.
        Messenger.Broadcast("SQUAD_CHOOSE_HERO_SURE", this.mCacheBattleHeroIDs);

        TextHeroLimit.text = mCacheBattleHeroIDs.Count.ToString() + "/" + CurSlotHeroNumber.ToString();
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(20210, OnSureResponse);
        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_HERO", OnBattleHeroChoose);

        EventTriggerManager.SetClickHandler(BtnClose, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);
    }

    public void RefreshList(int type = 0)
    {
        int i;
        if (listLoadCoroutine != null)
        {
            StopCoroutine(listLoadCoroutine);
        }
        // Children are removed from last to first because DestroyImmediate takes each out at once,
        // which would shift the indices of a forward loop.
        for (i = Container.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(Container.transform.GetChild(i).gameObject);
        }
        List<ArmyHeroData> valuelist = Singleton<ArmyHeroManager>.GetInstance().GetHeros();
        // Sorted on grade, then level, then type, each with its own flag.
        List<ArmyHeroData> newlist = Util.AutoSort(valuelist, new MemberInfoStringBool("grade", true)
            , new MemberInfoStringBool("level", true), new MemberInfoStringBool("type", true));
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/BattleHeroListItem");
        listLoadCoroutine = StartCoroutine(IEBattleHeroListLoad(type, newlist, temp));
        // The slot cap is recomputed on each refresh so the label matches the current hall level.
        HeroHallLevel = Singleton<PlayerData>.GetInstance().GetKnightsHallLevel();
        if (HeroHallLevel == 0)
        {
            HeroHallLevel = 1;
        }
        CurSlotHeroNumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];
        TextHeroLimit.text = mCacheBattleHeroIDs.Count.ToString() + "/" + CurSlotHeroNumber.ToString();
    }

    IEnumerator IEBattleHeroListLoad(int type, List<ArmyHeroData> newlist, GameObject temp)
    {
        foreach (var pair in newlist)
        {
            // Type 0 means no filter.
            if (pair.type == type || type == 0)
            {
                // Yielding before each item spreads the work over frames instead of building the
                // whole list at once.
                yield return new WaitForSeconds(0f);
                GameObject heroListItem = GameObject.Instantiate(temp);
                heroListItem.GetComponent<BattleHeroListItem>().InitHero(pair);
                heroListItem.transform.SetParent(Container.transform);
                heroListItem.transform.localScale = Vector3.one;
                heroListItem.transform.localPosition = Vector3.zero;
                heroListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);
                heroListItem.name = "heroListItem" + pair.heroID;
            }
        }

        // Runs only after the loop finishes, so a refresh that stops this coroutine early also
        // skips the notification 0.2 seconds later.
        Invoke("Delay01", 0.2f);
        yield return null;
    }

    public void OnButtonSettingSureClick(GameObject go, PointerEventData eventData)
    {
        msg_c2g_request_hero_fighting msg = new msg_c2g_request_hero_fighting();
        foreach (var item in mCacheBattleHeroIDs)
        {
            msg.heroid.Add(item);
        }

        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send(10210, msg);
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    public void OnSureResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        var package = (pk as EventArgsNetPackage).package;
        var responeInfo = package.GetProtoData<msg_g2c_sync_hero_fighting>();
        // On failure the cache stays as edited and the panel stays open.
        if (responeInfo.result == msg_g2c_sync_hero_fighting.status.success)
        {
            Singleton<ArmyHeroManager>.GetInstance().SetCurBattleHeroIds(mCacheBattleHeroIDs);
            ClosePanel(null, null);
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    public void AddACasheBattleHero(int battleid)
    {
        // With a cap of 4 and 4 heroes cached, a fifth pick does nothing: no notification, no
        // sound and no add.
        if (!mCacheBattleHeroIDs.Contains(battleid) && mCacheBattleHeroIDs.Count < CurSlotHeroNumber)
        {
            Messenger.Broadcast("NOTIFY_SET_HERO_BATTLE");
            mCurrentHeroId = battleid;
            ArmyHeroData hero = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(mCurrentHeroId);
            // The select sound plays only when the manager knows the hero.
            if (hero != null) MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(hero.selectAudio);
            mCacheBattleHeroIDs.Add(battleid);
        }

    }

    public void RemoveACasheBattleHero(int battleID)
    {
        if (!mCacheBattleHeroIDs.Contains(battleID))
        {
            return;
        }
        // Removal builds a new list without any copy of the ID and swaps it into the field. Unlike
        // the add path, it gives no notification or sound.
        List<int> listTemp = new List<int>();
        for (int i = 0; i < mCacheBattleHeroIDs.Count; i++)
        {
            if (mCacheBattleHeroIDs[i] != battleID)
            {
                listTemp.Add(mCacheBattleHeroIDs[i]);
            }
        }
        mCacheBattleHeroIDs = listTemp;
    }
}
