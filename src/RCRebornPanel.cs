/*
 * A revive prompt that pauses the game, registers for player-info and purchase notifications, and
 * drains a fill bar over mTotalCount unscaled seconds while an effect animation scrubs in step.
 * Buying a revive either spends diamonds priced at 2 × RebornNum or, when the ad function returns
 * nonzero and fewer than two revives have been used, sends an ad notify and hides. A revive either
 * runs at once in RebornFuntion or is recorded as a Continue outcome when Update sees
 * SEHGameData.Instance.isReborn set. Closing leads to the victory or fail panel, and hiding
 * unregisters the panel and resumes time.
 */
using UnityEngine;
using d = UnityEngine.Debug;
using GUIManager = SEH_GUIManager;

//--------------------------------------------
//复活界面
//--------------------------------------------
using UGUI;
using UnityEngine.UI;

public class RCRebornPanel : UIBoxBase , IPurchase ,IUpdateInfo {
    /// <summary>
    /// The outcome that FinishEvent acts on; None makes FinishEvent do nothing.
    /// </summary>
    enum EFinishEvent {
        None,
        Continue,       //继续
        Finish          //结束
    }
    /// <summary>
    /// Countdown length in unscaled seconds; mCurCount counts up from zero toward it.
    /// </summary>
    float mTotalCount = 6;
    UIImage BuyBg;
    UIImage Common;
    GameObject TearEffect;
    UICoinDiamond UICoinDiamond;
    /// <summary>
    /// Child elements are cached by hierarchy path; buy, skip and close all route to OnButtonClick,
    /// which tells them apart by GameObject.
    /// </summary>
    protected override void OnCreate()
    {
        TearEffect = transform.Find("EUI_reborn_tear").gameObject;
        BuyBg = GetElement<UIImage>("BuyBtn");
        Common = GetElement<UIImage>("Common");
        UICoinDiamond = GetElement<UICoinDiamond>("Common/UICoinDiamond");
        mBtnBuy = GetElement<UIButton>("BuyBtn/BuyBtn/ImgBuy");
        mBtnBuy.OnBindEventClick(OnButtonClick);
        mBtnSkip = GetElement<UIButton>("Common/Stone/BtnSkip");
        mBtnSkip.OnBindEventClick(OnButtonClick);
        mBtnClose = GetElement<UIButton>("Common/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mDiamond = GetElement<UIText>("Common/Stone/Case/Diamonds/Text");
        // OnShow uses index 0 of this array and CommonPart uses index 1, so the Stone node needs
        // at least two of these tweens.
        mUIScale = transform.FindChild("Common/Stone").GetComponentsInChildren<UGUI.Tween3DScale>();
        mUITweenScale = transform.FindChild("Common/Stone/Case").GetComponent<UGUI.UITweenScale>();
        mImgFill = GetElement<UIImage>("BuyBtn/BuyBtn/Fill");
        mAniEffect = transform.FindChild("BuyBtn/BuyBtn/EUI_RebornP_01").GetComponent<Animation>();
        mTxtBestScore = GetElement<UIText>("Common/Stone/Case/TxtBestScore");

        mImgBuy = GetElement<UIImage>("BuyBtn/BuyBtn/ImgBuy");
        mImgFree = GetElement<UIImage>("BuyBtn/BuyBtn/Free");
        RebornCost = GetElement<UIText>("BuyBtn/BuyBtn/ImgBuy/Cost/Text");
        RebornProp = GetElement<UIImage>("BuyBtn/BuyBtn/ImgBuy/Cost/prop");
        Free = GetElement<UIImage>("BuyBtn/BuyBtn/ImgBuy/Cost/Free");
    }
    

    public RCRebornPanel()
    {

    }
    private UIButton mBtnBuy;
    private UIButton mBtnSkip;
    private UIButton mBtnClose;
    private UIImage mImgFill;
    private UIText mDiamond;
    private UIImage mImgBuy;
    private UIImage mImgFree;
    private UIText RebornCost;
    private UIImage RebornProp;
    private UIImage Free;
    private Tween3DScale[] mUIScale;
    private UGUI.UITweenScale mUITweenScale;
    private float mCurCount = 0;
    private bool mIsBuying = false;
    private Animation mAniEffect;   
    private UIText mTxtBestScore;
    private EFinishEvent mTypeEvent = EFinishEvent.None;
    RCPlayerData pd;

    /// <summary>
    /// Runs every frame while the panel is active; isReborn is cleared right after Reborn so one
    /// set of the flag is handled once.
    /// </summary>
    void Update()
    {        
        UICoinDiamond.UpdatePlayerInfo(pd);
        if (SEHGameData.Instance.isReborn)
        {
            Reborn();
            SEHGameData.Instance.isReborn = false;
        }
        if (mCurCount < mTotalCount)
        {
            // Unscaled time keeps the countdown moving while the game is paused. After 3 s of 6, t
            // = 1 - 3/6 = 0.5, so the bar is half full and the effect sits at its midpoint.
            mCurCount += TimeManager.unscaledDeltaTime;
            var t = 1 - mCurCount / mTotalCount;
            mImgFill.image.fillAmount = t;
            SetEffectAni(t);
        }
        else
        {
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "ReBorn", "1");
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
        PurchaseManager.Instance.RegisterNotify(this);
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "ReBorn", "1");

        pd = RCPlayerData.Instance;
        mDiamond.SetText(pd.GetPropNum((int)PropID.Diamond).ToString());
        mBtnBuy.enabled = true;
        mBtnBuy.Show();
        // Stops every scale tween, then restarts only the first, so the show animation plays from
        // its start.
        for (int i = 0, count = mUIScale.Length; i < count; ++i)
        {
            mUIScale[i].enabled = false;
        }
        mUIScale[0].enabled = true;
        mUIScale[0].ResetToBeginning();
        // Resets the countdown, buying flag and outcome so a reused panel starts fresh.
        mCurCount = 0;
        mIsBuying = false;
        mTypeEvent = EFinishEvent.None;
        TimeManager.Instance.GamePause();
        // Puts the effect renderers on the Effect layer one order above this panel so they draw
        // over it.
        SetEffectLayer(mAniEffect.transform.FindChild("yuandian/set"));
        DisplayBest();

        mImgFree.Hide();
        mImgBuy.Show();
        BuyBg.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        BuyBg.GetComponent<UGUI.UITweenerBase>().enabled = true;
        Common.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        Common.GetComponent<UGUI.UITweenerBase>().enabled = true;
        
        // The price rises with each revive: RebornNum 3 costs 6 diamonds.
        RebornCost.SetText((2 * pd.RebornNum).ToString());

        Time.timeScale = 1;
        TearEffect.SetActive(true);

        SingletonNoMono<SystemCaller>.Instance.DisplayBannerNotify("4");

        // With the ad function at 0 the diamond price always shows. Otherwise RebornNum 0 or 1
        // shows Free, matching the ad branch in BuyButtonClick.
        if (SingletonNoMono<SystemCaller>.Instance.V_AD_Function() == 0)
        {
            RebornCost.Show();
            RebornProp.Show();
            Free.Hide();
            RebornCost.SetText((2 * pd.RebornNum).ToString());
        }
        else
        {
            if (pd.RebornNum < 2)
            {
                RebornCost.Hide();
                RebornProp.Hide();
                Free.Show();

            }
            else
            {
                RebornCost.Show();
                RebornProp.Show();
                Free.Hide();
                RebornCost.SetText((2 * pd.RebornNum).ToString());
            }

        }
    }

