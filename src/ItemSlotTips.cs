/*
 * Shows one shared tooltip, created from a prefab on first access to Instance and held in the
 * static fields until it is destroyed. Show sizes the background to the text and flips both
 * rectangles on the y axis when the point is left of zero. It then places the bubble above the
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotTips : MonoBehaviour {
	
    public Image imgBg;
    public RectTransform rectBg;
    public Text txtDesc;
    public RectTransform rectDesc;

    private static ItemSlotTips mItemSoltTips;
    private static GameObject mGo;

    #region
    public static ItemSlotTips Instance
    {
        get
        {
            if (mItemSoltTips == null)
            {
                mGo = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ItemSlotTips"));
                mItemSoltTips = mGo.GetComponent<ItemSlotTips>();
            }
            return mItemSoltTips;
        }
    }

    #endregion

    #region
    public void Show(string name,string desc, Vector2 pos, float heigth)
    {
        mGo.SetActive(true);

        txtDesc.text = string.Format("<color=#ffffff><size=19>{0}</size></color>\n{1}", name, desc);
        // The height is the text's preferred height plus 30 pixels of padding; the width is kept.
        rectBg.sizeDelta = new Vector2(rectBg.rect.width, txtDesc.preferredHeight + 30);
        
        float x;
        if (pos.x < 0)
        {
            rectBg.localRotation = rectDesc.localRotation = Quaternion.Euler(0, 180, 0);
            // Shifts by half the width minus 36 so the bubble's edge, not its center, sits near
            // the point: with width 200 and pos.x -100, x is -100 + 100 - 36 = -36.
            x = pos.x + rectBg.rect.width * 0.5f - 36;
            
        }
        else
        {
            rectBg.localRotation = rectDesc.localRotation = Quaternion.identity;

            x = pos.x - rectBg.rect.width * 0.5f + 36;
        }        
        // Raises the bubble by half the target height plus half its own height, so its bottom
        // meets the target's top.
        float y = pos.y + heigth * 0.5f + rectBg.rect.height * 0.5f;

        pos.Set(x, y);
        rectBg.localPosition = pos;
        
    }

    public void Hide()
    {
        mGo.SetActive(false);
    }

    /// <summary>
    /// Clearing the statics makes the next Instance access build a new tooltip.
    /// </summary>
    void OnDestroy()
    {
        GameObject.Destroy(mGo);
        mGo = null;
        mItemSoltTips = null;
    }
    #endregion
}
