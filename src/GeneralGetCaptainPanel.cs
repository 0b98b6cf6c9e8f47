/*
 * Shows a newly obtained commander's icon and name and closes on a background click. Opening and
 * closing broadcast their notify events; on close it runs the one-shot callback and broadcasts
 * OnShowHeroOrCaptainClose with the shown object.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows a commander that the player got; a click on the background closes it, calls the
/// callback and tells the reward queue to go on.
/// </summary>
public class GeneralGetCaptainPanel : UIPanel
{
    public GameObject goBg;
    public AtlasImage ImageCaptainIcon;
    public Text TextCaptainName;

    private GetObj mGetObj;
    private Callback mCallback;

    public void InitGetObj(GetObj obj, Callback funCallback = null)
    {
        // Only captain rewards are taken; any other type leaves the panel's previous contents and
        // callback unchanged.
        if (obj.type != GetObjType.Captain)
        {
            return;
        }
        mGetObj = obj;
        mCallback = funCallback;
        ImageCaptainIcon.spriteName = obj.Icon;
        TextCaptainName.text = obj.name;
    }

    protected override void OnOpenPanel()
    {
        Messenger.Broadcast("NOTIFY_OPEN_GET_CAPTAIN");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_CLOSE_GET_CAPTAIN");
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goBg, CloseThis);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goBg, null);
    }

    private void CloseThis(GameObject go, PointerEventData eventData)
    {
        ClosePanel();
        // The callback is cleared before it runs, so a second click cannot call it twice.
        Callback callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback();
        }
        Messenger.Broadcast<GetObj>("OnShowHeroOrCaptainClose", mGetObj);
    }
}
