/*
 * Builds the two kinds of row in a friend chat list: one for a friend's message and one for the
 * player's own. Each row shows a portrait from PlayerManager's PhotosDic and puts the sentence
 * into a display text and a second text. A coroutine then waits before reading their rects, so the
 * bubble background and the row's LayoutElement height follow the text. The player's row also
 * tracks the send state of its FrdChatData: it listens for send results by message ID, shows
 * sending, failed or resend icons, and broadcasts a resend request when the resend icon is
 * clicked.
 */
using System.Collections;
using Common.Tools;
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatFrdListItem : MonoBehaviour {
    public AtlasImage ImageFrdIcon;
    public Image ImageChatBg;
    public Text TextChatContent;
    public Text TextTestLenth;

    /// <summary>
    /// Widest the bubble text may be; read once in Start from the display text's rect width and
    /// used as the cap in IEComputeRect.
    /// </summary>
    private float mLengthLimit = 0;

    void Start()
    {
        mLengthLimit = TextChatContent.GetComponent<RectTransform>().rect.width;
    }

    public void InitChatData(FrdChatData fChatdata,int fHeadIcon)
    {
        // The friend's portrait is looked up by the head icon id passed in, not by the message
        // data.
        ImageFrdIcon.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[fHeadIcon];
        TextChatContent.text = fChatdata.sentence;
        // The same sentence goes into the second text, whose rect width is read in IEComputeRect
        // as the sentence length.
        TextTestLenth.text = fChatdata.sentence;
        StartCoroutine(IEComputeRect());
    }

    /// <summary>
    /// 计算CHATRECT
    /// </summary>
    /// <returns></returns>
    IEnumerator IEComputeRect()
    {
        yield return new WaitForFixedUpdate();//延迟一帧 保证rect有正确值
        Rect r= TextTestLenth.GetComponent<RectTransform>().rect;
        float testLength = r.width;
        // Bubble width is the text length plus 45, capped at the limit plus 45: with a limit of
        // 300, a width of 120 gives 165 and a width of 400 gives 345.
        if (testLength >= mLengthLimit)
        {
            
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mLengthLimit + 45);
                    }
        else
        {
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength + 45);
                    }
        float testHeight = TextChatContent.GetComponent<RectTransform>().rect.height;//延迟一帧
        // Height is taken from the display text rather than the second text, and 12 is added. The
        // same value sizes the bubble and sets the LayoutElement's preferred height, so the
        // enclosing layout gives the row that much room.
        float resultHeight = testHeight + 12;
        ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, resultHeight);
        GetComponent<LayoutElement>().preferredHeight = resultHeight;
        yield return null;

    }
}

public class ChatSeltListItem : MonoBehaviour
{
    public AtlasImage ImageSelfIcon;
    public Image ImageChatBg;
    public Text TextChatContent;
    public Text TextTestLenth;


    public Image ImageSendingIcon;
    public Image ImageFailedIcon;
    public Image ImageResendingIcon;

    /// <summary>
    /// The message this row shows; its ID filters send results, and its ChatState is rewritten here
    /// as results and resends arrive.
    /// </summary>
    private FrdChatData mChatData;

    private float mLengthLimit = 0;

    void Start()
    {
        mLengthLimit = TextChatContent.GetComponent<RectTransform>().rect.width;
        // Subscribes to send results and wires up the two icon clicks; OnDestroy removes the
        // listener so a destroyed row is no longer called.
        Messenger.AddListener<ulong, bool>("FRIEND_SEND_CHAT_RESULT", OnSendChatResultCome);
        EventTriggerManager.SetClickHandler(ImageFailedIcon.gameObject, OnFailedIconClick);
        EventTriggerManager.SetClickHandler(ImageResendingIcon.gameObject, OnResendingIconClick);

    }
    void OnDestroy()
    {
        Messenger.RemoveListener<ulong, bool>("FRIEND_SEND_CHAT_RESULT", OnSendChatResultCome);
        EventTriggerManager.SetClickHandler(ImageFailedIcon.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageResendingIcon.gameObject, OnResendingIconClick);
    }

