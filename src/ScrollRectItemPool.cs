/*
 * Pools scroll list items built from one prefab and tracks the ones in use. GetObjectFromPool
 * takes an item from the ObjectPool, which creates copies of the prefab through OnCreate, fills it
 * with data and records it by transform instance id and in a list. ReturnObjectToPool looks the
 * item up by that id and parks it under this object. RemoveItem and UpdataItem find an in-use item
 * by its Index. OnDispose clears both records and the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class ScrollRectItemPool : MonoBehaviour
{
    private ObjectPool<BaseScrollRectItem> mPool;
    /// <summary>
    /// key物体instanceid,Value为BaseScrollRect
    /// </summary>
    private Dictionary<int, BaseScrollRectItem> mCacheDic = new Dictionary<int, BaseScrollRectItem>();
    /// <summary>
    /// Mirrors the values of mCacheDic so items can be searched by Index.
    /// </summary>
    private List<BaseScrollRectItem> mCacheList = new List<BaseScrollRectItem>();
    private Transform mTf;
    private Transform Tras
    {
        get
        {
            if (mTf == null)
                mTf = transform;
            return mTf;
        }
    }

    private BaseScrollRectItem mPrefab;

    public BaseScrollRectItem ReturnObjectToPool(int instanceId)
    {
        BaseScrollRectItem bsr = null;
        // The id must be the transform instance id used as the key in GetObjectFromPool.
        if (mCacheDic.TryGetValue(instanceId, out bsr))
        {
            mCacheDic.Remove(instanceId);
            // Reparented under the pool object and deactivated while it waits for reuse.
            bsr.rectTransform.SetParent(Tras, false);
            bsr.Active = false;
            bsr.OnDispose();
            mPool.DisposeObject(bsr);
            mCacheList.Remove(bsr);
        }
        else
        {
            GLogger.LogErrInfo("EasyObjectPool", "ReturnObjectToPool is not font");
        }
        return bsr;
    }


    public BaseScrollRectItem GetObjectFromPool(GameObject go, object obj)
    {
        // The prefab is taken from the first go passed; later calls use it and ignore go.
        if (mPrefab == null)
            mPrefab = go.GetComponent<BaseScrollRectItem>();
        if (mPool == null)
            mPool = new ObjectPool<BaseScrollRectItem>(OnCreate, OnClean);
        BaseScrollRectItem item = mPool.GetObject();
        mCacheDic[item.transform.GetInstanceID()] = item;
        item.UpdateData(obj);
        mCacheList.Add(item);
        return item;

    }

    /// <summary>
    /// Called by the pool when it has no free item.
    /// </summary>
    private BaseScrollRectItem OnCreate()
    {
        BaseScrollRectItem item = GameObject.Instantiate<BaseScrollRectItem>(mPrefab);
        return item;
    }

    private void OnClean(BaseScrollRectItem item)
    {
        item.OnDispose();
        GameObject.Destroy(item.gameObject);
        item = null;
    }

    public void RemoveItem(int idx)
    {
        int len = mCacheList.Count;
        for (int i = 0; i < len; i++)
        {
            if (mCacheList[i].Index == idx)
            {
                ReturnObjectToPool(mCacheList[i].rectTransform.GetInstanceID());

                // The break is needed because ReturnObjectToPool shrinks mCacheList while len
                // stays cached; only the first match is removed.
                break;
            }
        }
    }

    public void UpdataItem (int idx, object obj)
    {
        int len = mCacheList.Count;
        for (int i = 0; i < len; i++)
        {
            if (mCacheList[i].Index == idx)
            {
                mCacheList[i].UpdateData (obj);
                break;
            }
        }
    }

    /// <summary>
    /// After this the pool is rebuilt on the next GetObjectFromPool call.
    /// </summary>
    public void OnDispose()
    {   
        if (mCacheDic != null)
            mCacheDic.Clear();
        if (mPool!=null)
            mPool.Clear();
        mPool = null;
        if (mCacheList != null)
            mCacheList.Clear();
        mTf = null;
        mPrefab = null;
    }
}
