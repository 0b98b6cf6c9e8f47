/*
 * One day cell of a monthly sign-in grid. InitData stores the day's reward data, its 1-based day
 * index and a press callback. It marks the cell signed when the index is within the signed-day
 * count, and shows a glow effect only on the next day to claim. The reward icon, frame and amount
 * come from the item, resource or hero ids in the data. Pointer down and up pass the cell
 * position, name, remark and true or false to the callback, so a tooltip shows only while pressed.
 * A sign-in result broadcast carrying this cell's index marks it signed.
 */
using Common.Tools;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;


    public class SignInItems : MonoBehaviour
    {
        #region Variables
        public AtlasImage ImageRewardIcon;
        public Text TextRewardNum;
        public AtlasImage ItemKuang;
        public Image ImageHaveSignFront;
        /// <summary>
        /// This is the 1-based day number, compared with SignDays and with the value in the
        /// SIGNIN_RESULT broadcast.
        /// </summary>
        int mIndex;
        SignInData mSignInData = null;
        public GameObject mEffect;
        /// <summary>
        /// The callback receives position, name, remark and a show flag, which is true on press and
        /// false on release.
        /// </summary>
        Callback<Vector3, string,string,bool> mClickFunc = null;
        #endregion


        #region Mono
        void Start()
        {
            Messenger.AddListener<int>("SIGNIN_RESULT", OnSignResultCome);
            EventTriggerManager.SetUpHandler(gameObject, OnImageItemKuangUp);
            EventTriggerManager.SetDownHandler(gameObject, OnImageItemKuangDown);
        }

        void OnImageItemKuangDown(GameObject go, PointerEventData eventData)
        {
            if (mSignInData != null)
            {
                // This needs a callback from InitData; UISignInList passes OnItemClick.
                mClickFunc(gameObject.transform.position, mSignInData.name, mSignInData.remark, true);
            }
        }

        void OnImageItemKuangUp(GameObject go, PointerEventData eventData)
        {
            if (mSignInData != null)
            {
                mClickFunc(gameObject.transform.position, mSignInData.name, mSignInData.remark, false);
            }
        }

        void ShowTip(bool pbool)
        {

        }

        void OnSignResultCome(int arg1)
        {
            // Only the cell whose index equals the new signed-day count reacts, because earlier
            // days are already marked.
            if (arg1 == this.mIndex)
            {
                ImageHaveSignFront.gameObject.SetActive(true);
            }
         
        }

        void OnDestroy()
        {
            Messenger.RemoveListener<int>("SIGNIN_RESULT", OnSignResultCome);
            EventTriggerManager.SetUpHandler(gameObject, null);
            EventTriggerManager.SetDownHandler(gameObject, null);
        }
        #endregion

        #region Functions
        public void InitData(SignInData data, int index, Callback<Vector3, string, string, bool> clickFunc = null)
        {
            mSignInData = data;
            mIndex = index;
            mClickFunc = clickFunc;

            // For example, with SignDays at 5, cells 1 to 5 show the signed overlay.
            ImageHaveSignFront.gameObject.SetActive(mIndex <= SignInManager.GetInstance().SignDays);

            // Cell SignDays+1 is the next day to claim. With SignDays at 5, cell 6 glows while
            // TodayFlag is 0, and no cell glows once today is signed.
            if (mIndex == SignInManager.GetInstance().SignDays + 1)
            {
                mEffect.SetActive(SignInManager.GetInstance().TodayFlag == 0);
            }
            else
            {
                mEffect.SetActive(false);
            }

            string iconName = string.Empty;
            Atlas iconAtlas = null;

            // Item, resource and hero checks run in order, and each later match overwrites the
            // earlier ones, so hero beats resource and resource beats item.
            if (mSignInData.itemsid > 0)
            {
                iconAtlas = Util.LoadResource<Atlas>("Atlas/Goods");
                iconName = TableDataManager.GetInstance().itemsTable.GetString(mSignInData.itemsid, "icon");
                int itemQuailty = TableDataManager.GetInstance().itemsTable.GetInt(mSignInData.itemsid, "quality");
                TextRewardNum.text = UIHellper.ConvertInt(mSignInData.itemsamount);
                ItemKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)itemQuailty);
            }

            // This test is >= 0, so resource id 0 counts as a reward, while items and heroes need
            // ids above 0.
            if (mSignInData.resourceid >= 0)
            {
                iconAtlas = Util.LoadResource<Atlas>("Atlas/Currency");
                ItemKuang.spriteName = "hero_quality00";
                iconName = TableDataManager.GetInstance().resource.GetString(mSignInData.resourceid, "icon_bg");
                TextRewardNum.text = UIHellper.ConvertInt(mSignInData.resourceamount);
            }

            if (mSignInData.heroesid > 0)
            {
                iconAtlas = Util.LoadResource<Atlas>("Atlas/Herohead");
                iconName = TableDataManager.GetInstance().heroesTable.GetString(mSignInData.heroesid, "fighthead");
                int heroQuailty = TableDataManager.GetInstance().heroesTable.GetInt(mSignInData.heroesid, "grade");
                // Hero rewards show no amount text.
                TextRewardNum.text =null;
                ItemKuang.spriteName =UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)heroQuailty);
            }

            // If no reward kind matched, the icon keeps whatever atlas and sprite it already had.
            if (iconAtlas != null)
            {
                ImageRewardIcon.atlas = iconAtlas;
                ImageRewardIcon.spriteName = iconName;
            }
        }
        #endregion
    }
