/*
 * Turns a click on a map cloud into a CLICK_MAP_CLOUD broadcast carrying BigMapCloudId, which
 * BigMap.OnCloudClick handles. The handler is set in Start and cleared in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
public class BigMapBtnHelper : MonoBehaviour
{

    public int BigMapCloudId;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnThisClick);
    }

    void OnThisClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<int>("CLICK_MAP_CLOUD", BigMapCloudId);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    void Update()
    {

    }
}
