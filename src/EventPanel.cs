/*
 * Lists event logs: on Awake it adds one EventLog prefab instance under Container for each entry
 * EventLogManager returns, and ColseUI just hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class EventPanel : MonoBehaviour
{
    public GameObject Container;
    public GameObject LogEventList;

    public void ColseUI()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        RefreshList(0);
    }

    void RefreshList(int type)
    {
        var dict = Singleton<EventLogManager>.GetInstance().GetEventLogs();
        foreach (var item in dict)
        {
            // Each entry gets its own instance; scale is reset to one after parenting so the
            // container's scale does not resize it.
            var model = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/EventLog"));
            model.GetComponent<EventLog>().Init(item.Value);
            model.transform.SetParent(Container.transform);
            model.transform.localScale = Vector3.one;
        }
    }
}
