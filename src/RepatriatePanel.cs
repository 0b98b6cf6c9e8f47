/*
 * Lists the resources and item a repatriation involves as ItemSlot clones and waits for confirm or
 * cancel. In type 0, OK sends a repatriate request for the stored hero id and locks the screen
 * without closing. Any other type runs the callback and disposes. OnDispose unbinds both buttons
 * and destroys the slots, and it destroys the whole panel object only in type 1.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Base;

public class RepatriatePanel : UIPanel
{
	public Transform tfGrid;
	public Text txtDesc;
	public GameObject goCancel;
	public GameObject goOk;

	RepatriatePanelVo mData;
	List<ItemSlot> mCacheList;
	int mType = 0;
	Callback mCallBack;

	public void Show(RepatriatePanelVo vo, int type = 0, Callback callBack = null)
	{
        mType = type;
		mData = vo;
		mCallBack = callBack;

		EventTriggerManager.SetClickHandler(goCancel, OnCancel);
		EventTriggerManager.SetClickHandler(goOk, OnOkHandler);

		mCacheList = new List<ItemSlot>();

		var temp = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");

		var itemSlotDemo = temp.GetComponent<ItemSlot>();

		for (int i = 0; i < mData.STypes.Length; i++)
		{
			// Slots are made only for positive amounts. SNums lines up by index with STypes, so
			// {0, 5} shows only the second type.
			if (mData.SNums[i] > 0)
			{
				var newItemSlot = Clone(itemSlotDemo);
				newItemSlot.InitResourse(mData.STypes[i], mData.SNums[i], transform, true);
				mCacheList.Add(newItemSlot);
			}
		}

        // An extra item slot is added only when NeedNum is positive.
        if (mData.NeedNum > 0)
        {
            var newItemSlot = Clone(itemSlotDemo);
            newItemSlot.InitItem(mData.SkillUpgradeNeedId, true, mData.NeedNum, transform);
            mCacheList.Add(newItemSlot);
        }

		// The description text is set only in type 1.
		if (type == 1)
		{
			txtDesc.text = mData.Desc;
		}

	}

	ItemSlot Clone(ItemSlot item)
	{
		var newItemSlot = Instantiate(item);
		newItemSlot.transform.SetParent(tfGrid);
		newItemSlot.transform.localScale = Vector3.one;
		newItemSlot.transform.localPosition = Vector3.zero;
		newItemSlot.transform.localRotation = Quaternion.identity;
		return newItemSlot;
	}

	void OnOkHandler(GameObject go, PointerEventData eventData)
	{
		if (mType == 0)
		{
			LockCanvasManager.GetInstance().LockScreen(true);
			var msg = new msg_c2g_hero_repatriate();
			msg.guid = PlayerManager.GetInstance().guid;
			msg.heroid = (uint)mData.HeroId;
			NetController.Send(10202, msg, true);
		}
		else
		{
			if (mCallBack != null)
				mCallBack();
			OnDispose();
		}
	}

	void OnCancel(GameObject go, PointerEventData eventData)
	{
		OnDispose();
	}

	public void OnDispose()
	{
		mData = null;

		mCallBack = null;

		EventTriggerManager.SetClickHandler(goCancel, null);
		EventTriggerManager.SetClickHandler(goOk, null);

		if (mCacheList != null)
		{
			for (int i = 0; i < mCacheList.Count; i++)
			{
				Destroy(mCacheList[i].gameObject);
				mCacheList[i] = null;
			}
			mCacheList.Clear();
			mCacheList = null;
		}

		if (mType == 1)
		{
			Destroy(gameObject);
		}
	}
}


public class RepatriatePanelVo
{
    /// <summary>
    /// SNums needs at least as many entries as STypes, because Show reads both arrays with the same
    /// index.
    /// </summary>
    public SourceType[] STypes = new SourceType[] { SourceType.Hero_EXP, SourceType.SOUL_STONE };
    public int[] SNums = new int[2];
    public int SkillUpgradeNeedId;
    public int NeedNum;
    public int HeroId;
    public string Desc;
}
