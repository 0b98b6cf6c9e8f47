/*
 * One-shot yes/no view: Show activates it, stores the callback and binds both buttons. Either
 * button unbinds both, calls the callback with true for OK or false for cancel, and hides the
 * view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetLogOutView : MonoBehaviour
{
	public UnityEngine.UI.Text txtDesc;

	public GameObject goOk;

	public GameObject goCancel;

	private Callback<bool> mCallBack;

	public void Show(Callback<bool> callBack)
	{
		base.gameObject.SetActive(true);
		mCallBack = callBack;
		EventTriggerManager.SetClickHandler(goOk, OnOk);
		EventTriggerManager.SetClickHandler(goCancel, OnCancel);
	}

	private void OnOk(GameObject go, PointerEventData data)
	{
		Remove(true);
	}

	private void OnCancel(GameObject go, PointerEventData data)
	{
		Remove(false);
	}

	private void Remove(bool ok)
	{
		EventTriggerManager.SetClickHandler(goOk, null);
		EventTriggerManager.SetClickHandler(goCancel, null);
		if (mCallBack != null)
		{
			mCallBack(ok);
			// Cleared so each Show delivers at most one answer.
			mCallBack = null;
		}
		base.gameObject.SetActive(false);
	}
}