    void SetEffectLayer(Transform node)
    {
        Renderer[] childrens = node.GetComponentsInChildren<Renderer>();
        for (int i = 0, count = childrens.Length; i < count; ++i)
        {
            childrens[i].sortingLayerName = "Effect";
            childrens[i].sortingOrder = pSortingOrder + 1;
        }
    }

    /// <summary>
    /// Only runs for level 0. With best 5000 and score 4300 the gap is 700, under 1000, so the gap
    /// text shows. Score 3000 gives a gap of 2000 and hides the text. A score above best shows the
    /// congratulation, and an equal score hides it.
    /// </summary>
    void DisplayBest()
    {
        mTxtBestScore.Hide();
        if (pd.pCurSelectLevel == 0)
        {
            RCGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCGamePanel>();
            if (gamePanel != null)
            {
                if ((pd.pBestScore - gamePanel.pScoreCount < 1000) && gamePanel.pScoreCount < pd.pBestScore)
                {
                    mTxtBestScore.Show();
                    mTxtBestScore.SetText("还差  " + string.Format("<color=#fff06f>{0}</color>", pd.pBestScore - gamePanel.pScoreCount) + "  分破纪录");
                }
                else if (gamePanel.pScoreCount > pd.pBestScore)
                {
                    mTxtBestScore.Show();
                    mTxtBestScore.SetText("恭喜你！已经破纪录啦！");
                }
                else
                {
                    mTxtBestScore.Hide();
                }
            }
        }
    }

    /// <summary>
    /// Undoes OnShow's registrations and pause in reverse, then turns off the effect object.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        TimeManager.Instance.GameResumeSpecial();
        PurchaseManager.Instance.UnRegisterNotify(this);
        mAniEffect.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches the scale tween from the show tween (index 0) to the exit tween (index 1).
    /// </summary>
    void CommonPart()
    {
        for (int i = 0, count = mUIScale.Length; i < count; ++i)
        {
            mUIScale[i].enabled = false;
        }
        mUIScale[1].enabled = true;
        mUIScale[1].ResetToBeginning();
    }

