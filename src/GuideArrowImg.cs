/*
 * Animates a guide pointer that has a rectangular highlight, a circular highlight and an arrow
 * image. Start launches three DOTween loops, and each loop starts its next tween from its own
 * OnComplete callback, so the loops keep running as long as their tweens complete. Two loops pulse
 * the highlights' alpha, and the third bobs the arrow between two heights. SetTargetButton
 * measures a target UI element and stores half its scaled height in hRange, which the arrow loop
 * reads on every cycle. It also sizes and shows the matching highlight, and the two public toggles
 * hide the highlights or the arrow.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GuideArrowImg : MonoBehaviour
{
    public Image ArrowImage;
    public Image EffectImageRect;
    public Image EffectImageCycle;
    public float intervel = 0.2F;
    public int DelayFrame = 5;
    private float timer = 0;
    private int curSpriteIndex = 0;
    /// <summary>
    /// Half the target's height multiplied by its ancestors' y scales. It stays zero until
    /// SetTargetButton runs, so the first bob is placed by the arrow's own height alone.
    /// </summary>
    private float hRange = 0.0f;
    // Use this for initialization
    void Start()
    {
        DoFlickerRect();
        DoFlickerCycle();
        DoMoveArrow();
    }

    /// <summary>
    /// Fades toward whichever end the alpha is not near: at or below 0.3 it fades to 1 over one
    /// second, otherwise to 0.3. The callback repeats the choice, giving a two-second pulse.
    /// </summary>
    private void DoFlickerRect()
    {
        if (EffectImageRect.color.a <= 0.3f)
            EffectImageRect.DOFade(1f, 1f).OnComplete(DoFlickerRect);
        else
            EffectImageRect.DOFade(0.3f, 1f).OnComplete(DoFlickerRect);
    }

    /// <summary>
    /// Same pulse as DoFlickerRect, but on the circular highlight, kept as its own chain so each
    /// image drives one looping tween.
    /// </summary>
    private void DoFlickerCycle()
    {
        if (EffectImageCycle.color.a <= 0.3f)
            EffectImageCycle.DOFade(1f, 1f).OnComplete(DoFlickerCycle);
        else
            EffectImageCycle.DOFade(0.3f, 1f).OnComplete(DoFlickerCycle);
    }

    private void DoMoveArrow()
    {
        // One end of the bob sits at hRange plus half the arrow's height above the local origin.
        // For example, hRange 40 and an arrow height of 60 give y = 70, and the other end is 50
        // units higher at y = 120.
        Vector3 targetPosUp = new Vector3(0, hRange * 0.5f + ArrowImage.GetComponent<RectTransform>().rect.height*0.5f,0);
        Vector3 targetPosDown = new Vector3(0, targetPosUp.y + 50, 0);
        // Each 0.6-second tween moves to whichever end is farther from the current position, so it
        // reverses the last one. Both ends are recomputed every cycle, so a new hRange takes
        // effect on the next swing.
        if (Vector3.Distance(ArrowImage.transform.localPosition, targetPosUp) < Vector3.Distance(ArrowImage.transform.localPosition, targetPosDown))
        {
            ArrowImage.transform.DOLocalMove(targetPosDown, 0.6F).OnComplete(DoMoveArrow).SetEase(Ease.OutCubic);
        }
        else
        {
            ArrowImage.transform.DOLocalMove(targetPosUp, 0.6F).OnComplete(DoMoveArrow).SetEase(Ease.OutCubic);
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// 设置指定UI组件为目标
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="type"></param>
    public void SetTargetButton(GameObject obj, BelongToObjectType type, int dependOnLevel)
    {
        // obj must have a RectTransform and at least dependOnLevel ancestors, because the height
        // read and the parent walk below call them without checks.
        RectTransform rectTran = obj.GetComponent<RectTransform>();
        GameObject parTemp = obj;
        Vector3 scaleTemp = Vector3.one;
        // Walks dependOnLevel parents up and multiplies their x and y local scales. For example,
        // two parents scaled 0.5 and 2 give 1, and zero levels leave the scale at one.
        for (int i = 0; i < dependOnLevel; i++)
        {
           parTemp= parTemp.transform.parent.gameObject;
            scaleTemp.x*= parTemp.transform.localScale.x;
            scaleTemp.y *= parTemp.transform.localScale.y;
        }
        // Half the unscaled rect height times the accumulated y scale becomes hRange, the offset
        // used by the lift below and by the bob loop.
        float hRangeTemp = obj.GetComponent<RectTransform>().rect.height / 2;
        hRange = hRangeTemp * scaleTemp.y;
        // The arrow is reset to its local origin, then raised by hRange for the three pointing
        // types; Tip leaves it at the origin.
        ArrowImage.transform.localPosition = Vector3.zero;
        if (type == BelongToObjectType.UICycle || type == BelongToObjectType.UIRect || type == BelongToObjectType.OnlyFinger)
        {
            Vector3 temp = ArrowImage.transform.localPosition;
            temp.y += hRange;
            ArrowImage.transform.localPosition = temp;
        }
        if (rectTran != null)
        {
            if (type == BelongToObjectType.UICycle)
            {
                // The circle becomes 1.28 times the target's sizeDelta, so 100x50 becomes 128x64,
                // before the ancestor scale is applied as localScale.
                EffectImageCycle.rectTransform.sizeDelta = new Vector2(rectTran.sizeDelta.x *1.28f, rectTran.sizeDelta.y*1.28f);
                EffectImageCycle.gameObject.SetActive(true);
                EffectImageRect.gameObject.SetActive(false);
                EffectImageCycle.transform.localScale = scaleTemp;
            }
            else if (type == BelongToObjectType.UIRect)
            {
                // The rectangle gets a fixed 38-unit margin instead, so 100x50 becomes 138x88.
                EffectImageRect.rectTransform.sizeDelta = new Vector2(rectTran.sizeDelta.x + 38, rectTran.sizeDelta.y + 38);
                EffectImageCycle.gameObject.SetActive(false);
                EffectImageRect.gameObject.SetActive(true);
                EffectImageRect.transform.localScale = scaleTemp;
            }
            else if (type == BelongToObjectType.OnlyFinger)
            {
                EffectImageCycle.gameObject.SetActive(false);
                EffectImageRect.gameObject.SetActive(false);
            }
            else if(type==BelongToObjectType.Tip)
            {
                EffectImageCycle.gameObject.SetActive(false);
                EffectImageRect.gameObject.SetActive(false);
                // Only Tip changes the arrow's active state here; GuideCanvasController.ArrowUI
                // sets it right after through SetFingersTrue.
                ArrowImage.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 隐藏圆圈和方框
    /// </summary>
    public void SetRectAndCircleFalse()
    {
        EffectImageCycle.gameObject.SetActive(false);
        EffectImageRect.gameObject.SetActive(false);
    }
    /// <summary>
    /// 隐藏手指(true=显示)
    /// </summary>
    public void SetFingersTrue(bool pbool=true)
    {
        ArrowImage.gameObject.SetActive(pbool);
    }
}
