/*
 * Popup with one close button. Hiding it in any way calls the action from SetAction once with
 * true, then clears it.
 */
using UnityEngine;

public class RCUISignTip : UIElement
{
    private UIButton mBtnClose;
    private System.Action<bool> mAction;
    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Image/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);
    }

    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
    }

    void ButtonClick(GameObject go)
    {
        Hide();
    }

}
