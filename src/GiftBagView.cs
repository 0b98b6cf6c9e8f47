/*
 * Shows a gift reply as one tile per granted entry and grants the contents when the get button is
 * clicked. Show must run first: it stores the reply and callback, wires the button and builds
 * tiles for heroes, items, traps and treasures in that order, without merging repeats. OnGet hands
 * each non-empty list to its manager and then Hide destroys the tiles, clears the stored state,
 * deactivates the view and invokes the callback once.
 */
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;

public class GiftBagView : MonoBehaviour
{
    public GameObject goGet;
    public Transform tfGrid;
    private SetGiftBagItem mSetGiftBagItem;
    private msg_g2c_use_gift_code mMsg;
    private List<SetGiftBagItem> mCacheList;
    private Callback mCallBack;

    public void Show(msg_g2c_use_gift_code msg,Callback back)
    {
        mCallBack = back;
        gameObject.SetActive(true);
        mMsg = msg;
        EventTriggerManager.SetClickHandler(goGet, OnGet);
        var list = GetData(mMsg.hero, mMsg.item, mMsg.trap, mMsg.treasure);               
        mSetGiftBagItem = Util.LoadResource<GameObject>("Prefab/Control/SetGiftBagItem").GetComponent<SetGiftBagItem>();
        // A fresh list is created on each Show, so Hide must run before the next Show or the older
        // tiles are no longer tracked.
        mCacheList = new List<SetGiftBagItem>();
        ShowList(list);
    }

    private void ShowList(List<SetGiftBagItemVo> list)
    {
        var count = list.Count;
        for (int i = 0; i < count; i++)
        {
            var item = Instantiate(mSetGiftBagItem);
            item.transform.SetParent(tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.Init(list[i]);
            mCacheList.Add(item);
        }
    }

    private List<SetGiftBagItemVo> GetData(List<msg_Heros> heroList, List<msg_item> itemList,List<msg_TrapTotem> trap,List<msg_treasure> treasure)
    {
        List<SetGiftBagItemVo> list = new List<SetGiftBagItemVo>();

        if (heroList != null)
        {
            var temArmy = TableDataManager.GetInstance().heroesTable;
            for (int i = 0; i < heroList.Count; i++)
            {
                // Maps the hero to its base row by dropping the last two digits and putting 01
                // there, e.g. 10203 becomes 10201.
                var id = (int)(heroList[i].dataid / 100) * 100 + 1;
                SetGiftBagItemVo threeStart = new SetGiftBagItemVo();
                threeStart.Quality = temArmy.GetInt(id, "grade");
                threeStart.Name = temArmy.GetString(id, "name");
                threeStart.IconUrl = string.Format("Textures/Herohead/{0}.png", temArmy.GetString(id, "portrait"));
                list.Add(threeStart);
            }
        }
        if (itemList != null)
        {
            var temItem = TableDataManager.GetInstance().itemsTable;
            for (int i = 0; i < itemList.Count; i++)
            {
                SetGiftBagItemVo threeStart = new SetGiftBagItemVo();
                int id = itemList[i].itemid;
                threeStart.Quality = temItem.GetInt(id, "quality");
                threeStart.Name = temItem.GetString(id, "name");
                threeStart.IconUrl = string.Format("Textures/Goods/{0}.png", temItem.GetString(id, "icon"));
                list.Add(threeStart);
            }
        }
        if(trap != null)
        {
            var temT = TableDataManager.GetInstance().triggerTable;
            for(int i = 0;i < trap.Count;i ++)
            {
                SetGiftBagItemVo threeStart = new SetGiftBagItemVo();
                int id = (int)trap[i].data_id;
                // The second digit of the id holds the colour: it is read as the quality and
                // zeroed for the table lookup, e.g. 2315 gives colour 3 and id 2015. Ids need at
                // least two digits.
                var chars = id.ToString().ToCharArray();
                int color = int.Parse(chars[1].ToString());
                chars[1] = '0';
                id = int.Parse(new string(chars));
                // The icon paths differ by category: traps and treasures use the Res/Textures
                // prefix, heroes and items use Textures.
                threeStart.IconUrl = string.Format("Res/Textures/Totemandtrap/{0}.png", temT.GetString(id, "listpic"));
                threeStart.Name = temT.GetString(id, "name");
                threeStart.Quality = color;
                list.Add(threeStart);
            }
        }
        if(treasure != null)
        {
            var temT = TableDataManager.GetInstance().treasureTable;
            for (int i = 0; i < treasure.Count; i++)
            {
                SetGiftBagItemVo threeStart = new SetGiftBagItemVo();
                int id = treasure[i].treasureid;
                // Treasures use the same second-digit colour scheme as traps.
                var chars = id.ToString().ToCharArray();
                int color = int.Parse(chars[1].ToString());
                chars[1] = '0';
                id = int.Parse(new string(chars));
                threeStart.IconUrl = string.Format("Res/Textures/Treasure/{0}.png", temT.GetString(id, "icon"));
                threeStart.Name = temT.GetString(id, "name");
                threeStart.Quality = color;
                list.Add(threeStart);
            }
        }
        return list;
    }

    private void OnGet(GameObject go, PointerEventData eventDat)
    {
        if (mMsg.hero != null && mMsg.hero.Count > 0)
        {
            ArmyHeroManager.GetInstance().AddHero(mMsg.hero, FirebaseAnalytics.Param.use_gift_code);
        }
        if (mMsg.item != null && mMsg.item.Count > 0)
        {
            // Items go through SetItemsFormServer here, not through the per-entry counting used by
            // GiftBagForPanel.
            ItemManager.GetInstance().SetItemsFormServer(mMsg.item, true, "礼包");
        }
        if(mMsg.trap != null && mMsg.trap.Count > 0)
        {
            PlayerData.GetInstance().SetData(mMsg.trap, "礼包");
        }
        if (mMsg.treasure != null && mMsg.treasure.Count > 0)
        {
            TreasureManager.GetInstance().SetTreasuresFormServer(mMsg.treasure, "礼包");
        }
        Hide();
    }

    private void Hide()
    {
        mMsg = null;
        EventTriggerManager.SetClickHandler(goGet, null);
        for (int i = 0; i < mCacheList.Count; i++)
        {
            Destroy(mCacheList[i].gameObject);
        }
        mCacheList.Clear();
        // Hide can run only once per Show, since a second call would find mCacheList null.
        mCacheList = null;
        mSetGiftBagItem = null;
        gameObject.SetActive(false);
        if(mCallBack != null)
        {
            mCallBack.Invoke();
            // Cleared after the call so the callback fires only once per Show.
            mCallBack = null;
        }
    }
}
