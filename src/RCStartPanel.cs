/*
 * Runs the start screen. Each show resets the scene camera to the origin pose held by MainSceneDef
 * and creates the main panel. On a first launch the panel stays up, shows the Android tip and,
 * after a delay, may open the official account panel; on any later launch it hides itself and
 * opens the main panel at once. When the player comes back from a game, the time spent away is
 * charged against the egg and challenge timers in ActivityOnlineCtl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RCStartPanel : UIBoxBase
{
    UIButton mBtnStart;
    /// <summary>
    /// Set by OnShow. The start button swaps panels only once this is set, but it reports the start
    /// event either way.
    /// </summary>
    RCMainPanel mMainPanel;
    protected override void OnCreate()
    {
        this.mBtnStart = this.GetElement<UIButton>("BtnStart");
        this.mBtnStart.OnBindEventClick(this.OnButtonClick);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if(go == this.mBtnStart.gameObject)
        {
            if(this.mMainPanel != null)
            {
                this.Hide();
                this.mMainPanel.Show();
            }
            SingletonNoMono<SystemCaller>.Instance.OnEvent("starGame", "0", "0");
        }
    }
    #region data
    RCGuidePanel RCGuidePanel;
    RCPlayerData pd;
    #endregion

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        GameState gs = GameStateManager.Instance.pCurrentGS;
        UISceneCameraManager.Instance.pCamera.gameObject.SetActive(true);
        UISceneCameraManager.Instance.pCameraTrans.localPosition = SingletonNoMono<MainSceneDef>.Instance.pCamOriginPos;
        UISceneCameraManager.Instance.pCameraTrans.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pCamOriginRota;
        // Stores the world-space pose that the local reset above produced, so MainSceneDef's
        // current pose matches the camera.
        SingletonNoMono<MainSceneDef>.Instance.pCurPos = UISceneCameraManager.Instance.pCameraTrans.position;
        SingletonNoMono<MainSceneDef>.Instance.pCurAng = UISceneCameraManager.Instance.pCameraTrans.rotation.eulerAngles;
        this.mMainPanel = gs.CreateAndGetUIPage<RCMainPanel>();
        if (this.mMainPanel != null)
        {
            // pIsFirstGame is read here before the block at the end clears and saves it. So only
            // the very first show takes the Content path, and every later show goes straight to
            // the main panel with its role audio off.
            if (pd.pIsFirstGame == false)
            {
                Hide();
                this.mMainPanel.pIsOpenRoleAudio = false;
                this.mMainPanel.Show();
            }
            else {
                Content();
            }
         }
         // Cleared after both timer updates, so the time spent away is charged only once per
         // return.
         if (pd.isInGame)
         {
             EggTime();
             ChallengeQuitTime();
             pd.isInGame = false;
         }
        if (pd.pIsFirstGame)
        {
            pd.pIsFirstGame = false;
            pd.Save();
        }
    }
    void Content()
    {
        SingletonNoMono<SystemCaller>.Instance.ShowAndroidTip();
        StartCoroutine(DisplayOfficial());
    }
    IEnumerator DisplayOfficial()
    {
        yield return new WaitForSeconds(0.7f);
        // Only bit 0 of the control value counts: 3 & 1 = 1 opens the panel and 2 & 1 = 0 does
        // not. The panel also stays closed once WeChatGift is nonzero.
        int temp = SingletonNoMono<SystemCaller>.Instance.OfficialAccount_Control() & 1; 
        if (temp == 1 && RCPlayerData.Instance.WeChatGift == 0)
        {
            XCOfficialPanel officialPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<XCOfficialPanel>();
            if (officialPanel != null){
                officialPanel.Show();
            }

        }
    }
    void Test()
    {
        FunctionTest();
    }

    void FunctionTest()
    { 
    }
    /// <summary>
    /// Does nothing until the guide is finished. Once GiftClickList reports back, the home guide
    /// always follows: it waits for the sign panel's callback when signing is possible, and runs at
    /// once otherwise. If the sign page cannot be created, neither happens.
    /// </summary>
    public void DisplaySignPanel()
    {
        if (!pd.pIsFinishGuide)
        { return; }

        List<int> itemList = new List<int>();
        UIManager.Instance.GiftClickList(itemList, (bool flag) =>
            {
                RCSignPanel signPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
                if (signPanel != null)
                {
                    if (signPanel.IsCanSign())
                    {
                        signPanel.SetAction((bool flag2) =>
                        {
                            SingletonNoMono<RCGuideManager>.Instance.DisplayHomeGuide();

                        });
                        signPanel.Show();
                    }
                    else 
                    {
                        SingletonNoMono<RCGuideManager>.Instance.DisplayHomeGuide();
                    }
                }
            });
    }
    /// <summary>
    /// InEggTime works as a once-only latch: away time is subtracted only while it is 0, and either
    /// clicked timer sets it to 1. The timers stop at zero; for example, mEggTime 300 with eggQuit
    /// 120 gives 180, and eggQuit 400 gives 0.
    /// </summary>
    void EggTime() {
        Debug.Log(pd.pEggRecordTimer);
        if (pd.InEggTime == 0)
        {
            if (pd.isClickEgg == true)
            {
                if (pd.eggQuit > MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime)
                {
                    MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime = 0;
                }
                else { MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime -= pd.eggQuit; }
                pd.InEggTime = 1;
            }
            if (pd.isClickFree == true)
            {
                if (pd.FreeeggQuit >= MonoSingleton<ActivityOnlineCtl>.Instance.mFreeEggTime)
                {
                    MonoSingleton<ActivityOnlineCtl>.Instance.mFreeEggTime = 0;
                }
                else { MonoSingleton<ActivityOnlineCtl>.Instance.mFreeEggTime -= pd.FreeeggQuit; }
                pd.InEggTime = 1;
            }
        }

        // NewEgg is raised when either timer has run out, even if only one was adjusted above.
        if (MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime <= 0 || MonoSingleton<ActivityOnlineCtl>.Instance.mFreeEggTime <= 0)
        { 
            pd.NewEgg = true;
        }else
        {
            pd.NewEgg = false;
        }
    }
    /// <summary>
    /// Handles five slots, so challengeNumList needs at least five entries. Each slot in state 3
    /// has its own timer cut by the shared ChallengeTimeQuit, and reaching zero or below moves it
    /// to state 1. The timer is left as it is, so 50 minus 80 stays at -30.
    /// </summary>
    void ChallengeQuitTime()
    {
        if (pd.challengeNumList[0] == 3)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime -= pd.ChallengeTimeQuit;
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime <= 0)
                pd.challengeNumList[0] = 1;
        }
        if (pd.challengeNumList[1] == 3)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime1 -= pd.ChallengeTimeQuit;
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime1 <= 0)
                pd.challengeNumList[1] = 1;
        }
        if (pd.challengeNumList[2] == 3)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime2 -= pd.ChallengeTimeQuit;
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime2 <= 0)
                pd.challengeNumList[2] = 1;
        }
        if (pd.challengeNumList[3] == 3)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime3 -= pd.ChallengeTimeQuit;
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime3 <= 0)
                pd.challengeNumList[3] = 1;
        }
        if (pd.challengeNumList[4] == 3)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime4 -= pd.ChallengeTimeQuit;
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime4 <= 0)
                pd.challengeNumList[4] = 1;
        }
    }
}
