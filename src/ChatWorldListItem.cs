/*
 * Displays one world-chat message as a list row and tracks, every frame, where the row sits
 * relative to two marker transforms supplied by its owner. InitData fills the row from a
 * WordChatData, or collapses it to zero height when given null, and schedules a delayed height
 * recalculation. While the row holds data, Update compares its UpPos and DownPos against the
 * markers through CheckSelfScrollState and stores the result in ScrollState. The ScrollState
 * setter fires the goingOne callback on two specific transitions. Start registers a click handler
 * and a messenger listener, and OnDestroy removes both; clicks reach the owner's callback only
 * while the row is active and holds data.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using ProtoBuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 世界聊天每条消息的Item.
/// </summary>
public class ChatWorldListItem : MonoBehaviour
{
    public AtlasImage ImagePersonIcon;
    public Text TextChatContent;
    public Image ImageChatBg;
    public Text TextPersonLevel;
    public Text TextPersonName;
    public Text TextChatTime;
 
    /// <summary>
    /// Null for an empty row; Update, OnItemClick and OnDirectionChange check it before using the
    /// markers or callbacks.
    /// </summary>
    private WordChatData         		mWordChatData;
    private Callback<WordChatData,Vector3>  mClickFun;

    public Transform UpPos;
    public Transform DownPos;

    /// <summary>
    /// Set by InitData; called with true when ScrollState moves from 2 to 3 and with false when it
    /// moves from 5 to 4.
    /// </summary>
    private Callback<bool> GoingOne;


    //当前的滚动状态  0 除去角落 未进入角落  1左下
    //                               2 向上滚在左下
    //                               3 向上滚左下到左上
    //                               4 向下滚在左上
    //                               5 向下滚左上左下
    private int mScrollState;
    void Start()
    {
        // Paired with the removals in OnDestroy so a destroyed row is no longer registered with
        // the event trigger or the messenger.
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        Messenger.AddListener<int>("ChangeWorldChatScrollDirection", OnDirectionChange);
    }

   

    void OnDirectionChange(int arg1)
    {
        if (this.gameObject.activeSelf && mWordChatData != null)
        {
            if (CheckSelfScrollState() == 1 || CheckSelfScrollState() == 5)
            {
                if (arg1 == 0)
                {
                }
                else
                {
                }
            }
        }
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("ChangeWorldChatScrollDirection", OnDirectionChange);
    }

    void Update()
    {
        // The markers are only assigned for rows with data, so this guard also keeps
        // CheckSelfScrollState from reading unset transforms.
        if (this.gameObject.activeSelf && mWordChatData !=null)
        {
            if (ScrollState != CheckSelfScrollState())
            {
                ScrollState = CheckSelfScrollState();
            }
        }
    }

    public int ScrollState
    {
        get { return mScrollState; }
        // Only the transitions 2 to 3 and 5 to 4 notify the owner; any other change, such as a
        // jump straight from 1 to 3, is stored silently. The final assignment runs in every case.
        set
        {
            if (mScrollState == 2 && value == 3)//左下到左上
            {              
                mScrollState = value;
                GoingOne(true);
            }
            if (mScrollState == 5 && value == 4)//左上到左下
            {               
                mScrollState = value;
                GoingOne(false);
            }
            mScrollState = value;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="clickFun"></param>
    public void InitData(WordChatData data,Transform rootUp, Transform rootDown,Callback<bool> goingOne, Callback<WordChatData, Vector3> clickFun)
    {
        mWordChatData = data;

        GoingOne = goingOne;
        if (mWordChatData != null)
        {
            this.gameObject.SetActive(true);

            RootTestPosUp = rootUp;
            RootTestPosDown = rootDown;

            mClickFun = clickFun;
            // photo is used as the key into the player manager's photo table to pick the avatar
            // sprite.
            ImagePersonIcon.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[(int)mWordChatData.photo];
            TextChatContent.text = mWordChatData.msg;
            TextPersonLevel.text = string.Format("Lv.{0}",mWordChatData.lv);
            TextPersonName.text = mWordChatData.name;
            // The cast to long happens before the multiplication by 1000, so the product is
            // computed in long rather than int.
            TextChatTime.text = Util.GetDateTimeFromServerTimeStamps((long) mWordChatData.send_tm*1000).ToShortTimeString();
            // Messages whose guid matches the local player get green name and level text; all
            // others get blue.
            if (mWordChatData.guid == Singleton<PlayerManager>.GetInstance().guid)
            {
                TextPersonName.color = new Color32(70, 255, 80, 255);
                TextPersonLevel.color = new Color32(70, 255, 80, 255);
            }
            else
            {
                TextPersonName.color = new Color32(0, 204, 255, 255);
                TextPersonLevel.color = new Color32(0, 204, 255, 255);
            }
            // oriheight records the row height before the new text is measured, and
            // ResetItemHeight uses it to shift rows in state 1 by the amount they grew. The
            // recalculation runs 0.05 seconds later, so the heights it reads come after the new
            // message has been laid out.
            oriheight = GetItemHeight();
            Invoke("ResetItemHeight",0.05f);
        }
        else
        {
            // An empty row is hidden and given zero minimum height and zero rect height, so the
            // layout leaves no gap for it.
            this.gameObject.SetActive(false);
            this.GetComponent<LayoutElement>().minHeight = 0;

            this.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
        }
    }

   

    private Transform RootTestPosDown;
    private Transform RootTestPosUp;

    //0 除去角落 未进入角落  1左下 2 向上滚在左下 3 向上滚左下到左上 4 向下滚在左上 5 向下滚左上左下
    private int CheckSelfScrollState()
    {
        int tempNum = 0;
        Transform UpCheckPos = this.UpPos;
        Transform DownCheckPos = this.DownPos;

        Vector3 tagetLineDir;
        Vector3 checkUpLineDir;
        Vector3 checkDownLineDir;
        Vector3 upPosLineDir;
        Vector3 downPosLineDir;

        tagetLineDir = (RootTestPosDown.position - RootTestPosUp.position).normalized;

        checkUpLineDir = (UpCheckPos.position - RootTestPosUp.position).normalized;
        checkDownLineDir = (UpCheckPos.position - RootTestPosDown.position).normalized;

        upPosLineDir = (DownCheckPos.position - RootTestPosUp.position).normalized;
        downPosLineDir = (DownCheckPos.position - RootTestPosDown.position).normalized;

        // The checks are not exclusive, and each later match overwrites tempNum, so the
        // highest-numbered matching state wins. A point lying exactly on a marker gives a zero dot
        // product and can leave 0, which is logged.
        if (Vector3.Dot(checkUpLineDir, tagetLineDir) < 0 &&
            Vector3.Dot(upPosLineDir, tagetLineDir) < 0)
        {
            tempNum = 1;        //0 除去角落 未进入角落  1左下 2 向上滚在左下 3 向上滚左下到左上 4 向下滚在左上 5 向下滚左上左下
        }
        if (Vector3.Dot(checkUpLineDir, tagetLineDir) < 0 &&
            Vector3.Dot(upPosLineDir, tagetLineDir) > 0)
        {
            tempNum = 2;
        }
        if (Vector3.Dot(checkUpLineDir, tagetLineDir) > 0 &&
            Vector3.Dot(downPosLineDir, tagetLineDir) < 0)
        {
            tempNum = 3;
        }
        if (Vector3.Dot(checkDownLineDir, tagetLineDir) < 0 &&
            Vector3.Dot(downPosLineDir, tagetLineDir) > 0)
        {
            tempNum = 4;
        }
        if (Vector3.Dot(checkDownLineDir, tagetLineDir) > 0 &&
            Vector3.Dot(downPosLineDir, tagetLineDir) > 0)
        {
            tempNum = 5;
        }
        if (tempNum == 0)
        {
            Debug.LogError("位置计算有误");
        }
        return tempNum;

    }

    private float oriheight = 0;
    /// <summary>
    /// The background is the text height plus 6, and the row is the background plus 30 with a floor
    /// of 80. For example, text 30 gives 36, then 66, then 80; text 100 gives 106, then 136.
    /// </summary>
    private void ResetItemHeight()
    {
        //0 除去角落 未进入角落  1左下 2 向上滚在左下 3 向上滚左下到左上 4 向下滚在左上 5 向下滚左上左下
        if (CheckSelfScrollState() != 1)
        {
            float height = TextChatContent.rectTransform.rect.height;
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height + 6);

            float Height2 = ImageChatBg.rectTransform.rect.height+30;
            GetComponent<LayoutElement>().minHeight = Height2 < 80 ? 80 : Height2;
            
            GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Height2 < 80 ? 80 : Height2);
        }
        else
        {
            float height = TextChatContent.rectTransform.rect.height;
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height + 6);
            float Height2 = ImageChatBg.rectTransform.rect.height + 30;

            float finalH = Height2 < 80 ? 80 : Height2;
            float offsetH = finalH - oriheight;
            GetComponent<LayoutElement>().minHeight = finalH;

            GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, finalH);
            // In state 1 the row's local y also moves by the height change since InitData:
            // oriheight 80 and finalH 136 raise it by 56, and a shrinking row moves down instead.
            Vector3 tPos = this.transform.localPosition;
            tPos.y = tPos.y + offsetH;
            this.transform.localPosition = tPos;
        }
    }

    public float GetItemHeight()
    {
        return GetComponent<RectTransform>().rect.height;
    }

    public Transform GetUpPosTr()
    {
        return UpPos;
    }
    public Transform GetDownPosTr()
    {
        return DownPos;
    }
    public WordChatData GetWordChatData()
    {
        return mWordChatData;
    }

    private void OnItemClick(GameObject go, PointerEventData eventData)
    {
        if (this.gameObject.activeSelf && mWordChatData != null)
        {
            // Passes the message and the avatar icon's world position to the callback given to
            // InitData.
            mClickFun(mWordChatData,ImagePersonIcon.transform.position);
        }
    }

    public void SetDownYPos(float v)
    {
        var vc = this.transform.localPosition;
        // y becomes v plus the row's current height; for example, v -200 with height 80 gives
        // -120. SetUpYPos instead sets y to v directly.
        vc.y = v + GetComponent<RectTransform>().rect.height;
        this.transform.localPosition = vc;
    }
    public void SetUpYPos(float v)
    {
        var vc = this.transform.localPosition;
        vc.y = v;
        this.transform.localPosition = vc;
    }
}
