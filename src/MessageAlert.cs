/*
 * Shows a short-lived text toast that tweens in, waits, tweens out, then reports back and destroys
 * itself. Show sets the text, sizes the background to it and starts one of two DOTween sequences
 * chosen by alert type. Both sequences end in OnComplete, which passes this object to the callback
 * and destroys it. The exit tween's OnStart sets a flag that Immediately checks, so an early exit
 * is skipped once the normal exit has begun.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageAlert : MonoBehaviour
{
    public Text txt;
    public RectTransform tfTxt;
    public Image img;
    public RectTransform tfImg;
    RectTransform mTf;
    Callback<GameObject> mback;
    MessageAlertType mType;
    /// <summary>
    /// Set once the exit has begun, either by the centre move-out tween starting or by Immediately,
    /// so Immediately runs at most once.
    /// </summary>
    bool mStart;
    public RectTransform tf
    {
        get
        {
            if (mTf == null)
                mTf = GetComponent<RectTransform>();
            return mTf;
        }
    }

    public void Show(string str, Callback<GameObject> back, MessageAlertType type)
    {
        mback = back;
        mType = type;
        tf.localScale = Vector3.one;
        tf.localRotation = Quaternion.identity;
        mStart = false;
        txt.text = str;
        gameObject.SetActive(true);
        // The text is assigned first so preferredWidth reflects it; the background is 130 wider
        // than the text and 50 high, e.g. a width of 200 gives 330 by 50.
        tfImg.sizeDelta = new Vector2(txt.preferredWidth + 130, 50);
        if (mType == MessageAlertType.CENTRE)
        {
            tf.localPosition = new Vector3(0, -70, 0);
            img.DOFade(0.4f, 0.4f).SetDelay(3);
            txt.DOFade(0.4f, 0.4f).SetDelay(3);
            tf.DOLocalMoveY(0, 0.2f);
            tf.DOLocalMoveY(238.02f, 0.4f).SetDelay(3).OnComplete(OnComplete).SetEase(Ease.InCubic).OnStart(OnStart);
        }
        else if (mType == MessageAlertType.BOTTOM)
        {
            // Starts one own height below the screen's lower edge, e.g. 1080 high and 50 tall
            // gives -590, then rises 150 to -440.
            tf.localPosition = new Vector3(0, -Screen.height * 0.5f - tf.sizeDelta.y, 0);
            tf.DOLocalMoveY(tf.localPosition.y + 150, 0.2f).SetEase(Ease.InCubic);
            txt.DOFade(0, 0.4f).SetDelay(4);
            img.DOFade(0, 0.4f).SetDelay(4).OnComplete(OnComplete);
        }
    }

    void OnComplete()
    {
        if (mback != null)
            mback(gameObject);
        OnDispose();
        Destroy(gameObject);
    }

    public void OnDispose()
    {
        mTf = null;
        mback = null;
    }


    void OnStart()
    {
        mStart = true;
    }

    /// <summary>
    /// Cuts the wait short: for CENTRE it fades to 0.4 and moves to yy before completing, and for
    /// BOTTOM it completes at once.
    /// </summary>
    public void Immediately(float yy = 238.02f)
    {
        if (mStart) return;
        mStart = true;
        tf.DOKill();
        img.DOKill();
        txt.DOKill();
        img.DOFade(0.4f, 0.4f);
        txt.DOFade(0.4f, 0.4f);
        if (mType == MessageAlertType.CENTRE)
            tf.DOLocalMoveY(yy, 0.4f).OnComplete(OnComplete).SetEase(Ease.InCubic);
        else if (mType == MessageAlertType.BOTTOM)
            OnComplete();
    }
    void OnDestroy()
    {
        if (tf != null) tf.DOKill();
        if (img != null) img.DOKill();
        if (txt != null) txt.DOKill();
        mTf = null;
    }
}
