using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer hooks for a GameObject: the static setters put this component on the object and keep the
/// game's handler, and the event system's pointer calls reach that handler. While the guide white
/// list holds anything, only the listed objects (and their children) take pointer events; a null
/// entry therefore blocks every object.
/// </summary>
public class EventTriggerManager : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    private static List<GameObject> mWhiteList = new List<GameObject>();

    private PointerDelegate mOnClick;
    private PointerDelegate mOnDown;
    private PointerDelegate mOnUp;
    private PointerDelegate mOnBeginDrag;
    private PointerDelegate mOnDrag;
    private PointerDelegate mOnEndDrag;
    private Action<GameObject> mInjectClick;
    private Action mInjectDown;
    private Action mInjectUp;

    public static void SetClickHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnClick = handler;
    }

    public static void SetDownHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnDown = handler;
    }

    public static void SetUpHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnUp = handler;
    }

    public static void SetBeginDragHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnBeginDrag = handler;
    }

    public static void SetDragHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnDrag = handler;
    }

    public static void SetEndDragHandler(GameObject go, PointerDelegate handler)
    {
        Get(go).mOnEndDrag = handler;
    }

    /// <summary>Adds a click hook that runs besides the object's own click handler (the guide's).</summary>
    public static void InjectClickHandler(GameObject go, Action<GameObject> handler)
    {
        Get(go).mInjectClick = handler;
    }

    public static void InjectDownEvent(GameObject go, Action handler)
    {
        Get(go).mInjectDown = handler;
    }

    public static void InjectUpEvent(GameObject go, Action handler)
    {
        Get(go).mInjectUp = handler;
    }

    public static void AddWhiteList(GameObject go)
    {
        mWhiteList.Add(go);
    }

    public static void ClearWhiteList()
    {
        mWhiteList.Clear();
    }

    /// <summary>True while the white list limits the pointer events.</summary>
    public static bool ifNowHaveOneThing()
    {
        return mWhiteList.Count > 0;
    }

    private static EventTriggerManager Get(GameObject go)
    {
        EventTriggerManager manager = go.GetComponent<EventTriggerManager>();
        if (manager == null)
        {
            manager = go.AddComponent<EventTriggerManager>();
        }
        return manager;
    }

    /// <summary>True unless the white list limits the pointer events and holds neither this object nor a parent.</summary>
    public bool IsAllowed()
    {
        if (mWhiteList.Count == 0)
        {
            return true;
        }
        for (Transform tf = transform; tf != null; tf = tf.parent)
        {
            if (mWhiteList.Contains(tf.gameObject))
            {
                return true;
            }
        }
        return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!IsAllowed())
        {
            return;
        }
        if (mOnClick != null)
        {
            mOnClick(gameObject, eventData);
        }
        if (mInjectClick != null)
        {
            mInjectClick(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!IsAllowed())
        {
            return;
        }
        if (mOnDown != null)
        {
            mOnDown(gameObject, eventData);
        }
        if (mInjectDown != null)
        {
            mInjectDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!IsAllowed())
        {
            return;
        }
        if (mOnUp != null)
        {
            mOnUp(gameObject, eventData);
        }
        if (mInjectUp != null)
        {
            mInjectUp();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (IsAllowed() && mOnBeginDrag != null)
        {
            mOnBeginDrag(gameObject, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (IsAllowed() && mOnDrag != null)
        {
            mOnDrag(gameObject, eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (IsAllowed() && mOnEndDrag != null)
        {
            mOnEndDrag(gameObject, eventData);
        }
    }
}
