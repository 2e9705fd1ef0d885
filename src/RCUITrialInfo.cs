/*
 * Trial-role popup. SetTrialRole stores the role id, picks title, title background and confirm
 * sprites from one of two sets by isShowClose, then loads the content image named in the role's
 * config. Confirm passes the stored id to OnTrialConfirm; close only hides the popup.
 */
using UnityEngine;
/// <summary>
/// 试玩界面
/// </summary>
public class RCUITrialInfo : UIElement
{
    /// <summary>
    /// Sprite path pattern: {0} takes a sprite name, so "js_7" becomes Image/RCat/RCTRIAL/js_7.
    /// </summary>
    private const string PATH = "Image/RCat/RCTRIAL/{0}";

    public RCUITrialInfo.VoidDelegate OnTrialConfirm;

    public delegate void VoidDelegate(int id);

    private UIButton mBtnConfirm;

    private UIImage mBtnConfirmImg;

    private UIButton mBtnClose;

    private UIImage mImgContent;

    private UIImage mImgTitleBG;

    private UIImage mImgTitle;

    private int mId;

    protected override void OnCreate()
    {
        mBtnConfirmImg = GetElement<UIImage>("Content/BtnConfirm/Image");
        mBtnConfirm = GetElement<UIButton>("Content/BtnConfirm");
        mBtnConfirm.OnBindEventClick(ButtonClick);
        mBtnClose = GetElement<UIButton>("Content/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        mImgContent = GetElement<UIImage>("Content");

        mImgTitle = GetElement<UIImage>("Content/TitleBG/Title");

        mImgTitleBG = GetElement<UIImage>("Content/TitleBG");
    }
    /// <summary>
    /// 图标修改
    /// </summary>    
    public void SetTrialRole(int id, bool isShowClose = false)
    {
        mId = id;
        // The close button shows only with isShowClose. RCLevelPanel calls with the default false,
        // so there it stays hidden and the first sprite set is never used.
        if (isShowClose)
        {
            mBtnClose.Show();
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_18")));
            mImgTitleBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_16")));
            mBtnConfirmImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_8")));

        }
        else 
        {
            mBtnClose.Hide();
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_17")));
            mImgTitleBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_15")));
            mBtnConfirmImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "js_7")));
        }
        // The id must exist in the RCRoleInfoData config, or the dictionary lookup throws.
        mImgContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCRoleInfoData>.dataMap[id].pTrialImg)));
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnConfirm.gameObject)
        {
            // Without a handler, confirm does nothing and the popup stays open.
            if (OnTrialConfirm != null)
            {
                OnTrialConfirm(mId);
            }
        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
}
