/*
 * Shows a confirmation dialog whose title and description are localized format strings filled from
 * the caller's string array. Show turns the panel on, stores the callback and binds close, cancel
 * and continue clicks; Remove turns the panel off, unbinds all three buttons and runs the callback
 * only for continue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class BuildingsEnoughPanel : MonoBehaviour
{
        public Text txtTitel = null;
        public Text txtDesc = null;
        public GameObject goClose = null;
        public GameObject goGoon = null;
        public GameObject goCancel = null;
        Callback mCallBack = null;
        public void Show(string[] str, Callback callback)
        {
                this.gameObject.SetActive(true);
                mCallBack = callback;
                // Because str is a string array, it becomes the whole argument list, so {0}, {1}
                // and so on take its elements in order.
                this.txtTitel.text = string.Format(Lang.GetUIString(210514), str);
                this.txtDesc.text = string.Format(Lang.GetUIString(210515), str);

                EventTriggerManager.SetClickHandler(goClose, Hide);
                EventTriggerManager.SetClickHandler(goCancel, Hide);
                EventTriggerManager.SetClickHandler(goGoon, OnGoOn);
        }

        void Hide(GameObject go, PointerEventData data)
        {
                Remove(0);
        }
        void OnGoOn(GameObject go, PointerEventData data)
        {
                Remove(1);
        }
        void Remove(int type)
        {
                this.gameObject.SetActive(false);
                EventTriggerManager.SetClickHandler(goClose, null);
                EventTriggerManager.SetClickHandler(goCancel, null);
                EventTriggerManager.SetClickHandler(goGoon, null);
                // Close and cancel pass 0 and leave the callback stored until the next Show
                // replaces it. Continue runs it once and then clears it.
                if (type == 1 && mCallBack != null)
                {
                        mCallBack();
                        mCallBack = null;
                }
        }
}
