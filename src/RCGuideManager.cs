/*
 * Tracks tutorial guide progress and drives RCGuidePanel to show guide sections. The Display
 * methods check the completion flags stored in RCPlayerData, and for the hit and boss guides also
 * the selected level (5 or 10). If the guide is not done, they switch the panel to one section and
 * show it. The Set methods write completion flags or the step number to RCPlayerData and save at
 * once, so progress survives restarts. The in-run flags (current guide type, slide, vertical and
 * forbidden action) live only in this singleton and are read and written through the public
 * properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RCGuideManager : SingletonNoMono<RCGuideManager>
{
    private EGuideType mCurGuideType = EGuideType.None;
    private bool mIsInSlideGuide = false;
    private bool mIsInVerticalGuide = false;
    private bool mIsForbiddenAction = false;
    /// <summary>
    /// Filled by the first GetGuidePanel call from the current game state and reused while it is
    /// non-null.
    /// </summary>
    private RCGuidePanel mGuidePanel;

    public EGuideType pCurGuideType
    {
        get
        {
            return mCurGuideType;
        }
        set
        {
            mCurGuideType = value;
        }
    }
    
    public bool pIsInSlideGuide
    {
        get
        {
            return mIsInSlideGuide;
        }
        set
        {
            mIsInSlideGuide = value;
        }
    }

    public bool pIsInVerticalGuide
    {
        get
        {
            return mIsInVerticalGuide;
        }
        set
        {
            mIsInVerticalGuide = value;
        }
    }

    public bool pIsForbiddenAction
    {
        get
        {
            return mIsForbiddenAction;
        }
        set
        {
            mIsForbiddenAction = value;
        }
    }

    private RCGuidePanel GetGuidePanel()
    {
        if (mGuidePanel == null)
        {
            mGuidePanel =
                GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>();
        }

        return mGuidePanel;
    }

    public bool IsFinishGuide()
    {
        return RCPlayerData.Instance.pIsFinishGuide;
    }

    public bool IsFinsihTaskGuide()
    {
        return RCPlayerData.Instance.pIsFinishTaskGuide;
    }

    public bool IsFinishHitGuide()
    {
        return RCPlayerData.Instance.pIsFinishHitGuide;
    }

    public bool IsFinishBossGuide()
    {
        return RCPlayerData.Instance.pIsFinishBossGuide;
    }

    public bool IsFinishHomeGuide()
    {
        return RCPlayerData.Instance.pIsFinishHomeGuide;
    }

    /// <summary>
    /// Ends the panel's guide display, clears the current guide type and then saves the finish flag
    /// through FinishGuide.
    /// </summary>
    public void SetFinishGuide()
    {
        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.GuideEnd();
        }
        mCurGuideType = EGuideType.None;

        FinishGuide();   
    }

    void FinishGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFinishGuide = true;
        pd.Save();
    }

    public void SetFinishTaskGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFinishTaskGuide = true;
        pd.Save();
    }

    public int GetFinishGuideStep()
    {
        return RCPlayerData.Instance.pFinishGuideStep;
    }

    /// <summary>
    /// DisPlayGuidePanel stops once the saved step is above 2, so storing 3 or more ends the basic
    /// guide even before SetFinishGuide.
    /// </summary>
    public void SetFinishGuideStep(int step)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pFinishGuideStep = step;
        pd.Save();
    }

    public void SetFinishHomeGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFinishHomeGuide = true;
        pd.Save();
    }

    /// <summary>
    /// Step 1 calls Right and step 2 calls Left; any other step shows the panel with whatever
    /// section it last had.
    /// </summary>
    public void DisPlayGuidePanel(int step)
    {
        if (IsFinishGuide())
        {
            return;
        }

        if (GetFinishGuideStep() > 2)
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            switch (step)
            {
                case 1:
                    panel.Right();
                    break;
                case 2:
                    panel.Left();
                    break;
            }
            panel.Show();
        }
    }

    public void DisplayTaskGuide()
    {
        if (IsFinsihTaskGuide())
        {
            return;
        }

        // Shows the task target 0.2 s later through a coroutine on GameInterface. The finished
        // check happens only here, not again when the delay ends.
        GameInterface.Instance.StartCoroutine(DealyDisplay());
        
    }

    IEnumerator DealyDisplay()
    {
        // WaitForSeconds counts scaled time, so this delay stretches or stalls with
        // Time.timeScale.
        yield return new WaitForSeconds(0.2f); 
        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.TaskTarget();
            panel.Show();
        }
    }

    public void DisplayTaskFinish()
    {
        if (IsFinsihTaskGuide())
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.TaskAward();
            panel.Show();
        }
    }

    public int GetCurLevel()
    {
        return RCPlayerData.Instance.pCurSelectLevel;
    }

    /// <summary>
    /// Level 5 with the hit guide unfinished forbids player action, and level 10 with the boss
    /// guide unfinished enters vertical-guide mode; both hide the pause button. Other levels change
    /// nothing, and neither flag is cleared here.
    /// </summary>
    public void BossForbidden()
    {

        if (GetCurLevel() == 5 && !IsFinishHitGuide())
        {
            pIsForbiddenAction = true;
            SingletonNoMono<RCUILogic>.Instance.DisplayPauseBtn(false); 
        }
        else if (GetCurLevel() == 10 && !IsFinishBossGuide())
        {
            mIsInVerticalGuide = true;
            SingletonNoMono<RCUILogic>.Instance.DisplayPauseBtn(false); 
        }
        
    }

    public void DisplayMonsterHit(GameObject go = null)
    {
        if (IsFinishHitGuide())
        {
            return;
        }

        if (GetCurLevel() != 5)
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.MonsterHit();
            panel.Show();
        }
    }

    public void DisplayBossShield()
    {
        if (IsFinishBossGuide())
        {
            return;
        }

        if (GetCurLevel() != 10)
        {
            return;
        }

        // This boss guide step opens the player's shield and does not use the guide panel.
        SEHCharacterManager.Instance.pPlayer.OpenShieldFun();
        
    }

    public void DisplayBossUp()
    {
        if (IsFinishBossGuide())
        {
            return;
        }

        if (GetCurLevel() != 10)
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.BossUp();
            panel.Show();
        }
    }
    
    public void DisplayBossAim()
    {
        if (IsFinishBossGuide())
        {
            return;
        }

        if (GetCurLevel() != 10)
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.BossAim();
            panel.Show();
        }
    }

    /// <summary>
    /// The hit and boss displays keep showing until these flags are saved; nothing else in this
    /// class sets them.
    /// </summary>
    public void SetFinishHitGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFinishHitGuide = true;
        pd.Save();
    }

    public void SetFinishBossGuide()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFinishBossGuide = true;
        pd.Save();
    }

    public void HideAllSection()
    {
        RCGuidePanel panel = GetGuidePanel();
        if(panel != null)
        {
            panel.HideAllSection();
        }
    }
    public void SlideGuideFinsih()
    {
        
    }

    /// <summary>
    /// After 3 s, queues gifts 213 and 203 through GiftClickList with no callback and a third
    /// argument of 1.
    /// </summary>
    IEnumerator DealyShowGift()
    {
        yield return new WaitForSeconds(3f);

        List<int> giftList = new List<int>();
        giftList.Add(213);
        giftList.Add(203);
        
        UIManager.Instance.GiftClickList(giftList, null, 1);
        
    }

    public void DisplayHomeGuide()
    {
        if (IsFinishHomeGuide())
        {
            return;
        }

        RCGuidePanel panel = GetGuidePanel();
        if (panel != null)
        {
            panel.Home();
            panel.Show();
        }
    }

    /// <summary>
    /// Shows the final-kill section only when pIsFirstEndless is false; no finished-guide flag is
    /// checked.
    /// </summary>
    public void BossFinalKill()
    {
        if (RCPlayerData.Instance.pIsFirstEndless)
        {
            
        }
        else
        {
            RCGuidePanel panel = GetGuidePanel();
            if (panel != null)
            {
                panel.FinalKill();
                panel.Show();
            }
        }
    }
}
