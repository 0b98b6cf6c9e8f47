/*
 * Fills the box from the given quality, icon and name, binds the two buttons, and reports the
 * first click through the stored callback. Answer unbinds both buttons and hides the panel before
 * it calls back.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The smithy's confirm box for an evolution: shows the trap or totem (quality frame, icon,
/// name) and answers the callback with the player's choice.
/// </summary>
public class MsgBoxPanel : MonoBehaviour
{
    public AtlasImage ImageKuang;
    public AtlasImage ImageIcon;
    public Text TextName;
    public GameObject goOk;
    public GameObject goCancel;

    private Callback<bool> mCallback;

    public void ShowPanel(int quality, string icon, string name, Callback<bool> callback)
    {
        mCallback = callback;
        // The quality int is cast to QualityEnum to choose the frame sprite.
        ImageKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        ImageIcon.spriteName = icon;
        TextName.text = name;
        EventTriggerManager.SetClickHandler(goOk, OnOk);
        EventTriggerManager.SetClickHandler(goCancel, OnCancel);
    }

    private void OnOk(GameObject go, PointerEventData eventData)
    {
        Answer(true);
    }

    private void OnCancel(GameObject go, PointerEventData eventData)
    {
        Answer(false);
    }

    private void Answer(bool ok)
    {
        EventTriggerManager.SetClickHandler(goOk, null);
        EventTriggerManager.SetClickHandler(goCancel, null);
        gameObject.SetActive(false);
        // The callback is cleared before it runs. A callback that reopens the box with ShowPanel
        // therefore keeps its new callback instead of having it wiped.
        Callback<bool> callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback(ok);
        }
    }
}
