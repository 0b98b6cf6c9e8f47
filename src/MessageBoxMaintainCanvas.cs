/*
 * Shows maintenance text with a close button. Init stores the text and callback; closing calls the
 * callback and only deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class MessageBoxMaintainCanvas : MonoBehaviour
{
    public Text mInfo;//维护内容

    public GameObject mCloseBtn;

    private Callback mCallBack;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, CloseBtn);
    }

    // Update is called once per frame
    void Update()
    { 

    }

    public void Init(string info, Callback callback)
    {
        mInfo.text = info;
        mCallBack = callback;
    }

    private void CloseBtn(GameObject go, PointerEventData eventdata)
    {
        if (mCallBack != null)
        {
            mCallBack();
        }
        // Hidden, not destroyed.
        gameObject.SetActive(false);
    }
}
