/*
 * Runs the role selection screen around an RCUIRoleInfo child, which shows the current role of a
 * CJRoleManage supplied by the caller. RefreshUI(roleManager) has to be called before navigation
 * or buying is used, because those steps read mRoleManager. pd is set in OnShow. The left and
 * right buttons start a coroutine that opens RCCutPanel, waits a frame, stops the outgoing role's
 * idle audio and moves the role manager. It then closes this panel if the new role is unlocked, or
 * refreshes the info if it is not. The hint button opens RCShopPanel. The cost button unlocks a
 * role with props or opens the mini shop when the player is short. OnHide fires mAction once and
 * asks a showing RCMainPanel to replay its entry effect.
 */
using Brinolia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RCRolePanel : UIBoxBase
{
    private UIButton mBtnLeft;
    private UIButton mBtnRight;
    private UIButton mBtnClose;
    private UIImage advertisement;

    private RCUIRoleInfo mUIRoleInfo;

    private RCPlayerData pd;
    private CJRoleManage Role;

    private Action<bool> mAction;

    private CJRoleManage mRoleManager;

    private Transform mTransEffect;
    protected override void OnCreate()
    {
        advertisement = GetElement<UIImage>("Image");
        mUIRoleInfo = GetElement<RCUIRoleInfo>("UIRoleInfo");
        mUIRoleInfo.RoleSelect = OnRoleSelect;
        mUIRoleInfo.CostPropRoleSelect = OnCostPropRoleSelect;

        mBtnLeft = GetElement<UIButton>("CommonBtn/BtnLeft");
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnRight = GetElement<UIButton>("CommonBtn/BtnRight");
        mBtnRight.OnBindEventClick(OnButtonClick);
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        // The close button starts hidden. DisplayBtnClose(true) reveals it, and OnHide hides it
        // again.
        mBtnClose.Hide();

        mTransEffect = transform.FindChild("Effect");
    }
    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }
    public void DisplayBtnClose(bool isShow = false)
    {
        if (isShow)
        {
            mBtnClose.Show();
        }
        else
        {
            mBtnClose.Hide();
        }
    }
    public void RefreshUI(CJRoleManage roleManager)
    {
        mRoleManager = roleManager;
        RefreshUI();
    }
    /// <summary>
    /// The current id is read as text and parsed with int.Parse, so an id that is not a number
    /// throws FormatException. After the refresh, the switch audio for the current model is played.
    /// </summary>
    private void RefreshUI()
    {
        if (mUIRoleInfo != null)
        {
            mUIRoleInfo.Show();
            mUIRoleInfo.RefreshUI(int.Parse(mRoleManager.GetCurrentId()));
        }

        ControlRoleAudio();
    }
    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        // The advertisement image is shown when SystemCaller reports 1 and hidden for any other
        // value.
        if (SingletonNoMono<SystemCaller>.Instance.advertisement() == 1)
        {
            advertisement.Show();
        }
        else
        {
            advertisement.Hide();
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        // Stops a pending DealyDisplayChange or DealyHideEffect, so a queued role move does not
        // run after the panel closes.
        StopAllCoroutines();

        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
        if (mUIRoleInfo != null)
        {
            mUIRoleInfo.Hide();
        }
        RCMainPanel mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null, null);
        // The entry effect is replayed only when the main page exists and is currently showing.
        if (mMainPanel != null && mMainPanel.pIsShow)
        {
            mMainPanel.InUIEffect();
        }
        mBtnClose.Hide();
    }
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnLeft.gameObject)
        {
            if (mRoleManager != null)
            {
                MoveLeftRight(false);
            }
        }
        else if (go == mBtnRight.gameObject)
        {
            if (mRoleManager != null)
            {
                MoveLeftRight(true);
            }
        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
    private void DisplayMainPanel()
    {
        // Runs after a move. If the player has unlocked the new current role, the panel closes and
        // that role's switch audio plays. Otherwise the panel stays open and the info is
        // refreshed.
        if (pd.GetRoleUnlock(int.Parse(mRoleManager.GetCurrentId())))
        {
            Hide();
            ControlRoleAudio();
        }
        else
        {
            RefreshUI();
        }
    }
    private void OnRoleSelect(int id)
    {
        BuyRole(id);
    }
    private void OnCostPropRoleSelect(int id)
    {
        int costType = ConfigDataT<RCRoleInfoData>.dataMap[id].costType;
        // costValue is stored as a string and parsed here; for example, "200" becomes 200.
        // RCUIRoleInfo also uses the same costValue string as a sprite name.
        int propNumer = int.Parse(ConfigDataT<RCRoleInfoData>.dataMap[id].costValue);
        if (pd.IsPropEnough(costType, propNumer))
        {
            // The unlock is recorded by adding one of the role id itself as an item, and it is
            // saved at once.
            pd.AddAll(id, 1);
            pd.Save();
            List<int> list = new List<int>();
            list.Add(id);
            // A role paid with props has no shop bonus, like the sign-in role (shop 34).
            SEHGameData.Instance.shopid = 34;
            RCGetRolePanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetRolePanel>(null, null);
            // When the reward panel closes, the new role becomes the in-game model and this panel
            // closes.
            mPrevious.setparam(0, list, null, delegate(bool flag)
            {
                pd.pInGameModelName = id;
                Hide();
            });
            if (mPrevious != null)
            {
                mPrevious.Show();
            }
        }
        else if (costType == 20004)
        {
            RCMiniShopPanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null, null);
            if (mPrevious != null)
            {
                mPrevious.SetGoodType();
                mPrevious.Show();
            }
        }
        else if (costType == 20005)
        {
            RCMiniShopPanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null, null);
            if (mPrevious != null)
            {
                mPrevious.SetGoodType(false);
                mPrevious.Show();
            }
        }
    }
    /// <summary>
    /// Stops the current role's idle audio before opening RCShopPanel.
    /// </summary>
    private void BuyRole(int id)
    {
        ControlRoleAudio(false);
        RCShopPanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>(null, null);
        if (mPrevious != null)
        {
            mPrevious.Show();
        }
    }

    public void PlayEffect(string name)
    {
    }
    /// <summary>
    /// The coroutine waits hideTime seconds and then ends. It is cancelled by StopAllCoroutines in
    /// OnHide.
    /// </summary>
    public void HideEffect(string name, float hideTime)
    {
        StartCoroutine(DealyHideEffect(name, hideTime));
    }
    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
    }

    private void DisplayCutPanel(bool isRight = true)
    {
        RCCutPanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCutPanel>(null, null);
        if (mPrevious != null)
        {
            mPrevious.Show();
        }
    }
    private void MoveLeftRight(bool isRight = true)
    {
        StartCoroutine(DealyDisplayChange(isRight));
    }
    private IEnumerator DealyDisplayChange(bool isRight)
    {
        DisplayCutPanel(isRight);
        // Yielding WaitForSeconds(0) resumes on a later frame, so RCCutPanel is shown before the
        // role changes.
        yield return new WaitForSeconds(0);
        // The idle audio of the outgoing model is stopped before MoveRight or MoveLeft changes
        // which model is current.
        SingletonNoMono<MainSceneDef>.Instance.StopIdleRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        if (isRight)
        {
            mRoleManager.MoveRight();
        }
        else
        {
            mRoleManager.MoveLeft();
        }
        DisplayMainPanel();
    }

    /// <summary>
    /// With true, all role audio is stopped and the current model's switch audio plays. With false,
    /// only its idle audio is stopped.
    /// </summary>
    private void ControlRoleAudio(bool isPlay = true)
    {
        if (isPlay)
        {
            SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
            SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        }
        else
        {
            SingletonNoMono<MainSceneDef>.Instance.StopIdleRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        }
    }
}
