/*
 * Runs the results panel shown after a run. When shown, it takes the final counts from the game
 * panel and the shared player data and counts the score up with star and best-score cues. It then
 * chains coroutines that add task coins and diamonds and an optional role bonus, and finally
 * credits the rewards and saves. Control runs OnShow → NormalNumCount → ScoreCount → score tween →
 * ScoreEvent → FinishUIEvent → DealyEnd → End; a Fail run before the guide is finished jumps
 * straight from ScoreCount to FinishUIEvent. The on-screen texts double as state: later steps
 * parse mCoin, mDiamond and mDistance, so each count must finish writing before the next step
 * reads it. pd must be set in OnShow before anything uses it, and OnHide stops pending coroutines
 * and clears the run's item drops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ambition;
using UGUI;

/// <summary>
/// 胜利界面
/// </summary>
public class RCVictoryPanel:UIBoxBase
{
    #region 动画帧数
    /// <summary>
    /// Used both as the wait before the task-coin image appears and as the length of the coin
    /// count-ups.
    /// </summary>
    private const float mCommonTime = 1f;
    private const float mTaskPlusTime = 1f;
    private const float mMoodPlusTime = 1f;
    /// <summary>
    /// Score count-up length for Pass runs; every other victory type counts over 2 seconds (see
    /// ScoreCount).
    /// </summary>
    private const float mScoreTime = 4f;
    private const float mDealyTaskImgTime = 1f;
    private const float mDealyTaskCountTime = 1f;
    private const float mDealyMoodImgTime = 0.1f;
    private const float mDealyMoodCountTime = 1f;
    #endregion

    private const string VICPANEL = "Image/RCat/RCVictoryPanel/{0}";

    #region 界面控件
    private UIImage Top;
    private UIImage ImgBG;
    private UIImage DGoldCoinsBg;
    private UIImage BtnRestartBg;
    private UIImage PropList;

    private GameObject mBtn;
    private UICoinDiamond UICoinDiamond;
    private UIImage mImgBtnLevel;
    /// <summary>
    /// 金币统计发奖
    /// </summary>
    public int coinNum;

    /// <summary>
    /// 重新开始
    /// </summary>
    private UIButton mBtnRestart;

    /// <summary>
    /// 主菜单
    /// </summary>
    private UIButton mBtnMain;

    /// <summary>
    /// 关卡选择
    /// </summary>
    private UIButton mBtnLevel;

    /// <summary>
    /// 金币翻倍
    /// </summary>
    private UIButton DoubleGoldCoins;

    /// <summary>
    /// 金币翻倍的倍数
    /// </summary>
    public UIText DoubleGoldCoinsNum;

    /// <summary>
    /// 金币翻倍按钮
    /// </summary>
    public UIGrayImage DoubleGoldCoinsBg;

    /// <summary>
    /// 金币翻倍道具背景
    /// </summary>
    public UIGrayImage DoubleGoldCoinsProp;

    /// <summary>
    /// 金币翻倍名字背景
    /// </summary>
    public UIGrayImage DoubleGoldCoinsName;

    /// <summary>
    /// 是否点击过
    /// </summary>
    public int UseNum;

    /// <summary>
    /// 本局所跑距离
    /// </summary>
    private UIText mDistance;
    
    /// <summary>
    /// 金币
    /// </summary>
    public UIText mCoin;

    /// <summary>
    /// 钻石
    /// </summary>
    private UIText mDiamond;

    /// <summary>
    /// 角色加成
    /// </summary>
    private UIText mStatueBuf;

    /// <summary>
    /// 任务相应图片
    /// </summary>
    private UIImage mTaskImg;

    /// <summary>
    /// 心情提启
    /// </summary>
    private UIImage mMoodTip;
    /// <summary>
    /// 渲染图片
    /// </summary>
    private UIRawImage mRawImg;

    /// <summary>
    /// 渲染站位点
    /// </summary>
    private RenderIdleUnit mIdleUnit;
    /// <summary>
    /// Applied as local Euler angles, so the pet model is turned 180 degrees about Y; petScale then
    /// enlarges it five times in X and Y.
    /// </summary>
    private Vector3 petPOS = new Vector3(0,180,0);
    private Vector3 petScale = new Vector3(5,5,1);
    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 游戏界面
    /// </summary>
    private RCGamePanel mGamePanel;

    /// <summary>
    /// 点击GuidePanel
    /// </summary>
    private RCGuidePanel mGuidePanel;

    private SLGBase mSLGBase;

    /// <summary>
    /// 获取胜利类型
    /// </summary>
    private EVictoryType mEVictoryType;   
    
    /// <summary>
    /// 试玩界面
    /// </summary>
    private RCUITrialInfo mUITrialInfo;

    #region 评分
    // 最终得分节点
    private GameObject mObjScore;
    // 得分
    private UIText mTxtScore;
    // 得分倍数
    private UIText mTxtScoreBuf;
    // 统计前总得分
    private int mCulScore;
    // 得分动效
    private UITweenScale mUIScaleScore;
    // 得分动效对象
    private GameObject mObjScoreEft;
    // 星星节点
    private GameObject mObjStarsParent;
    // 所有星星图片
    private List<UIImage> mListImgStars = new List<UIImage>();
    // 历史得分
    private UIText mTxtBestScore;
    // 历史最高分新标签
    private UIImage mImgEndlessTag;
    // 星级数量对应的动作
    private Dictionary<int, Action<bool>> mDicStar = new Dictionary<int, Action<bool>>();

    /// <summary>
    /// Parent of the named effect objects; ResetUIInfo deactivates every child here, and the effect
    /// helpers at the end look children up by name under it.
    /// </summary>
    private Transform mTransEffect;

    #endregion

    /// <summary>
    /// Read once when the panel object is constructed, not again on each show.
    /// </summary>
    private readonly int VERSIONTYPE = SingletonNoMono<SystemCaller>.Instance.VersionType_Function();

    #region 物品掉落
    /// <summary>
    /// Template that initGameProp clones its item slots from; it stays hidden itself after
    /// OnCreate.
    /// </summary>
    private GameObject GameProp;//显示几个框

    /// <summary>
    /// Slots created by initGameProp for the current drops; OnShow hides every slot in this list so
    /// that slots from an earlier show do not linger.
    /// </summary>
    private List<GamePropItem> GamePropList=new List<GamePropItem>();

    private UIText TipText;
    #endregion
    #endregion

    /// <summary>
    /// Resolves every child control by hierarchy path once and binds the restart, double, main and
    /// level buttons to OnButtonClick; a path that no longer matches the prefab makes the lookup
    /// fail here.
    /// </summary>
    protected override void OnCreate ()
    {
        Top = GetElement<UIImage>("Top");

        ImgBG = GetElement<UIImage>("Content/ImgBG");

        DGoldCoinsBg = this.GetElement<UIImage>("DoubleGoldCoins");

        BtnRestartBg = this.GetElement<UIImage>("BtnRestart");

        DoubleGoldCoinsBg = GetElement<UIGrayImage>("DoubleGoldCoins/DoubleGoldCoins");
        DoubleGoldCoinsProp = GetElement<UIGrayImage>("DoubleGoldCoins/DoubleGoldCoins/Prop");
        DoubleGoldCoinsName = GetElement<UIGrayImage>("DoubleGoldCoins/DoubleGoldCoins/Image");

        mImgBtnLevel = this.GetElement<UIImage>("Content/Btns/BtnLevel/Image");

        this.UICoinDiamond = this.GetElement<UICoinDiamond>("Top/UICoinDiamond");

        mBtnRestart = GetElement<UIButton>("BtnRestart/BtnRestart");
        mBtnRestart.OnBindEventClick(OnButtonClick);

        DoubleGoldCoins = GetElement<UIButton>("DoubleGoldCoins/DoubleGoldCoins");
        DoubleGoldCoins.OnBindEventClick(OnButtonClick);
        DoubleGoldCoinsNum = GetElement<UIText>("DoubleGoldCoins/DoubleGoldCoins/Text");

        mBtnMain  = GetElement<UIButton>("Top/BtnMain");
        mBtnMain.OnBindEventClick(OnButtonClick);

        mBtnLevel = GetElement<UIButton>("Content/Btns/BtnLevel");
        mBtnLevel.OnBindEventClick(OnButtonClick);

        mDistance = GetElement<UIText>("Content/Board/Grid/Distance/Text");
        mCoin     = GetElement<UIText>("Content/Board/Grid/Share/Coin/Text");
        mDiamond  = GetElement<UIText>("Content/Board/Grid/Share/Diamond/Text");

        mStatueBuf = GetElement<UIText>("MoodTip/StatueBuffer/Text");

        mTaskImg  = GetElement<UIImage>("TaskImg");
        mRawImg = this.GetElement<UIRawImage>("Content/ImgBG/PetRawImg");
        
        mMoodTip = GetElement<UIImage>("MoodTip");

        mUITrialInfo = this.GetElement<RCUITrialInfo>("UITrialInfo");
        mUITrialInfo.OnTrialConfirm = OnTrialConfirm;
        
        #region 评分
        mObjScore = transform.FindChild("Content/ImgBG/Score").gameObject;
        mTxtScore = GetElement<UIText>("Content/ImgBG/Score/Text");
        mTxtScoreBuf = GetElement<UIText>("Content/ImgBG/Score/Buffer");
        mUIScaleScore = mTxtScore.GetComponent<UITweenScale>();
        mObjScoreEft = mTxtScore.transform.GetChild(0).gameObject;

        mObjStarsParent = transform.FindChild("Content/Stars").gameObject;
        // One star per child of Stars, each found at "Content/Stars/1/Image",
        // "Content/Stars/2/Image" and so on, so list index i holds star number i+1 (CulculateStar
        // shows star n at index n-1).
        for (int i = 0, c = mObjStarsParent.transform.childCount; i < c; i++)
        {
            UIImage img = GetElement<UIImage>("Content/Stars/" + (i + 1) + "/Image");
            mListImgStars.Add(img);
        }
        mTxtBestScore = GetElement<UIText>("Content/Board/Grid/BestScore/TxtBestScore");
        mImgEndlessTag = GetElement<UIImage>("Content/ImgBG/ImgEndlessTag");
        mTransEffect = transform.FindChild("Effect");
        #endregion

        this.PropList = GetElement<UIImage>("PropMask/propList");
        // Hidden so the template itself never appears among the drop slots.
        GameProp = transform.FindChild("PropMask/propList/Image").gameObject;
        GameProp.SetActive(false);

        this.TipText = GetElement<UIText>("TipText");
        this.TipText.Hide();

        mBtn = transform.FindChild("Content/Btns").gameObject;
    }

    /// <summary>
    /// Puts the current pet into the panel's render texture and plays its victory animation.
    /// </summary>
    private void DisPlayRenderIdle()
    {
        int petId;
        if (pd.PetNum.Count > 0)
        {
            // PetNum entries are split on '|' and the second field is the pet id; the entry is
            // chosen by CurPetid, which is 1-based. When the list is empty, pet id 1 is used.
            petId = int.Parse(pd.PetNum[pd.CurPetid - 1].Split('|')[1]);
        }
        else { 
            petId =1;
        }
       // Created lazily and released and nulled in OnHide, so each show builds a fresh unit.
       if (mIdleUnit == null)
       {
           mIdleUnit = new RenderIdleUnit(mRawImg);
       }
       mIdleUnit.ClearIdles(-0.5f);
       mIdleUnit.pRenderTexObj.pCameraOrthographicSize = 3.45f;
        // The model comes from PetData's ModeName for the chosen id; the returned Animator is
        // triggered only after the transform is rotated, scaled and its second child enabled.
        Animator anim = mIdleUnit.AddPetIdle(ConfigDataT<PetData>.dataMap[petId].ModeName, new Vector3(0f, -2.3f, 0));
       mIdleUnit.pIdleTrans.localEulerAngles = this.petPOS;
       mIdleUnit.pIdleTrans.localScale = this.petScale;
       mIdleUnit.pIdleTrans.GetChild(1).gameObject.SetActive(true);
        
        anim.SetTrigger("VictoryTrigger");
    }

    /// <summary>
    /// Must be called before the panel is shown, since OnShow, ScoreCount, CulculateStar and
    /// DisplayBtn all branch on this type.
    /// </summary>
    public void SetPanelType(EVictoryType type)
    {
        mEVictoryType = type;
    }

    /// <summary>
    /// Returns each counter, star, tag and effect to its start state, because the same panel is
    /// reused across runs; it reads pd and the selected tool's score to build the multiplier text,
    /// e.g. pBufferScore 1 plus tool score 2 shows "X3".
    /// </summary>
    private void ResetUIInfo()
    {
        mTaskImg.Hide();
        mMoodTip.Hide();

        mTxtScore.SetText("0");
        mDiamond.SetText("0");
        mDistance.SetText("0");
        mCoin.SetText("0");
        mObjScore.SetActive(false);
        mCulScore = 0;
        this.mTxtScore.SetText("0");
        this.mTxtScoreBuf.SetText("X" + (pd.pBufferScore+ConfigDataT<RCToolData>.dataMap[SEHGameData.Instance.Toolid].Score));
        ResetOrPlayScoreEft(false);
        mDicStar.Clear();
        foreach (UIImage img in mListImgStars) { img.Hide(); }
        this.mTxtBestScore.transform.parent.gameObject.SetActive(false);
        mImgEndlessTag.Hide();

        for (int i = 0, cnt = mTransEffect.childCount; i < cnt; ++i)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }

        //GuidePanel特别判定
        SingletonNoMono<RCGuideManager>.Instance.pIsInVerticalGuide = false;
        // Both guide flags are cleared so a guide state left over from the game does not hold
        // input on this panel.
        SingletonNoMono<RCGuideManager>.Instance.pIsForbiddenAction = false;
    }

    /// <summary>
    /// With isPlay true, restarts the score scale tween from the beginning; with false, disables
    /// it. Both paths hide the score effect object.
    /// </summary>
    private void ResetOrPlayScoreEft(bool isPlay = true)
    {
        if (isPlay)
        {
            this.mUIScaleScore.enabled = true;
            this.mUIScaleScore.ResetToBeginning();
            this.mObjScoreEft.SetActive(false);
        }
        else 
        {
            this.mUIScaleScore.enabled = false;
            this.mObjScoreEft.SetActive(false);
        }
    }

    /// <summary>
    /// The order of the steps matters. pd is set first, the render and reset come before
    /// NormalNumCount, and NormalNumCount fills the distance and coin texts that the best-distance
    /// and best-score updates further down read.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        SingletonNoMono<SystemCaller>.Instance.DisplayBannerNotify("5");

        pd = RCPlayerData.Instance;

        //关卡已完成
        if (mEVictoryType == EVictoryType.Pass) {
            // MapId is 1-based, so map 1 writes challengeNumList[0].
            pd.challengeNumList[pd.MapId - 1] = 2;
            Debug.Log(pd.challengeNumList[pd.MapId-1]);
        }

        DoubleGoldCoins.Hide();
        UseNum=0;

        // Set for the duration of the panel and cleared again in OnHide.
        pd.pIsVictoryflag = true;//监测是否通关

        SingletonNoMono<SystemCaller>.Instance.FinishLevel(pd.pCurSelectLevel.ToString());
        
        DisPlayRenderIdle();

        //展示UI界面
        ResetUIInfo();

        //关闭试玩界面
        if (mUITrialInfo != null)
            mUITrialInfo.Hide();

        // Starts the score count-up, which continues after OnShow returns; NormalNumCount must run
        // after ResetUIInfo zeroes the texts and before the distance text is parsed for
        // pBestDistance.
        NormalNumCount();
        this.Achievement();

        this.LoadShow();

        pd.isShowMod = true;
        // Runs after CulculateStar, so in a Pass run the pLevelAward it writes replaces the star
        // count stored there.
        DisplayBtn();

        pd.pEndless++;

        // Only after the guide is finished, passes a one-entry list to GiftClickList.
        if (pd.pIsFinishGuide)
        {
            List<int> listTemp = new List<int>();
            listTemp.Add(212);
            UIManager.Instance.GiftClickList(listTemp, null, 0);
        }

        // Doubling cost label, using the same integer formula as the click handler: 120 coins
        // gives 120/54 = 2, plus 1, so "3".
        DoubleGoldCoinsNum.SetText((mGamePanel.pCoinCount / 54 + 1).ToString());

        //历史数据统计
        pd.pBestDistance = Math.Max(pd.pBestDistance, int.Parse(mDistance.GetText()));
        // When ScoreCount skipped counting, mCulScore is still 0 from ResetUIInfo, so no map score
        // is raised.
        if (mEVictoryType == EVictoryType.Pass && pd.MapMaxScore[pd.MapId - 1] < mCulScore) { pd.MapMaxScore[pd.MapId - 1] = mCulScore; }
        if (mCulScore >= pd.pBestScore)
        {
            pd.pBestScore = mCulScore;
            if (mEVictoryType == EVictoryType.Endless)
            {
                mImgEndlessTag.Show();
                SEHAudioManager.Instance.PlayAudio("win", false, true, AudioType.Sound);
            }
            else if (mEVictoryType == EVictoryType.Pass)
            {
                pd.challengeNumList[pd.MapId - 1] = 2;
            }
        }
        else if (mEVictoryType == EVictoryType.Endless)
        {
            mTxtBestScore.SetText(pd.pBestScore.ToString());
            mTxtBestScore.transform.parent.gameObject.SetActive(true);
        }

        // Restores the normal look and outline of the double button that a doubling click greys
        // out and blackens.
        DoubleGoldCoinsBg.SetToColor();
        DoubleGoldCoinsName.SetToColor();
        DoubleGoldCoinsProp.SetToColor();
        DoubleGoldCoinsNum.GetComponent<Outline>().effectColor = new Color32(0x85, 0xC1, 0x7F, 0xFF);
        if (pd.pIsFinishGuide)
        {
            DoubleGoldCoins.Show();
        }
        else
        { 
            DoubleGoldCoins.Hide();
        }
        // Each entrance tween is rewound and re-enabled so it replays on every show.
        Top.GetComponent<UITweenerBase>().ResetToBeginning();
        Top.GetComponent<UITweenerBase>().enabled = true;

        ImgBG.GetComponent<UITweenerBase>().ResetToBeginning();
        ImgBG.GetComponent<UITweenerBase>().enabled = true;

        BtnRestartBg.GetComponent<UITweenerBase>().ResetToBeginning();
        BtnRestartBg.GetComponent<UITweenerBase>().enabled = true;
        // While the guide is unfinished, the guide panel is hidden and shown again and given its
        // victory step, and the navigation buttons are hidden.
        if (!pd.pIsFinishGuide)
        {
            //引导-胜利界面

            RCGuidePanel myguide = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>(null, null);
            if (myguide != null) { myguide.Hide(); myguide.Show(); }
            myguide.Vic();
            mBtn.SetActive(false);
            mBtnMain.Hide();
            mBtnRestart.Hide();
        }else
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("Victory", "0", "0");
            mRawImg.Show();
            mBtn.SetActive(true);
            mBtnRestart.Show();
        }

        // Hides slots created by the previous End; new ones are shown when End runs again.
        for (int i = 0; i < GamePropList.Count; i++)
        {
            GamePropList[i].Hide();
        }

        // Reset to 1 on every show.
        pd.RebornNum=1;
    }

    /// <summary>
    /// Releases and reloads characters and scene sections and preloads the UI again, so the next
    /// run's resources are prepared while this panel is up.
    /// </summary>
    private void LoadShow()
    {
        SEHCharacterManager.Instance.Release();

        SceneSectionManager.Instance.Reload();
        SEHCharacterManager.Instance.AdvanceResLoad();

        SingletonNoMono<RCUILogic>.Instance.PreLoadUIAgain();
    }

    /// <summary>
    /// Keeps the game panel in mGamePanel, which later steps read for the task rewards and the
    /// doubling cost, then hides it and copies its distance and coin counts.
    /// </summary>
    private void NormalNumCount(){
        mGamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCGamePanel>();
        if (mGamePanel != null) mGamePanel.Hide();
        mDistance.SetText(mGamePanel.pDistanceCount.ToString());
        mCoin.SetText(mGamePanel.pCoinCount.ToString());
        // coinNum starts as the raw run coins; DealyCount1 and DealyEnd replace it with the later
        // displayed totals.
        coinNum = mGamePanel.pCoinCount;
        mDiamond.SetText("0");
        ScoreCount();
    }

    /// <summary>
    /// Copies the run score into mCulScore; in a Pass run it also works out the stars, registers a
    /// star cue per reached threshold and updates unlock progress.
    /// </summary>
    private void CulculateStar()
    {
        this.mCulScore = mGamePanel.pScoreCount;
        //关卡关数据记录
        if (mEVictoryType == EVictoryType.Pass)
        {
            int starCount = 0;       
            Dictionary<int, int> dic;
            pd.pLevelAward = 0;
            // The level's pScore map goes from star count to minimum score; a level without an
            // RCLevelData entry falls back to level 1's map.
            if (ConfigDataT<RCLevelData>.dataMap.ContainsKey(pd.pCurSelectLevel)) { dic = ConfigDataT<RCLevelData>.dataMap[pd.pCurSelectLevel].pScore; }else { dic = ConfigDataT<RCLevelData>.dataMap[1].pScore; }
                  
            // Every entry whose threshold is reached counts. With 1→100, 2→200, 3→300 and a score
            // of 250, entries 1 and 2 pass; starCount ends at the key of the last passing entry
            // visited (2 in that order), and cues keyed 100 and 200 will show star images 0 and 1.
            // pStarList keeps the best count ever reached for the level.
            foreach(KeyValuePair<int, int> kvp in dic)
            {
                if (mCulScore >= kvp.Value)
                {
                    starCount = kvp.Key;
                    pd.pStarList[pd.pCurSelectLevel - 1] = Math.Max(pd.pStarList[pd.pCurSelectLevel - 1], starCount);
                    pd.pLevelAward = starCount;
                    // StarNum is bumped only when the level is the one right after pGameCount;
                    // MainStarNum then recomputes StarNum from pStarList.
                    if (pd.pCurSelectLevel - pd.pGameCount == 1) { pd.StarNum += starCount; }
                    //星星动效播放
                    int tempStar = starCount;
                    // starCount is shared by every iteration, so the cue captures copies of the
                    // star and its threshold.
                    int tempValue = kvp.Value;
                    Action<bool> act = (flag) => {
                        mListImgStars[tempStar - 1].Show();
                        SEHAudioManager.Instance.PlayAudio("Star", false, true, AudioType.Sound);
                        ResetOrPlayScoreEft();
                    };
                    // Keyed by threshold: two star levels with the same threshold would make Add
                    // throw.
                    this.mDicStar.Add(tempValue, act);
                }
            }
            MainStarNum();
            int tempIndex = 0;
            int tempAward = 0;
            // tempAward is the star count stored earlier for this level; only the increase is
            // added to pLevelStars and LevelStar and written as "level|gain", e.g. "3|1" when a
            // 2-star level is replayed for 3.
            pd.GetLevelUnLock(pd.pCurSelectLevel, out tempAward, out tempIndex);

            pd.SetLevelUnLock(pd.pCurSelectLevel, starCount, tempIndex);
            
            if (starCount > tempAward)
            {
                int s = starCount - tempAward;
                pd.pLevelStars += s;
                pd.LevelStar[pd.pCurSelectLevel] += s;
                pd.pStrNewLevelStars = pd.pCurSelectLevel.ToString()+"|"+ s;
            }

            // Progression gate: levels 4, 9, 14 and 19 call setLevel only when StarNum exceeds the
            // level's PassstarNum; 5, 10, 15 and 20 only once LevelStar for that level is
            // positive; every other level always does.
            if (pd.pCurSelectLevel == 4 || pd.pCurSelectLevel == 9 || pd.pCurSelectLevel == 14 || pd.pCurSelectLevel == 19)
            {
                if (ConfigDataT<RCLevelData>.dataMap[pd.pCurSelectLevel].PassstarNum < pd.StarNum)
                {
                    setLevel(starCount, pd.pLevelAward);
                }
            }
            else if (pd.pCurSelectLevel != 5 && pd.pCurSelectLevel != 10 && pd.pCurSelectLevel != 15 && pd.pCurSelectLevel != 20) { setLevel(starCount, pd.pLevelAward); }
            else if (pd.pCurSelectLevel == 5 || pd.pCurSelectLevel == 10 || pd.pCurSelectLevel == 15 || pd.pCurSelectLevel == 20)
            {

                if (pd.LevelStar[pd.pCurSelectLevel]>0)
                {
                    setLevel(starCount, pd.pLevelAward);
                }
            }
        }
    }
    /// <summary>
    /// 计算星级
    /// </summary>
    private void MainStarNum() {
        // Recomputes the total star count from scratch as the sum of the first 20 pStarList
        // entries, so pStarList needs at least 20 entries.
        pd.StarNum = 0;
        for (int i=0;i<20;i++) {

            pd.StarNum +=pd.pStarList[i];
        }
        Debug.Log(pd.StarNum);
    }
   /// <summary>
   /// 胜利界面开启   
   /// </summary>
   /// <param name="rank"></param>
    private void setLevel(int rank, int starNum)
    {
        // Records rank as the stars for the current level, adds any gain over the stored award to
        // the star totals, and unlocks the next level.
        int tempIndex = 0;
        int tempAward = 0;
        pd.GetLevelUnLock(pd.pCurSelectLevel, out tempAward, out tempIndex);
        //当前选择的关卡是否解锁，是否为第一次解锁
        pd.SetLevelUnLock(pd.pCurSelectLevel, rank, tempIndex);
        pd.newGetLevelUnLock(pd.pCurSelectLevel);
        if (rank > tempAward)
        {
            int s = rank - tempAward;
            pd.pLevelStars += s;
            pd.LevelStar[pd.pCurSelectLevel] += s;
            pd.pStrNewLevelStars = pd.pCurSelectLevel.ToString() + "|" + s;          
        }
        // The next level is unlocked with zero stars only when starNum is above 0 and the current
        // level is below 20; pGameCount only ever rises to the current level.
        if (pd.pCurSelectLevel < 20&&starNum>0)
        {
            pd.SetLevelUnLock(pd.pCurSelectLevel + 1, 0, 0);
            pd.GetLevelUnLock(pd.pCurSelectLevel + 1, out tempAward, out tempIndex);
        }
        if (RCPlayerData.Instance.pGameCount <= pd.pCurSelectLevel) { RCPlayerData.Instance.pGameCount = pd.pCurSelectLevel; }
    }   
    private void ScoreCount()
    {    
        // A Fail run skips the count unless the guide is finished; then the score node stays
        // hidden, mCulScore stays 0 and the flow goes straight to the task rewards.
        if (mEVictoryType != EVictoryType.Fail ||pd.pIsFinishGuide)
        {
            // A looping "grade" sound at raised pitch plays during the count; ScoreEvent, DealyEnd
            // and End stop it.
            SEHAudioManager.Instance.PlayAudio("grade", true, false, AudioType.Sound);
            SEHAudioManager.Instance.SetAudioPitch("grade", 2.5f);
            //Round First
            this.mObjScore.SetActive(true);
            CulculateStar();
            // Counts the score text up to mCulScore, taking mScoreTime (4 s) in Pass runs and 2 s
            // otherwise; the score is cast to uint for the counter.
            var tween = UITweenNumberCounter.Begin(mTxtScore.gameObject, mEVictoryType == EVictoryType.Pass ? mScoreTime : 2, (uint)this.mCulScore);
            if (this.mDicStar.Count > 0)
            {
                tween.SetIntervalAction(this.mDicStar);
            }
            // An Endless run that beats the stored best registers an extra cue keyed at the old
            // best, which restarts the score scale tween.
            if (mCulScore > pd.pBestScore&&mEVictoryType == EVictoryType.Endless)
            {
                Dictionary<int, Action<bool>> dicTemp = new Dictionary<int, Action<bool>>();
                dicTemp.Add(pd.pBestScore, (flag) => { 
                    this.mUIScaleScore.enabled = true;
                    this.mUIScaleScore.ResetToBeginning();
                });
                tween.SetIntervalAction(dicTemp);
            }
            tween.AddOnFinished(this.ScoreEvent);

        }
        else
        {
            FinishUIEvent();
        }
    }
    /// <summary>
    /// Runs when the score count finishes; it clears the counter's finished handlers, stops the
    /// sound, refreshes the best-score display and moves on to the task rewards.
    /// </summary>
    private void ScoreEvent(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();

        SEHAudioManager.Instance.StopAudio("grade");
        
        //Round Second
        if (mCulScore >= pd.pBestScore)
        {
            // pBestScore was already raised in OnShow, so a new best is equal here and still takes
            // this branch.
            pd.pBestScore = mCulScore;
            if (mEVictoryType == EVictoryType.Endless)
            {
                mImgEndlessTag.Show();
                mTxtBestScore.SetText(pd.pBestScore.ToString());
                mTxtBestScore.transform.parent.gameObject.SetActive(true);
                SEHAudioManager.Instance.PlayAudio("win", false, true, AudioType.Sound);
            }
        }
        else if (mEVictoryType == EVictoryType.Endless)
        {
            mTxtBestScore.SetText(pd.pBestScore.ToString());
            this.mTxtBestScore.transform.parent.gameObject.SetActive(true);
        }

        FinishUIEvent();
    }

    /// <summary>
    /// Starts the diamond and coin task coroutines side by side. DealyEnd then waits 3.2 s when
    /// either started, longer than the 3 s DealyCount1 needs (a 1 s wait, another 1 s wait and a 1
    /// s count), so the counts have had time to finish before their texts are read.
    /// </summary>
    private void FinishUIEvent()
    {
        if (int.Parse(mDistance.GetText()) > pd.pBestDistance)
        {
        }

        bool isPlay = false;
        //任务1
        if (mGamePanel.pTaskDiamond > 0)
        {
            StartCoroutine(DealyCount2());
            isPlay = true;
        }
        //任务2
        if (mGamePanel.pTaskCoin > 0)
        {
            StartCoroutine(DealyCount1());
            isPlay = true;
        }

        if (isPlay)
            StartCoroutine(DealyEnd(3.2f));
        else
            StartCoroutine(DealyEnd(0.0f));
    }

    /// <summary>
    /// Coin task: after the two waits, adds pTaskCoin to the displayed coins (e.g. 120 + 30 = 150),
    /// stores that in coinNum and counts mCoin up to it over 1 s.
    /// </summary>
    private IEnumerator DealyCount1()
    {
        yield return new WaitForSeconds(mCommonTime);
        this.mTaskImg.Show();
        yield return new WaitForSeconds(mTaskPlusTime);
        int tempCoin = int.Parse(mCoin.GetText())+mGamePanel.pTaskCoin;
        coinNum = tempCoin;
        UITweenNumberCounter.Begin(mCoin.gameObject, mCommonTime, (uint)tempCoin);
    }

    /// <summary>
    /// Diamond task: counts the diamond text from its reset value up to pTaskDiamond over 0.9 s
    /// (mDealyTaskCountTime minus 0.1).
    /// </summary>
    private IEnumerator DealyCount2()
    {
        yield return new WaitForSeconds(mDealyTaskImgTime);
        this.mTaskImg.Show();
        yield return new WaitForSeconds(mTaskPlusTime);
        UITweenNumberCounter.Begin(mDiamond.gameObject, mDealyTaskCountTime - 0.1f, (uint)mGamePanel.pTaskDiamond);
    }

    /// <summary>
    /// After the delay, a role whose bufferType is 1 shows its bonus and runs a coin count whose
    /// finish calls End through RoleBufferEvent; any other role calls End at once.
    /// </summary>
    private IEnumerator DealyEnd(float time)
    {
        SEHAudioManager.Instance.StopAudio("grade");
        yield return new WaitForSeconds(time);
        if (ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].bufferType == 1)
        {
            // rankBuffer is indexed by the role's current level and shown as a percentage, so 0.1
            // displays "+10%".
            float bufVal = ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].rankBuffer[pd.GetRoleLevel(pd.pInGameModelName)];
            mStatueBuf.SetText("+" + bufVal * 100f + "%");
            yield return new WaitForSeconds(0.5f);
            // Parses the coin text, stores it in coinNum and counts mCoin to that value, waiting
            // 0.5 s after the bonus label first.
            int tempCoin = Mathf.CeilToInt(int.Parse(mCoin.GetText()));

            coinNum=tempCoin;
            UITweenNumberCounter tempPlus = UITweenNumberCounter.Begin(mCoin.gameObject, mCommonTime, (uint)tempCoin);
            tempPlus.AddOnFinished(this.RoleBufferEvent);
            SEHAudioManager.Instance.PlayAudio("grade",true,false,AudioType.Sound);
            SEHAudioManager.Instance.SetAudioPitch("grade",2.5f);
        }
        else
        {
            End();
        }
    }
    //经验角色加成
    private void RoleBufferEvent(UITweenerBase ui)
    {
        // Handlers are cleared before End so this count's finish leads to End just once.
        ui.RemoveAllOnFinished();
        End();
    }
    /// <summary>
    /// Final step. It shows the double button once the guide is done, credits the diamonds and item
    /// drops, shows a tip when nothing dropped, and saves.
    /// </summary>
    private void End()
    {
        if (pd.pIsFinishGuide)
        {
            DoubleGoldCoins.Show();
        }
        else
        {
            DoubleGoldCoins.Hide();
        }
        DGoldCoinsBg.GetComponent<UITweenerBase>().ResetToBeginning();
        DGoldCoinsBg.GetComponent<UITweenerBase>().enabled = true;
        SEHAudioManager.Instance.StopAudio("grade");
        // Credits the displayed diamond count as item 20005, which is why the diamond count must
        // have finished writing its text.
        pd.AddAll(20005,int.Parse(mDiamond.GetText()));

        initGameProp();

        CloseTrialRole();

        // Each drop entry is "id|count"; ids 20033, 20034 and 20035 are not credited here, and
        // every other entry is passed to AddAll. This must run before OnHide clears
        // pd.GamePropList.
        for (int i = 0; i < pd.GamePropList.Count; i++)
        {
            if (pd.GamePropList[i].Split('|')[0] != "20033" && pd.GamePropList[i].Split('|')[0] != "20034" && pd.GamePropList[i].Split('|')[0] != "20035")
            {
                pd.AddAll(int.Parse(pd.GamePropList[i].Split('|')[0]), int.Parse(pd.GamePropList[i].Split('|')[1]));
                
            }
       }

        if (pd.GamePropList.Count <= 0)
        {
            TipText.Show();
            // The tip key comes from RandomHelper.GetRandom(1,8) and is looked up in VicTipData.
            TipText.SetText(ConfigDataT<VicTipData>.dataMap[RandomHelper.GetRandom(1,8)].TipText);
        }
        else
        {
            TipText.Hide();
        }
        pd.Save();
    }

    /// <summary>
    /// Creates eight slots from the template on every call, shows and initialises the first
    /// pd.GamePropList.Count of them with their index, and replays the PropList tween when there
    /// are more than four drops.
    /// </summary>
    private void initGameProp()
    {
        GamePropItem teitemp = null;

        for (int i = 0; i < 8; i++)
        {
            teitemp = this.AddElement<GamePropItem>(GameProp, string.Format("gamePropItem{0}",i));
            
            if (i < pd.GamePropList.Count)
            {
                teitemp.Show();
                teitemp.initGameItem(i);
                GamePropList.Add(teitemp);
            }
            else
            {
                teitemp.Hide(); 
            }
        }

        if (pd.GamePropList.Count > 4)
        {
            this.PropList.GetComponent<UITweenerBase>().enabled=true;
            this.PropList.GetComponent<UITweenerBase>().ResetToBeginning();
        }      
    }

    private void DisplayOfficial()
    {
        // Takes bit 1 of the control value (the shift binds before the AND), e.g. 6 → 3 → 1; the
        // panel opens only when that bit is set and WeChatGift is 0.
        int accountControl = SingletonNoMono<SystemCaller>.Instance.OfficialAccount_Control() >> 1 & 0x0001;
        if (accountControl == 1 && RCPlayerData.Instance.WeChatGift==0)
        {
            XCOfficialPanel mOfficialPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<XCOfficialPanel>(null, null);
            if (mOfficialPanel != null) mOfficialPanel.Show();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        SEHGameData.Instance.ShowAdvertisemenPanel();
        // Stops pending count coroutines so the task, bonus and End steps never run after the
        // panel is hidden.
        StopAllCoroutines();

        if (mIdleUnit != null)
        {
            mIdleUnit.ReleaseSourse();
            mIdleUnit = null;
        }
        SEHGameData.Instance.IsClickMainPanelBtn = false;

        pd.pIsVictoryflag = false;
        // Clears the run's drops; End must already have credited them.
        pd.GamePropList.Clear();
    }

    /// <summary>
    /// Main, level and restart each credit coinNum as item 20004 and leave through CommonBack; only
    /// the level button credits after CommonBack rather than before.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        // 返回主菜单
        if (go == mBtnMain.gameObject)
        {
            pd.AddAll(20004, coinNum);
            CommonBack();
            // Endless runs go on to the challenge panel, shown after the main UI.
            if (mEVictoryType == EVictoryType.Endless)
            {
                RCChallengePanel mChallengePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCChallengePanel>(null, null);
                if (mChallengePanel != null) mChallengePanel.Show();
            }
        }
        // 关卡选择
        else if (go == mBtnLevel.gameObject)
        {
            Debug.Log("mBtnLevel"+coinNum);
            CommonBack();
            pd.AddAll(20004, coinNum);
            RCLevelPanel mLevelPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCLevelPanel>(null, null);
            if (mLevelPanel != null)
            {
                //开启模式数据，进入游戏数据保存重要节点
                mLevelPanel.Show();
                // Hands the level panel a callback that displays the role gift.
                mLevelPanel.SetAction((_) => { SingletonNoMono<RCUILogic>.Instance.DisplayRoleGift(); });
            }
        }
        // 重新开始 主菜单开始
        else if (go == mBtnRestart.gameObject)
        {
            pd.AddAll(20004, coinNum);
            CommonBack();
            RCMainPanel mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null, null);
            if (mMainPanel != null) {
                // Restart prepares the scene sections for the currently selected level and starts
                // the run through the main panel's start routine.
                SceneSectionManager.Instance.StartGamePre(RCPlayerData.Instance.pCurSelectLevel);
                mMainPanel.BtnStart_Func();
            }
            pd.isShowMod = false;

            pd.pEndless++;
        }
        //加倍
        else if (go == DoubleGoldCoins.gameObject)
        {
            // When V_AD_Function returns 0, doubling is paid for with item 20005; otherwise only
            // an ad notify is shown.
            if (SingletonNoMono<SystemCaller>.Instance.V_AD_Function() == 0)
            {
                // UseNum allows one doubling per show; OnShow resets it to 0.
                if (UseNum == 0)
                {
                    // Same cost formula as the label set in OnShow: 120 run coins needs 3.
                    if (pd.IsPropEnough(20005, mGamePanel.pCoinCount / 54 + 1))
                    {
                        // coinNum is the amount credited with id 20004 when leaving by the main,
                        // level or restart buttons. It is set in NormalNumCount, DealyCount1 and DealyEnd.
                        coinNum = coinNum + coinNum;
                        mCoin.SetText(coinNum.ToString());
                        DoubleGoldCoinsBg.SetToGray();
                        DoubleGoldCoinsName.SetToGray();
                        DoubleGoldCoinsProp.SetToGray();
                        DoubleGoldCoinsNum.GetComponent<Outline>().effectColor = new Color(0, 0, 0);
                        UseNum = 1;
                    }
                    else
                    {
                        Debug.Log("钻石不足");
                    }
                }
            }
            else
            {
                SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("8");
            }
        }
    }

    private void Update()
    {
        // Refreshes the header coin and diamond display from pd every frame.
        this.UICoinDiamond.UpdatePlayerInfo(this.pd);
    }

    /// <summary>
    /// 公共返回方法
    /// </summary>
    public void CommonBack()
    {
        // Hide runs OnHide, which stops the coroutines and clears the drops, before the main UI is
        // displayed.
        Hide();
        SingletonNoMono<RCUILogic>.Instance.DisplayUI();
    }

    /// <summary>
    /// 根据胜利类型显示处理按钮
    /// </summary>
    private void DisplayBtn()
    {
        // Pass leaves the restart button as OnShow set it.
        switch (this.mEVictoryType)
        {
            //无尽模式通关
            case EVictoryType.Endless:
                mBtnMain.Show();
                mBtnLevel.Hide();
                mBtnRestart.Show();
                break;

            case EVictoryType.Fail:
                // Inside the Fail case the type test always holds, so the choice rests only on
                // pIsFirstEndless.
                if (mEVictoryType != EVictoryType.Endless && pd.pIsFirstEndless)
                {
                    //无尽模式未生命值耗尽
                    mBtnMain.Hide();
                    mBtnLevel.Show();
                    mBtnRestart.Show();
                }
                else
                {
                    mBtnMain.Show();
                    mBtnLevel.Hide();
                    mBtnRestart.Show();
                }
                break;
            //关卡模式通关
            case EVictoryType.Pass:
                mBtnLevel.Hide();
                mBtnMain.Show();
                // Replaces the star count CulculateStar stored in pLevelAward with the next level
                // number.
                pd.pLevelAward = pd.pCurSelectLevel + 1;
                break;
        }
    }
    
    private void Achievement()
    {
        // Passes true to the shared achievement check.
        SingletonNoMono<RCUILogic>.Instance.Achievement(true);
    }

    #region 角色试玩相关

    /// <summary>
    /// 关闭角色试玩
    /// </summary>
    private void CloseTrialRole()
    {
        // pLastGameModelName 0 means no trial role is active; otherwise the trial info is shown
        // and the player's role restored.
        if (pd.pLastGameModelName == 0) { return; }

        //若为新人引导过来的体验模式则提示恢复功能
        DisplayTrialInfo();
    }

    /// <summary>
    /// Gives the player back their own role after a trial. It rewrites the level's unlock entry
    /// with its stored award and index 1, resets the trial role to level 1, swaps pInGameModelName
    /// back and clears pLastGameModelName so this runs only once, then saves.
    /// </summary>
    private void ResetGameRole()
    {
        if (pd.pLastGameModelName == 0) { return; }
        int tempIndex = 0;
        int tempAward = 0;
        pd.GetLevelUnLock(pd.pCurSelectLevel, out tempAward, out tempIndex);
        pd.SetLevelUnLock(pd.pCurSelectLevel, tempAward, 1);

        //摄技重置
        pd.SetRoleLevel(pd.pInGameModelName, 1);

        pd.pInGameModelName = pd.pLastGameModelName;
        pd.pLastGameModelName = 0;
        pd.Save();
    }

    private void DisplayTrialInfo()
    {
        if (mUITrialInfo != null)
        {
            // Reads the trial role from pInGameModelName before ResetGameRole replaces it, so this
            // order must stay.
            mUITrialInfo.SetTrialRole(pd.pInGameModelName, true);
            mUITrialInfo.Show();
        }

        ResetGameRole();
    }

    /// <summary>
    /// Confirming the trial leaves this panel and opens the main panel at the chosen role.
    /// </summary>
    private void OnTrialConfirm(int id)
    {
        CommonBack();
        RCMainPanel mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null, null);
        if (mMainPanel != null)
        {
            mMainPanel.JumpToTrialRole(id);
        }
    }
    #endregion
    #region 特效区域

    public void PlayEffect(string name)
    {
        switch (name)
        {
            //无尽界面上升动效 延迟1s
            case "EUI_VicP_01":
            case "EUI_VicP_02":
                break;
        }
    }

    private void CommonPlayEffect(string name, ref GameObject go)
    {
        // Switches the named effect off and on so it starts again from the beginning, and hands
        // the object back through go.
        go = mTransEffect.FindChild(name).gameObject;
        if (go != null)
        {
            go.SetActive(false);
            go.SetActive(true);
        }
    }

    public void HideEffect(string name, float hideTime)
    {
        // The delay runs in a coroutine, so OnHide's StopAllCoroutines cancels a pending hide.
        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
        switch (name)
        {
        }
    }

    private void CommonHideEffect(string name)
    {
        // Deactivates the named child of the effect parent.
        GameObject go = mTransEffect.FindChild(name).gameObject;
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    #endregion
}
