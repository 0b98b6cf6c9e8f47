using System;
using System.Collections.Generic;

/// <summary>
/// Reuses objects: GetObject hands out a returned one or makes a new one with the create callback;
/// DisposeObject takes one back. Clear hands every object the pool made to the clear callback.
/// </summary>
public class ObjectPool<T> where T : class
{
    private Func<T> mCreate;
    private Callback<T> mClear;
    private List<T> mAll = new List<T>();
    private Stack<T> mFree = new Stack<T>();

    public ObjectPool(Func<T> create, Callback<T> clear)
    {
        mCreate = create;
        mClear = clear;
    }

    public T GetObject()
    {
        if (mFree.Count > 0)
        {
            return mFree.Pop();
        }
        T obj = mCreate();
        mAll.Add(obj);
        return obj;
    }

    public void DisposeObject(T obj)
    {
        if (!mFree.Contains(obj))
        {
            mFree.Push(obj);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < mAll.Count; i++)
        {
            mClear(mAll[i]);
        }
        mAll.Clear();
        mFree.Clear();
    }
}
