/*
 * Base for home model views. Create records the model name and starts hidden. Show and Hide flip
 * mIsShow, set the GameObject active to match and then call the subclass hook. Repeated Show or
 * Hide calls are ignored, so each hook runs once per actual change; Release only forwards to
 * OnRelease.
 */
using UnityEngine;

public class UIHomeModelBase : MonoBehaviour
{
	protected Transform mTransObj;
	public Transform pTransObj
	{
		get{ return mTransObj; }
	}

	private bool mIsShow;
	public bool pIsShow
	{
		get{ return mIsShow; }
	}

	protected string mModelName;

	public void Create(string modelName)
	{
		mModelName = modelName;

		mTransObj = transform;
		mIsShow = false;
        mTransObj.gameObject.SetActive(mIsShow);

        OnCreate();
    }

    protected virtual void OnCreate()
    {
    }

    public void Show()
	{
		if (mIsShow)
		{
			return;
		}

		mIsShow = true;
        mTransObj.gameObject.SetActive(mIsShow);

        OnShow();
    }

    protected virtual void OnShow()
    {
    }

    public void Hide()
    {
		if (!mIsShow)
		{
			return;
		}

        mIsShow = false;
        mTransObj.gameObject.SetActive(mIsShow);

        OnHide();
    }

    protected virtual void OnHide()
    {
    }

    public void Release()
    {
        OnRelease();
    }

    protected virtual void OnRelease()
    {
    }
}
