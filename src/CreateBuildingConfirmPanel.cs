using UnityEngine;
using Common.Base;
using NetProto;

public class CreateBuildingConfirmPanel : UIPanel
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnOpenPanel()
    {
        // The open message is sent 0.2 seconds after the panel opens, not at once.
        base.Invoke("Delay01", 0.2f);
    }


    void Delay01()
    {
        Messenger.Broadcast("OPEN_CREATE_BUILDING_CONFIRM");
    }
}
