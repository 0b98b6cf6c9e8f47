/*
 * Redeems a gift code typed into the input field. Pressing OK locks the screen and sends the code
 * with the player's guid. The reply unlocks the screen; on result 0 it adds the granted items,
 * heroes, treasures and traps to their managers, then shows them in a reward sequence that closes
 * the panel when it ends. On any other result the panel simply stays open. GetDataQueue turns a
 * reply into display entries, merging repeats of the same id within each category.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

public class GiftBagForPanel : UIPanel
{
    public InputField MInputField;

    public Button BtOk;

    void Start()
    {
        EventTriggerManager.SetClickHandler(BtOk.gameObject, OnGiftBagOkHander);
        // Clicking the panel's own object closes it without sending anything.
        EventTriggerManager.SetClickHandler(this.gameObject, this.ClosePanel);

        NetMsgQueue.AddHandler((int)MSG.MSG_G2C_USE_GIFT_CODE, OnUseGiftCodeResponse);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtOk.gameObject, null);
        EventTriggerManager.SetClickHandler(this.gameObject, null);

        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_USE_GIFT_CODE, OnUseGiftCodeResponse);
    }

    void OnGiftBagOkHander(GameObject go, PointerEventData eventData)
    {
        LockCanvasManager.GetInstance().LockScreen(true);
        msg_c2g_use_gift_code msg = new msg_c2g_use_gift_code();
        msg.guid = PlayerManager.GetInstance().guid;
        msg.code = MInputField.text;
        NetController.Send((int)MSG.MSG_C2G_USE_GIFT_CODE, msg, true);
    }

    void OnUseGiftCodeResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_use_gift_code>();
        // On failure nothing is granted or shown and no message is given; the screen is already
        // unlocked above.
        if ((int)msg.result == 0)
        {
            for (int i = 0; i < msg.item.Count; i++)
            {
                // Each entry adds its count to the item, so two entries with the same id add up.
                ItemManager.GetInstance().GetSpecialItem(msg.item[i].itemid).AddItemCount((int)msg.item[i].count);
                // For repeated ids the new-item flag ends up as the last entry's value.
                ItemManager.GetInstance().GetSpecialItem(msg.item[i].itemid).isNesItem = msg.item[i].isnew;
            }
            if(msg.hero != null && msg.hero.Count > 0)
            {
                ArmyHeroManager.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.use_gift_code);
            }
            if (msg.treasure != null && msg.treasure.Count > 0)
            {
                TreasureManager.GetInstance().SetTreasuresFormServer(msg.treasure, "礼包码兑换");
            }
            if (msg.trap != null && msg.trap.Count > 0)
            {
                PlayerData.GetInstance().SetData(msg.trap, "礼包码兑换");
            }

            Queue<GetObj> vos = UIHellper.GetDataQueue(msg.item, msg.treasure, msg.hero, msg.trap);
            GeneralGetObjsCanvas.GetInstance().StartShow(vos, ClosePanelNorParas);
        }
    }

    /// <summary>
    /// Builds one GetObj per distinct id, grouped as items, heroes, treasures and traps in that
    /// order; within a group the order is that of the dictionary's enumeration, not the reply's.
    /// </summary>
    private Queue<GetObj> GetDataQueue(msg_g2c_use_gift_code tempMsg)
    {
        Queue<GetObj> tempQue = new Queue<GetObj>();
        if (tempMsg.item != null && tempMsg.item.Count > 0)
        {
            Dictionary<int, GetObj> tempDic = new Dictionary<int, GetObj>();
            int count = tempMsg.item.Count;
            TableInfo tableInfo = TableDataManager.GetInstance().itemsTable;
            for (int i = 0; i < count; i++)
            {
                GetObj tempObj = new GetObj();
                int id = tempMsg.item[i].itemid;
                tempObj.type = GetObjType.Item;
                tempObj.dataID = id;
                // Repeats only add to num and skip the table lookups, e.g. item 5 twice with
                // counts 3 and 2 gives one entry with num 5.
                if (tempDic.ContainsKey(id))
                {
                    tempDic[id].num += (int)tempMsg.item[i].count;
                }
                else
                {
                    tempObj.name = tableInfo.GetString(id, "name");
                    tempObj.Icon = tableInfo.GetString(id, "icon");
                    tempObj.grade = tableInfo.GetInt(id, "quality");
                    tempObj.num = (int)tempMsg.item[i].count;
                    tempDic.Add(id, tempObj);
                }
            }
            var enter = tempDic.GetEnumerator();
            while (enter.MoveNext())
            {
                tempQue.Enqueue(enter.Current.Value);
            }
            tempDic.Clear();
        }
        if (tempMsg.hero != null && tempMsg.hero.Count > 0)
        {
            Dictionary<int, GetObj> tempDic = new Dictionary<int, GetObj>();
            int count = tempMsg.hero.Count;
            TableInfo tableInfo = TableDataManager.GetInstance().heroesTable;
            for (int i = 0; i < count; i++)
            {
                GetObj tempObj = new GetObj();
                tempObj.type = GetObjType.Hero;
                int id = (int)tempMsg.hero[i].dataid;
                if (tempDic.ContainsKey(id))
                {
                    // Each hero entry counts as one, so the same hero sent three times shows num
                    // 3.
                    tempDic[id].num ++;
                }
                else
                {
                    tempObj.num = 1;
                    tempObj.dataID = id;
                    tempObj.name = tableInfo.GetString(id, "name");
                    tempObj.Icon = tableInfo.GetString(id, "portrait");
                    tempObj.grade = tableInfo.GetInt(id, "grade");
                    tempDic.Add(id, tempObj);
                }
            }
            var enter = tempDic.GetEnumerator();
            while (enter.MoveNext())
            {
                tempQue.Enqueue(enter.Current.Value);
            }
            tempDic.Clear();
        }
        if (tempMsg.treasure != null && tempMsg.treasure.Count > 0)
        {
            Dictionary<int, GetObj> tempDic = new Dictionary<int, GetObj>();
            int count = tempMsg.treasure.Count;
            TableInfo tableInfo = TableDataManager.GetInstance().treasureTable;
            for (int i = 0; i < count; i++)
            {
                GetObj tempObj = new GetObj();
                tempObj.type = GetObjType.Treasure;
                // Unlike the other groups, name and icon are looked up even for repeats, and that
                // work is thrown away.
                int id = tempMsg.treasure[i].treasureid;
                tempObj.name = tableInfo.GetString(id, "name");
                tempObj.Icon = tableInfo.GetString(id, "icon");
                tempObj.grade = tempMsg.treasure[i].qt;
                tempObj.num = 1;
                // Repeats of a treasure id only raise the count; the grade is the first entry's.
                if (tempDic.ContainsKey(id))
                {
                    tempDic[id].num += 1;
                }
                else
                {
                    tempDic.Add(id, tempObj);
                }
            }
            var enter = tempDic.GetEnumerator();
            while (enter.MoveNext())
            {
                tempQue.Enqueue(enter.Current.Value);
            }
            tempDic.Clear();
        }
        if (tempMsg.trap != null && tempMsg.trap.Count > 0)
        {
            Dictionary<int, GetObj> tempDic = new Dictionary<int, GetObj>();
            int count = tempMsg.trap.Count;
            TableInfo tableInfo = TableDataManager.GetInstance().triggerTable;
            for (int i = 0; i < count; i++)
            {
                GetObj tempObj = new GetObj();
                tempObj.type = GetObjType.Trigger;
                int id = (int)tempMsg.trap[i].data_id;
                if (tempDic.ContainsKey(id))
                {
                    tempDic[id].num++;
                }
                else
                {
                    tempObj.name = tableInfo.GetString(id, "name");
                    tempObj.Icon = tableInfo.GetString(id, "listpic");
                    // The grade comes from the reply's quality field of the first entry for this
                    // id, not from the table.
                    tempObj.grade = (int)tempMsg.trap[i].quality;
                    tempObj.num = 1;
                    tempDic.Add(id, tempObj);
                }
            }
            var enter = tempDic.GetEnumerator();
            while (enter.MoveNext())
            {
                tempQue.Enqueue(enter.Current.Value);
            }
            tempDic.Clear();
        }

        return tempQue;
    }

    /// <summary>
    /// Wraps ClosePanel in a parameterless method so it can be passed as the end-of-sequence
    /// callback.
    /// </summary>
    void ClosePanelNorParas()
    {
        ClosePanel();
    }
}