    public void InitChatData(FrdChatData fChatdata)
    {
        mChatData = fChatdata;
        ImageSelfIcon.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[Singleton<PlayerManager>.GetInstance().PhotoID];

        TextChatContent.text = fChatdata.sentence;
        TextTestLenth.text = fChatdata.sentence;
        StartCoroutine(IEComputeRect());
    }

    /// <summary>
    /// 计算CHATRECT
    /// </summary>
    /// <returns></returns>
    IEnumerator IEComputeRect()
    {
        yield return new WaitForFixedUpdate();//延迟一帧 保证rect有正确值
        Rect r = TextTestLenth.GetComponent<RectTransform>().rect;
        float testLength = r.width;
        if (testLength >= mLengthLimit)
        {
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mLengthLimit + 45);
        }
        else
        {
            // Unlike the friend row, the display text itself is narrowed to the sentence length
            // when it fits under the limit, so it matches the shorter bubble.
            TextChatContent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength);
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength + 45);
        }

        float testHeight = TextChatContent.GetComponent<RectTransform>().rect.height;//延迟一帧
        float resultHeight = testHeight + 12;

        ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, resultHeight);
        GetComponent<LayoutElement>().preferredHeight = resultHeight;

        // Icons are set only after sizing; a state outside the three listed leaves the icons as
        // they are.
        switch (mChatData.ChatState)
        {
            case FrdChatState.Failed:
                ImageSendingIcon.gameObject.SetActive(false);
                ImageFailedIcon.gameObject.SetActive(true);
                ImageResendingIcon.gameObject.SetActive(false);
                break;
            case FrdChatState.Sending:
                ImageSendingIcon.gameObject.SetActive(true);
                ImageFailedIcon.gameObject.SetActive(false);
                ImageResendingIcon.gameObject.SetActive(false);
                break;
            case FrdChatState.Success:
                ImageSendingIcon.gameObject.SetActive(false);
                ImageFailedIcon.gameObject.SetActive(false);
                ImageResendingIcon.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        // Alignment switches to MiddleLeft only after the end of the frame following the resize.
        yield return new WaitForEndOfFrame();
        TextChatContent.alignment = TextAnchor.MiddleLeft;
        yield return null;
    }

    private void OnSendChatResultCome(ulong arg1, bool arg2)
    {

        // Results for other messages are ignored. A true result hides all icons and marks Success;
        // a false one shows only the failed icon and marks Failed.
        if (arg1 == mChatData.ID)
        {
            if (arg2)
            {
                ImageSendingIcon.gameObject.SetActive(false);
                ImageFailedIcon.gameObject.SetActive(false);
                ImageResendingIcon.gameObject.SetActive(false);
                mChatData.ChatState = FrdChatState.Success;
            }
            else
            {
                ImageSendingIcon.gameObject.SetActive(false);
                ImageFailedIcon.gameObject.SetActive(true);
                ImageResendingIcon.gameObject.SetActive(false);
                mChatData.ChatState = FrdChatState.Failed;
            }
        }
    }

    private void OnResendingIconClick(GameObject go, PointerEventData eventData)
    {
        ImageSendingIcon.gameObject.SetActive(true);
        ImageFailedIcon.gameObject.SetActive(false);
        ImageResendingIcon.gameObject.SetActive(false);
        mChatData.ChatState = FrdChatState.Sending;
        Messenger.Broadcast<FrdChatData>("FRIEND_RESEND_CHAT", mChatData);
    }
    /// <summary>
    /// Clicking the failed icon only swaps it for the resend icon. Nothing is sent until that icon
    /// is clicked, which goes back to Sending and broadcasts FRIEND_RESEND_CHAT with this message.
    /// </summary>
    private void OnFailedIconClick(GameObject go, PointerEventData eventData)
    {
        ImageSendingIcon.gameObject.SetActive(false);
        ImageFailedIcon.gameObject.SetActive(false);
        ImageResendingIcon.gameObject.SetActive(true);
    }
}
