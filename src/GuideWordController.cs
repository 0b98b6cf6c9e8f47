/*
 * Shows a queue of guide dialogue entries one click at a time. Callers enqueue GuideWordData with
 * AddData and call ShowData for the first entry. Each click on this object then shows the next
 * entry, or destroys the object once the queue is empty. Showing an entry clears the event
 * whitelist and the shared pointer. It then lays out the portrait, board, text and an optional
 * sliding title from the tag prefix, and plays any voice clip. On destroy the object broadcasts
 * CLOSE_GUIDE_WORD, plus a FlyingPoint message when the last ShowData received a FlyingPointInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;
using System.Globalization;

public class GuideWordController : MonoBehaviour {

    public Text WordText;
    public AtlasImage ImageHeroImage;
    public Image ImageGirlNpc;
    public AtlasImage WordBack;
    public Image ImageTigleBg;
    public AtlasImage ImageTigle;

    /// <summary>
    /// Kept from the latest ShowData so that clicks pass it on and OnDestroy can broadcast it.
    /// </summary>
    private FlyingPointInfo mFlyingPointInfo = FlyingPointInfo.None;

    private Queue<GuideWordData> mDatas = new Queue<GuideWordData>();

	// Use this for initialization
	void Start () {
	    EventTriggerManager.SetClickHandler(gameObject, OnClick);
	}

    // Update is called once per frame
    void Update () {
        
	}

    void OnClick(GameObject obj, PointerEventData data)
    {
        // Checking Count first matters because ShowData dequeues unconditionally.
        if (mDatas.Count > 0)
        {
            ShowData(mFlyingPointInfo);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void AddData(GuideWordData data)
    {
        mDatas.Enqueue(data);
    }

    public void ShowData(FlyingPointInfo pInfo = FlyingPointInfo.None)
    {
        mFlyingPointInfo = pInfo;
        EventTriggerManager.ClearWhiteList();

        MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();

        // Dequeue throws InvalidOperationException on an empty queue, so AddData must come before
        // every ShowData call.
        GuideWordData dt = mDatas.Dequeue();
        ShowAlert(dt.Words);
        // A voice of "-1" means no clip, matching GuideWordData's default.
        if (dt.Voice != "-1")
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayGuideAudio(dt.Voice);
        }
    }

    void OnDestroy()
    {
        Messenger.Broadcast("CLOSE_GUIDE_WORD");
        if (mFlyingPointInfo != FlyingPointInfo.None)
        {
            Messenger.Broadcast<FlyingPointInfo>("FlyingPoint", mFlyingPointInfo);
        }
    }

    private void ShowAlert(string str)
    {
        // Uses the same tag format as GuideCanvasController.ShowAlert, with extra title keys.
        // Unknown keys are ignored, and text without the "[#" prefix changes nothing.
        if (str.Length > 2 && str.Substring(0, 2) == "[#")
        {
            int Index = str.IndexOf("]");
            string[] Args = str.Substring(2, Index - 2).Split('#');

            Vector3 iScale = ImageHeroImage.rectTransform.localScale;
            Vector3 iPos = ImageHeroImage.rectTransform.anchoredPosition;
            Vector3 wScale = WordBack.rectTransform.localScale;
            Vector3 wPos = WordBack.rectTransform.anchoredPosition;
            // title stays "-1" and keeps the title hidden unless a title key appears. Title
            // position and size default to (1, 1).
            string title = "-1";
            string titleBg = string.Empty;
            Vector2 titlePos = Vector2.one;
            Vector2 titleSize = Vector2.one;

            for (int i = 0; i < Args.Length; i++)
            {
                string[] vals = Args[i].Split('=');
                if (vals[0] == "img")
                {
                    // img=0 swaps to the NPC image. Any other value becomes a sprite name under
                    // UIHeroBig/ for the hero image.
                    if (vals[1] == "0")
                    {
                        ImageHeroImage.gameObject.SetActive(false);
                        ImageGirlNpc.gameObject.SetActive(true);
                    }
                    else
                    {
                        ImageHeroImage.gameObject.SetActive(true);
                        ImageGirlNpc.gameObject.SetActive(false);
                        ImageHeroImage.SpriteBlendName = "UIHeroBig/" + vals[1];
                        ImageHeroImage.SetNativeSize();
                    }
                }
                else if (vals[0] == "isx")
                    iScale.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "isy")
                    iScale.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "ipx")
                    iPos.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "ipy")
                    iPos.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "wsx")
                    wScale.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "wsy")
                    wScale.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "wpx")
                    wPos.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "wpy")
                    wPos.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                else if (vals[0] == "wimg")
                {
                    WordBack.spriteName = vals[1];
                }
                else if (vals[0] == "title")
                {
                    title = vals[1];
                }
                else if (vals[0] == "titlebg")
                {
                    titleBg = vals[1];
                }
                else if (vals[0] == "titlerw")
                {
                    titleSize.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                }
                else if (vals[0] == "titlerh")
                {
                    titleSize.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                }
                else if (vals[0] == "titlepx")
                {
                    titlePos.x = float.Parse(vals[1], CultureInfo.InvariantCulture);
                }
                else if (vals[0] == "titlepy")
                {
                    titlePos.y = float.Parse(vals[1], CultureInfo.InvariantCulture);
                }
            }

            ImageHeroImage.rectTransform.localScale = iScale;
            ImageHeroImage.rectTransform.anchoredPosition = iPos;

            // Both portraits get the same scale and position, so switching between them keeps the
            // layout.
            ImageGirlNpc.rectTransform.localScale = iScale;
            ImageGirlNpc.rectTransform.anchoredPosition = iPos;

            WordBack.rectTransform.localScale = wScale;

            WordBack.rectTransform.localPosition = wPos;
            WordText.text = str.Substring(Index + 1);
            // The text scale is the reciprocal of the board scale, so wsx=2 gives 0.5, and a zero
            // value produces an infinite scale. The box is 344 by 108.36 times the absolute board
            // scale.
            WordText.rectTransform.localScale = new Vector3(1f / wScale.x, 1f / wScale.y);
            WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Abs(344f * wScale.x));
            WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Abs(108.36f * wScale.y));
            if (title != "-1")
            {
                ImageTigleBg.gameObject.SetActive(true);
                // The background sprite path is "Textures/" plus the titlebg value, which is an
                // empty string when titlebg is absent.
                ImageTigleBg.sprite = Util.LoadResource<Sprite>("Textures/" + titleBg);
                ImageTigle.spriteName = title;
                ImageTigleBg.transform.localPosition = titlePos;
                ImageTigle.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, titleSize.x);
                ImageTigle.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, titleSize.y);
                // This fades once toward the far alpha end; DoFlickerRect fades once more and then
                // ends in OnComplete, so the title background blinks twice rather than looping.
                if (ImageTigleBg.color.a <= 0.3f)
                    ImageTigleBg.DOFade(1f, 1f).OnComplete(DoFlickerRect);
                else
                    ImageTigleBg.DOFade(0.3f, 1f).OnComplete(DoFlickerRect);
                // The title starts 800 units to the right and slides to its local origin over 0.8
                // s.
                ImageTigle.transform.localPosition = new Vector3(800, 0, 0);
                ImageTigle.transform.DOLocalMove(Vector3.zero, 0.8F);

            }
            else
            {
                ImageTigleBg.gameObject.SetActive(false);
            }
        }
    }

    private void DoFlickerRect()
    {
        if (ImageTigleBg.color.a <= 0.3f)
            ImageTigleBg.DOFade(1f, 1f).OnComplete(OnComplete);
        else
            ImageTigleBg.DOFade(0.3f, 1f).OnComplete(OnComplete);
    }

    private void OnComplete()
    {

    }
}
