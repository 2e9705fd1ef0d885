/*
 * Provides a mood info element whose close button calls the CloseRolePanel delegate when one is
 * set. OnShow caches RCPlayerData and then calls InitPos and DisplayMood in that order.
 * GetRoleManager stores the role manager passed in. TransformUIPos maps a screen point into a
 * rect's local space.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMoodInfo : UIElement
{
    private const string PATH = "Image/RCat/RCSLGPanel/{0}";
    private UIButton mBtnClose;

    private List<UIImage> mImgList;

    private List<Vector2> mImgPosList;
    private Vector2 mOffsetPos = new Vector2(86, 150);

    private CJRoleManage mRoleManager;

    /// <summary>
    /// Invoked by the close button. While it is null, the tap does nothing.
    /// </summary>
    public VoidDelegate CloseRolePanel;

    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Title/BtnClose");
        mBtnClose.OnBindEventClick(OnCloseRolePanel);
    }

    public delegate void VoidDelegate();

    public void GetRoleManager(CJRoleManage roleManager)
    {
        mRoleManager = roleManager;
    }
    private void OnCloseRolePanel(GameObject go)
    {
        if (CloseRolePanel != null)
        {
            CloseRolePanel();
        }
    }
    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        InitPos();
        DisplayMood();
    }
    private void InitPos()
    {
    }
    private void DisplayMood()
    {

    }
    private void RefreshRoleMood(int roleName, int index)
    {
    }

    /// <summary>
    /// Uses RectTransformUtility to turn a screen point into a point local to canvasRT as seen from
    /// canvasCamera. The out value is returned, and the method's bool result is not checked.
    /// </summary>
    private Vector2 TransformUIPos(Vector2 value, RectTransform canvasRT, Camera canvasCamera)
    {
        Vector2 uiPos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRT, value, canvasCamera, out uiPos);
        return uiPos;
    }
}
