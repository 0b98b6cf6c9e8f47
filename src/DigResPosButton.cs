/*
 * Depth marker on the dig panel. InitButton writes the depth into DeepText, and OnClick scrolls
 * the parent's BackgroundScrollRect to this button's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class DigResPosButton : MonoBehaviour
{
    public Text DeepText;

    public void InitButton(int deep)
    {
        if (DeepText != null)
        {
            DeepText.text = deep.ToString();
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Normalises y against the parent height from its bottom edge. For example, y 100 in an
    /// 800-high parent gives (100 + 400) / 800 = 0.625.
    /// </summary>
    private float GetMyNormalizePositionOfY()
    {
        RectTransform ParentRectTransform = this.gameObject.transform.parent.gameObject.GetComponent<RectTransform>();
        float main = (gameObject.transform.localPosition.y + ParentRectTransform.rect.height / 2) / ParentRectTransform.rect.height;
        return main;
    }

    public void OnClick()
    {
        BackgroundScrollRect TempBs = gameObject.transform.parent.gameObject.GetComponent<BackgroundScrollRect>();
        if (TempBs != null)
        {
            TempBs.SetScrollbarValue(GetMyNormalizePositionOfY());
        }
    }
}
