/*
 * Lets the player choose how many of one item to sell and sends the sale to the server.
 * InitItemData fills the panel from an ItemData and resets the chosen count to 1. Plus and minus
 * releases and the max button change sellCount and refresh the count and total price texts. OK
 * locks the screen, registers a handler for message 20400 and sends message 10400. The reply
 * unlocks the screen, unregisters itself and, on success for the same item, updates money and
 * stock, broadcasts a warehouse refresh and then closes or re-initialises the panel.
 */
using NetProto;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using Common.Base;

public class UISailingItemsCanvas : UIPanel
{
        private ItemData mData;
        public AtlasImage ImageObjIcon;
        public AtlasImage ImageObjBg;
        public Text TextObjName;
        public Text TextObjCount;
        public Image ImageFrontBg;
        public GameObject goSalePriceBG;
        public Text TextSaledPrice;
        public GameObject goSaleGetBG;
        public Text TextSaleGetCount;
        public Text TextInputNum;
        public Text TextItemDes;
        public Text TextChooseCountPromt;
        public GameObject ButtonPlus;
        public GameObject ButtonReduce;
        public GameObject goCancleBtn;
        public GameObject goOkBtn;

        /// <summary>
        /// Chosen quantity. InitItemData sets it to 1, plus and minus keep it between 1 and the
        /// owned count, max sets it to the owned count, and OnClosePanel sets it to 0.
        /// </summary>
        private int sellCount;
        private bool isPlusButtonPressed = false;
        private bool isReduceButtonPressed = false;
        private int mCurType = 0;

        public void InitItemData(ItemData data)
        {
                sellCount = 1;
                mData = data;
                ImageObjIcon.spriteName = mData.icon;
                ImageObjBg.spriteName = (UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.quality));
                TextObjName.text = mData.name;
                TextObjCount.text = mData.GetItemCount().ToString();
                // Total price is count times unit price; for example, 3 items at price 20 show
                // "60".
                TextSaledPrice.text = (sellCount * mData.price).ToString();
                // Shown as chosen over owned, such as "1/7".
                TextInputNum.text = sellCount.ToString() + '/' + mData.GetItemCount();
                TextItemDes.text = mData.remarks;
        }

        public void OnPlusButtonClick(GameObject obj, PointerEventData eventData)
        {
                if (sellCount < mData.GetItemCount())
                        isPlusButtonPressed = true;
        }

        public void OnReduceButtonClick(GameObject obj, PointerEventData eventData)
        {
                if (sellCount > 0)
                        isReduceButtonPressed = true;
        }

        public void OnMaxButtonClick()
        {
                sellCount = mData.GetItemCount();
                TextInputNum.text = sellCount.ToString() + '/' + mData.GetItemCount();
                TextSaledPrice.text = (sellCount * mData.price).ToString();
        }

        /// <summary>
        /// Bound to pointer-up in Start. Each release adds one while the count is below the owned
        /// count, so 6/7 becomes 7/7 and later releases change nothing.
        /// </summary>
        public void OnPlusButtonUp(GameObject obj, PointerEventData eventData)
        {
                if (sellCount < mData.GetItemCount())
                {
                        sellCount++;
                        TextInputNum.text = sellCount.ToString() + '/' + mData.GetItemCount();
                        TextSaledPrice.text = (sellCount * mData.price).ToString();
                }
        }
        public void OnReduceButtonUp(GameObject obj, PointerEventData eventData)
        {
                // The lower bound of 1 keeps minus from reaching zero; only max can set a count of
                // 0, and only when none are owned.
                if (sellCount > 1)
                {
                        sellCount--;
                        TextInputNum.text = sellCount.ToString() + '/' + mData.GetItemCount();
                        TextSaledPrice.text = (sellCount * mData.price).ToString();
                }
        }

        public void OnOkClick(GameObject obj, PointerEventData eventData)
        {
                // The screen stays locked until OnSellItemsResponse unlocks it.
                Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
                // The handler is registered before the send so that the reply has a handler when
                // it arrives.
                NetMsgQueue.AddHandler(20400, OnSellItemsResponse);
                msg_c2g_items_sale msg = new msg_c2g_items_sale();
                msg.guid = Singleton<PlayerManager>.GetInstance().guid;
                msg_item mItem = new msg_item();
                mItem.itemid = mData.itemID;
                mItem.isnew = false;
                // The chosen count is sent as unsigned, together with the current item's id.
                mItem.count = (uint)sellCount;
                msg.item = mItem;
                NetController.Send<msg_c2g_items_sale>(10400, msg, true);
        }

        public void OnSellItemsResponse(object sender, System.EventArgs pk)
        {
                Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
                NetMsgQueue.RemoveHandler(20400, OnSellItemsResponse);
                var netPak = pk as EventArgsNetPackage;
                msg_g2c_items_sale mMsg = netPak.package.GetProtoData<msg_g2c_items_sale>();
                // A failed result, or a reply for another item, changes nothing apart from the
                // unlock and handler removal above.
                if (mMsg.result == msg_g2c_items_sale.status.success)
                {
                        if (mMsg.itemid == mData.itemID)
                        {
                               Singleton<PlayerManager>.GetInstance().SetMoney(mMsg.money,FirebaseAnalytics.Param.items_sale,mMsg.itemid);
                                ItemData temp = Singleton<ItemManager>.GetInstance().GetSpecialItem(mMsg.itemid);
                                // Local stock drops by the count chosen when OK was pressed.
                                temp.ReduceItemCount(sellCount);
                                Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE", new ItemType[1]);
                                // An item that is sold out closes the panel. Otherwise
                                // InitItemData shows the new stock and resets the count to 1.
                                if (mData.GetItemCount() == 0)
                                {
                                        ClosePanel(null, null);
                                }
                                else
                                {
                                        InitItemData(mData);
                                }
                        }
                }
        }

        /// <summary>
        /// Plus and minus act on release, while cancel, OK and the panel background act on press; a
        /// press on the background closes the panel.
        /// </summary>
        void Start()
        {
                EventTriggerManager.SetUpHandler(ButtonPlus, OnPlusButtonUp);
                EventTriggerManager.SetUpHandler(ButtonReduce, OnReduceButtonUp);
                EventTriggerManager.SetDownHandler(goCancleBtn, ClosePanel);
                EventTriggerManager.SetDownHandler(goOkBtn, OnOkClick);
                EventTriggerManager.SetDownHandler(gameObject,ClosePanel);
                // The front image gets its own no-op down handler, so presses on it are taken
                // there instead of by the panel-wide close handler.
                EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, FuncEmpty);
        }

        void FuncEmpty(GameObject go, PointerEventData eventData) { }

        /// <summary>
        /// Unbinds the same six handlers that Start bound.
        /// </summary>
        void OnDestroy()
        {
                EventTriggerManager.SetUpHandler(ButtonPlus, null);
                EventTriggerManager.SetUpHandler(ButtonReduce, null);
                EventTriggerManager.SetDownHandler(goCancleBtn, null);
                EventTriggerManager.SetDownHandler(goOkBtn, null);
                EventTriggerManager.SetDownHandler(gameObject, null);
                EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
        }
        protected override void  OnClosePanel()
        {
                sellCount = 0;
        }

}
