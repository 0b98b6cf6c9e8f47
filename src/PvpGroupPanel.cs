using UnityEngine;

/// <summary>
/// The world map's panel of the PVP groups; its close button closes it.
/// </summary>
public class PvpGroupPanel : UIPanel
{
    public GameObject goClose;

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
    }
}
