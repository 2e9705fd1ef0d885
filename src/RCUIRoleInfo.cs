/*
 * Shows one role's details inside RCRolePanel. RefreshUI(roleID) renders the role's idle model
 * into a raw image through a RenderIdleUnit and turns on the matching InfoContent child. It also
 * sets the poster, hint and cost sprites from that role's RCRoleInfoData row. Taps on the hint and
 * cost buttons pass the current role id to the RoleSelect and CostPropRoleSelect delegates, which
 * the owning panel binds. OnHide releases the render unit, so the next RefreshUI builds a new one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RCUIRoleInfo : UIElement
{
    private const string ROLEINFOPATH = "Image/RCat/RCUIRoleInfo/{0}";

    /// <summary>
    /// Role 3101 uses the Big camera size and model position. Every other role uses the Small ones.
    /// </summary>
    private const float mBigOS = 1.93f;
    private const float mSmallOS = 1.72f;

    private UIImage mImgBG;
    private UIImage mImgSignTip;

    private UIButton mBtnHint;
    private UIButton mBtnCost;
    private UICoinDiamond mUICoinDiamond;

    private int mRoleID;

    public VoidDelegate RoleSelect;
    public VoidDelegate CostPropRoleSelect;

    private Vector3 mBigPos = new Vector3 (0, -1.13f, 0);
    private Vector3 mSmallPos = new Vector3 (0, -1.17f, 0);

    private RenderIdleUnit mIdleUnit;
    private UIRawImage mRawImg;

    public delegate void VoidDelegate(int id);

    protected override void OnCreate()
    {
        mImgBG = GetElement<UIImage>("BG");
        mImgSignTip = GetElement<UIImage>("CostContent/BtnHint/ImgSignTip");
        mBtnHint = GetElement<UIButton>("CostContent/BtnHint");
        mBtnHint.OnBindEventClick(ButtonClick);
        mBtnCost = GetElement<UIButton>("CostContent/Cost");
        mBtnCost.OnBindEventClick(CostPorpButton);
        mUICoinDiamond = GetElement<UICoinDiamond>("UICoinDiamond");
        mRawImg = GetElement<UIRawImage>("RawImage");
    }
    private void DisPlayRenderIdle()
    {
        if (mIdleUnit == null)
        {
            mIdleUnit = new RenderIdleUnit(mRawImg);
        }
        // The previous idle model is cleared before the new role is added.
        mIdleUnit.ClearIdles(-0.5f);

        mIdleUnit.pRenderTexObj.pCameraOrthographicSize = mRoleID == 3101 ? mBigOS : mSmallOS;
        Animator goAn = mIdleUnit.AddIdle(mRoleID, mRoleID == 3101 ? mBigPos : mSmallPos);
        mIdleUnit.pIdleTrans.localEulerAngles = Vector3.zero;
        goAn.SetTrigger("StaticIdleTrigger");
    }
    private void DisplayUIInfo()
    {
        Transform trans = transform.FindChild("InfoContent");
        trans.gameObject.SetActive(true);
        // InfoContent children are named by role id. For example, mRoleID 3101 turns on the child
        // "3101" and turns off every other child. If no child matches, all of them end up off.
        for (int i = 0, max = trans.childCount; i < max; i++)
        {
            if (trans.GetChild(i).name.Equals(mRoleID.ToString()))
            {
                trans.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                trans.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    public void RefreshUI(int roleID)
    {
        RCPlayerData pd = RCPlayerData.Instance;

        mRoleID = roleID;
        DisPlayRenderIdle();
        DisplayUIInfo();

        mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(ROLEINFOPATH, ConfigDataT<RCRoleInfoData>.dataMap[mRoleID].posterImg)));
        mImgSignTip.Hide();
        // costType 0 takes the sign-in path. -1 sets the hint sprite but hides the cost button.
        // Any other value also shows the cost button, with costValue as its sprite name.
        if (ConfigDataT<RCRoleInfoData>.dataMap[mRoleID].costType != 0)
        {
            mBtnHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(ROLEINFOPATH, ConfigDataT<RCRoleInfoData>.dataMap[mRoleID].costHint)));

            if (ConfigDataT<RCRoleInfoData>.dataMap[mRoleID].costType != -1)
            {
                mBtnCost.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(ROLEINFOPATH, ConfigDataT<RCRoleInfoData>.dataMap[mRoleID].costValue)));
                mBtnCost.Show();
            }
            else
            {
                mBtnCost.Hide();
            }
        }
        else
        {
            mBtnCost.Hide();
            mImgSignTip.Show();
            mBtnHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(ROLEINFOPATH, "mflq_0")));

            // The second hint sprite is used when pSignCount is exactly 2 and CheckSignDate
            // returns true.
            if (pd.pSignCount == 2 && pd.CheckSignDate() == true)
            {
                mBtnHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(ROLEINFOPATH, "mflq_1")));
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Show();
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        StopAllCoroutines();

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Hide();
        }
        //每次关闭盘子界面把骨骼删除
        if (mIdleUnit != null)
        {
            mIdleUnit.ReleaseSourse ();
            // Clearing the reference makes the next DisPlayRenderIdle create a new RenderIdleUnit.
            mIdleUnit = null;
        }
    }
    private void ButtonClick(GameObject go)
    {
        if (RoleSelect != null)
        {
            RoleSelect(mRoleID);
        }
    }
    private void CostPorpButton(GameObject go)
    {
        if (CostPropRoleSelect != null)
        {
            CostPropRoleSelect(mRoleID);
        }
    }
}
