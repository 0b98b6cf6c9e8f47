using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The help page of the activity screen: shows the help text it is given; the close button
/// hides it.
/// </summary>
public class ActivityHelpView : MonoBehaviour
{
    public Text txtHelp;
    public GameObject goClose;

    public void Show(string text)
    {
        gameObject.SetActive(true);
        txtHelp.text = text.Replace("/n", "\n");
        EventTriggerManager.SetClickHandler(goClose, OnClose);
    }

    private void OnClose(GameObject go, PointerEventData eventData)
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        gameObject.SetActive(false);
    }
}
