/*
 * Trial popup element that stores an id through InitItem. A confirm or cancel click passes that id
 * to the matching public callback, and with no callback set the click does nothing. OnCreate binds
 * both buttons and finds the Content children, so it must run before any click.
 */
using UnityEngine;
/// <summary>
/// 试玩界面
/// </summary>
public class RCUITrial : UIElement
{
    public RCUITrial.VoidDelegate OnTrailConfirm;

    public RCUITrial.VoidDelegate OnTrailCancel;

    public delegate void VoidDelegate(int id);

    private UIButton mBtnConfirm;

    private UIButton mBtnCancel;

    private UIImage mImgName;

    private UIImage mImgRole;

    private UIImage mImgDetail;

    /// <summary>
    /// Remains 0 until InitItem is called.
    /// </summary>
    private int mId;

    protected override void OnCreate()
    {
        mBtnConfirm = GetElement<UIButton>("Content/BtnConfirm");
        mBtnConfirm.OnBindEventClick(ButtonClick);
        mBtnCancel = GetElement<UIButton>("Content/BtnCancel");
        mBtnCancel.OnBindEventClick(ButtonClick);
        mImgName = GetElement<UIImage>("Content/Name");
        mImgRole = GetElement<UIImage>("Content/Role");
        mImgDetail = GetElement<UIImage>("Content/Detail");
    }
    /// <summary>
    /// 初始道具等级
    /// </summary>
    /// <param name="id"></param>
    public void InitItem(int id)
    {
        mId = id;
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// 触发按键
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        // Buttons are told apart by comparing the clicked GameObject with each button's own
        // object.
        if (go == mBtnConfirm.gameObject)
        {
            if (OnTrailConfirm != null)
            {
                OnTrailConfirm(mId);
            }
        }
        else if (go == mBtnCancel.gameObject)
        {
            if (OnTrailCancel != null)
            {
                OnTrailCancel(mId);
            }
        }
    }
}
