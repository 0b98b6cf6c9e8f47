/*
 * Help panel that closes through goClose; Show activates it and replaces the description only when
 * given non-empty text, otherwise keeping the earlier text.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetHelpView : UIPanel
{
	public GameObject goClose;

	public UnityEngine.UI.Text txtDesc;

	private void Start()
	{
		EventTriggerManager.SetClickHandler(goClose, ClosePanel);
	}

	private void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(goClose, null);
	}

	public void Show(string str = null)
	{
		gameObject.SetActive(true);
		if (!string.IsNullOrEmpty(str))
		{
			txtDesc.text = str;
		}
	}
}
