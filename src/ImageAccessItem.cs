/*
 * Shows one way of reaching something: InitAccess sets the text and shows either the lock button
 * or the go button according to iflock, and a click runs the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ImageAccessItem : MonoBehaviour
{
    public Text TextAccess;

    public Button ButtonGo;

    public Button ButtonLock;

    private AccessData mAccessData;
	// Use this for initialization
	void Start ()
    {
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, OnButtonGoClick);
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, OnButtonLockClick);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, null);
    }
    void OnButtonLockClick(GameObject go, PointerEventData eventData)
    {
        mAccessData.mCallBack();
    }

    /// <summary>
    /// Reads mAccessData, so InitAccess must have run before any click arrives.
    /// </summary>
    void OnButtonGoClick(GameObject go, PointerEventData eventData)
    {
        mAccessData.mCallBack();
    }
	// Update is called once per frame
	void Update ()
    {
	
	}

    internal void InitAccess(AccessData accessData)
    {
        mAccessData = accessData;
        TextAccess.text = mAccessData.access_Str;
        // Exactly one of the two buttons is visible: iflock true shows ButtonLock, false shows
        // ButtonGo.
        ButtonLock.gameObject.SetActive(mAccessData.iflock);
        ButtonGo.gameObject.SetActive(!mAccessData.iflock);
    }
}
