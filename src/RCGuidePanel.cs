/*
 * Drives a step-by-step tutorial overlay: each guide step has a child object under "Section" that
 * is shown alone, the panel is raised above its siblings, and the step is recorded on
 * RCGuideManager. Other code calls the public step methods (MainStart, Egg, GetBox, Right,
 * TaskTarget and so on), and the overlay's buttons in OnButtonClick move to the next step or close
 * the guide. Many steps pause the game when shown, and their buttons call GameResumeSpecial when
 * pressed. The egg steps share player data with Update: the incubation countdown is shown as
 * mm:ss, and the first queued egg is opened and then removed.
 */
using UnityEngine;
using System.Collections;
using UGUI;
using System.Collections.Generic;
using System;

public class RCGuidePanel : UIBoxBase
{
    /// <summary>
    /// Taken once, when the component is constructed, and shared by the egg, pet and level branches
    /// below.
    /// </summary>
    private RCPlayerData pd=RCPlayerData.Instance;
    private UIButton mBtnGetBox;
    private UIButton mBtnGameStar;
    private UIButton mBtnEgg;
    private UIButton mBtnVicBack;
    private UIButton mBtnHome;
    private UIButton mBtnHomeBuy;
    private UIButton mBtnHomeClose;
    private UIButton mBtnTarget;
    private UIButton mBtnProcess;
    private UIButton mBtnAward;
    private UIButton mBtnHit;
    private UIButton mBtnAim;
    private UIButton mBtnFinalKill;
    private RCMainPanel MainPanel;

    private UIButton mBtnIncubation;
    private UIButton mBtnOpen;
    private UIText OpenEggTime;
    private UIImage OpenEggTimeBg;
    private int EggTimeMin;
    /// <summary>
    /// The step now on screen. CommonPart also copies it to RCGuideManager.
    /// </summary>
    private EGuideType mGuideType = EGuideType.None;

    /// <summary>
    /// One object per EGuideType member other than None, added in the order Enum.GetValues returns
    /// them (sorted by value). CommonPart indexes into this list.
    /// </summary>
    private List<GameObject> mSectionList;

    private UIImage GetBoxHand;
    protected override void OnCreate()
    {
        // The "Section" root is switched on here so that the children found below can be toggled
        // one at a time. HideAllSection then hides them all.
        GameObject tempGo = transform.FindChild("Section").gameObject;
        tempGo.SetActive(true);
		mBtnVicBack = GetElement<UIButton>("Section/victorypanel/mBtnVicBack");
        mBtnVicBack.OnBindEventClick(OnButtonClick);
        mBtnGetBox = GetElement<UIButton>("Section/GetBox/GetBoxBtn");
        mBtnGetBox.OnBindEventClick(OnButtonClick);
        GetBoxHand = GetElement<UIImage>("Section/GetBox/Hand");
        OpenEggTime = GetElement<UIText>("Section/EggIncubation/OpenTime/Text");
        OpenEggTimeBg = GetElement<UIImage>("Section/EggIncubation/OpenTime");

        mBtnEgg = GetElement<UIButton>("Section/Egg/mBtnEgg");
        mBtnEgg.OnBindEventClick(OnButtonClick);

        mBtnIncubation = GetElement<UIButton>("Section/EggIncubation/mBtnEggIncubation");
        mBtnIncubation.OnBindEventClick(OnButtonClick);
        mBtnOpen= GetElement<UIButton>("Section/EggIncubation/OpenBtn");
        mBtnOpen.OnBindEventClick(OnButtonClick);

        mBtnGameStar = GetElement<UIButton>("Section/Main/mBtnStar");
        mBtnGameStar.OnBindEventClick(OnButtonClick);
		mBtnHome = GetElement<UIButton>("Section/Home/BtnHome");
		mBtnHome.NeedAnimate = false;
		mBtnHome.OnBindEventClick(OnButtonClick);
		mBtnHomeBuy= GetElement<UIButton>("Section/HomeBuy/BtnHomeBuy");
		mBtnHomeBuy.NeedAnimate = false;
		mBtnHomeBuy.OnBindEventClick(OnButtonClick);
		mBtnHomeClose = GetElement<UIButton>("Section/HomeClose/BtnHomeClose");
		mBtnHomeClose.NeedAnimate = false;
		mBtnHomeClose.OnBindEventClick(OnButtonClick);
        mBtnTarget = GetElement<UIButton>("Section/TaskTarget/BtnTarget");
        mBtnTarget.OnBindEventClick(OnButtonClick);
        mBtnProcess = GetElement<UIButton>("Section/TaskProcess/BtnProcess");
        mBtnProcess.OnBindEventClick(OnButtonClick);
        mBtnAward = GetElement<UIButton>("Section/TaskAward/BtnAward");
        mBtnAward.OnBindEventClick(OnButtonClick);
        mBtnHit = GetElement<UIButton>("Section/MonsterHit/BtnHit");
        mBtnHit.OnBindEventClick(OnButtonClick);
        mBtnAim = GetElement<UIButton>("Section/BossAim/BtnAim");
        mBtnAim.OnBindEventClick(OnButtonClick);
        mBtnFinalKill = GetElement<UIButton>("Section/FinalKill/BtnFinalKill");
        mBtnFinalKill.OnBindEventClick(OnButtonClick);
        // Captured once. BeginLevel and the GetBox click use this reference instead of looking the
        // main panel up again.
        MainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null) as RCMainPanel;