    /// <summary>
    /// Finish opens the victory page, typed Endless for either endless chapter and Fail for any
    /// other, then hides. Continue hides first, then restores HP, revives the player and eases time
    /// back to normal.
    /// </summary>
    void FinishEvent()
    {
        if (mTypeEvent == EFinishEvent.Finish)
        {
            RCVictoryPanel vPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCVictoryPanel>();//挑战失败
            if (vPanel != null)
            {
                if (pd.pCurSelectLevel == (int)EChapterID.Endless || pd.pCurSelectLevel == (int)EChapterID.EndlessLv2)
                {
                    vPanel.SetPanelType(EVictoryType.Endless);
                }
                else
                {
                    vPanel.SetPanelType(EVictoryType.Fail);//挑战失败
                }
                SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("6");
            }
            Hide();
        }
        else if (mTypeEvent == EFinishEvent.Continue)
        {
            Hide();
            SEHCharacterManager.Instance.pPlayer.ResumeRoleHP();
            SEHCharacterManager.Instance.pPlayer.Revive();
            TimeManager.Instance.SlowCrossNormal();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnBuy.gameObject)
        {
            BuyButtonClick();
        }
        else if (go == mBtnSkip.gameObject)
        {
            // Skip cuts 2 s from the countdown only when at least 2 s remain. From mCurCount 4.5,
            // 1.5 s remain, so the press is ignored and the count never passes mTotalCount this
            // way.
            if (mTotalCount - mCurCount >= 2)
            {
                mCurCount += 2;
            }
        }
        else if (go == mBtnClose.gameObject)
        {
            mTypeEvent = EFinishEvent.Finish;
            FinishEvent();
        }
    }


    /// <summary>
    /// Only records Finish and starts the exit tween; unlike the close button it does not call
    /// FinishEvent.
    /// </summary>
    public void CloseBtnFun()
    {
        mTypeEvent = EFinishEvent.Finish;
        CommonPart();
    }

    private void CheckRebornProp()
    {
        pd = RCPlayerData.Instance;
    }

    void Reborn()
    {
        mTypeEvent = EFinishEvent.Continue;
        CommonPart();
    }
    // ---------------------interface---------------------------------------------------------------
    public void onPurchaseFailed()
    {
        // The confirm tip's callback, DisplayRebornPanel, shows the revive page again so the
        // player can retry.
        UIManager.Instance.ShowTip(DisplayRebornPanel, null, EnumDataDef.TipType.Confirm, "购买失败，请重新购买");
    }

    void DisplayRebornPanel(GameObject go)
    {
        RCRebornPanel rebornPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
        if (rebornPanel != null)
        {
            rebornPanel.Show();
        }
    }

    /// <summary>
    /// Maps the remaining fraction onto the animation inversely: value 1 gives normalizedTime 0,
    /// and value 0 gives 1.
    /// </summary>
    void SetEffectAni(float value)
    {
        mAniEffect["EUI_RebornP_01"].normalizedTime = 1 - value;
    }
    /// <summary>
    /// Ignores its argument and reads the diamond count from the RCPlayerData singleton.
    /// </summary>
    public void UpdatePlayerInfo(RCPlayerData pd)
    {
        mDiamond.SetText(RCPlayerData.Instance.GetPropNum((int)PropID.Diamond).ToString());
    }


    /// <summary>
    /// The price check uses the same 2 × RebornNum shown on the button. If diamonds are short,
    /// nothing happens.
    /// </summary>
    void BuyButtonClick()
    {
        if (SingletonNoMono<SystemCaller>.Instance.V_AD_Function() == 0)
        {
            if (pd.IsPropEnough((int)PropID.Diamond, 2 * pd.RebornNum))
            {
                RebornFuntion();
            }
        }
        else
        {
            if (pd.RebornNum < 2)
            {
                // The ad route hides the panel without calling RebornFuntion or raising RebornNum
                // here.
                SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("4");
                Hide();
            }
            else
            {
                if (pd.IsPropEnough((int)PropID.Diamond, 2 * pd.RebornNum))
                {
                    RebornFuntion();
                }
            }
        }
    }
    /// <summary>
    /// RebornNum is raised first, so the next offer costs 2 more diamonds. The player is then
    /// restored, the page returned by CreateAndGetUIPage is hidden along with this one, and the
    /// magnet prop is switched on.
    /// </summary>
    public void RebornFuntion()
    {
        pd.RebornNum++;
        SEHCharacterManager.Instance.pPlayer.ResumeRoleHP();
        SEHCharacterManager.Instance.pPlayer.Revive();
        TimeManager.Instance.SlowCrossNormal();
        RCRebornPanel rebornPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
        if (rebornPanel != null)
        {
            rebornPanel.Hide();
        }
        SEHCharacterManager.Instance.pPlayer.OpenMagnetPropFun();
        Hide();
    }

    /// <summary>
    /// Successful purchases need no handling here; the empty method only fulfils IPurchase.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
    }

}
