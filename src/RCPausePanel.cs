/*
 * Pause menu: showing it pauses game time, stops the looping magnet sound and replays its two
 * entry tweens, and hiding it resumes time, so every button that hides the panel also resumes the
 * game. Quit returns to the main game state, Continue resumes play and Restart rebuilds the run.
 */
using UnityEngine;
using UGUI;

public class RCPausePanel : UIBoxBase {

    private UIImage Bg;
    private UIImage BtnBG;

    private UIButton mBtnQuit;
    private UIButton mBtnRestart;
    private UIButton mBtnContinue;
    /// <summary>
    /// Assigned in OnShow, so the button handlers depend on the panel having been shown first.
    /// </summary>
    private RCPlayerData pd;


    protected override void OnCreate()
    {
        Bg = this.GetElement<UIImage>("BG");
        BtnBG = this.GetElement<UIImage>("BtnBG");
        mBtnQuit = this.GetElement<UIButton>("BtnBG/BtnQuit");
        mBtnQuit.OnBindEventClick(OnButtonClick);
        mBtnRestart = this.GetElement<UIButton>("BtnBG/BtnReplayer");
        mBtnRestart.OnBindEventClick(OnButtonClick);
        mBtnContinue = this.GetElement<UIButton>("BtnBG/BtnContinue");
        mBtnContinue.OnBindEventClick(OnButtonClick);
    }
    protected override void OnShow()
    {
        base.OnShow();
        TimeManager.Instance.GamePause();
        pd = RCPlayerData.Instance;
        SEHAudioManager.Instance.StopAudio("magnet");
        Bg.GetComponent<UITweenerBase>().ResetToBeginning();
        Bg.GetComponent<UITweenerBase>().enabled = true;

        BtnBG.GetComponent<UITweenerBase>().ResetToBeginning();
        BtnBG.GetComponent<UITweenerBase>().enabled = true;
        SystemCaller.Instance.DisplayBannerNotify("3");
    }
    protected override void OnHide()
    {
        base.OnHide();
        TimeManager.Instance.GameResume();
    }
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnQuit.gameObject)
        {
            TimeManager.Instance.CancelSlowCrossNormal();
            this.Hide();
            // A nonzero pLastGameModelName means another model was swapped in for this run: the
            // in-game model's level is set to 1, the previous model is put back, the marker is
            // cleared to 0, and the result is saved before leaving.
            if(pd.pLastGameModelName != 0)
            {
                pd.SetRoleLevel(pd.pInGameModelName , 1);
                pd.pInGameModelName = pd.pLastGameModelName;
                pd.pLastGameModelName = 0;
                pd.Save();
            }
            SEHGameData.Instance.IsClickMainPanelBtn = false;
            // The quit is reported as a failure of the selected level before the switch to GSMain.
            SystemCaller.Instance.FailLevel(pd.pCurSelectLevel.ToString());
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        else if (go == mBtnContinue.gameObject)
        {
            this.Hide();
            // By this point Hide has already resumed time through OnHide, and SlowCrossNormal then
            // runs; the magnet loop, which was stopped on show, restarts only if the player's
            // magnet is active.
            TimeManager.Instance.SlowCrossNormal();
            if (SEHCharacterManager.Instance.pPlayer.GetMagnetStatue())
            {
                SEHAudioManager.Instance.PlayAudio("magnet", true, true, AudioType.Sound);
            }
        }
        else if (go == mBtnRestart.gameObject)
        {
            RCMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>() as RCMainPanel;
            if(mainPanel != null)
            {
                // Restart runs only when the main panel can be found, but the pause panel is
                // hidden either way. As the results' restart: the run's character and roads are
                // released and loaded again, the HUD closes and the main screen comes back, so
                // that its start tween runs.
                SEHCharacterManager.Instance.Release();
                SceneSectionManager.Instance.Reload();
                SEHCharacterManager.Instance.AdvanceResLoad();
                SingletonNoMono<RCUILogic>.Instance.GetGamePanel().Hide();
                SingletonNoMono<RCUILogic>.Instance.DisplayUI();
                SceneSectionManager.Instance.StartGamePre(RCPlayerData.Instance.pCurSelectLevel);
                mainPanel.BtnStart_Func();
            }

            this.Hide();
        }
    }
}
