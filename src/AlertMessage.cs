using Common.Base;
using UnityEngine;

/// <summary>
/// Shows short notices: each ShowAlert puts a copy of the MessageAlert template on this canvas,
/// and the notice still showing is sent off at once so that they do not overlap.
/// </summary>
public class AlertMessage : MonoSceneSingleton<AlertMessage>
{
    public MessageAlert AlertTemplate;

    private MessageAlert mCurAlert;

    public void ShowAlert(string str, MessageAlertType type)
    {
        if (mCurAlert != null)
        {
            mCurAlert.Immediately();
        }
        GameObject go = Object.Instantiate(AlertTemplate.gameObject);
        go.transform.SetParent(transform, false);
        mCurAlert = go.GetComponent<MessageAlert>();
        mCurAlert.Show(str, OnAlertDone, type);
    }

    private void OnAlertDone(GameObject go)
    {
        if (mCurAlert != null && mCurAlert.gameObject == go)
        {
            mCurAlert = null;
        }
    }
}