        mSectionList = new List<GameObject>();
        GameObject tempSectionGo = null;
        foreach (EGuideType tempType in Enum.GetValues(typeof(EGuideType)))
        {
            if (tempType != EGuideType.None)
            {
                // Each non-None enum member needs a child with exactly its name. If one is
                // missing, FindChild returns null and reading gameObject throws, so the panel
                // cannot be created.
                tempSectionGo = transform.FindChild("Section/" + tempType.ToString()).gameObject;
                mSectionList.Add(tempSectionGo);
            }
        }
        HideAllSection();
    }
    protected override void OnHide()
    {
        base.OnHide();
        HideAllSection();
    }
    public void HideAllSection()
    {
        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].SetActive(false);
        }
    }
    /// <summary>
    /// Shared entry for every step. It hides the other sections so that only one is visible, draws
    /// the panel above its siblings, and records the step both locally and on RCGuideManager.
    /// </summary>
    void CommonPart(EGuideType tempType)
    {
        HideAllSection();
        // Indexes the section list by enum value, so this only lines up when the members other
        // than None count from zero in declaration order and None comes last. Reordering
        // the enum, or giving it explicit values, would show the wrong section.
        mSectionList[(int)tempType].SetActive(true);
        transform.SetAsLastSibling();
        mGuideType = tempType;
        SingletonNoMono<RCGuideManager>.Instance.pCurGuideType = mGuideType;
    }
    public void MainStart()
    {
        CommonPart(EGuideType.Main);

        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "guide", "1");
        SingletonNoMono<RCGuideManager>.Instance.pIsInSlideGuide = true;
        
        // The steps record these progress numbers with SetFinishGuideStep: Main 0, Vic 3, Egg 4,
        // EggIncubation 5 and GetBox 6.
        SingletonNoMono<RCGuideManager>.Instance.SetFinishGuideStep(0);
    }
    public void Egg()
    {
        CommonPart(EGuideType.Egg);
        SingletonNoMono<RCGuideManager>.Instance.SetFinishGuideStep(4);

    }
    public void EggIncubation()
    {
        CommonPart(EGuideType.EggIncubation);
        SingletonNoMono<RCGuideManager>.Instance.SetFinishGuideStep(5); 

    }
    public void GetBox()
    {
        SingletonNoMono<SystemCaller>.Instance.OnEvent("EggIncubation", "Guide", "5");

        CommonPart(EGuideType.GetBox);
        // The hand needs at least two UITweenerBase components. The first restarts now, and the
        // coroutine restarts the second after 1.5 seconds.
        GetBoxHand.GetComponents<UITweenerBase>()[0].ResetToBeginning();
        GetBoxHand.GetComponents<UITweenerBase>()[0].enabled = true;
        StartCoroutine(ShowGetBoxHand(1.5f));
        SingletonNoMono<RCGuideManager>.Instance.SetFinishGuideStep(6);
    }
    private IEnumerator ShowGetBoxHand(float time)
    {
        yield return new WaitForSeconds(time);
        GetBoxHand.GetComponents<UITweenerBase>()[1].ResetToBeginning();
        GetBoxHand.GetComponents<UITweenerBase>()[1].enabled = true;

    }
    public void Vic()
    {
        SingletonNoMono<SystemCaller>.Instance.OnEvent("VictoryPanel", "Guide", "3");

        CommonPart(EGuideType.victorypanel);
        SingletonNoMono<RCGuideManager>.Instance.SetFinishGuideStep(3);

        // Restarts the scale tween on the back button's first child, so the highlight plays from
        // the beginning each time the step opens.
        mBtnVicBack.transform.GetChild(0).GetComponent<UITweenScale>().ResetToBeginning();
        mBtnVicBack.transform.GetChild(0).GetComponent<UITweenScale>().enabled=true;

    }
    public void Home()
    {
        CommonPart(EGuideType.Home);
    }
    public void HomeBuy()
    {
        CommonPart(EGuideType.HomeBuy);
    }
	public void HomeClose(){
		CommonPart (EGuideType.HomeClose);
    }
    public void Right()
    {
        SingletonNoMono<SystemCaller>.Instance.OnEvent("Right", "Guide", "2");
        CommonPart(EGuideType.Right);
        // The game stays paused until a button handler calls GameResumeSpecial.
        TimeManager.Instance.GamePause();

    }
    public void Left()
    {
        SingletonNoMono<SystemCaller>.Instance.OnEvent("Left", "Guide", "1");
        CommonPart(EGuideType.Left);
        TimeManager.Instance.GamePause();

    }
    public void TaskTarget()
    {
        CommonPart(EGuideType.TaskTarget);
        TimeManager.Instance.GamePause();
    }
    public void TaskProcess()
    {
        CommonPart(EGuideType.TaskProcess);
        TimeManager.Instance.GamePause();
    }
    public void TaskAward()
    {
        CommonPart(EGuideType.TaskAward);
        TimeManager.Instance.GamePause();

    }
    public void GuideEnd()
    {
        Hide();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "guide", "2");

    }
    public void MonsterHit()
    {
        // Clears the manager's action block before the section is shown. Unlike the other combat
        // steps, this step does not pause the game.
        SingletonNoMono<RCGuideManager>.Instance.pIsForbiddenAction = false;
        CommonPart(EGuideType.MonsterHit);
    }

    public void BossUp()
    {
        CommonPart(EGuideType.BossUp);
        TimeManager.Instance.GamePause();
    }
    public void BossAim()
    {
        CommonPart(EGuideType.BossAim);
        TimeManager.Instance.GamePause();
    }
    public void FinalKill()
    {
        CommonPart(EGuideType.FinalKill);
        TimeManager.Instance.GamePause();
    }


    protected override void OnButtonClick(GameObject go)
    {
        // The target step leads straight into the process step, which calls GamePause again. Only
        // the process button hides the panel and resumes.
        if (go == mBtnTarget.gameObject)
        {
            TaskProcess();
        }
        else if (go == mBtnProcess.gameObject)
        {
            Hide();
            TimeManager.Instance.GameResumeSpecial();
        }
        else if (go == mBtnAward.gameObject)
        {
            Hide();
            TimeManager.Instance.GameResumeSpecial();
            // The award, hit and aim buttons each resume play and mark their own guide as finished
            // on RCGuideManager.
            SingletonNoMono<RCGuideManager>.Instance.SetFinishTaskGuide();
        }
        else if (go == mBtnHit.gameObject)
        {
            Hide();
            TimeManager.Instance.GameResumeSpecial();
            SingletonNoMono<RCGuideManager>.Instance.SetFinishHitGuide();
            SingletonNoMono<RCUILogic>.Instance.DisplayPauseBtn(true);
        }
        else if (go == mBtnAim.gameObject)
        {
            Hide();
            TimeManager.Instance.GameResumeSpecial();
            SingletonNoMono<RCGuideManager>.Instance.SetFinishBossGuide();
            SingletonNoMono<RCGuideManager>.Instance.pIsInVerticalGuide = false;
            SingletonNoMono<RCUILogic>.Instance.DisplayPauseBtn(true);
        }
		else if (go == mBtnHome.gameObject) {
			// Hide then Show cycles the panel before the HomeBuy step is shown. SetAsLastSibling
			// is called again so the overlay sits above the home page that HomeFunc opened.
			RCMainPanel tempPanel= GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null) as RCMainPanel;
			if (tempPanel!=null) {
				tempPanel.ControlRoleAudio(false);
				tempPanel.HomeFunc ();
				Hide ();
				Show ();
				HomeBuy ();
				transform.SetAsLastSibling ();
			}
		}
		else if (go == mBtnHomeBuy.gameObject) {
			// The home guide is marked finished before the purchase is made. The callback passed
			// to SetGuideAction brings this panel back at the HomeClose step.
			SingletonNoMono<RCGuideManager>.Instance.SetFinishHomeGuide ();
			Hide ();
			RCHomePanel tempPanel= GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCHomePanel>(null) as RCHomePanel;
			if (tempPanel!=null && tempPanel.pIsShow) {
				tempPanel.SetGuideAction (delegate(bool flag) {
					this.Show ();
					HomeClose ();
				});
                // Item id 1 is bought on the player's behalf. This only happens when the home page
                // is showing.
                tempPanel.OnItemBuy(1);
            }
        }
		else if (go == mBtnHomeClose.gameObject) {
            Hide ();
			RCHomePanel tempPanel= GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCHomePanel>(null) as RCHomePanel;
			if (tempPanel!=null && tempPanel.pIsShow) {
				tempPanel.Hide ();
			}
        }

        
        else if (go == mBtnFinalKill.gameObject)
        {
            Hide();
            TimeManager.Instance.GameResumeSpecial();            
            // Switches the player into its special-skill mode and reveals the big-skill button on
            // the game panel.
            SEHCharacterManager.Instance.pPlayer.UniqueSkillMode();
            SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayBtnBigSkill();            
        }
        else if (go == mBtnGameStar.gameObject)
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("MainStart", "Guide", "0");
            BeginLevel();
            
        }
        else if (go == mBtnEgg.gameObject)
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("egg", "Guide", "4");

            RCEggPanel tempPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>(null) as RCEggPanel;
            if (tempPanel != null)
            {
                tempPanel.Show();
            }
        }
        else if (go == mBtnIncubation.gameObject)
        {
            mBtnIncubation.Hide();
            OpenEggTimeBg.Show();
            // The timer background is shown in place of the incubate button. Update keeps the
            // timer text up to date each frame.
            pd.isClickEgg = true;
        }
        else if (go == mBtnOpen.gameObject)
        {
            // Opens the first queued egg. It needs pEggList to have at least one entry. The guide
            // opens it without waiting, so the countdown its incubation started ends here.
            pd.eggTypeId = pd.pEggList[0];
            pd.isClickEgg = false;
            MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime = MonoSingleton<ActivityOnlineCtl>.Instance.mEggTotalCount;
            RCGetBoxPanel mGetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null) as RCGetBoxPanel;
            if (mGetBoxPanel != null)
            {
                mGetBoxPanel.Show();
            }
            RCEggPanel tempPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>(null) as RCEggPanel;
            if (tempPanel != null)
            {
                tempPanel.Hide();
            }
        
        }
        else if (go == mBtnGetBox.gameObject)
        {
            // Finishes the egg flow. It shows the pet panel, hides the box panel and turns the
            // main panel's four common UI groups back on.
            SEHGameData.Instance.pIspetPanel = true;
            pd.setPetSkill();
            RCPetShowPanel mPetShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>(null) as RCPetShowPanel;
            if (mPetShowPanel != null)
            {
                mPetShowPanel.Show();
            }
            RCGetBoxPanel mGetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null) as RCGetBoxPanel;
            if (mGetBoxPanel != null)
            {
                mGetBoxPanel.Hide();
            }
            MainPanel.BottonCommon.SetActive(true);
            MainPanel.LeftTopCommon.SetActive(true);
            MainPanel.RightTopCommon.SetActive(true);
            MainPanel.UpCommon.SetActive(true);
            // CurPetid is one-based. The PetNum entry is split on '|' and its second field is
            // parsed as the PetData key. For example, an entry "3|12" selects dataMap[12] and its
            // model name.
            SingletonNoMono<RCUILogic>.Instance.GetPetManager().ActiveSpecificModel(ConfigDataT<PetData>.dataMap[int.Parse(pd.PetNum[pd.CurPetid - 1].Split('|')[1])].ModeName);
            // Removes the egg that the open button read from index 0, so both branches refer to
            // the same entry.
            pd.pEggList.RemoveAt(0);
            SingletonNoMono<RCGuideManager>.Instance.SetFinishGuide();
            Hide();
        
        
        
        }

        else if (go == mBtnVicBack.gameObject)
        {
            RCVictoryPanel tempPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCVictoryPanel>(null) as RCVictoryPanel;
			if (tempPanel!=null) {
			tempPanel.CommonBack ();
			}
		}
	}

    private void BeginLevel()
    {
        // The level is set to 10 and the sound plays before the null check. If MainPanel is null,
        // the method returns without hiding the guide.
        pd.pCurSelectLevel = 10;
		SEHAudioManager.Instance.PlayAudio("playgame",false,true,AudioType.Sound);
        if (MainPanel == null)
        {
            return;
        }
        Debug.Log(pd.pCurSelectLevel);
        SceneSectionManager.Instance.StartGamePre(10);
        MainPanel.BtnStart_Func();
		Hide();
    }
    /// <summary>
    /// After 0.4 seconds, sets pIsFirstGuideGift and saves whatever DropC_Function returns, then
    /// hides the panel.
    /// </summary>
    private IEnumerator GuideGift()
    { 
        yield return new WaitForSeconds(0.4f);

        if (SingletonNoMono<SystemCaller>.Instance.DropC_Function() == 1)
        {
            if (!RCPlayerData.Instance.pIsFirstGuideGift)
            { 
                
 
            }

        }
        

          RCPlayerData.Instance.pIsFirstGuideGift = true;
        
        RCPlayerData.Instance.Save();

        Hide();
    }
    /// <summary>
    /// Shows the sign panel only when the player can sign, with a callback that does nothing.
    /// Otherwise it does nothing.
    /// </summary>
    void DisplaySignPanel()
    {
        RCSignPanel tempPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>(null) as RCSignPanel;
        if (tempPanel != null && tempPanel.IsCanSign() == true)
        {
            tempPanel.SetAction(delegate(bool flag) { });
            tempPanel.Show();
        }
        else
        {
            return;
        }
    }
    public void DisplayHomeGuide()
    {
        // The home step starts only while the player data says the home guide is unfinished.
        if (!RCPlayerData.Instance.pIsFinishHomeGuide)
        {
            Home();
        }
    }
    void Update()
    {
        if (OpenEggTime != null && pd != null)
        {
            // pEggTime is split into whole minutes and seconds, and each is zero-padded. For
            // example, 125.7 gives min 2 and sec 5, shown as "02:05".
            int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pEggTime / 60);
            int sec = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pEggTime % 60);

            string MinStr = min < 10 ? "0" + min : min.ToString();
            string secStr = sec < 10 ? "0" + sec : sec.ToString();
            // Parsing the padded string gives back the same minute count as min.
            EggTimeMin = int.Parse(MinStr);
            // The text changes only for 0 to 60 minutes. At 3660 seconds or more (61 minutes), the
            // last text shown stays on screen.
            if (min <= 60 && min >= 0)
            {
                OpenEggTime.SetText(MinStr + ":" + secStr);
            }
            if (MonoSingleton<ActivityOnlineCtl>.Instance.mEggTime == 0)
            {
                
            }
        }
    }

}
