/*
 * Shows a timed collection event: seven required items from the shared config, how many of each
 * the player owns, the time left and a claim button. OnOpenPanel rebuilds everything through
 * InitDatas, and holding a slot shows that item's description. Claiming needs all seven items and
 * an unclaimed status; the server reply grants captains and items, removes the used items and sets
 * the status to 1. Handlers live from Start to OnDestroy, and closing the panel broadcasts a
 * change message for other listeners.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

/// <summary>
/// 拯救巨龙
/// </summary>
public class SaveDragonCanvas : UIPanel
{
    public Button ButtonClose;
    public Text TextProgressValue;
    public Text TextLeftTime;
    public Image[] ImageItemKuangs;
    public AtlasImage[] ImageItemIcon;
    public Text[] TextItemNeedPerCount;
    public AtlasImage ImageRewardIcon;
    public Button ButtonGet;
    public GameObject ImageTipBg;
    public Text TextTipContent;

    /// <summary>
    /// Count of slots holding at least one item, set by InitDatas; the claim button checks that it
    /// equals 7.
    /// </summary>
    private int haveOkItemCount = 0;


    void Start()
    {

        for (int i = 0; i < ImageItemKuangs.Length; i++)
        {
            EventTriggerManager.SetUpHandler(ImageItemKuangs[i].gameObject, OnImageItemKuangUp);
            EventTriggerManager.SetDownHandler(ImageItemKuangs[i].gameObject, OnImageItemKuangDown);
        }
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonGet.gameObject, OnButtonGetClick);

        NetMsgQueue.AddHandler((int)eProtocol.MSG_ID_GET_DEADLINE_REWARD_G2C, OnDeadLineRewardResponse);
    }

    void OnDestroy()
    {
        for (int i = 0; i < ImageItemKuangs.Length; i++)
        {
            EventTriggerManager.SetUpHandler(ImageItemKuangs[i].gameObject, null);
            EventTriggerManager.SetDownHandler(ImageItemKuangs[i].gameObject, null);
        }
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGet.gameObject, null);
        NetMsgQueue.RemoveHandler((int)eProtocol.MSG_ID_GET_DEADLINE_REWARD_G2C, OnDeadLineRewardResponse);
    }

    protected override void OnOpenPanel()
    {
        InitDatas();
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast("Save_Dragon_Change");
    }


    void InitDatas()
    {
        // The config value is a duration in seconds, added to the stored start time to get the end
        // time.
        ulong needTime = ulong.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100139, "value"));

        ulong beginTime = Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime;
        ulong endTime = beginTime + needTime;

        // Server time is in milliseconds and is divided down to seconds to match the start time.
        ulong serverTime = Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000;
        ulong deadTime = 0;
        // Past the end, the remaining time stays 0 instead of underflowing the unsigned
        // subtraction; e.g. a start of 1000, a duration of 3600 and a server time of 4000 give 600
        // s and a 600000 ms countdown.
        if (serverTime > endTime)
        {
        }
        else
        {
            deadTime = endTime - serverTime;
        }
        if (deadTime == 0)
        {
            TextLeftTime.text = "0s";
        }
        else
        {
            TextLeftTime.GetComponent<CountDown>().StartCountDown((uint)deadTime * 1000, null);
        }
        // There are seven fixed slots. The config value is split on '|' and must hold at most
        // seven ids, and any unfilled slots keep id 0.
        int[] needItemsIds = new int[7];
        string[] idsArray = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100140, "value").Split('|');
        for (int i = 0; i < idsArray.Length; i++)
        {
            needItemsIds[i] = int.Parse(idsArray[i]);
        }

        haveOkItemCount = 0;
        for (int i = 0; i < needItemsIds.Length; i++)
        {
            ItemData itemData = Singleton<ItemManager>.GetInstance().GetSpecialItem(needItemsIds[i]);
            ImageItemIcon[i].spriteName = itemData.icon;

            // Each slot needs one item, so the text is owned/1, e.g. 2/1 when two are held.
            TextItemNeedPerCount[i].text = string.Format("{0}/{1}", itemData.GetItemCount(), 1);
            // Slots with none are drawn gray; owned slots clear the material and count toward the
            // seven.
            if (itemData.GetItemCount() < 1)
            {
                ImageItemIcon[i].material = Resources.Load("Materials/ImageGray") as Material;
                ImageItemKuangs[i].material = Resources.Load("Materials/ImageGray") as Material;
            }
            else
            {
                ImageItemIcon[i].material = null;
                ImageItemKuangs[i].material = null;
                haveOkItemCount++;
            }
        }

        TextProgressValue.text = string.Format("{0}/{1}", haveOkItemCount, 7);

        // The claim button is only grayed, not disabled, and OnButtonGetClick checks the count
        // itself.
        if (haveOkItemCount == 7)
        {
            ButtonGet.GetComponent<Image>().material = null;
        }
        else
        {
            ButtonGet.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
        }

        ImageTipBg.gameObject.SetActive(false);
    }

    void OnImageItemKuangUp(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        ImageTipBg.gameObject.SetActive(false);
    }

    void OnImageItemKuangDown(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The slot index is the second underscore-separated part of the object's name, e.g.
        // Kuang_3 gives 3, so slot names must follow that pattern and match the icon order.
        int itemIndex = int.Parse(go.name.Split('_')[1]);
        int[] needItemsIds = new int[7];
        // The id list is parsed from the config again on each press, in the same way as in
        // InitDatas.
        string[] idsArray = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100140, "value").Split('|');
        for (int i = 0; i < idsArray.Length; i++)
        {
            needItemsIds[i] = int.Parse(idsArray[i]);
        }
        int itemID = needItemsIds[itemIndex];

        ItemData itemData = Singleton<ItemManager>.GetInstance().GetSpecialItem(itemID);

        TextTipContent.text = itemData.remarks;

        ImageTipBg.gameObject.SetActive(true);
        // The tip moves to the pressed slot's local position, and pointer up hides it.
        ImageTipBg.transform.localPosition = go.gameObject.transform.localPosition;
    }

    void OnButtonGetClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Status 1 is set after a successful claim, so a second claim sends nothing; the screen is
        // locked after sending until the reply unlocks it.
        if (haveOkItemCount == 7 && Singleton<PlayerManager>.GetInstance().SaveDragonStatus != 1)
        {
            msg_c2g_get_deadline_reward msg = new msg_c2g_get_deadline_reward();
            msg.guid = Singleton<PlayerManager>.GetInstance().guid;
            NetController.Send<msg_c2g_get_deadline_reward>((int)eProtocol.MSG_ID_GET_DEADLINE_REWARD_C2G, msg, true);
            Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
        }
    }

    void OnDeadLineRewardResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage pkg = ((EventArgsNetPackage)pk).package;

        msg_g2c_get_deadline_reward msg = pkg.GetProtoData<msg_g2c_get_deadline_reward>();

        if (msg.result == 0)
        {
            if (msg.captain != null && msg.captain.Count > 0)
            {
                // Captains are added to the manager and then shown in the reward display.
                Singleton<CommanderHeroManager>.GetInstance().AddCaptainDatasFromServer(msg.captain, FirebaseAnalytics.Param.deadline_reward);
                Queue<GetObj> queue = UIHellper.GetDataQueue(new object[] { msg.captain });
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
            }

            for (int i = 0; i < msg.del_item.Count; i++)
            {
                ItemData itemData = Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.del_item[i].itemid);
                // Removes the server-reported count of each used item and takes the server's new
                // flag.
                itemData.ReduceItemCount((int)msg.del_item[i].count);
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.del_item[i].itemid).isNesItem = msg.del_item[i].isnew;
            }

            if (msg.add_item != null)
            {
                // The reward always adds one, not a count taken from the message.
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.add_item.itemid).AddItemCount(1);
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.add_item.itemid).isNesItem = msg.add_item.isnew;
            }

            // Resetting the start time and setting status 1 record the claim locally; the button
            // grays, but the slots are not redrawn until the panel reopens.
            Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = 0;
            Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 1;
            ButtonGet.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;

        }
    }


}
