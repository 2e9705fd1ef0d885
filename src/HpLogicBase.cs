/*
 * Tracks the shown or hidden state of an HP bar object. Create must run first, to cache the
 * GameObject and start it hidden. Show and Hide change the active state only on an actual change,
 * then call the overridable hooks.
 */
using UnityEngine;

public class HpLogicBase : MonoBehaviour {
    #region Common
    protected bool mIsShow;
    GameObject mObj;
    #endregion

    public bool pIsShow
    {
        get
        {
            return mIsShow;
        }
    }

    public void Create()
    {
        mObj = gameObject;
        mIsShow = false;
        mObj.SetActive(mIsShow);
        OnCreate();
    }
    protected virtual void OnCreate()
    {
    }

    public void Show()
    {
        // A repeated Show or Hide is a no-op, so each hook runs once per transition.
        if (mIsShow)
            return;
        mIsShow = true;
        mObj.SetActive(mIsShow);
        OnShow();
    }
    protected virtual void OnShow()
    {
    }

    public void Hide()
    {
        if (!mIsShow)
            return;
        mIsShow = false;
        mObj.SetActive(mIsShow);
        OnHide();
    }
    protected virtual void OnHide()
    {
    }
}
