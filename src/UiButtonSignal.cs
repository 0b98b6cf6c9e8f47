/*
 * Switches a group of sibling tab buttons between selected and unselected looks. A click on one
 * resets every UIButtonSignal under the same parent and then marks the clicked one.
 * BlueToSellotaped only swaps sprites; HighToShort also sets heights to low or high.
 * FirstSelectOne and ClearFirstSelectOne mark or unmark the first button in the group, and
 * disabling a button resets the whole group.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

/// <summary>
/// Button的两种change
/// </summary>
public class UIButtonSignal : MonoBehaviour 
{
	bool IsSelected;
    /// <summary>
    /// Chooses the look used for the whole group, since one button's value is applied to all its
    /// siblings.
    /// </summary>
    public BtnType   ShowBtnType;
    /// <summary>
    /// Height of the selected button in HighToShort mode; low is the height of the rest.
    /// </summary>
    public float high;
    public float low;
	// Use this for initialization
	void Start () 
	{
        // The parameterless overload is the one that fits Button.onClick.
        if (GetComponent<Button>() != null)
            GetComponent<Button>().onClick.AddListener(OnSelectThisOne);
	}

    /// <summary>
    /// Matches the click handler signature that takes an object and pointer data, and forwards to
    /// the plain version.
    /// </summary>
    void OnSelectThisOne(GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
    {
        OnSelectThisOne();
    }


    public void OnSelectThisOne()
    {
        // GetComponentsInChildren on the parent returns this button, its active siblings and any
        // nested ones, in hierarchy order.
        UIButtonSignal[] butTrans = transform.parent.GetComponentsInChildren<UIButtonSignal>();

        switch(ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                // All are reset first so that only this button ends up selected.
                foreach (UIButtonSignal signal in butTrans)
                {
                    signal.GetComponent<AtlasImage>().spriteName = "btn_hero02";         
                }
                GetComponent<AtlasImage>().spriteName = "btn_hero01";
            break;

            case BtnType.HighToShort:
                foreach (UIButtonSignal signal in butTrans)
                {
                    signal.GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                    signal.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                }
                GetComponent<AtlasImage>().spriteName = "hero_fenye03";
                GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, high);
                break;
        }
    }

    public void FirstSelectOne()
    {
        UIButtonSignal[] butTrans = transform.parent.GetComponentsInChildren<UIButtonSignal>();

        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                // butTrans[0] is the first active UIButtonSignal under the parent, so the group
                // must not be empty.
                butTrans[0].GetComponent<AtlasImage>().spriteName = "btn_hero01";
                break;

            case BtnType.HighToShort:
                butTrans[0].GetComponent<AtlasImage>().spriteName = "hero_fenye03";
                butTrans[0].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, high);
                break;
        }
    }

    public void ClearFirstSelectOne()
    {
        UIButtonSignal[] butTrans = transform.parent.GetComponentsInChildren<UIButtonSignal>();

        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                butTrans[0].GetComponent<AtlasImage>().spriteName = "btn_hero02";
                break;

            case BtnType.HighToShort:
                butTrans[0].GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                butTrans[0].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                break;
        }
    }


    /// <summary>
    /// Resets every button in the group to the unselected look.
    /// </summary>
    void OnDisable()
    {
        UIButtonSignal[] butTrans = transform.parent.GetComponentsInChildren<UIButtonSignal>();

        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                foreach (UIButtonSignal signal in butTrans)
                {
                    signal.GetComponent<AtlasImage>().spriteName = "btn_hero02";
                }

                break;

            case BtnType.HighToShort:
                foreach (UIButtonSignal signal in butTrans)
                {
                    signal.GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                    signal.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                }

                break;
        }
    }
}
