/*
 * Squad screen panel that owns four child panels and routes "SQUAD_CANVAS_PANEL_CONTROL" messages
 * between them. Child 0 is shown on open. Children 1 to 3 (captain, hero and treasure) open on
 * ToOpen. When one of them closes, child 0 is reopened with that child's index in DialogData.Data.
 * Closing child 0 closes the whole canvas.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Common.Base;
public class UISquadCanvas : UIPanel
{
    public UIPanel[] FourSonPanels;
    protected override void OnOpenPanel()
    {
                DialogData data = new DialogData();
                // Data {0} tells child 0 that it is being opened directly rather than after a
                // child panel closed.
                data.Data = new object[1] { 0 };
                FourSonPanels[0].OpenPanel(data);
    }
    protected override void OnClosePanel()
    {
    }
    protected override void AddEventHandlers()
    {
        Messenger.AddListener<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", OnSquadPanelOpenOrClose);

    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", OnSquadPanelOpenOrClose);
    }
    /// <summary>
    /// The first child must be a ShowNowSettingPnl; the as cast gives null for any other type.
    /// </summary>
    public void SetShowType(SquadShowType type, Callback callback)
    {
        (FourSonPanels[0] as ShowNowSettingPnl).SetShowType(type, callback);
    }
    /// <summary>
    /// Each source is checked separately. For example, heroPanel with OnClose reopens child 0 with
    /// Data {2}.
    /// </summary>
    void OnSquadPanelOpenOrClose(SquadCanvasSonPanels from,PanelOperation type) { 
        if(from==SquadCanvasSonPanels.showPanel)
        {
            if (type == PanelOperation.OnClose)
            {
                this.ClosePanel();
            }
            if (type == PanelOperation.ToOpen)
            {
                DialogData data = new DialogData();
                data.Data = new object[] { 0 };
                FourSonPanels[0].OpenPanel(data);
            }
        }
        if (from == SquadCanvasSonPanels.captainPanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[1].OpenPanel(null);
            }
            if (type == PanelOperation.OnClose)
            {

                DialogData data = new DialogData();
                data.Data = new object[] { 1 };
                FourSonPanels[0].OpenPanel(data);
            }
        }
        if (from == SquadCanvasSonPanels.heroPanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[2].OpenPanel(null);
            }
            if (type == PanelOperation.OnClose)
            {
                DialogData data = new DialogData();
                data.Data = new object[] { 2 };
                FourSonPanels[0].OpenPanel(data);
            }
        }
        if (from == SquadCanvasSonPanels.treasurePanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[3].OpenPanel(null);
            }
            if (type == PanelOperation.OnClose)
            {

                DialogData data = new DialogData();
                data.Data = new object[] { 3 };
                FourSonPanels[0].OpenPanel(data);
            }
        }
    }
}
