/*
 * On Start, enables the panel mask and creates one TreasureMap row under ListContainer for each
 * treasure whose type matches the filter, where 0 matches every type. OnClose only deactivates the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
public class UITreasureMapList :UIPanel
{
        public GameObject ListContainer;
        void Start()
        {
                RefreshList(0);
                SetMaskPanelEnable();
        }

        public void OnClose()
        {
                this.gameObject.SetActive(false);
        }
	/// <summary>
	/// 刷新法宝列表
	/// </summary>
	/// <param name="type">类型</param>
        void RefreshList(int type)
        {
		List<TreasureData> list = Singleton<TreasureManager>.GetInstance().GetTreasures();
                foreach (TreasureData data in list)
                {
                        if(data.type==type||type==0)
                        {
                                // The prefab is loaded again for each matching treasure, and the
                                // row's local scale is reset after parenting.
                                GameObject TreasureMap = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/TreasureMap"), Vector3.zero, Quaternion.identity) as GameObject;
                                TreasureMap.transform.SetParent(ListContainer.transform);
                                TreasureMap.transform.localScale = Vector3.one;
                                TreasureMap.GetComponent<TreasureMap>().Init(data);
                        }
                }
	}
}
