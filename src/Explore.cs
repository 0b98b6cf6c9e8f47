/*
 * Runs the popup for opening a map cloud. Init shows the gold cost, in red when the player lacks
 * gold. OnExplore closes the popup and either sends the open request or asks to cover the gold
 * shortfall with diamonds. On confirmation the diamond price is checked again: too few diamonds
 * leads to a prompt for the diamond shop, otherwise the request is sent and the screen locked.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Utils;
using Common.Base;

public class Explore : MonoBehaviour
{


    /// <summary>
    /// Cloud row id from Init, read again by each later step to look up the gold cost.
    /// </summary>
    int CloudID;
    public Text NeedGoldNumText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int TempID)
    {
        CloudID = TempID;
        int TempNeedCount = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(CloudID, "costresourceamount");
        // Enough gold shows the plain cost; a shortfall shows it in red through rich text.
        if (TempNeedCount <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
        {
            NeedGoldNumText.text = TempNeedCount.ToString();
        }
        else
        {
            NeedGoldNumText.text = string.Format("<color=#DC0A0AFF>{0}</color>", TempNeedCount);
        }
    }



    void OnBuyDiamondCheck(bool Tempb)
    {
        if (true != Tempb) return;
        UIHellper.GoToBuyDiamond();
    }

    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (true != Tempb) return;
        int TempNeedCount = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(CloudID, "costresourceamount");
        // Recomputed from current gold; a cost of 500 with 300 gold asks for the diamond price of
        // the missing 200 gold.
        int TempDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(TempNeedCount - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
        // Too few diamonds opens a prompt whose confirm goes to the diamond shop; otherwise the
        // cloud request is sent.
        if (TempDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            // Turns literal backslash-n sequences in the UI string into real line breaks.
            string TempContent = Lang.GetUIString(214102).Replace("\\n", "\n");
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(TempContent, OnBuyDiamondCheck, Lang.GetUIString(14103));
        }
        else
        {
            NetOpenCloud();
        }
    }
    public void OnExplore()
    {
        // Destroy takes effect at the end of the frame, so the rest of this method still runs
        // after this call.
        Destroy(gameObject);
        int TempNeedCount = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(CloudID, "costresourceamount");
        // Lacking gold asks to pay the difference in diamonds and shows the amount; enough gold
        // sends the request at once.
        if (TempNeedCount > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
        {
            int TempDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(TempNeedCount - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
            string TempContent = string.Format(Lang.GetUIString(214104), TempDiamond);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(TempContent, OnUseDiamondSupplyCheck, SourceType.Diamond, TempDiamond);
        }
        else
        {
            NetOpenCloud();
        }
    }
    void NetOpenCloud()
    {

        NetProto.msg_c2g_map_open_cloud msg = new NetProto.msg_c2g_map_open_cloud();
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.cloud_id = CloudID;
        // Sends with message id 10601, then locks the screen.
        NetController.Send<NetProto.msg_c2g_map_open_cloud>(10601, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }
}
