using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Calls callback when its object is clicked.
/// </summary>
public class ClickEventHandler : MonoBehaviour, IPointerClickHandler
{
    public System.Action callback;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
