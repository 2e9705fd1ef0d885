/*
 * Keeps a duplicate-free list of listeners whose changes can be put off. Callers wrap a broadcast
 * in BeginNotify and EndNotify and walk Count and the indexer in between. While the lock is held,
 * adds and removes go to pending lists, and EndNotify applies the removals first, then the
 * additions.
 */
using System.Collections.Generic;

/// <summary>
/// 监听列表: BeginNotify 到 EndNotify 之间的增删先记下, EndNotify 时再生效,
/// 所以广播循环里监听者可以注册或注销自己
/// </summary>
public class NotifyList<T>
{
    private List<T> mList = new List<T>();
    private List<T> mPendingAdd = new List<T>();
    private List<T> mPendingRemove = new List<T>();
    private bool mLock = false;

    public int Count
    {
        get { return mList.Count; }
    }

    public T this[int index]
    {
        get { return mList[index]; }
    }

    public void AddListener(T listener)
    {
        if (mLock)
        {
            // A later add cancels a pending remove of the same listener, so the last call made
            // while locked decides the outcome.
            mPendingRemove.Remove(listener);
            if (!mPendingAdd.Contains(listener))
            {
                mPendingAdd.Add(listener);
            }
            return;
        }
        if (!mList.Contains(listener))
        {
            mList.Add(listener);
        }
    }

    public void RemoveListener(T listener)
    {
        if (mLock)
        {
            // This mirrors AddListener: a remove cancels a pending add, so a listener added and
            // removed during one broadcast never joins the list.
            mPendingAdd.Remove(listener);
            if (!mPendingRemove.Contains(listener))
            {
                mPendingRemove.Add(listener);
            }
            return;
        }
        mList.Remove(listener);
    }

    public void BeginNotify()
    {
        mLock = true;
    }

    public void EndNotify()
    {
        mLock = false;
        // A listener can sit in only one pending list, so running removals before additions never
        // undoes a request.
        for (int i = 0; i < mPendingRemove.Count; i++)
        {
            mList.Remove(mPendingRemove[i]);
        }
        mPendingRemove.Clear();
        for (int i = 0; i < mPendingAdd.Count; i++)
        {
            if (!mList.Contains(mPendingAdd[i]))
            {
                mList.Add(mPendingAdd[i]);
            }
        }
        mPendingAdd.Clear();
    }
}
