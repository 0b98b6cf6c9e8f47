/*
 * Animates a guide line between two local points. InitGuideDragLine moves this object to the start
 * point, rotates it toward the end point and switches the animation on. From then on, Update
 * widens FrontImg in 27-unit steps every 0.1 s and snaps it back to zero near the end, repeating
 * while movingToggle stays set. The timing uses real time, so it keeps running when Time.timeScale
 * is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideDragLine : MonoBehaviour
{
    public Image FrontImg;

    public Image ArrowImg;

    public Vector3 startPos;

    public Vector3 endPos;

    float mLength;

    float floatingLength;

    bool movingToggle = false;

    float timer = 0f;

    float timeSpan = 0.1f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (movingToggle)
        {
            // Widens only while width < floatingLength − 27, then resets to 0 once the width is
            // past floatingLength or within 27 of it. For example, length 200 gives 187, so the
            // width climbs 27, 54 … 162 and restarts.
            if (Time.realtimeSinceStartup > timeSpan + timer) 
            {
                if (FrontImg.GetComponent<RectTransform>().rect.width < floatingLength - 27)
                {
                    FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, FrontImg.GetComponent<RectTransform>().rect.width + 27);
                }
                timer = Time.realtimeSinceStartup;
                if (FrontImg.GetComponent<RectTransform>().rect.width - floatingLength > 0 || Mathf.Abs(FrontImg.GetComponent<RectTransform>().rect.width - floatingLength) < 27) 
                {
                    FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
                }
            }
        }
    }

    public void InitGuideDragLine(Vector3 startP, Vector3 endP)
    {
        FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        startPos = startP;
        endPos = endP;
        mLength = Vector3.Distance(startPos, endPos);
        transform.localPosition = startPos;
        // The z Euler angle of the rotation from Vector3.forward to the direction is fixed by the
        // x sign alone. It is negated when dx > 0 and replaced by 180 minus itself otherwise; a
        // zero difference counts as negative.
        float rotationF = Quaternion.FromToRotation(Vector3.forward, endPos - startPos).eulerAngles.z;
        bool xForward = endPos.x - startPos.x > 0 ? true : false;
        bool yForward = endPos.y - startPos.y > 0 ? true : false;
        if (xForward)
        {
            if (yForward)
            {
                rotationF = -rotationF;
            }
        }
        if (!xForward)
        {
            if (yForward)
            {
                rotationF = 180 - rotationF;
            }
        }
        if (xForward && !yForward)
        {
            rotationF = -rotationF;
        }
        if (!xForward && !yForward)
        {
            rotationF = 180 - rotationF;
        }
        transform.localRotation = Quaternion.Euler(0, 0, rotationF);
        // Pulls the end in by 13 units, so the fill stops that far short of endPos.
        floatingLength = mLength - 13;
        movingToggle = true;
    }
}
