/*
 * Shows the cost, duration and rewards of one dig, read from the dig table, and sends the dig
 * request once the player can pay. Init stores the dig id, depth letter, map position and
 * permission, then fills the widgets. Every table column is named by a fixed prefix plus the depth
 * char, so Init must run before DoDig reads the same columns. DoDig checks gold and can offer a
 * diamond top-up through a message box, whose callback rechecks the diamond balance. Both paths
 * end in NetDoDig, which sends the request, closes the map's dig panel and locks the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using Common.Base;
using UnityEngine.UI;
public class DigResourcePanel : MonoBehaviour
{
    //资源区
    public List<GameObject> ObtainResourceList = new List<GameObject>();
    public Image NeedResourceImage;
    public Text NeedResourceCountText;
    public Text NeedTimeText;
    public Button DigButton;
    private int DigID;
    private int Position;
    /// <summary>
    /// Depth letter appended to the table column names; with 'a' the cost column read is
    /// costamounta.
    /// </summary>
    private char DigDeep;
    private bool bCanDig;
    // Use this for initialization
    void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
    public void Init(int TempDigID, char TempDigDeep, int TempPos, bool bTempCanDig)
    {
        DigID = TempDigID;
        DigDeep = TempDigDeep;
        Position = TempPos;
        bCanDig = bTempCanDig;
        InitObtainResource();
    }

    void InitObtainResource()
    {
        if (NeedResourceCountText != null)
        {
            // Only the first element of the cost array is shown, and DoDig compares that same
            // element with gold.
            int[] nNeedResource = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "costamount" + DigDeep);
            NeedResourceCountText.text = nNeedResource[0].ToString();
        }
        if (NeedResourceImage != null)
        {
            int[] nResourceType = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "costtype" + DigDeep);
            NeedResourceImage.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(nResourceType[0]));
        }
        if (NeedTimeText != null)
        {
            int nNeedTime = Singleton<TableDataManager>.GetInstance().digTable.GetInt(DigID, "time" + DigDeep);
            NeedTimeText.text = "需要:" + Util.GetNeedTimeStr((ulong) nNeedTime);
        }
        int[] ResourceType = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "gaintype" + DigDeep);
        int[] ResourceCount = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "gainamount" + DigDeep);
        // Slots past the number of reward types are hidden. gainamount is read with the same
        // index, so the two columns are used as parallel arrays.
        for (int i = 0; i < ObtainResourceList.Count; i++)
        {
            if (i >= ResourceType.Length)
            {
                ObtainResourceList[i].SetActive(false);
                continue;
            }
            Transform resourceImage = ObtainResourceList[i].transform.FindChild("ResourceImage");
            if (resourceImage != null)
            {
                resourceImage.gameObject.GetComponent<Image>().sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(ResourceType[i]));
            }
            resourceImage = ObtainResourceList[i].transform.FindChild("ResourceCount");
            if (resourceImage != null)
            {
                resourceImage.gameObject.GetComponent<Text>().text = ResourceCount[i].ToString();
            }
        }
        // When digging is not allowed, the button is disabled while the cost and rewards stay
        // visible.
        if (!bCanDig)
        {
            if (DigButton != null)
            {
                DigButton.enabled = false;
            }
        }
    }

    void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
            return;
    }

    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
            return;
        // The shortfall is recomputed from current gold when the box is confirmed, so gold gained
        // while the box was open lowers the diamond cost.
        int nNeedResource = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "costamount" + DigDeep)[0];
        int nNeedDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(nNeedResource - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
        if (nNeedDiamond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect("<color=#FFFFFFFF><size=50>钻石不足!\n</size></color>" +
                "\n\n\n<color=#5FD2EFFF><size=30>你需要获得更多的钻石吗？</size></color>", OnBuyDiamondCheck, "前往商店");
        }
        else
            NetDoDig();
    }
    public void DoDig()
    {
        int nNeedResource = Singleton<TableDataManager>.GetInstance().digTable.GetIntArray(DigID, "costamount" + DigDeep)[0];
        // Example: a cost of 500 with 300 gold gives a shortfall of 200. That shortfall is priced
        // in diamonds and offered in the confirm box, and the dig waits for
        // OnUseDiamondSupplyCheck.
        if (nNeedResource > PlayerManager.GetInstance().GetMoney(SourceType.Gold))
        {
            int Diamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(nNeedResource - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
            string content = "资源不足,是否花费" + Diamond.ToString() + "颗钻石补充?";
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(content, OnUseDiamondSupplyCheck, SourceType.Diamond, Diamond);
        }
        else
            NetDoDig();
    }

    void NetDoDig()
    {
        msg_c2g_map_dig msg = new msg_c2g_map_dig();
        msg.guid = PlayerManager.GetInstance().guid;
        // Char arithmetic turns the depth letter into a number: 'a' (97) becomes 1 and 'b' becomes
        // 2.
        msg.deep = DigDeep - 96;
        msg.pos = Position;
        NetController.Send(NetCmd.map_dig_c2g, msg);

        // The dig panel is closed through the UIMap on the object named UIMapCanvas. If that
        // object is absent, the request is still sent and the screen still locked.
        GameObject MapCanvas = GameObject.Find("UIMapCanvas");
        if (MapCanvas != null)
        {
            MapCanvas.GetComponent<UIMap>().CloseDigPanel();
        }
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }
}
