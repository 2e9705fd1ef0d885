/*
 * Star box popup. It reads the player's current box id, shows pLevelStars against that box's cost
 * and picks the idle or ready animation. Clicking the box when stars suffice plays the open
 * animation, locks both buttons, takes the cost, marks the box, grants its award items and saves.
 * A second later the reward panel opens, and its callback refreshes the view for the next box,
 * which also unlocks the buttons. Hiding runs the SetAction action once and stops pending
 * coroutines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UIBoxInfo : UIElement
{
    private UIButton mBtnClose;
    private UIButton mBtnBox;

    private UIImage mImgFill;
    private UIText mTxtFillNum;

    private RCPlayerData pd;
    private int mBoxId;
    private int mMaxStar;

    private System.Action<bool> mAction;
    private Animation mAnimation;
    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);
        mBtnBox = GetElement<UIButton>("EUI_LvlP_Box/BtnBox");
        mBtnBox.OnBindEventClick(ButtonClick);
        mImgFill = GetElement<UIImage>("Process/Fill");
        mTxtFillNum = GetElement<UIText>("Process/Image/Text");
        mAnimation = transform.FindChild("EUI_LvlP_Box").GetComponent<Animation>();
    }

    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
    }

    /// <summary>
    /// 探索宝箱时是否显示宝箱上方的小红点
    /// </summary>
    /// <returns></returns>
    public bool IsCanOpenBox()
    {
        bool result = false;
        pd = RCPlayerData.Instance;
        mBoxId = pd.GetLevelBoxIndex();
        if (pd.pLevelStars >= ConfigDataT<RCLevelBoxData>.dataMap[mBoxId].pCostStars)
        {
            result=true;
        }
        return result;
    }

    private void RefreshUI()
    {
        pd = RCPlayerData.Instance;
        mBoxId = pd.GetLevelBoxIndex();
        Debug.Log("boxid:" + pd.GetLevelBoxIndex());
        mMaxStar = ConfigDataT<RCLevelBoxData>.dataMap[mBoxId].pCostStars;
        // 7 stars against a cost of 20 fill 0.35 and show "7/20"; Unity clamps a fill above 1.
        float fillNum = (float)pd.pLevelStars / mMaxStar;
        mImgFill.image.fillAmount = fillNum;
        mTxtFillNum.SetText(pd.pLevelStars + "/" + mMaxStar);

        if (pd.pLevelStars >= mMaxStar)
        {
            mAnimation.CrossFade("EUI_lvlP_03", 0f);
        }
        else
        {
            mAnimation.CrossFade("EUI_lvlP_02", 0f);
        }
        SetAniStatue();
    }
    protected override void OnHide()
    {
        base.OnHide();
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
        // Stopping coroutines cancels a pending DealyShow. If the popup hides during the
        // one-second wait the reward panel never opens, though the awards were already granted and
        // saved.
        StopAllCoroutines();
    }

    private void ButtonClick(GameObject go)
    {
        if (mIsAni)
        {
            return;
        }

        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnBox.gameObject)
        {
            if (pd.pLevelStars < mMaxStar)
            {
                // Too few stars disables the box button instead of opening it; the next RefreshUI
                // turns it back on through SetAniStatue.
                mBtnBox.enabled = false;
                return;
            }
            else
            {
                mAnimation.CrossFade("EUI_lvlP_04", 0);
                SetAniStatue(true);
                // Extra stars carry over: 25 stars with a cost of 20 leave 5.
                pd.pLevelStars -= mMaxStar;
                pd.SetLevelBox(mBoxId);

                foreach (KeyValuePair<int, int> kv in ConfigDataT<RCLevelBoxData>.dataMap[mBoxId].pAwardItem)
                {
                    pd.AddAll(kv.Key, kv.Value);
                }
                pd.Save();
                StartCoroutine(DealyShow());
            }
        }
    }

    IEnumerator DealyShow()
    {
        yield return new WaitForSeconds(1f);
        ShowRCGetPanel _dl = new ShowRCGetPanel();
        _dl.Init(ConfigDataT<RCLevelBoxData>.dataMap[mBoxId].pAwardItem, string.Empty, "hdjl", null, (flag) =>
        {
            RefreshUI();
        });
    }
    void SetAniStatue(bool isAni = false)
    {
        mIsAni = isAni;
        if (mIsAni)
        {
            mBtnBox.enabled = false;
            mBtnClose.enabled = false;
        }
        else
        {
            mBtnBox.enabled = true;
            mBtnClose.enabled = true;
        }
    }
    /// <summary>
    /// True from the open click until RefreshUI resets it; ButtonClick ignores every click in
    /// between.
    /// </summary>
    private bool mIsAni;
}
