/*
 * Runs the tavern panel. Opening it locks the screen and asks the server for the tavern's base
 * state. The handler for the base response and the four explore handlers each unlock the screen
 * and check the result code. On success the explore handlers store the cooldown values, show the
 * won heroes and items in a shuffled order, update money, add the rewards to the player, and
 * refresh the home page. The network handlers are added in AddEventHandlers and removed in
 * RemoveEventHandlers, which OnDestroy also calls.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;
using Common;
using Common.Base;

public class UIPubShowHeroPanel : UIPanel
{
    public PubHomePage pubHomePage;
    public PubShowGetHeroView pubShowGetHeroView;

    protected override void OnOpenPanel()
    {
        // The lock stays until a response arrives. Each handler unlocks the screen before it
        // checks the result, so a failed result also releases it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        msg_c2g_tavern_base msg = new msg_c2g_tavern_base();
        msg.guid = PlayerManager.GetInstance().guid;
        NetController.Send(msg_type.msg_c2g_tavern_base, msg, true);
    }

    protected override void AddEventHandlers()
    {
        // Only the close button gets a click handler here.
        EventTriggerManager.SetClickHandler(pubHomePage.goClose,ClosePanel);

        NetMsgQueue.AddHandler(msg_type.msg_g2c_tavern_base, OnRankCheckPlayerResponse);
        NetMsgQueue.AddHandler(msg_type.msg_g2c_tavern_explore_free, OnExploreFreeResult);
        NetMsgQueue.AddHandler(msg_type.msg_g2c_tavern_explore_free_ten, OnExploreFreeTenResult);
        NetMsgQueue.AddHandler(msg_type.msg_g2c_tavern_explore_one, OnExploreOneResult);
        NetMsgQueue.AddHandler(msg_type.msg_g2c_tavern_explore_ten, OnExploreTenResult);

    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(pubHomePage.goClose,null);
        NetMsgQueue.RemoveHandler(msg_type.msg_g2c_tavern_base, OnRankCheckPlayerResponse);
        NetMsgQueue.RemoveHandler(msg_type.msg_g2c_tavern_explore_free, OnExploreFreeResult);
        NetMsgQueue.RemoveHandler(msg_type.msg_g2c_tavern_explore_free_ten, OnExploreFreeTenResult);
        NetMsgQueue.RemoveHandler(msg_type.msg_g2c_tavern_explore_one, OnExploreOneResult);
        NetMsgQueue.RemoveHandler(msg_type.msg_g2c_tavern_explore_ten, OnExploreTenResult);
    }

    void OnCloseShowGetHeroList(GameObject go,PointerEventData eventData)
    {
        pubShowGetHeroView.OnRemove();
        pubShowGetHeroView.gameObject.SetActive(false);
        pubHomePage.gameObject.SetActive(true);
    }

    void OnExploreFreeResult(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_free free = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_tavern_explore_free>();
        if(free.result == msg_result.result_success)
        {
            TableInfo shareConfigTable = Singleton<TableDataManager>.GetInstance().shareconfigTable;
            // The configured value is parsed and multiplied by 1000 so that it matches the
            // millisecond server timestamp. long.Parse throws if the value is not numeric.
            long maxCDTime = long.Parse(shareConfigTable.GetString(100024, "value")) * 1000;
            // The gap in milliseconds between server time and free_tm. For example, a server time
            // of 1,000,000 ms and free_tm of 900 give 100,000. With a configured 300, maxCDTime is
            // 300,000, and Refresh receives 200,000.
            long cdRemainTime = (long)free.server_timestampms - (long)free.explore_free_tm * 1000;

            // Any nonzero count of free explores left marks a free explore as available.
            Singleton<PlayerManager>.GetInstance().HasTavernFreeTimes = free.explore_free_times != 0 ? true : false;
            Singleton<PlayerManager>.GetInstance().TavernFreeCDTime = cdRemainTime;

            ShowGetHeroList(free.heroes,free.items);
            Singleton<PlayerManager>.GetInstance().SetMoney(free.money, FirebaseAnalytics.Param.reputation_tavern_explore_one);
            SetHeroData(free.heroes, free.items, FirebaseAnalytics.Param.reputation_tavern_explore_one);
            // The four explore handlers pass 0 to 3 as the first argument of Refresh, one value
            // for each explore kind.
            pubHomePage.Refresh(0, (int)free.explore_free_times, maxCDTime - cdRemainTime);
        }
    }

    void OnExploreFreeTenResult(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_free_ten free = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_tavern_explore_free_ten>();
        if (free.result == msg_result.result_success)
        {
            ShowGetHeroList(free.heroes, free.items);
            Singleton<PlayerManager>.GetInstance().SetMoney(free.money, FirebaseAnalytics.Param.reputation_tavern_explore_ten);
            SetHeroData(free.heroes, free.items, FirebaseAnalytics.Param.reputation_tavern_explore_ten);
            // The ten-draw handlers pass zero for both the count and the time.
            pubHomePage.Refresh(1, 0, 0);
        }
    }

    void OnExploreOneResult(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_one free = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_tavern_explore_one>();
        if (free.result == msg_result.result_success)
        {
            ShowGetHeroList(free.heroes, free.items);
            Singleton<PlayerManager>.GetInstance().SetMoney(free.money, FirebaseAnalytics.Param.diamond_tavern_explore_one);
            SetHeroData(free.heroes, free.items, FirebaseAnalytics.Param.diamond_tavern_explore_one);

            TableInfo shareConfigTable = Singleton<TableDataManager>.GetInstance().shareconfigTable;
            long maxCDTime = long.Parse(shareConfigTable.GetString(100107, "value")) * 1000;
            // Same calculation as the free single explore, using a different config row and the
            // free_tm field.
            long cdRemainTime = (long)free.server_timestampms - (long)free.free_tm * 1000;

            Singleton<PlayerManager>.GetInstance().TavernDiamondCDTime = cdRemainTime;
            pubHomePage.Refresh(2, 1, maxCDTime - cdRemainTime);
        }
    }

    void OnExploreTenResult(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_tavern_explore_ten free = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_tavern_explore_ten>();
        if (free.result == msg_result.result_success)
        {
            ShowGetHeroList(free.heroes, free.items);
            Singleton<PlayerManager>.GetInstance().SetMoney(free.money, FirebaseAnalytics.Param.diamond_tavern_explore_ten);
            SetHeroData(free.heroes, free.items, FirebaseAnalytics.Param.diamond_tavern_explore_ten);
            pubHomePage.Refresh(3, 0, 0);
        }
    }

    void SetHeroData(List<msg_Heros> heroes, List<msg_item> items, string reason)
    {
        // Null or empty lists are skipped, so the managers are called only when there is something
        // to add.
        if (heroes != null && heroes.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(heroes, reason);
        }
        if (items != null && items.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(items, true, reason);
        }
    }

    void ShowGetHeroList(List<msg_Heros> heroList, List<msg_item> itemList)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        List<PubShowGetHeroViewItemVo> itemVoList = new List<PubShowGetHeroViewItemVo>();
        if (heroList != null)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().heroesTable;
            for (int i = 0; i < heroList.Count;i++)
            {
                // The id is rounded down to a multiple of 100, plus 1, before the table lookup.
                // For example, 20537 becomes 20501, so every hero in that hundred reads the same
                // table row.
                int dataId = (int)(heroList[i].dataid / 100) * 100 + 1;

                PubShowGetHeroViewItemVo vo = new PubShowGetHeroViewItemVo();
                vo.Quality = table.GetInt(dataId, "grade"); ;
                vo.Name = table.GetString(dataId, "name");
                vo.MyAtlas = Util.LoadResource<Atlas>("Atlas/Herohead");
                vo.IconUrl = table.GetString(dataId, "fighthead");
                vo.HeroData = heroList[i];
                itemVoList.Add(vo);
            }
        }

        if (itemList != null)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().itemsTable;
            for (int i = 0; i < itemList.Count;i++ )
            {
                PubShowGetHeroViewItemVo vo = new PubShowGetHeroViewItemVo();
                int dataid = itemList[i].itemid;
                vo.Quality = table.GetInt(dataid, "quality");
                vo.Name = table.GetString(dataid, "name");
                vo.MyAtlas = Util.LoadResource<Atlas>("Atlas/Goods");

                vo.IconUrl = table.GetString(dataid, "icon");
                vo.ItemData = itemList[i];
                itemVoList.Add(vo);
            }
        }

        // Shuffle. Entry 0 is held back, because Next(1, Count) never picks index 0. The rest are
        // drawn at random into tmpList, then entry 0 is inserted at index 5 or later. With 10
        // entries, nine are shuffled and entry 0 lands at an index from 5 to 8. With 3 entries,
        // Next(2, 2) returns 2, so entry 0 goes last.
        if (itemVoList.Count > 1)
        {
            List<PubShowGetHeroViewItemVo> tmpList = new List<PubShowGetHeroViewItemVo>();

            var rng = new System.Random();
            while (itemVoList.Count > 1)
            {
                int index = rng.Next(1, itemVoList.Count);
                tmpList.Add(itemVoList[index]);
                itemVoList.RemoveAt(index);
            }

            tmpList.Insert(rng.Next(Math.Min(5, tmpList.Count), tmpList.Count), itemVoList[0]);
            itemVoList.Clear();
            itemVoList = tmpList;
        }

        // The callback shows the home page again when the results view finishes.
        pubShowGetHeroView.Init(itemVoList, ()=> {
            pubHomePage.gameObject.SetActive(true);
        });
    }

    void OnRankCheckPlayerResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_tavern_base player =  (pk as EventArgsNetPackage).package.GetProtoData< msg_g2c_tavern_base>();
        if (player.result == msg_result.result_success)
        {
            pubHomePage.Init(player);
        }
    }

    /// <summary>
    /// Disposes both child views and broadcasts NOTIFY_CLOSE_PUB so that other listeners can react
    /// to the close.
    /// </summary>
    protected override void OnClosePanel()
    {
        pubShowGetHeroView.OnDispose();
        pubHomePage.OnDispse();
        Messenger.Broadcast("NOTIFY_CLOSE_PUB");
    }

    /// <summary>
    /// Removing the handlers here stops the message queue and the close button from calling into a
    /// destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    /// <summary>
    /// Returns at once when state is false.
    /// </summary>
    void CloseMessageBoxTextHintClick(bool state)
    {
        if (state == false)
        {
            return;
        }
    }
}
