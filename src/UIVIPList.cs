/*
 * Builds one ItemVIP row under ListContainer for each entry in VIPManager's VIP dictionary on
 * Start, and switches between the list view and the VIP introduction view. OnClick finds both
 * views by name under VIPCanvas and shows the introduction. CloseUI hides the panel and restores
 * the list view for the next opening.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;

public class UIVIPList : UIPanel {
        public GameObject ListContainer;
        public GameObject ScrollRectBg;
        public GameObject VIPIsIntroduced;
        void Start()
        {
                SetMaskPanelEnable();
                RefreshList(0);
        }

        public void CloseUI()
        {
                this.gameObject.SetActive(false);
                ScrollRectBg.SetActive(true);
                VIPIsIntroduced.SetActive(false);
        }

        public void OnClick()
        {
                GameObject VIPCanvas = GameObject.Find("VIPCanvas").gameObject;
                // These locals hide the same-named fields: OnClick uses the objects found by name,
                // while CloseUI uses the fields assigned in the inspector.
                GameObject VIPIsIntroduced = VIPCanvas.transform.Find("VIPIsIntroduced").gameObject;
                GameObject ScrollRectBg = VIPCanvas.transform.Find("ScrollRectBg").gameObject;
                VIPIsIntroduced.SetActive(true);
                ScrollRectBg.SetActive(false);
        }
        /// <summary>
        /// 刷新VIP列表
        /// </summary>
        /// <param name="type">类型</param>
        void RefreshList(int type)
        {
                // type is not read, so every VIP entry gets a row, in the dictionary's enumeration
                // order.
                Dictionary<int, VIPData> list = Singleton<VIPManager>.GetInstance().GetVIPs();

                foreach (KeyValuePair<int, VIPData> kv in list)
                {
                         GameObject ItemVIP = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ItemVIP"));
                                ItemVIP.GetComponent<ItemVIP>().Init(kv.Value);
                                ItemVIP.transform.SetParent(ListContainer.transform);
                                ItemVIP.transform.localScale = Vector3.one;
                                ItemVIP.transform.localRotation = Quaternion.identity;
                }
        }
}
