/*
 * Drives a modal panel that turns held pieces of one item into its composed result. InitItemData
 * fills the labels from an ItemData and resets the count to 1. The plus, minus and max controls
 * then change composeCount, and ComputeWillGet redraws the held-versus-needed and cost texts after
 * each change. Pressing OK checks items, then currencies, and may offer diamonds as a substitute
 * before ItemCompose sends request 10401 and locks the screen. The handler for response 20401
 * unlocks it, applies the server's item, hero, treasure, trap and money changes, shows the gains,
 * and then either closes the panel or fills it again.
 */
using Common.Base;
using Common.Utils;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DebrisComposePanel : UIPanel
{
    public Button  ButtonOk;
    public Button  ButtonCancel;
    public Common.Tools.AtlasImage  ImageObjIcon;
    public Common.Tools.AtlasImage  ImageObjBg;
    public Text  TextObjName;
    public Text  TextObjCount;
    public Text  TextItemDes;
    public Text  TextComposeCount;
    public GameObject ButtonPlus;
    public GameObject ButtonReduce;
    public GameObject ButtonMax;
    public Common.Tools.AtlasImage ImageCostSourceIcon;
    public Text TextComposeCostCount;

    private ItemData mItemData;
    /// <summary>
    /// Number of compositions requested. The plus control caps it at held pieces divided by the
    /// per-unit need, and the minus control keeps it at 1 or more.
    /// </summary>
    int composeCount = 1;

    bool isPlusButtonPressed = false;
    bool isReduceButtonPressed = false;

    public Text TextComposeInfo;
    public Image ImageFrontBg;

    void Start()
    {
        // Handlers are bound here and cleared in OnDestroy. The 20401 handler must stay registered
        // while a request is pending, because OnComposeObjectResponse is what unlocks the screen
        // after ItemCompose.
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnButtonComposeClick);
        EventTriggerManager.SetUpHandler(ButtonPlus, OnPlusButtonUp);
        EventTriggerManager.SetUpHandler(ButtonReduce, OnReduceButtonUp);
        EventTriggerManager.SetDownHandler(ButtonCancel.gameObject, ClosePanel);
        EventTriggerManager.SetDownHandler(ButtonMax, OnMaxButtonClick);
        
        NetMsgQueue.AddHandler(20401, OnComposeObjectResponse);
        // A press on the panel's own object closes it, while the front background gets its own
        // do-nothing down handler.
        EventTriggerManager.SetDownHandler(this.gameObject, ClosePanel);
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, FuncEmpty);
    }

    protected override void OnOpenPanel()
    {
        // Each opening starts again from a count of 1.
        composeCount = 1;        
    }

    protected override void OnClosePanel()
    {
        composeCount = 1;
        // Notifies REFRESH_WAREHOUSE listeners with a one-element array that holds the default
        // ItemType value.
        Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE", new ItemType[1]);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetUpHandler(ButtonPlus, null);
        EventTriggerManager.SetUpHandler(ButtonReduce, null);
        EventTriggerManager.SetDownHandler(ButtonOk.gameObject, null);
        EventTriggerManager.SetDownHandler(ButtonCancel.gameObject, null);

        EventTriggerManager.SetDownHandler(ButtonMax, null);

        EventTriggerManager.SetDownHandler(this.gameObject, null);
        NetMsgQueue.RemoveHandler(20401, OnComposeObjectResponse);
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
    }

    private void FuncEmpty(GameObject go, PointerEventData eventData) { }

    internal void InitItemData(ItemData data)
    {
        // A null argument leaves the panel and mItemData unchanged.
        if (data != null)
        {
            mItemData = data;
            composeCount = 1;

            TextObjName.text = mItemData.name;
            
            ImageObjIcon.spriteName = mItemData.icon;
            
            TextItemDes.text = mItemData.remarks;
            // The cost icon and amount read only slot 0 of consumer and consumernum, so both
            // arrays need at least one entry. With the count just reset to 1, the amount equals
            // consumernum[0].
            ImageObjBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mItemData.quality);
            ImageCostSourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(mItemData.consumer[0]);
            TextComposeCostCount.text = (mItemData.consumernum[0] * composeCount).ToString();
            ComputeWillGet();

            // Builds one formatted entry per required item until the first id of -1.
            // necessarypropnum is indexed in step with necessarypropsid, so it must be at least as
            // long.
            string[] needObjStrings = new string[mItemData.necessarypropsid.Length];
            for (int i = 0; i < needObjStrings.Length; i++)
            {
                if (mItemData.necessarypropsid[i] != -1)
                {
                    string nameString = Singleton<ItemManager>.GetInstance().GetSpecialItem(mItemData.necessarypropsid[i]).name;
                    needObjStrings[i] = string.Format(Lang.GetUIString(212801), mItemData.necessarypropnum[i], nameString);
                }
                else
                {
                    break;
                }
            }
            // Every slot adds a trailing comma, including null slots left after a -1, which
            // concatenate as empty; ids [5, 8, -1] give "A,B,,".
            string theLastObejetNeedString = string.Empty;
            for (int i = 0; i < needObjStrings.Length;  i++)
            {
                theLastObejetNeedString = theLastObejetNeedString + needObjStrings[i] + ",";
            }

            // Same scheme for the produced items in wupin, with amounts taken from wupinamount.
            string[] gotObjStrings = new string[mItemData.wupin.Length];
            for (int i = 0; i < gotObjStrings.Length; i++)
            {
                if (mItemData.wupin[i] != -1)
                {
                    string nameString = Singleton<ItemManager>.GetInstance().GetSpecialItem(mItemData.wupin[i]).name;
                    gotObjStrings[i] = string.Format(Lang.GetUIString(212801), mItemData.wupinamount[i], nameString);
                }
                else
                {
                    break;
                }
            }

            string theLastGetObejetNeedString = string.Empty;
            for (int i = 0; i < gotObjStrings.Length; i++)
            {
                theLastGetObejetNeedString = theLastGetObejetNeedString + gotObjStrings[i] + ",";
            }
            // The summary appears only when both the first required id and the first produced id
            // are set; otherwise the text is cleared.
            if (mItemData.necessarypropsid[0] != -1 && mItemData.wupin[0] != -1)
            {
                TextComposeInfo.text = string.Format(Lang.GetUIString(212802), theLastObejetNeedString, theLastGetObejetNeedString);
            }
            else
            {
                TextComposeInfo.text = string.Empty;
            }

        }
    }

    public void OnPlusButtonClick(GameObject obj, PointerEventData eventData)
    {
        if (composeCount < GetNecessaryItemCount()/mItemData.necessarypropnum[0])
        {
            isPlusButtonPressed = true;
        }
    }

    public void OnReduceButtonClick(GameObject obj, PointerEventData eventData)
    {
        if (composeCount > 0)
        {
            isReduceButtonPressed = true;
        }
    }

    public void OnPlusButtonUp(GameObject obj, PointerEventData eventData)
    {
        // The upper bound is held pieces divided by the per-unit need, using integer division. For
        // example, 25 held and 10 per unit allow at most 2. necessarypropnum[0] must be non-zero.
        if (composeCount < GetNecessaryItemCount()/mItemData.necessarypropnum[0])
        {
            composeCount++;
            TextComposeCount.text = composeCount.ToString();
            ComputeWillGet();
        }
    }

    public void OnReduceButtonUp(GameObject obj, PointerEventData eventData)
    {
        // Through this control the count never drops below 1.
        if (composeCount > 1)
        {
            composeCount--;
            TextComposeCount.text = composeCount.ToString();
            ComputeWillGet();
        }
    }

    public void OnMaxButtonClick(GameObject obj, PointerEventData eventData)
    {
        // Sets the count straight to the bound with no lower clamp, so 5 held against 10 per unit
        // gives 0.
        composeCount = GetNecessaryItemCount() / mItemData.necessarypropnum[0];
        TextComposeCount.text =  composeCount.ToString();
        ComputeWillGet();
    }

    /// <summary>The held count of the first necessarypropsid item.</summary>
    int GetNecessaryItemCount()
    {
        return Singleton<ItemManager>.GetInstance().GetSpecialItemNumber((long)mItemData.necessarypropsid[0]);
    }

    void ComputeWillGet()
    {
        // The held number is wrapped in red rich-text colour when it falls short of the count
        // times the per-unit need, e.g. 15 held for 2×10 needed.
        if (GetNecessaryItemCount() < composeCount * mItemData.necessarypropnum[0])
        { 
            TextObjCount.text =
                string.Format(Lang.GetUIString(212803),
                "<color=red>"+GetNecessaryItemCount()+"</color>",composeCount * mItemData.necessarypropnum[0]);
        }
        else
        {
            TextObjCount.text =
                string.Format(Lang.GetUIString(212803),
                GetNecessaryItemCount(), composeCount * mItemData.necessarypropnum[0]);
        }
        TextComposeCostCount.text = (composeCount * mItemData.consumernum[0]).ToString();
        // Colours the cost red when the balance of the slot-0 currency is at or below the total
        // cost, so an exact balance also shows red.
        if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mItemData.consumer[0]) <= mItemData.consumernum[0] * composeCount)
        {
            TextComposeCostCount.color = Color.red;
        }
        else
        {
            TextComposeCostCount.color = Color.white;
        }

        TextComposeCount.text = composeCount.ToString();
    }

    public void OnButtonComposeClick(GameObject go, PointerEventData eventData)
    {
        // An item shortage is checked first and ends in an alert. Currencies are checked only when
        // there are enough items. A currency shortfall can be covered when the diamond cost fits
        // the diamond balance; DiamondManeger works out that cost from the amounts
        // UIHellper.GetArrayMaxable derives from consumernum and composeCount.
        if (IsUseThisItemItemOk())
        {
            if (IsUseThisItemSourceOk())
            {
                ItemCompose();
            }
            else if (Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer,UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount),1) <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                int diamondNeed = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount), 1);
                                       
                // Confirming this box calls OnSureUseDiamondUpSkill, which sends the same request
                // as a direct composition.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondUpSkill, mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount));
            }
            else
            {
                // With too few diamonds, the prompt routes through OnIfGoToBuyDiamond to the
                // diamond purchase flow.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103),string.Empty);
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(
                Lang.GetUIString(212806), MessageAlertType.CENTRE);
        }
    }

    void OnSourcesNotEnoughFeedback(bool pk)
    {
        if (pk)
        {
            if (Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount), 1) <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                int diamondNeed = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount), 1);

                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondUpSkill, mItemData.consumer,UIHellper.GetArrayMaxable(mItemData.consumernum,composeCount));
            }
            else
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    void OnIfGoToBuyDiamond(bool arg1)
    {
        // The purchase flow opens only when the prompt was accepted.
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }

    void OnSureUseDiamondUpSkill(bool arg1)
    {
        if (arg1)
        {
            ItemCompose();
        }
    }


    void ItemCompose()
    {
        // Sends the player guid, the item id and the current count. The screen stays locked until
        // the 20401 response arrives.
        msg_c2g_items_compose_and_use msg = new msg_c2g_items_compose_and_use();
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.itemid = mItemData.itemID;
        msg.count = composeCount;
        NetController.Send<msg_c2g_items_compose_and_use>(10401, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    void BuildingCompose()
    {
    }

    void OnComposeBuilding(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    void OnComposeObjectResponse(object sender, EventArgs pk)
    {
        // Unlocks before reading the result, so a failure also releases the screen. The server
        // timestamp is applied whatever the outcome.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_items_compose_and_use skCompoundGetBack = (((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_items_compose_and_use>());

        Singleton<ServerTimer>.GetInstance().UpdateTime(skCompoundGetBack.server_timestampms);

        if (skCompoundGetBack.result == msg_g2c_items_compose_and_use.status.success)
        {
            // Changes are applied only on success and only when the response names the item this
            // panel shows. Otherwise nothing happens beyond the unlock and the time update.
            if( (long)skCompoundGetBack.itemid == mItemData.itemID )
            { 
                // Removals are applied before additions, and each one sets the item's new flag
                // from the server.
                for (int i = 0; i < skCompoundGetBack.del_item.Count; i++)
                {
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(skCompoundGetBack.del_item[i].itemid).ReduceItemCount((int)skCompoundGetBack.del_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(skCompoundGetBack.del_item[i].itemid).isNesItem = skCompoundGetBack.del_item[i].isnew;
                }

                for (int i = 0; i < skCompoundGetBack.add_item.Count; i++)
                {
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(skCompoundGetBack.add_item[i].itemid).AddItemCount((int)skCompoundGetBack.add_item[i].count);
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(skCompoundGetBack.add_item[i].itemid).isNesItem = skCompoundGetBack.add_item[i].isnew;
                }

                if (skCompoundGetBack.hero != null && skCompoundGetBack.hero.Count > 0)
                {
                    Singleton<ArmyHeroManager>.GetInstance().AddHero(skCompoundGetBack.hero, FirebaseAnalytics.Param.ji_neng_shi_he_cheng);
                }
                if (skCompoundGetBack.trea != null && skCompoundGetBack.trea.Count > 0)
                {
                    Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(skCompoundGetBack.trea, "碎片合成");
                }

                if (skCompoundGetBack.trap != null && skCompoundGetBack.trap.Count > 0)
                {
                    Singleton<PlayerData>.GetInstance().SetData(skCompoundGetBack.trap, "碎片合成");
                }
                // Money is replaced with the server's values rather than adjusted locally.
                Singleton<PlayerManager>.GetInstance().SetMoney(skCompoundGetBack.money, FirebaseAnalytics.Param.ji_neng_shi_he_cheng, 0);
                Queue<GetObj> getObjs = UIHellper.GetDataQueue(skCompoundGetBack.add_item, skCompoundGetBack.add_money, skCompoundGetBack.hero,skCompoundGetBack.trap,skCompoundGetBack.trea);

                 

                // When no copies of the shown item remain, the panel closes once the gains display
                // ends. Otherwise it is filled again through InitItemData, which resets the count
                // to 1.
                if (mItemData.GetItemCount() == 0)
                {
                    MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getObjs,ClosePanelNorParas);
                }
                else
                {
                    MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getObjs, null);
                    InitItemData(mItemData);
                }
            }
           
        }
    }

    void ClosePanelNorParas()
    {
        ClosePanel(null, null);    
    }

    bool IsUseThisItemSourceOk()
    {
        // Fails on the first currency slot (slots of -1 are skipped) whose balance is below
        // consumernum times the count. For example, 100 per unit at count 3 needs 300, and exactly
        // 300 passes.
        for (int i = 0; i < mItemData.consumer.Length; i++)
        {
            if ( mItemData.consumer[i] != -1&&
                Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mItemData.consumer[i]) < (mItemData.consumernum[i] * composeCount))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Every required count is checked against the count of the matching necessarypropsid entry.
    /// </summary>
    bool IsUseThisItemItemOk()
    {
        // Entries with -1 in either the id or the amount are skipped. For example, 10 per unit at
        // count 3 needs 30 held.
        for (int i = 0; i < mItemData.necessarypropsid.Length; i++)
        {
            if (mItemData.necessarypropnum[i] != -1&& mItemData.necessarypropsid[i] != -1&&
                Singleton<ItemManager>.GetInstance().GetSpecialItemNumber((long)mItemData.necessarypropsid[i]) < (mItemData.necessarypropnum[i] * composeCount) )
            {

                return false;
            }
        }
        return true;
    }
}
