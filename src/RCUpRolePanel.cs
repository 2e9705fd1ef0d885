/*
 * Hosts the role upgrade screen around an embedded RCUpRoleInfo. On show it reads the current role
 * id from the CJRoleManage passed to SetRoleManager, refreshes the info element, plays that role's
 * switch audio and moves the scene camera to the upgrade position. The left and right buttons
 * start a coroutine that shows RCCutPanel, waits 0.3 seconds and steps the role manager. It then
 * refreshes for an unlocked role, or opens RCRolePanel, whose callback refreshes this panel.
 * SetRoleManager must be called before the panel is shown, because RefreshUI and ControlRoleAudio
 * dereference mRoleManager.
 */
using System.Collections;
using UnityEngine;

//升级角色总面板

public class RCUpRolePanel : UIBoxBase
{
    private UIImage advertisement;

    private UIButton mBtnClose;

    private UIButton mBtnLeft;

    private UIButton mBtnRight;
    private RCUpRoleInfo mUpRoleInfo;
    private UIRawImage mRawImg;

    private RenderIdleUnit mIdleUnit;

    private CJRoleManage mRoleManager;
    //场景id 和模型id
    private int mRoleID;
    private RCPlayerData pd;

    /// <summary>
    /// One-shot callback: OnHide invokes it with true and then clears it, so later hides do not
    /// fire it again unless SetAction is called again.
    /// </summary>
    private System.Action<bool> mAction;


    public RCUpRolePanel()
    { }


    protected override void OnCreate()
    {
        advertisement = GetElement<UIImage>("Image");

        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mBtnLeft = GetElement<UIButton>("CommonBtn/BtnLeft");
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnRight = GetElement<UIButton>("CommonBtn/BtnRight");
        mBtnRight.OnBindEventClick(OnButtonClick);
        mUpRoleInfo = GetElement<RCUpRoleInfo>("UpRoleInfo");

        mRawImg = GetElement<UIRawImage>("RawImage");
    }

    public void SetRoleManager(CJRoleManage roleManager)
    {
        mRoleManager = roleManager;
    }

    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }

    protected override void OnShow()
    {
        base.OnShow();
        
        pd = RCPlayerData.Instance;
        
        RefreshUI();

        //摄像头发生变化
        UISceneCameraManager.Instance.StartMove(SingletonNoMono<MainSceneDef>.Instance.pCamUpRolePos, true, SingletonNoMono<MainSceneDef>.Instance.pCamUpRoleRota, true, 5);

    }

    #region private func
    private void RefreshUI()
    {
        // The role id is read again on every refresh, so it follows left and right moves.
        mRoleID = int.Parse(mRoleManager.GetCurrentId());

        if (mUpRoleInfo != null)
        {
            mUpRoleInfo.Show();
            mUpRoleInfo.RefreshUI(mRoleID);
        }

        ControlRoleAudio();
    }

    private void CreateRenderIdle()
    {
        if (mIdleUnit == null)
        {
            mIdleUnit = new RenderIdleUnit(mRawImg);
        }
        mIdleUnit.ClearIdles(-0.5f);
        mIdleUnit.pRenderTexObj.pCameraOrthographicSize = 1.63f;
        Animator xAni = mIdleUnit.AddIdle(mRoleID, new Vector3(0.05f, -0.9f, 0));
        mIdleUnit.pIdleTrans.localEulerAngles = Vector3.zero;
        xAni.SetTrigger("IdleTrigger");
    }
    #endregion


    protected override void OnHide()
    {
        base.OnHide();

        ControlRoleAudio(false);

        // Stores the last role shown here as the in-game model.
        pd.pInGameModelName = mRoleID;
        if (mIdleUnit != null)
        {
            mIdleUnit.ReleaseSourse();
            mIdleUnit = null;
        }

        if (mUpRoleInfo != null)
        {
            mUpRoleInfo.Hide();
        }

        if (mAction != null)
        {
            mAction.Invoke(true);
            mAction = null;
        }
    }


    protected override void OnButtonClick(GameObject go)
    {
        // Every click first stops the current model's idle audio, before any role switch.
        ControlRoleAudio(false);

        if (go == mBtnClose.gameObject)
        {
            Hide();
        }

        else if (go == mBtnLeft.gameObject)
        {
            // The arrow buttons do nothing until a role manager has been set.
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

    }


    private void DisplayRolePanel()
    {
        // Checks unlock status for the role the manager now points at, after the move.
        if (pd.GetRoleUnlock(int.Parse(mRoleManager.GetCurrentId())))
        {
            RefreshUI();

        }
        else
        {
            RCRolePanel rp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRolePanel>(null, null);
            if (rp != null)
            {
                rp.Show();
                rp.RefreshUI(mRoleManager);
                rp.SetAction((bool flag) =>
                {
                    RefreshUI();
                });
            }

        }
    }

    private void DisplayCutPanel(bool isRight = true)
    {
        RCCutPanel cp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCutPanel>(null, null);
        if (cp != null)
        {
            cp.Show();
        }
    }

    private void MoveLeftRight(bool isRight = true)
    {
        StartCoroutine(DealyDisplayChange(isRight));
    }

    IEnumerator DealyDisplayChange(bool isRight)
    {
        DisplayCutPanel(isRight);
        // The role swap happens 0.3 seconds after RCCutPanel is shown.
        yield return new WaitForSeconds(0.3f);

        if (isRight)
        {
            mRoleManager.MoveRight();
        }
        else
        {
            mRoleManager.MoveLeft();
        }
        DisplayRolePanel();
        // Markers are rebuilt for the new current model, whether or not it is unlocked.
        mUpRoleInfo.initLevelItem(pd);
    }

    /// <summary>
    /// With true, stops all role audio and then plays the current model's switch audio. With false,
    /// stops only that model's idle audio. Both paths need GetCurModelName to parse as an int.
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
