/*
 * Renders one task row: icon, description, progress, a reward strip or liveness text, and an
 * action button whose look and click handling follow the task state. The parent panel supplies the
 * click callback, a shared pool of reward slots and a transform passed to each slot. The row takes
 * slots from that pool and returns them in OnDispose, which must run before the row is reused for
 * another task.
 */
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using System.Collections.Generic;
using System;
using Common.Base;
using Common.Utils;
using UnityEngine.Events;

public class TasksCanvasItem : MonoBehaviour
{
    public AtlasImage imgIcon;

    public Text txtDesc;

    public Transform tfGrid;

    public Text txtNum;

    public Text txtLiveness;

    public GameObject goBtn;

    public AtlasImage imgBtn;

    public Text txtBtn;

    #region Private Field

    private TaskData mData;

    /// <summary>
    /// Called with the row's task when the button is clicked; set in the four-argument Init.
    /// </summary>
    private Callback<TaskData> mCallBack;

    private ObjectPool<ItemSlot> mPool;

    /// <summary>
    /// Reward slots taken from mPool for this row; a new list is created on each type 1 Init.
    /// </summary>
    private List<ItemSlot> mCacheList;

    private Transform mTipsTf;
    #endregion

    #region Public Field

    private Transform mTf;
    /// <summary>
    /// Caches the RectTransform on first use; OnDispose clears the cache.
    /// </summary>
    public Transform Trans
    {
        get
        {
            if (mTf == null)
            {
                mTf = GetComponent<RectTransform>();
            }
            return mTf;
        }
    }
    #endregion


    #region Init Update
    /// <summary>
    /// Type 2 shows a liveness amount taken from ResourceNum[0] and hides the reward grid; type 1
    /// shows the grid and fills it with slots. Other types leave both as they were.
    /// </summary>
    public void Init(TaskData data, Callback<TaskData> callback, ObjectPool<ItemSlot> pool, Transform tf)
    {
        mCallBack = callback;
        mPool = pool;
        mTipsTf = tf;
        //Item
        imgIcon.spriteName = data.Icon;
        txtDesc.text = data.Desc;
        Init(data);
        if (data.Type == 2)
        {
            txtLiveness.enabled = true;
            tfGrid.gameObject.SetActive(false);
            txtLiveness.text = string.Format(Lang.GetUIString(210305), data.ResourceNum[0]);
        }
        else if (data.Type == 1)
        {
            txtLiveness.enabled = false;
            tfGrid.gameObject.SetActive(true);
            mCacheList = new List<ItemSlot>();
            ShowList();
        }
    }

    /// <summary>
    /// Each reward kind uses parallel id and count arrays matched by index, and a first id of -1
    /// means that kind has no rewards. Example: ItemId {7, 9} with ItemNum {1, 2} adds two slots.
    /// </summary>
    private void ShowList()
    {
        if (mData.ResourceId[0] != -1)
        {
            for (int i = 0; i < mData.ResourceId.Length; i++)
            {
                CreateItem.InitResourse((SourceType)mData.ResourceId[i], mData.ResourceNum[i], mTipsTf, true);
            }
        }
        if (mData.ItemId[0] != -1)
        {
            for (int i = 0; i < mData.ItemId.Length; i++)
            {
                CreateItem.InitItem(mData.ItemId[i], true, mData.ItemNum[i], mTipsTf);
            }
        }
        if (mData.TreasureId[0] != -1)
        {
            for (int i = 0; i < mData.TreasureId.Length; i++)
            {
                CreateItem.InitTreasure(mData.TreasureId[i], mData.TreasureNum[i], mTipsTf);
            }
        }
        if (mData.HeroId[0] != -1)
        {
            for (int i = 0; i < mData.HeroId.Length; i++)
            {
                CreateItem.InitHero(mData.HeroId[i], mData.HeroNum[i], mTipsTf);
            }
        }
        if (mData.TriggerId[0] != -1)
        {
            for (int i = 0; i < mData.TriggerId.Length; i++)
            {
                CreateItem.InitTrigger(mData.TriggerId[i], mData.TriggerNum[i], mTipsTf);
            }
        }
    }

    /// <summary>
    /// Each read takes a new slot from the pool, places it under the grid with a reset transform,
    /// records it in mCacheList and returns it, so every reference in ShowList adds a slot.
    /// </summary>
    private ItemSlot CreateItem
    {
        get
        {
            ItemSlot item = mPool.GetObject();
            item.transform.SetParent(tfGrid);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.gameObject.SetActive(true);
            mCacheList.Add(item);
            item.txtNum.fontSize = 20;
            return item;
        }
    }

    private void RemoveItem()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].gameObject.SetActive(false);
                mPool.DisposeObject(mCacheList[i]);
            }
            mCacheList.Clear();
        }
    }

    /// <summary>
    /// Sets progress as current/total and sets the button for the state. State 2 is blue and
    /// clickable only when the task's guide type is not Non, otherwise grayed; 1 is green and
    /// clickable; 3 is green, grayed and not clickable. Other states leave the button as it was.
    /// Example: CurStep 3 and TotalStep 5 show 3/5.
    /// </summary>
    public void Init(TaskData data)
    {
        mData = data;
        txtNum.text = string.Format("{0}/{1}", data.CurStep, data.TotalStep);
        if (mData.State == 2)
        {
            imgBtn.spriteName = "btn_blue";
            imgBtn.material = null;
            txtBtn.text = Lang.GetUIString(210301);
            txtBtn.color = new Color32(170, 233, 255, 255);
            var guideType = (TaskGuideType)data.Guide;
            if (guideType != TaskGuideType.Non)
            {
                EventTriggerManager.SetClickHandler(goBtn, OnClickButton);
            }
            else
            {
                imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
                EventTriggerManager.SetClickHandler(goBtn, null);
                txtBtn.color = Color.white;
            }
        }
        else if (mData.State == 1)
        {
            imgBtn.spriteName = "btn_green";
            imgBtn.material = null;
            txtBtn.text = Lang.GetUIString(210302);
            txtBtn.color = new Color32(235, 251, 188, 255);
            EventTriggerManager.SetClickHandler(goBtn, OnClickButton);
        }
        else if (mData.State == 3)
        {
            txtBtn.text = Lang.GetUIString(210303);
            txtBtn.color = Color.white;
            imgBtn.spriteName = "btn_green";
            imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(goBtn, null);
        }
    }

    /// <summary>
    /// State and ID both read mData, so they need an Init before them and no OnDispose since.
    /// </summary>
    public int State { get { return mData.State; } }

    #endregion

    #region Event Handler
    private void OnClickButton(GameObject go, PointerEventData eventData)
    {
        if (mCallBack != null)
            mCallBack(mData);
    }
    #endregion


    public int ID { get { return mData.DataId; } }

    #region Dispose
    /// <summary>
    /// Returns this row's slots to the shared pool and drops every reference, so a pooled row
    /// carries nothing over from its last task.
    /// </summary>
    public void OnDispose()
    {
        if (mCacheList != null)
        {
            RemoveItem();
            mCacheList.Clear();
            mCacheList = null;
        }
        EventTriggerManager.SetClickHandler(goBtn, null);
        mData = null;
        mCallBack = null;
        mPool = null;
        mTipsTf = null;
        mTf = null;
    }
    #endregion
}
