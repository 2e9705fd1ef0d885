/*
 * Derives from SingletonNoMono<SEHComponent> and combines two helpers: a prefab cache filled from
 * Resources, and a broadcaster of ERoleEvent values to IUpdateRoleEvent listeners. Listeners join
 * through RegisterNotify, and NotifyRoleEvent calls them in registration order with a lock flag
 * set. An UnregisterNotify call made during a broadcast is queued, and EndNotifyEvent removes
 * those listeners after the loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// sole event and (Also include Some Extra Help like ResourceOperate).
/// </summary>
public class SEHComponent : SingletonNoMono<SEHComponent>
{
    /// <summary>
    /// 角色所处的状态.
    /// </summary>
    public enum ERoleEvent
    {
        Die = 0,
        Reborn = 1
    }

    /// <summary>
    /// 事件响应接口.
    /// </summary>
    public interface IUpdateRoleEvent
    {
        void UpdateRoleEvent(ERoleEvent roleEvent);
    }

    private const string CUSTOMPATH = "Prefabs/GameScene/Prop/";
    /// <summary>
    /// The cache is keyed by name alone, so a later call with the same name but another path
    /// returns the object cached first.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> mDicCustomObject =
        new Dictionary<string, UnityEngine.Object>();

    //请求发射火箭产生的高度.
    public float pFloatRocketHeight = 0;
    //当前拥有的宠物名称.
    public string pCurPetName;

    // 角色事件响应器.
    private LinkedList<IUpdateRoleEvent> mNotifyRoleEvent =
        new LinkedList<IUpdateRoleEvent>();
    // 事件响应接口链.
    private LinkedList<IUpdateRoleEvent> mPendingRoleEvent =
        new LinkedList<IUpdateRoleEvent>();

    // 当前是否出于广播角色变化状态.
    private bool mIsLockRoleEvent = false;

    public SEHComponent() { }

    public static T AddGetComponent<T>(Transform trans) where T : MonoBehaviour
    {
        T com = null;

        if (trans == null)
        {
            Debug.LogError("Trans is Null");
            return null;
        }

        // Returns the component already on the object if there is one, and adds a new one only
        // when it is missing.
        com = trans.GetComponent(typeof(T)) as T;

        if (com == null)
        {
            com = trans.gameObject.AddComponent(typeof(T)) as T;
        }

        return com;
    }

    public UnityEngine.Object CreateItem(string name, string path = CUSTOMPATH)
    {
        UnityEngine.Object itemObject = null;

        if (!mDicCustomObject.TryGetValue(name, out itemObject))
        {
            itemObject = Resources.Load(path + name);

            // A failed load is not cached, so a missing resource is looked up again on every call
            // and null is returned.
            if (itemObject != null)
            {
                mDicCustomObject.Add(name, itemObject);
            }
        }

        return itemObject;
    }

    public void RegisterNotify(IUpdateRoleEvent notify)
    {
        // Registering the same listener twice has no effect. A listener added during a broadcast
        // is not called until the next one.
        if (!mNotifyRoleEvent.Contains(notify))
        {
            mNotifyRoleEvent.AddLast(notify);
        }
    }

    /// <summary>
    /// 立即取消注册，并不影响广播响应的数量.
    /// </summary>
    public void UnregisterNotify(IUpdateRoleEvent notify)
    {
        // Outside a broadcast the listener is removed at once. During one, removal is deferred
        // until EndNotifyEvent so the nodes being walked stay linked.
        if (!mIsLockRoleEvent)
        {
            if (mNotifyRoleEvent.Contains(notify))
            {
                mNotifyRoleEvent.Remove(notify);
            }
        }
        else
        {
            if (!mPendingRoleEvent.Contains(notify))
            {
                mPendingRoleEvent.AddLast(notify);
            }
        }
    }


    public void NotifyRoleEvent(ERoleEvent type)
    {
        BeginNotifyEvent();

        LinkedListNode<IUpdateRoleEvent> iterNode = null;
        // The count is read once, so if three listeners exist and one registers a fourth, only
        // three are called.
        for (int i = 0, n = mNotifyRoleEvent.Count; i < n; i++)
        {
            if (i == 0)
            {
                iterNode = mNotifyRoleEvent.First;
            }
            else
            {
                iterNode = iterNode.Next;
            }

            iterNode.Value.UpdateRoleEvent(type);
        }

        EndNotifyEvent();
    }

    private void BeginNotifyEvent()
    {
        mIsLockRoleEvent = true;
    }

    /// <summary>
    /// 执行反注册逻辑.
    /// </summary>
    private void EndNotifyEvent()
    {
        if (mPendingRoleEvent.Count > 0)
        {
            LinkedListNode<IUpdateRoleEvent> iterNode = null;
            for (int i = 0, n = mPendingRoleEvent.Count; i < n; i++)
            {
                if (i == 0)
                {
                    iterNode = mPendingRoleEvent.First;
                }
                else
                {
                    iterNode = iterNode.Next;
                }

                // A queued listener that was never registered is simply skipped.
                if (mNotifyRoleEvent.Contains(iterNode.Value))
                {
                    mNotifyRoleEvent.Remove(iterNode.Value);
                }
            }
            mPendingRoleEvent.Clear();
        }

        mIsLockRoleEvent = false;
    }
}
