/*
 * Drives a confirm box with an OK button and an optional cancel button, passing true or false to a
 * callback. Init wires the button listeners and sets the texts; an empty message skips the UI and
 * reports true at once. OnSubmit calls the handler, unhooks both listeners and destroys the box
 * unless destroy was false.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;


public class MessageBoxCanvasController : MonoBehaviour
{
    public Text ContextText;
    public Button btnOK;
    public Button btnCancel;
    public Text OKText;
    public Text CancelText;

    private Callback<bool> mHandler;
    // mDestroy为false表示不直接关闭MessageBox
    private bool mDestroy = true;
    public void Init(string context, Callback<bool> handler, string okString, string cancelString, bool destroy = true)
    {
        // With no message, the handler gets true at once; mDestroy has not yet been set from the
        // argument here, so its current value decides destruction.
        if (string.IsNullOrEmpty(context))
        {
            mHandler = handler;
            OnSubmit(true);
            return;
        }
        if (null != btnOK)
        {
            btnOK.onClick.AddListener(OnOk);
            btnCancel.onClick.AddListener(OnCancel);
        }
        mDestroy = destroy;
        // Turns a literal backslash-n in the text into a real line break.
        ContextText.text = context.Replace("\\n", "\n");
        mHandler = handler;

        if (!string.IsNullOrEmpty(okString))
        {
            OKText.text = okString;
        }
        else
        {
            OKText.text = Singleton<TableDataManager>.GetInstance().rawTextTable.GetString((int)UITextData.OK, "helpremarks");
        }

        if (null != btnCancel)
            btnCancel.gameObject.SetActive(true);

        // A non-empty cancel text is shown as given, an empty string shows the localized cancel
        // text, and null hides the cancel button.
        if (!string.IsNullOrEmpty(cancelString))
        {
            CancelText.text = cancelString;
        }
        else
            if (cancelString == string.Empty)
            {
                CancelText.text = Lang.GetUIString((int)UITextData.CANCEL);
            }
            else
                if (null != btnCancel && null == cancelString)
                {
                    btnCancel.gameObject.SetActive(false);
                    btnCancel.onClick.RemoveListener(OnCancel);
                }

    }

    private void OnOk()
    {
        OnSubmit(true);
    }


    private void OnCancel()
    {
        OnSubmit(false);
    }

    public void OnSubmit(bool ok)
    {
        if (null != mHandler)
            mHandler(ok);

        // After any answer both listeners are removed, so a box kept alive with destroy false
        // ignores further clicks until Init runs again.
        if (null != btnOK)
        {
            btnOK.onClick.RemoveListener(OnOk);
            btnCancel.onClick.RemoveListener(OnCancel);
        }

        if (mDestroy)
            GameObject.Destroy(gameObject);

    }
}
