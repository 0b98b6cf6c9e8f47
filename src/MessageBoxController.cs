/*
 * Shows a message with a localized value line and reports the choice to an EventHandler. Init adds
 * the handler, and OnClick raises it with a null sender and EventArgsMessageBox, then destroys the
 * box.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
public class EventArgsMessageBox:System.EventArgs
{
	public bool bIsOK;
	public EventArgsMessageBox(bool Tempb)
	{
		bIsOK=Tempb;
	}
}
public class MessageBoxController : MonoBehaviour 
{
	public Text Context;
	public Text Value;
	public Text Title;
	private event System.EventHandler mHandler;
	public void Init(string context, System.EventHandler handler,string boxTitle)
	{
		Context.text = context;
		// Handlers are added with +=, so each further Init call adds one more handler.
		mHandler += handler;
		Value.text=Lang.GetUIString((int)UITextData.BackToBeijing);
		if(boxTitle!=null)
		{
			Title.text=boxTitle;
		}
	}

    public void Init(string context, System.EventHandler handler,SourceType type,int value)
    {
        Context.text = context;
        mHandler += handler;
        // The number is put directly before the localized text.
        Value.text = value.ToString()+Lang.GetUIString((int)UITextData.BackToBeijing);
    }
	public void OnClick(bool ok)
	{
		if (null == mHandler) { GameObject.Destroy(gameObject); return; }

		EventArgsMessageBox e=new EventArgsMessageBox(ok);
		mHandler(null,e);
		GameObject.Destroy(gameObject);
	}

}
