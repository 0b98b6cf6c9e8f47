/*
 * Debug command box. The toggle shows or hides the send button and input field. Sending posts the
 * field text as a GM command and locks the screen. The server reply unlocks the screen and resyncs
 * the server clock.
 */
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class CmdToggle : MonoBehaviour
{
    public Toggle MToggle;
    public Button MButton;
    public InputField MInputField;

    // Use this for initialization
    void Start()
    {
        // Registered for the object's lifetime; OnDestroy removes the same handler.
        NetMsgQueue.AddHandler((int)MessageID.MSGID_GM_EXECUTE_S2C, OnSendGMCmdResponse);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler((int)MessageID.MSGID_GM_EXECUTE_S2C, OnSendGMCmdResponse);
    }

    private void OnSendGMCmdResponse(object sender, System.EventArgs e)
    {
        LockCanvasManager.Instance.UnlockScreen();
        var ntf = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_execute_gm_cmd>();
        Singleton<ServerTimer>.GetInstance().UpdateTime(ntf.server_timestamps);
    }

    public void OnSendClick()
    {
        var pro = new msg_c2g_execute_gm_cmd();
        pro.guid = PlayerManager.Instance.guid;
        pro.cmd = MInputField.text.ToString();
        NetController.Send((int)MessageID.MSGID_GM_EXECUTE_C2G, pro, true);
        // Within this class the lock is lifted only in OnSendGMCmdResponse, so the screen stays
        // locked until a reply arrives.
        LockCanvasManager.Instance.LockScreen(true);
    }

    public void OnToggleClick()
    {
        var flag = MToggle.isOn;
        MButton.gameObject.SetActive(flag);
        MInputField.gameObject.SetActive(flag);
    }
}
