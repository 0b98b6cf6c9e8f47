/*
 * Abstract base for scroll-rect items: subclasses fill themselves from any object in UpdateData
 * and release in OnDispose, while Active shows or hides the cached GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseScrollRectItem : MonoBehaviour
{

    public int Index;

    private GameObject mGo;
    public bool Active
    {
        set
        {
            if (mGo == null)
            {
                mGo = gameObject;
            }
            mGo.SetActive(value);
        }
    }

    public RectTransform rectTransform;
    public LayoutElement layoutElement;
    /// <summary>
    /// Hides the inherited transform and returns the assigned rectTransform, so it stays null until
    /// that field is set.
    /// </summary>
    public new Transform transform { get { return rectTransform; } }

    public abstract void UpdateData(object obj);

    public abstract void OnDispose();
}
