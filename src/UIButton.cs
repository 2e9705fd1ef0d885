using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button over the node's Image. The event system delivers press, release and click on the node;
/// each calls the handler bound for it with the button's GameObject.
/// </summary>
public class UIButton : UIImage, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);

    // Sound played on click; None plays nothing.
    public EAudio_UIBtn pDefaultAudio = EAudio_UIBtn.Button;
    // Presses shrink the button a little until it is released.
    public bool NeedAnimate = true;

    private VoidDelegate mOnClick;
    private Action<GameObject> mOnAddClick;
    private VoidDelegate mOnDown;
    private VoidDelegate mOnUp;
    private Vector3 mPressScale;
    private bool mIsPress;

    /// <summary>
    /// Binds the click handler, replacing the one bound before.
    /// </summary>
    public void OnBindEventClick(VoidDelegate callback)
    {
        mOnClick = callback;
    }

    /// <summary>
    /// Adds a click handler beside the ones already bound.
    /// </summary>
    public void OnBindEventAddClick(Action<GameObject> callback)
    {
        mOnAddClick += callback;
    }

    public void OnBindEventDown(VoidDelegate callback)
    {
        mOnDown = callback;
    }

    public void OnBindEventUp(VoidDelegate callback)
    {
        mOnUp = callback;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (NeedAnimate)
        {
            mIsPress = true;
            mPressScale = transform.localScale;
            transform.localScale = mPressScale * 0.9f;
        }
        if (mOnDown != null)
        {
            mOnDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (mIsPress)
        {
            mIsPress = false;
            transform.localScale = mPressScale;
        }
        if (mOnUp != null)
        {
            mOnUp(gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (pDefaultAudio != EAudio_UIBtn.None)
        {
            SEHAudioManager.Instance.PlayAudio(pDefaultAudio.ToString(), false, true, AudioType.Sound);
        }
        if (mOnClick != null)
        {
            mOnClick(gameObject);
        }
        if (mOnAddClick != null)
        {
            mOnAddClick(gameObject);
        }
    }
}
