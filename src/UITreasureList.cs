/*
 * Lists equipped treasures for the selected category tab and shows equipped-over-owned counts per
 * category, plus an owned-over-limit figure. RefreshList remembers the tab, destroys the existing
 * rows, copies the treasure dictionary into a list and sorts it with _sortTreasureList. It then
 * updates the counts through SetNumInfo and starts a coroutine that adds matching rows across
 * frames. A tab's index is used directly as its category number, and _getBtnType folds raw
 * treasure types into those categories. OnEnable re-shows the last tab, and OnOpenPanel fills the
 * limit text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Common.Base;
public class UITreasureList : UIPanel
{
        public GameObject ListContainer;
        public Button[] SelectBtns;
        public Button CloseBtn;
        public Text LimitValueTxt;
        public Text AllNum;
        public Text AllMaxNum;
        public Text DamageNum;
        public Text DamageMaxNum;
        public Text ControlNum;
        public Text ControlMaxNum;
        public Text TreatNum;
        public Text TreatMaxNum;
        public Text AssistNum;
        public Text AssistMaxNum;
        public UIButtonsTopParent mUIButtonsTopParent;
        /// <summary>
        /// Last tab shown. It starts at 0, which matches every category.
        /// </summary>
        private int mType;
        void Start()
        {
            BindEvent();
        }
        void BindEvent()
        {
                for (int i = 0; i < SelectBtns.Length; i++)
                {
                        // Every tab shares one handler, which finds the tab's index by comparing
                        // GameObjects.
                        EventTriggerManager.SetClickHandler(SelectBtns[i].gameObject, SelectType);
                }
                EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
        }
	void OnEnable()
	{
		RefreshList(mType);
	}
        private void SelectType(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
                for (int i = 0; i < SelectBtns.Length; i++)
                {
                        if (SelectBtns[i].gameObject == go)
                        {
                                // The index serves as both the OpenIndex and the category filter,
                                // so button order must follow the category numbering.
                                SelectType(i);
                        }
                }
        }
        /// <summary>
        /// Attack and Control map to themselves. Auxiliary maps to Auxiliary_And_Treament.
        /// Treatment, Defense, MobilityEnhancement and MovementSpace map to Treament_And_Sport, so
        /// Defense gives Treament_And_Sport. Any other type gives 0.
        /// </summary>
        private int _getBtnType(int type)
        {
                int mtype=0;
                switch (type)
                {
                        case (int)TreasureEnum.Attack:
                        case (int)TreasureEnum.Control:
                                {
                                        mtype = type;
                                        break;
                                }
                        case (int)TreasureEnum.Auxiliary:
                                {
                                        mtype = (int)TreasureEnum.Auxiliary_And_Treament;
                                        break;
                                }
                        case (int)TreasureEnum.Treatment:
                        case (int)TreasureEnum.Defense:
                        case (int)TreasureEnum.MobilityEnhancement:
                        case (int)TreasureEnum.MovementSpace:
                                {
                                        mtype = (int)TreasureEnum.Treament_And_Sport;
                                        break;
                                }
                }
                return mtype;
        }
        public void SelectType(int v)
        {
                RefreshList(v);
        }
	protected override void  OnOpenPanel()
        {
                // The limit is the first element of the "heroamounts" array in the building row
                // for the id from GetBachelorTowerID. With 12 treasures and a limit of 30, the
                // text reads "12/30".
                int max= Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(Singleton<PlayerData>.GetInstance().GetBachelorTowerID(), "heroamounts")[0];
                LimitValueTxt.text = Singleton<TreasureManager>.GetInstance().GetTreasures().Count.ToString() +"/"+ max; 
	 }
	protected override void OnClosePanel()
        {
            
        }
	void OnDestroy()
        {
                this.RemoveEventHandlers();
                for (int i = 0; i < SelectBtns.Length; i++)
                {
                        EventTriggerManager.SetClickHandler(SelectBtns[i].gameObject, null);
                }
                EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        }
	/// <summary>
	/// 刷新法宝列表
	/// </summary>
	/// <param name="type">类型</param>
        void RefreshList(int type)
 {
                mType = type;
                mUIButtonsTopParent.OpenIndex = type;
                // All existing rows are destroyed before the new list is built.
                global::TreasureListItem[] items = ListContainer.GetComponentsInChildren<global::TreasureListItem>();
		foreach(var item in items)
		{
			Destroy(item.gameObject);
		}
                Dictionary<int, TreasureData> treasuredic = Singleton<TreasureManager>.GetInstance().GetTreasureDic();
                List<TreasureData> list =new List<TreasureData>();
                // The values are copied into a new list, so sorting reorders only that list and
                // not the dictionary.
                list.AddRange(treasuredic.Values);
                _sortTreasureList(list);
                SetNumInfo(list);
                // Stopping running coroutines keeps an earlier tab's load from adding rows into
                // the new list.
                this.StopAllCoroutines();
                GameObject TreasureListItem = Util.LoadResource<GameObject>("Prefab/Control/TreasureListItem");
                StartCoroutine(IETreasureDataLoad(type, list, TreasureListItem));
	}
        /// <summary>
        /// Each category's count is its equipped treasures (equipid not 0) and its max is every
        /// treasure in it. For example, 3 Attack treasures with 2 equipped show "2" and "/3".
        /// </summary>
        private void SetNumInfo(List<TreasureData> list)
        {
                int totalnum = 0;
                int alltotalnum = 0;
                int damagetotalnum = 0, damageNum = 0;
                int controltotalnum = 0, controlNum = 0;
                int treattotalnum = 0, treatNum = 0;
                int assisttotalnum = 0, assistNum = 0;
                // alltotalnum grows once per element, so it ends equal to list.Count, including
                // types that map to 0. totalnum counts only equipped treasures in the four
                // categories.
                for (int i = 0; i < list.Count; i++,alltotalnum++) {
                        switch(_getBtnType(list[i].type ))
                        {
                                case (int)TreasureEnum.Attack:
                                        {
                                                if(list[i].equipid != 0)
                                                {
                                                        totalnum++;
                                                        damagetotalnum++;
                                                }
                                                damageNum++;
                                                break;
                                        }
                                case (int)TreasureEnum.Control:
                                        {
                                                if(list[i].equipid != 0)
                                                {
                                                        totalnum++;
                                                        controltotalnum++;
                                                }
                                                controlNum++;
                                                break;
                                        }
                                // Auxiliary treasures fold into Auxiliary_And_Treament and are
                                // counted under TreatNum.
                                case (int)TreasureEnum.Auxiliary_And_Treament:
                                        {
                                                if(list[i].equipid != 0)
                                                {
                                                        totalnum++;
                                                        treattotalnum++;
                                                }
                                                treatNum++;
                                                break;
                                        }
                                // Treament_And_Sport treasures are counted under the Assist texts.
                                case (int)TreasureEnum.Treament_And_Sport:
                                        {
                                                if(list[i].equipid != 0)
                                                {
                                                        totalnum++;
                                                        assisttotalnum++;
                                                }
                                                assistNum++;
                                                break;
                                        }
                        }
                }
                AllNum.text = totalnum.ToString();
                AllMaxNum.text = string.Format("/{0}", alltotalnum);
                DamageNum.text = damagetotalnum.ToString();
                DamageMaxNum.text = string.Format("/{0}", damageNum);
                ControlNum.text = controltotalnum.ToString();
                ControlMaxNum.text = string.Format("/{0}", controlNum);
                TreatNum.text = treattotalnum.ToString();
                TreatMaxNum.text = string.Format("/{0}", treatNum);
                AssistNum.text = assisttotalnum.ToString();
                AssistMaxNum.text = string.Format("/{0}", assistNum);
        }
        /// <summary>
        /// Waits before each element, so rows appear over several frames in sorted order. Type 0
        /// matches everything, and only treasures with a non-zero equipid get a row.
        /// </summary>
        IEnumerator IETreasureDataLoad(int type, List<TreasureData> newlist,GameObject temps)
        {
                for (int i = 0; i < newlist.Count;++i)
                {
                        yield return new WaitForSeconds(0f);
                        if (_getBtnType(newlist[i].type) == type || type == 0)
                        {
                                if (newlist[i].equipid != 0)
                                {
                                        // Each row is initialised with its treasure, then parented
                                        // and given a reset local transform.
                                        GameObject TreasureListItem = GameObject.Instantiate(temps, Vector3.zero, Quaternion.identity) as GameObject;
                                        TreasureListItem.GetComponent<global::TreasureListItem>().Init(newlist[i]);
                                        TreasureListItem.transform.SetParent(ListContainer.transform);
                                        TreasureListItem.transform.localScale = Vector3.one;
                                        TreasureListItem.transform.localRotation = Quaternion.identity;
                                        TreasureListItem.transform.localPosition = Vector3.zero;
                                }
                        }
                }
                yield return null;
        }
        /// <summary>
        /// Exchange sort: for each position i, every later element j for which
        /// listvalue[i].GreaterTreasure(listvalue[j]) is false is swapped into i. With a consistent
        /// GreaterTreasure, earlier entries end up greater than later ones. Lists of 0 or 1 entries
        /// return unchanged.
        /// </summary>
        private void _sortTreasureList(List<TreasureData> listvalue)
        {
                if (listvalue.Count <= 1)
                        return;
                for (int i = 0; i < listvalue.Count - 1; i++)
                {
                        for (int j = i+1; j < listvalue.Count; j++)
                        {
                                if (!listvalue[i].GreaterTreasure(listvalue[j])) { 
                                        var tt= listvalue[i];
                                        listvalue[i] = listvalue[j];
                                        listvalue[j] = tt;
                                }
                        }
                }
        }
}
