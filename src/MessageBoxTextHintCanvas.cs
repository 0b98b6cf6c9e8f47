/*
 * Shows hint text and passes the button choice to a callback, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxTextHintCanvas : MonoBehaviour 
{
	public Text HintText;
	public Callback<bool> mHandler;
	public void Init(string context, Callback<bool> handler)
	{
		HintText.text = context;
		mHandler = handler;
	}
	
	public void OnSubmit(bool ok)
	{
		if (null != mHandler)
			mHandler(ok);
		
		
		GameObject.Destroy(gameObject);
		
	}
}
