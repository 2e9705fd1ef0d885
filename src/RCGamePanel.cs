/*
 * Runs the in-game HUD. Each frame it reads the player, the scene section manager and the shared
 * game data, then refreshes distance, coins, score, hit points, prop and skill timers, and task
 * progress. TaskCalManager calls back into the panel, which updates the mission slider and award
 * items. OnCreate looks up the child widgets once. OnShow assigns pd, rebinds per-run state
 * through ResetDataInfo and registers with TaskCalManager; Update depends on both. Effects are
 * shown by name and hidden later by coroutines or Invoke, so StopAllCoroutines in OnHide and
 * OnTaskFinishPoint cancels any hide still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UGUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RCGamePanel : UIBoxBase, ITaskCalNoise
{
    /// <summary>
    /// The {0} slot takes the award name taken from before the first ':' of an award string
    /// (CommonPart), a prop type id (GetPropTip), or 20004 (OnTaskRestore).
    /// </summary>
    private const string AWARDPATH = "Image/RCat/RCGetPanel/{0}";
    /// <summary>
    /// The {0} slot takes task icon names, prop names, skill images, "Egg_n" names and the
    /// "TaskNone"/"AwardNone" placeholders.
    /// </summary>
    private const string GAMEPANEL = "Image/RCat/RCGamePanel/{0}";
    private UIImage EggCollect;
    public UIImage EggPic;
    private UIImage EggNum;
    /// <summary>
    /// Target local positions for EggPic. MoveToList picks entry pEggList.Count - 1, so while it
    /// runs the egg list must hold between one and four eggs.
    /// </summary>
    private List<Vector3> EggPos = new List<Vector3>
    {
        new Vector3(-326, -151, 0),
        new Vector3(-326, -259, 0),
        new Vector3(-326, -370, 0),
        new Vector3(-326, -470, 0)
    };
    private UIImage EggImg1;
    private UIImage EggImg2;
    private UIImage EggImg3;
    private UIImage EggImg4;
    /// <summary>
    /// Filled in OnCreate in the order Egg1 to Egg4, so index i matches slot i in EggCollectPanel.
    /// </summary>
    private List<UIImage> EggImgList = new List<UIImage>();
    private GameObject eggEffect;
    private UIText CollectText;
    /// <summary>
    /// Cleared by CollectInit and set by Update once CollectTimer drops to 1 or below, so the fade
    /// tweens restart only once per collect popup.
    /// </summary>
    private bool mCollectFadeStarted = false;
    public GameObject Collect;
    private UIImage CollectTitle;
    private UIImage GetProp;
    private UIImage GetPropImg;
    private UIText GetPropNum;
    private UIText RoleHpNum;
    /// <summary>
    /// Cached once when the field is initialised; every later read of Gd goes to this same
    /// instance.
    /// </summary>
    private SEHGameData Gd = SEHGameData.Instance;
    private UpgradeBase upBase;
    private UIImage advertisement;
    private UIButton mBtnPause;
    private UIButton mBtnSuperStart;
    private int PropId;
    private UIImage mMisIconImg;
    private UIImage mMisAward;
    private UIImage mMisTag;
    private GameObject mPropAward;
    private UIImage mCurUseProp;
    private UIImage mTimeLeftEffectImg;
    private UIImage mTimeLeftFillImg;
    private UIImage mTaskSliderFillImg;
    private Transform EffectUI;
    private Transform mTransLowerEft;
    private UIText mTagNum;
    private UIText mCoin;
    private Slider mMisSlider;
    private GameObject mTimeLeftSlider;
    private UIImage PetBuffer;
    private int mTaskCount;
    private float mChangeOffset = 0;
    /// <summary>
    /// Recomputed every frame from the player's z position plus pChangeDistanceOffset. It feeds
    /// both the distance task and the score.
    /// </summary>
    private float mDistanceCount = 0;
    /// <summary>
    /// Only grows. Update copies pPickCoin into it when pPickCoin is larger, and ResetDataInfo
    /// zeroes it.
    /// </summary>
    private int mCoinCount = 0;
    private int mTaskCoin = 0;
    private int mTaskDiamond = 0;
    /// <summary>
    /// Update advances the distance and paragliding trackers while they are non-null.
    /// OnTaskFinishPoint clears whichever tracker matches the finished task type id, so each
    /// tracker finishes once.
    /// </summary>
    private TaskCalData mDistanceCalData;
    private TaskCalData mParaglidingCalData;
    private TaskCalData mBigBollCalData;
    private TaskCalData mCannonCalData;

    //主界面奇遇任务的飞过距离
    private bool mIsDisOrCoinTask = false;

    //是否播放任务动画
    private bool mIsPlayedTaskAni = false;
    private UIImage CurProp;
    private UIText CurPropNum;
    private UIText CurPropText;
    private List<TaskPropItem> TaskPropList = new List<TaskPropItem>();
    private List<UIImageTextDot> mAwardList = new List<UIImageTextDot>();
    private SceneSectionManager mScetionManager;
    private UserCtl mCharaterLogic;
    private UserCtl mPlayerTrans;
    private RCPlayerData pd;
    private GameObject mTaskFinsihEffect;
    private GameObject mTaskProcessEffect;
    private GameObject mReduceTimeObj;
    private GameObject mTaskObj;
    private string mCurUsePropName;
    private UGUI.Tween3DRotation m3DRota;
    private UGUI.Tween3DScale m3DScale;
    private UGUI.UITweenRotation mUIRot;
    private RCGuidePanel mGuidePanel;
    private float mSpecialTimer;
    private bool mSpecialReduce;
    /// <summary>
    /// Pool of text objects that ReduceUIFinish returns after hiding them and restoring their
    /// alpha. OnShow creates a new stack and OnHide empties it.
    /// </summary>
    private Stack<GameObject> mReduceStack;
    private AIUIInfo mAIUIInfo;
    /// <summary>
    /// OnTaskHide stores the coin count here. OnTaskRestore then replaces it with the coins picked
    /// up between the two calls; for example 40 then 55 gives 15.
    /// </summary>
    private int mSpaceCoin;
    //历史最佳成绩
    private UIImage mImgBestDis;
    private UIText mTxtBestCount;
    /// <summary>
    /// Set once the score passes the best score, so the best-score badge is hidden only once per
    /// run.
    /// </summary>
    private bool mIsShowBest = false;
    /// <summary>
    /// Set by DealyShowBestScore after its intro, about 8 s after OnShow; until then Update does
    /// not show the remaining gap.
    /// </summary>
    private bool mIsDealyShowBest = false;

    //boss出现购买道具
    private UIButton mBtnBigSkill;
    private UIText mBtnBigSkillNum;

    //技能按钮以及冷却时间
    private UIButton mBtnSkill;
    private UIImage mImgSkill;
    private UIImage mImgSkillName;
    private UIImage mImgSkillMask;
    private UIImage mImgMagnetMask;
    private UIText mTxtMaskCount;
    //角色技能剩余次数
    private UIText SkillNum;
    //角色生命数量
    private UIText HpNum;
    private UIText SpeedNum;
    private UIText MagnetNum;
    private UIText RoleSkillNum;
    /// <summary>
    /// Charges for this run, read from pd.RoleSkillNum in OnShow and lowered by one each time a
    /// skill actually starts.
    /// </summary>
    private int CurRoleSkillNum;
    /// <summary>
    /// Counts cooldown time after the skill effect ends, using TimeManager.deltaTime.
    /// ResetSkillData zeroes it.
    /// </summary>
    private float mSkillCDTime = 0;
    /// <summary>
    /// Mirrors the player's pAdsorbTimer. The mask fill is 1 - t / 5; for example t = 2 gives 0.6,
    /// and at t &gt;= 5 the magnet phase ends.
    /// </summary>
    private float mMagnetTime = 0.0f;
    private bool mIsSkill = false;
    private bool mIsMagnet = false;
    /// <summary>
    /// The cooldown length comes from the role's skillCD config. The effect length is set in
    /// RefreshSkill.
    /// </summary>
    private int mSkillTotalCDTime;
    private float mSkillTotalEftTime;

    private UIImage Tip;
    private UGUI.UITweenerBase[] TipColour;
    /// <summary>
    /// Counts down from one second while the tip is visible. Update resets it to 1 when the tip
    /// hides.
    /// </summary>
    private float TipShowTimer = 1f;
    private bool IsShowTip = false;
    private UIText Tiptext;

    private bool BossHpShow = false;

    //血量的图片集合
    private List<UIImage> mListImgHp;
    private BossUIInfo mBossUIInfo;
    private bool mIsVictory = false;
    private UGUI.UITweenScale mUIPickCoinEft;
    private bool mIsUIPickCoinFinish = false;
    private int mScoreCount = 0;
    private UIText mTxtScore;
    private GameObject mObjInput2;
    private UITitleTipInfo mUITitleTipInfo;

    //UI的配置参数
    private Vector4 mAnchorsTopRight = new Vector4(1, 1, 1, 1);
    private Vector4 mAnchorsTopLeft = new Vector4(0, 1, 0, 1);
    private Vector4 mAnchorsBottomRight = new Vector4(1, 0, 1, 0);
    private Vector4 mAnchorsBottomLeft = new Vector4(0, 0, 0, 0);

    /// <summary>
    /// SetBaseInfoPos reads entry 0: the first array for level 0, the second for other levels.
    /// </summary>
    private Vector3[] mPosBottomLeft3 = new Vector3[]
    {
        new Vector3(-191, -65, 0),
        new Vector3(-191, -65, 0)
    };
    private Vector3[] mPosBottomLeft2 = new Vector3[]
    {
        new Vector3(-191, -65, 0),
        new Vector3(-191, -65, 0)
    };
    /// <summary>
    /// Pause group position used with the top-left anchors.
    /// </summary>
    private Vector3[] mPosPause = new Vector3[]
    {
        new Vector3(-35, -30, 0),
        new Vector3(-35, -30, 0)
    };

    //Boss来袭血量显示的时候，BottomLeft和Pause的位置设置
    private RectTransform mRectTransBottomLeft;
    private RectTransform mRectTransPause;
    private GameObject mObjBaseInfo;

    public UIButton pBtnPause
    {
        get { return mBtnPause; }
    }
    public int pTaskCount
    {
        get { return mTaskCount; }
    }
    /// <summary>
    /// Truncates the float distance toward zero; for example 123.9 reads as 123.
    /// </summary>
    public int pDistanceCount
    {
        get { return (int)mDistanceCount; }
    }
    public int pCoinCount
    {
        get { return mCoinCount; }
    }
    public int pTaskCoin
    {
        get { return mTaskCoin; }
        set
        {
            mTaskCoin = value;
        }
    }
    public int pTaskDiamond
    {
        get { return mTaskDiamond; }
        set
        {
            mTaskDiamond = value;
        }
    }
    /// <summary>
    /// Once true, OnButtonClick ignores every press until ResetDataInfo clears it.
    /// </summary>
    public bool pIsVictory
    {
        set { mIsVictory = value; }
    }
    public int pScoreCount
    {
        get { return mScoreCount; }
    }

    /// <summary>
    /// Looks up every child widget once by its path under this panel and hides the popups that
    /// start hidden. Later methods assume each path exists.
    /// </summary>
    protected override void OnCreate()
    {
        //道具购买的UI
        GetProp = GetElement<UIImage>("GetProp");
        GetPropImg = GetElement<UIImage>("GetProp/PropImg");
        GetPropNum = GetElement<UIText>("GetProp/PropNum");

        EggCollect = GetElement<UIImage>("EggCollect");
        EggCollect.Hide();
        EggPic = GetElement<UIImage>("EggCollect/Mask/GetEgg/EggPic");
        EggNum = GetElement<UIImage>("EggCollect/Mask/GetEgg/EggNum");
        EggImg1 = GetElement<UIImage>("EggCollect/Egg/Egg1/Image");
        EggImg1.Hide();
        EggImgList.Add(EggImg1);
        EggImg2 = GetElement<UIImage>("EggCollect/Egg/Egg2/Image");
        EggImg2.Hide();
        EggImgList.Add(EggImg2);
        EggImg3 = GetElement<UIImage>("EggCollect/Egg/Egg3/Image");
        EggImg3.Hide();
        EggImgList.Add(EggImg3);
        EggImg4 = GetElement<UIImage>("EggCollect/Egg/Egg4/Image");
        EggImg4.Hide();
        EggImgList.Add(EggImg4);
        eggEffect = transform.Find("EggCollect/Mask/EUI_get_egg_effect").gameObject;

        CollectText = GetElement<UIText>("Collect/Text");
        CollectTitle = GetElement<UIImage>("Collect/Title");
        Collect = transform.FindChild("Collect").gameObject;
        Collect.gameObject.SetActive(false);

        //角色生命数量
        RoleHpNum = GetElement<UIText>("Bottom/Pause/Hp/HpNum");

        advertisement = GetElement<UIImage>("Image (1)");
        SkillNum = GetElement<UIText>("BtnSkill/BtnSkill/Text");
        RoleSkillNum = GetElement<UIText>("BtnSkill/BtnSkill/SkillNum");
        HpNum = GetElement<UIText>("BtnHp/Text");
        SpeedNum = GetElement<UIText>("BtnSpeed/Text");
        Tiptext = GetElement<UIText>("Image/Text");
        MagnetNum = GetElement<UIText>("BtnMagnet/Text");
        Tip = GetElement<UIImage>("Image");
        // All tweeners on the tip image. ShowTool restarts only the first.
        TipColour = transform.FindChild("Image").GetComponents<UGUI.UITweenerBase>();


        mBtnPause = GetElement<UIButton>("Bottom/Pause/BtnPause");
        mBtnPause.OnBindEventClick(OnButtonClick);

        mBtnSuperStart = GetElement<UIButton>("BtnSuperStart");
        mBtnSuperStart.OnBindEventClick(OnButtonClick);

        mMisSlider = transform.FindChild("MissionProcess/Slider").GetComponent<Slider>();
        mTimeLeftSlider = transform.FindChild("TimeLeftSlider").gameObject;
        PetBuffer = GetElement<UIImage>("TimeLeftSlider/PetBuffer");

        mMisIconImg = GetElement<UIImage>("MissionProcess/CurProp");
        mMisAward = GetElement<UIImage>("MissionProcess/Slider/Award");
        mMisTag = GetElement<UIImage>("MissionProcess/Slider/Fill Area/Fill/Tag");

        mPropAward = transform.FindChild("EffectUI/EUI_GameP_07/Award/AwardItem").gameObject;
        mPropAward.SetActive(false);

        mCurUseProp = GetElement<UIImage>("TimeLeftSlider/Content/Prop");
        mTimeLeftEffectImg = GetElement<UIImage>("TimeLeftSlider/Content/Fill Area/Fill");
        mTimeLeftEffectImg.Hide();
        mTimeLeftFillImg = GetElement<UIImage>("TimeLeftSlider/Content/Fill Area/FillImg");

        mTaskSliderFillImg = GetElement<UIImage>("MissionProcess/Slider/Fill Area/FillImg");

        mTagNum = GetElement<UIText>("MissionProcess/Slider/Fill Area/Fill/Tag/Text");

        mCoin = GetElement<UIText>("Bottom/BottomLeft/Coin/Text");

        CurProp = GetElement<UIImage>("MissionProcess/CurProp");
        CurPropNum = GetElement<UIText>("MissionProcess/CurProp/CurPropNum");
        CurPropText = GetElement<UIText>("MissionProcess/CurProp/CurPropText");


        mTaskFinsihEffect = transform.FindChild("MissionProcess/Slider/Effect").gameObject;

        mTaskProcessEffect = transform.FindChild("MissionProcess/Slider/Fill Area/Fill/Image/Effect").gameObject;

        mReduceTimeObj = transform.FindChild("TimeLeftSlider/Reduce").gameObject;
        mReduceTimeObj.SetActive(false);

        mTaskObj = transform.FindChild("MissionProcess").gameObject;
        mTaskObj.SetActive(false);


        // The award icon's rotate and scale tweens stay off until PlayEffectUI("TaskEffect") turns
        // them on; EffectHide turns them off again.
        m3DRota = mMisAward.GetComponent<UGUI.Tween3DRotation>();
        m3DRota.enabled = false;
        m3DScale = mMisAward.GetComponent<UGUI.Tween3DScale>();
        m3DScale.enabled = false;

        mUIRot = mTimeLeftSlider.transform.FindChild("Content").GetComponent<UGUI.UITweenRotation>();
        mUIRot.enabled = false;

        EffectUI = transform.Find("EffectUI");

        mTransLowerEft = transform.FindChild("Effect_Lower");

        mAIUIInfo = GetElement<AIUIInfo>("AIUIInfo");
        mAIUIInfo.Hide();

        mImgBestDis = GetElement<UIImage>("BestDistance");
        mTxtBestCount = GetElement<UIText>("BestDistance/CountContent/BestCount");

        mBtnBigSkill = GetElement<UIButton>("BtnBigSkill");
        mBtnBigSkill.OnBindEventClick(OnButtonClick);
        mBtnBigSkillNum = GetElement<UIText>("BtnBigSkill/Text");

        mListImgHp = new List<UIImage>();
        Transform tranHp = transform.FindChild("Bottom/Pause/Hp");
        // The Hp group's children must be named 1 to childCount, each with an Image child. The
        // list order is the order in which hit points fill.
        for (int i = 0, len = tranHp.childCount; i < len; i++)
        {
            UIImage mImgHp = GetElement<UIImage>("Bottom/Pause/Hp/" + (i + 1) + "/Image");
            mListImgHp.Add(mImgHp);
        }

        mBossUIInfo = GetElement<BossUIInfo>("BossUIInfo");
        mBossUIInfo.Hide();
        mBtnBigSkill.Hide();

        mBtnSkill = GetElement<UIButton>("BtnSkill/BtnSkill");
        mBtnSkill.OnBindEventClick(OnButtonClick);
        mImgSkillName = GetElement<UIImage>("BtnSkill/BtnSkill/SkillName");
        mImgSkill = GetElement<UIImage>("BtnSkill/BtnSkill/Skill");
        mImgSkillMask = GetElement<UIImage>("BtnSkill/BtnSkill/Mask");
        mImgMagnetMask = GetElement<UIImage>("BtnMagnet/Mask");
        mTxtMaskCount = GetElement<UIText>("BtnSkill/BtnSkill/Mask/MaskCounter");

        // The coin icon's scale tween, replayed by DisplayPickCoinUIEffect.
        mUIPickCoinEft = transform.FindChild("Bottom/BottomLeft/Coin/Image").GetComponent<UGUI.UITweenScale>();

        mTxtScore = GetElement<UIText>("Bottom/BottomLeft/Score/Text");

        mUITitleTipInfo = GetElement<UITitleTipInfo>("UITitleTipInfo");

        // CommonSetPos moves these two groups; mObjBaseInfo is their common Bottom parent.
        mRectTransBottomLeft = transform.FindChild("Bottom/BottomLeft").GetComponent<RectTransform>();
        mRectTransPause = transform.FindChild("Bottom/Pause").GetComponent<RectTransform>();
        mObjBaseInfo = transform.FindChild("Bottom").gameObject;
    }

    /// <summary>
    /// Unity calls this every frame. The part above the mCharaterLogic check runs even without a
    /// player; everything below it, score included, needs OnShow to have bound the player and pd.
    /// </summary>
    void Update()
    {
        // While GetEgg stays true, each frame queues another MoveToList one second later. The egg
        // starts moving a second after the flag is set, and queued calls keep arriving for about a
        // second after MoveToList clears the flag.
        if (SEHGameData.Instance.GetEgg == true)
        {
            Invoke("MoveToList", 1.0f);
        }

        // CollectTimer at or below 1 starts the fade-out tween, the second UITweenColor on each
        // Collect child, once per CollectInit. Each child must carry at least two UITweenColor components.
        if (ActivityOnlineCtl.Instance.CollectTimer <= 1)
        {

            for (int i = 0; !mCollectFadeStarted && i < Collect.transform.childCount; i++)
            {
                Collect.transform.GetChild(i).GetComponents<UGUI.UITweenColor>()[1].enabled = true;
                Collect.transform.GetChild(i).GetComponents<UGUI.UITweenColor>()[1].ResetToBeginning();
            }
            mCollectFadeStarted = true;

            if (ActivityOnlineCtl.Instance.CollectTimer < 0)
            {
                CollectText.Hide();
            }
        }

        RoleHpNum.SetText("x" + SEHGameData.Instance.RoleHp.ToString());
        // At zero hit points the magnet phase is dropped. While the phase lasts, the mask fill
        // tracks the player's timer; otherwise the mask is empty.
        if (SEHGameData.Instance.RoleHp <= 0)
        {
            mIsMagnet = false;
        }
        else if (mIsMagnet)
        {
            mMagnetTime = SEHCharacterManager.Instance.pPlayer.pAdsorbTimer;
            mImgMagnetMask.image.fillAmount = 1 - mMagnetTime / 5f;
            if (mMagnetTime / 5f >= 1)
            {
                mIsMagnet = false;
                Gd.canSkill = true;
            }
        }
        else
        {
            mImgMagnetMask.image.fillAmount = 0;
        }


        // The skill button is visible only while no boss is shown. The big-skill button also needs
        // a first endless run and BossDie false, and OnShow sets BossDie true.
        if (Gd.BossShow == false)
        {
            mBtnSkill.Show();
            if (pd.pIsFirstEndless)
            {
                if (SEHGameData.Instance.BossDie == false)
                {
                    mBtnBigSkill.Show();
                }
                else
                {
                    mBtnBigSkill.Hide();
                }
            }
            else
            {
                mBtnBigSkill.Hide();
            }

        }
        else
        {
            mBtnSkill.Hide();
        }

        // ShowTool sets IsShowTip. The tip then stays up for about one second of frames before it
        // hides and the timer refills.
        if (IsShowTip == true)
        {
            Tip.Show();
            TipShowTimer -= Time.deltaTime;
            if (TipShowTimer <= 0)
            {
                IsShowTip = false;
                Tip.Hide();
                TipShowTimer = 1f;
            }
        }

        // OnHide nulls mCharaterLogic, so after hiding none of the steps below run.
        if (mCharaterLogic == null)
            return;

        // If a skill is running when the player dies, its effect timer jumps to the full length so
        // the effect is treated as spent. The frame then ends early.
        if (mCharaterLogic.IsPlayerDie())
        {
            if (mIsSkill == true)
            {
                mCharaterLogic.pCurTimeRoleSkill = mSkillTotalEftTime;
            }
            return;
        }

        // While a prop is active, skills are blocked and the time bar is shown. The first frame of
        // a prop also sets mMagnetTime to 5.
        if (mCharaterLogic.IsUsePropFun())
        {
            Gd.canSkill = false;
            if (!mTimeLeftSlider.gameObject.activeSelf)
            {
                mTimeLeftSlider.gameObject.SetActive(true);
                Gd.canSkill = false;
                mMagnetTime = 5f;
            }

            // The fill shows the used part of the prop time; for example a pTimerLeftPercent of
            // 0.25 gives a fill of 0.75.
            mTimeLeftFillImg.image.fillAmount = (1f - mCharaterLogic.pTimerLeftPercent);

            string curPropName = mCharaterLogic.GetCurPropName();
            // The sprite is reloaded only when a non-empty prop name differs from the last one, so
            // an unchanged prop costs no lookup each frame.
            if (curPropName != string.Empty && curPropName != mCurUsePropName)
            {
                mCurUsePropName = curPropName;
                mCurUseProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, mCurUsePropName)));
            }
            // The current pet's PetSkillId entry (CurPetid is 1-based) holds two ids separated by
            // '|'. PetBuffer shows when either id's PetSkillBufTimeData ModeName equals the active
            // prop name. The entry must contain both ids.
            if (pd.PetNum.Count > 0)
            {
                if (ConfigDataT<PetSkillBufTimeData>.dataMap[int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[0])].ModeName == mCurUsePropName || ConfigDataT<PetSkillBufTimeData>.dataMap[int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[1])].ModeName == mCurUsePropName)
                {
                    PetBuffer.Show();
                }
                else
                {
                    PetBuffer.Hide();
                }
            }
        }
        else if (mTimeLeftSlider.gameObject.activeSelf && !mSpecialReduce)
        {
            Gd.canSkill = true;
            mTimeLeftSlider.gameObject.SetActive(false);
        }

        if (mPlayerTrans != null)
        {
            // Distance is the player's z position plus its change offset. The distance task and
            // the score both read it.
            mDistanceCount = mPlayerTrans.transform.position.z + mPlayerTrans.pChangeDistanceOffset;

            // The distance task is frozen while in space. TaskCurData equals distance minus
            // TaskOffsetData; for example offset 300 and distance 650 give 350. With max 500 the
            // task finishes once distance reaches 800.
            if (mDistanceCalData != null && !TaskCalManager.Instance.pIsInSpace)
            {
                mDistanceCalData.TaskCurData = (int)mDistanceCount - mDistanceCalData.TaskOffsetData;
                if (mDistanceCount >= mDistanceCalData.TaskOffsetData + mDistanceCalData.TaskMaxData)
                {
                    OnTaskFinishPoint(mDistanceCalData);
                }
                else
                {
                    OnTaskCurPoint(mDistanceCalData);
                    Debug.Log("任务显示");
                }
            }

            // Paragliding progress counts only while the player is paragliding. It copies the
            // player's pParaglidingCount and finishes at TaskMaxData.
            if (mParaglidingCalData != null)
            {
                if (mCharaterLogic.IsParagliding())
                {
                    mParaglidingCalData.TaskCurData = mCharaterLogic.pParaglidingCount;
                    if (mParaglidingCalData.TaskCurData >= mParaglidingCalData.TaskMaxData)
                    {
                        OnTaskFinishPoint(mParaglidingCalData);
                    }
                    else
                    {
                        OnTaskCurPoint(mParaglidingCalData);
                    }
                }
            }
        }
        // The coin label is rewritten only when the section manager's count grows, not every
        // frame.
        if (mScetionManager != null && mScetionManager.pPickCoin > mCoinCount)
        {
            mCoinCount = mScetionManager.pPickCoin;
            mCoin.SetText(mCoinCount.ToString());
        }

        // CommonReduce opens a 0.7 s window. When it closes, the overlay fill is hidden and the
        // time bar's rotation is reset on the next frame.
        if (mSpecialReduce)
        {
            mSpecialTimer += Time.deltaTime;
            if (mSpecialTimer >= 0.7f)
            {
                mSpecialReduce = false;
                mSpecialTimer = 0;
                mTimeLeftEffectImg.Hide();
                HideEffectUI("TimeLeftRota", 0);
            }
        }

        //技能按钮倒计时
        if (mIsSkill == true)
        {
            mImgSkillMask.Show();
            // A skill goes through three phases. While the effect runs, the mask fills with
            // elapsed / total; for example 2 s of 8 s gives 0.25. Then the mask stays full while
            // cooldown builds toward mSkillTotalCDTime. After that ResetSkillData frees the
            // button.
            if (mCharaterLogic.pCurTimeRoleSkill < mSkillTotalEftTime)
            {
                mImgSkillMask.image.fillAmount = mCharaterLogic.pCurTimeRoleSkill / mSkillTotalEftTime;
            }
            else if (mSkillCDTime < mSkillTotalCDTime)
            {
                mSkillCDTime += TimeManager.deltaTime;
                // During the cooldown, canSkill is set back to true every frame. A press then gets
                // past the canSkill check but neither starts a second skill nor spends a charge
                // until mIsSkill clears.
                Gd.canSkill = true;
                mImgSkillMask.image.fillAmount = 1;
            }
            else
            {
                ResetSkillData();
            }
        }



        // Level 0 only. After the intro, the remaining gap to the best score is shown when it is
        // under 10000; for example best 25000 and score 18000 show 7000. The score read here is
        // the previous frame's, because it is recomputed below.
        if (pd.pCurSelectLevel == 0 && pd.pBestScore > mScoreCount && pd.pBestScore != 0)
        {
            if (mIsDealyShowBest && pd.pBestScore - mScoreCount < 10000)
            {
                SEHGameData.Instance.bestScore = pd.pBestScore - mScoreCount;
                mTxtBestCount.SetText((pd.pBestScore - mScoreCount).ToString());
                mImgBestDis.Show();
            }
        }
        else if (pd.pCurSelectLevel == 0 && mScoreCount > pd.pBestScore && !mIsShowBest)
        {
            // Runs once when the score first passes a non-zero best score, because mIsShowBest
            // then blocks this branch.
            mIsShowBest = true;
            mImgBestDis.Hide();
        }

        // In levels 0 and 99 the score is whole distance times pBufferScore; for example distance
        // 1234.7 and buffer 2 give 2468.
        if (pd.pCurSelectLevel == 0 || pd.pCurSelectLevel == 99)
        {
            mScoreCount = (int)mDistanceCount * pd.pBufferScore;
        }
        else
        {
            // Other levels add 22 per coin before truncating; for example (1234.7 + 10 × 22) gives
            // 1454, times 2 gives 2908.
            mScoreCount = (int)(mDistanceCount * 1 + mCoinCount * 22) * pd.pBufferScore;
        }
        mTxtScore.SetText(mScoreCount.ToString());
    }

    /// <summary>
    /// Opens the 0.7 s special-reduce window. It shows the time bar, fills the overlay with 1 -
    /// pSpecialLeft and blocks skills until Update closes the window.
    /// </summary>
    private void CommonReduce()
    {
        mSpecialTimer = 0;
        mTimeLeftSlider.gameObject.SetActive(true);
        if (pd.PetNum.Count > 0)
        {
            if (ConfigDataT<PetSkillBufTimeData>.dataMap[int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[0])].ModeName == mCurUsePropName || ConfigDataT<PetSkillBufTimeData>.dataMap[int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[1])].ModeName == mCurUsePropName)
            {
                PetBuffer.Show();
            }
            else
            {
                PetBuffer.Hide();
            }
        }
        Gd.canSkill = false;
        mTimeLeftEffectImg.Show();
        mTimeLeftEffectImg.image.fillAmount = 1 - mCharaterLogic.pSpecialLeft;
        mSpecialReduce = true;
    }

    public void BigBollReduce()
    {
    
    }

    /// <summary>
    /// Empties the main fill first, so only the overlay shows the remaining special time.
    /// </summary>
    public void ShieldReduce()
    {
        mTimeLeftFillImg.image.fillAmount = 0;
        CommonReduce();
    }

    /// <summary>
    /// Tween-finished callback. Removing the callbacks first keeps the handler from firing again on
    /// reuse. The object needs a Text component; its alpha goes back to 1 before it enters the
    /// pool.
    /// </summary>
    private void ReduceUIFinish(UGUI.UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        ui.gameObject.SetActive(false);
        Color c = ui.gameObject.GetComponent<Text>().color;
        c.a = 1;
        ui.gameObject.GetComponent<Text>().color = c;
        mReduceStack.Push(ui.gameObject);
    }

    /// <summary>
    /// Clears the per-run counters and rebinds to the current singletons. The same player object
    /// serves as both mCharaterLogic and mPlayerTrans.
    /// </summary>
    void ResetDataInfo()
    {
        mDistanceCount = 0;
        mTaskCount = 0;
        mCoinCount = 0;
        mTaskCoin = 0;
        mTaskDiamond = 0;
        mChangeOffset = 0;
        mSpecialReduce = false;
        mIsDisOrCoinTask = false;
        mIsPlayedTaskAni = false;
        mCoin.SetText("0");
        mScetionManager = SceneSectionManager.Instance;
        mCharaterLogic = SEHCharacterManager.Instance.pPlayer;
        mPlayerTrans = SEHCharacterManager.Instance.pPlayer;

        mIsVictory = false;

        mUIPickCoinEft.enabled = true;
        mIsUIPickCoinFinish = false;

        //得分
        mScoreCount = 0;
        mTxtScore.SetText(mScoreCount.ToString());

        if (mUITitleTipInfo != null)
        {
            mUITitleTipInfo.Hide();
        }

        mImgBestDis.Hide();
        mIsShowBest = false;
        mIsDealyShowBest = false;

        // A new Input2 object carrying InputGesture2 is created on every show; OnHide destroys it.
        mObjInput2 = new GameObject("Input2");
        mObjInput2.AddComponent<InputGesture2>();
    }

    /// <summary>
    /// pd must be assigned before the helpers below, which all read it. Registering with
    /// TaskCalManager here is what routes the task callbacks to this panel until OnHide unregisters
    /// it.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        SingletonNoMono<SystemCaller>.Instance.OnEvent("GameGoning", "0", "-1");

        TaskCalManager.Instance.RegisterNotify(this);

        pd = RCPlayerData.Instance;
        ResetDataInfo();

        mTimeLeftSlider.gameObject.SetActive(false);

        //UI显示
        Gd.canSkill = true;
        mTaskObj.SetActive(false);
        RefreshNoneMission();
        // The guide panel opens only while the guide is unfinished and fewer than two guide steps
        // are done.
        if (!SingletonNoMono<RCGuideManager>.Instance.IsFinishGuide() && SingletonNoMono<RCGuideManager>.Instance.GetFinishGuideStep() < 2)
        {
            mGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>(null, null);
            if (mGuidePanel != null)
            {
                mGuidePanel.Show();
            }
        }

        // Turns off every effect left active by a previous run, including any whose delayed hide
        // was cancelled by StopAllCoroutines.
        for (int i = EffectUI.childCount, j = 0; j < i; j++)
        {
            EffectUI.GetChild(j).gameObject.SetActive(false);
        }

        mReduceStack = new Stack<GameObject>();
        DisplayBtn();
        RefreshSkill();
        DisplayBestScore();
        ResetHpInfo();
        ResetAllEffect();
        SetBaseInfoPos(true);

        // Each counter label shows a stored count plus the held amount of the matching prop id;
        // for example 2 stored plus 3 held shows 5.
        mBtnBigSkillNum.SetText((pd.pBigSkill + pd.GetPropNum(20027)).ToString());

        SkillNum.SetText((pd.GetPropNum(20027) + pd.pBigSkill).ToString());
        HpNum.SetText((pd.pHpNum + pd.GetPropNum(20026)).ToString());
        MagnetNum.SetText((pd.pMagnetNum + pd.GetPropNum(20020)).ToString());
        SpeedNum.SetText((pd.pSpeed + pd.GetPropNum(20025)).ToString());

        RoleSkillNum.SetText("X" + pd.RoleSkillNum(pd.pInGameModelName));
        CurRoleSkillNum = pd.RoleSkillNum(pd.pInGameModelName);
        BossHpShow = false;
        // Starting with BossDie true keeps the big-skill button hidden in Update until something
        // sets it false.
        SEHGameData.Instance.BossDie = true;

        if (pd.GamePropList != null)
        {
            pd.GamePropList.Clear();
        }

        mBtnSkill.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        mBtnSkill.GetComponent<UGUI.UITweenerBase>().enabled = true;
        SEHAudioManager.Instance.StopAudio("Background1");
        // Map ids 1 to 5 each have their own track, and OnHide stops the same names. Any other id
        // starts no track.
        if (pd.MapId == 1)
        {
            SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background_city");
        }
        else if (pd.MapId == 2)
        {
            SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background_tree");

        }
        else if (pd.MapId == 3)
        {
            SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background_cachot");
        }
        else if (pd.MapId == 4)
        {
            SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background_sky");
        }
        else if (pd.MapId == 5)
        {
            SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background_Dynasty");
        }
        GetProp.Hide();
        // Each run starts with one reborn.
        pd.RebornNum = 1;
    }

    /// <summary>
    /// The super-start button always starts hidden. The pause button shows only after the guide is
    /// finished.
    /// </summary>
    private void DisplayBtn()
    {
        mBtnSuperStart.Hide();

        if (RCPlayerData.Instance.pIsFinishGuide)
        {
            mBtnPause.Show();
        }
        else
        {
            mBtnPause.Hide();
        }

        if (pd.GetRoleLevel(pd.pInGameModelName) >= ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].getSkillLevel)
        {
            mBtnSkill.Show();
        }
        else
        {
            mBtnSkill.Show();
        }
    }

    /// <summary>
    /// Deactivates every child of both effect roots, so effects from earlier runs do not carry
    /// over.
    /// </summary>
    private void ResetAllEffect()
    {
        for (int i = 0, len = EffectUI.childCount; i < len; i++)
        {
            EffectUI.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0, len = mTransLowerEft.childCount; i < len; i++)
        {
            mTransLowerEft.GetChild(i).gameObject.SetActive(false);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        TaskCalManager.Instance.UnRegisterNotify(this);
        // Cancels every pending delayed hide, the task coroutines and the best-score intro, so an
        // effect that was waiting to hide stays active until the next OnShow.
        StopAllCoroutines();
        mCharaterLogic = null;
        mReduceStack.Clear();

        if (mBossUIInfo != null)
        {
            BossHpShow = false;
            mBossUIInfo.Hide();
            mBtnBigSkill.Hide();
        }
        if (mUITitleTipInfo != null)
        {
            mUITitleTipInfo.Hide();
        }
        if (mObjInput2 != null)
        {
            Destroy(mObjInput2);
        }
        // Drops queued egg moves, egg popups and prop-tip hides.
        CancelInvoke();
        if (pd.MapId == 1)
        {
            SEHAudioManager.Instance.StopAudio("Background_city");
        }
        else if (pd.MapId == 2)
        {
            SEHAudioManager.Instance.StopAudio("Background_tree");

        }
        else if (pd.MapId == 3)
        {
            SEHAudioManager.Instance.StopAudio("Background_cachot");
        }
        else if (pd.MapId == 4)
        {
            SEHAudioManager.Instance.StopAudio("Background_sky");
        }
        else if (pd.MapId == 5)
        {
            SEHAudioManager.Instance.StopAudio("Background_Dynasty");
        }

        // For map k, the list puts 0 at index k - 1 and spaces the others 600 apart, wrapping
        // within -1200 to 1200. For example, map 2 gets -600, 0, 600, 1200, -1200.
        if (pd.MapId == 1)
        {
            pd.MapPos = new List<Vector3>()
            {
                new Vector3(0, 0,0),
                new Vector3(600, 0,0),
                new Vector3(1200, 0,0),
                new Vector3(-1200, 0,0),
                new Vector3(-600, 0,0)
            };
        }
        else if (pd.MapId == 2)
        {
            pd.MapPos = new List<Vector3>()
            {
                new Vector3(-600, 0,0),
                new Vector3(0, 0,0),
                new Vector3(600, 0,0),
                new Vector3(1200, 0,0),
                new Vector3(-1200, 0,0)
            };
        }
        else if (pd.MapId == 3)
        {
            pd.MapPos = new List<Vector3>()
            {
                new Vector3(-1200, 0,0),
                new Vector3(-600, 0,0),
                new Vector3(0, 0,0),
                new Vector3(600, 0,0),
                new Vector3(1200, 0,0)
            };
        }
        else if (pd.MapId == 4)
        {
            pd.MapPos = new List<Vector3>()
            {
                new Vector3(1200, 0,0),
                new Vector3(-1200, 0,0),
                new Vector3(-600, 0,0),
                new Vector3(0, 0,0),
                new Vector3(600, 0,0)
            };
        }
        else if (pd.MapId == 5)
        {
            pd.MapPos = new List<Vector3>()
            {
                new Vector3(600, 0,0),
                new Vector3(1200, 0,0),
                new Vector3(-1200, 0,0),
                new Vector3(-600, 0,0),
                new Vector3(0, 0,0)
            };
        }



    }

    /// <summary>
    /// Shows an effect by name and schedules HideEffectUI with a delay set for that name. Unknown
    /// names change nothing. Cases that use FindChild(...).gameObject need the child to exist; only
    /// the Transform-based cases skip a missing child.
    /// </summary>
    public void PlayEffectUI(string name, string extraStr = "")
    {
        GameObject go = null;
        switch (name)
        {
            case "EUI_00_05": //burst
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(true);
                    HideEffectUI(name, 1.5f);
                }
                break;
            case "EUI_00_06": //transport
                Transform pTF = EffectUI.transform.Find(name);
                if (pTF != null)
                {
                    pTF.gameObject.SetActive(true);
                    HideEffectUI(name, 1.0f);
                }
                break;
            case "EUI_00_09":
                Transform pTQ = EffectUI.transform.Find(name);
                if (pTQ != null)
                {
                    pTQ.gameObject.SetActive(true);
                    HideEffectUI(name, 1.0f);
                }
                break;
            case "EUI_00_07": //star
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(true);
                    HideEffectUI(name, 1.5f);
                }
                break;
            case "TaskEffect":
                mTaskFinsihEffect.SetActive(true);
                m3DRota.enabled = true;
                m3DRota.ResetToBeginning();
                m3DScale.enabled = true;
                m3DScale.ResetToBeginning();
                break;
            case "TimeLeftRota":
                mUIRot.enabled = true;
                mUIRot.ResetToBeginning();
                break;
            case "EUI_GameP_06":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    Transform tran = go.transform.GetChild(0);
                    Transform tranText = tran.FindChild("Text");
                    tranText.GetComponent<Text>().text = extraStr;
                    go.SetActive(true);
                    tran.GetComponent<Animation>().Play();
                    HideEffectUI(name, 2f);
                }
                break;
            case "EUI_GameP_07":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    // Turning the object off and back on makes components that react to enabling
                    // start over, even if the effect was still active.
                    go.SetActive(false);
                    go.SetActive(true);
                    // Child 1 of this effect must carry at least two tweeners; both restart from
                    // the beginning.
                    go.transform.GetChild(1).GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
                    go.transform.GetChild(1).GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
                    go.transform.GetChild(1).GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
                    go.transform.GetChild(1).GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
                    HideEffectUI(name, 3.5f);
                }
                SEHAudioManager.Instance.PlayAudio("GetProp", false, true, AudioType.Sound);
                break;
            case "EUI_GameP_11":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                    go.SetActive(true);
                    HideEffectUI(name, 1.1f);
                }
                break;
            case "Black":
                    go = EffectUI.Find(name).gameObject;
                    if (go != null)
                    {
                        go.SetActive(false);
                        go.SetActive(true);
                        HideEffectUI(name, 0.5f);
                    }
                break;
            case "EUI_GameP_12":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                    go.SetActive(true);
                    HideEffectUI(name, 2f);
                }
                break;
            case "EUI_GameP_13":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                    go.SetActive(true);
                    HideEffectUI(name, 1.5f);
                }
                break;
            case "EUI_GameP_14":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(true);
                    HideEffectUI(name, 1.5f);
                }
                break;
        }
        // The first call adds two TaskPropItems under mPropAward. OnTaskFinishPoint adds more
        // when there are more award entries than items.
        if (TaskPropList.Count == 0)
            initTaskPropItem();
    }

    /// <summary>
    /// The hide runs in a coroutine, so StopAllCoroutines in OnHide or OnTaskFinishPoint cancels it
    /// and the effect stays active.
    /// </summary>
    public void HideEffectUI(string name, float time)
    {
        StartCoroutine(EffectHide(name, time));
    }

    /// <summary>
    /// Waits the given delay, then undoes what PlayEffectUI turned on. TaskEffect also turns off
    /// the process effect, and TimeLeftRota resets the rotation to identity.
    /// </summary>
    IEnumerator EffectHide(string name, float time)
    {
        yield return new WaitForSeconds(time);
        GameObject go = null;
        switch (name)
        {
            case "EUI_00_05":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "EUI_00_06":
            case "EUI_00_09":
                Transform pTF = EffectUI.transform.Find(name);
                if (pTF != null)
                {
                    pTF.gameObject.SetActive(false);
                }
                break;
            case "EUI_00_07":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "TaskEffect":
                mTaskProcessEffect.SetActive(false);
                mTaskFinsihEffect.SetActive(false);
                m3DRota.enabled = false;
                m3DScale.enabled = false;
                break;
            case "TimeLeftRota":
                mUIRot.transform.localRotation = Quaternion.identity;
                mUIRot.enabled = false;
                break;
            case "EUI_GameP_06":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "EUI_GameP_07":
            case "EUI_GameP_12":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "EUI_GameP_11":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "Black":
                go = EffectUI.Find(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "EUI_GameP_13":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
            case "EUI_GameP_14":
                go = EffectUI.transform.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 播放种类很多 需要在获取的时候，直接播放 看需求吧，需要的时候直接播放
    /// </summary>
    public void PlayLowerEffect(string name)
    {
        GameObject go = null;
        switch (name)
        {

            case "EUI_Hp":
                // Only EUI_Hp is handled. A new request is ignored while the effect is active, so
                // rapid hits do not restart it; it hides after 0.3 s.
                if (!mTransLowerEft.FindChild(name).gameObject.activeSelf)
                {
                    CommonLowerEffect(name, out go, true);
                    HideLowerEffect(name, 0.3f);
                }
                break;
        }
    }

    /// <summary>
    /// Always deactivates the object first, so when isActive is true the object is switched on from
    /// an inactive state.
    /// </summary>
    private void CommonLowerEffect(string name, out GameObject go, bool isActive)
    {
        go = mTransLowerEft.FindChild(name).gameObject;
        go.SetActive(false);
        if (isActive)
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing while the panel is hidden, according to pIsShow.
    /// </summary>
    public void HideLowerEffect(string name, float hideTime = 0)
    {
        if (!pIsShow)
            return;

        StartCoroutine(DealyHideLowerEffect(name, hideTime));
    }

    IEnumerator DealyHideLowerEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
        GameObject go = null;
        switch (name)
        {
            case "EUI_Hp":
                CommonLowerEffect(name, out go, false);
                break;
        }
    }

    /// <summary>
    /// Restarts the tip's first tween and sets its text. A second call while the tip is visible
    /// does not refill TipShowTimer, so the new text shows only for the time left.
    /// </summary>
    private void ShowTool(string p)
    {
        IsShowTip = true;
        TipColour[0].enabled = true;
        TipColour[0].ResetToBeginning();
        Tiptext.SetText(p);
    }

    /// <summary>
    /// Presses are ignored while the player is in rocket mode or after victory.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        if (mCharaterLogic != null && mCharaterLogic.IsRocket())
            return;

        if (mIsVictory)
            return;

        if (go == mBtnPause.gameObject)
        {
            if (!pd.pIsFinishGuide)
            {
                SingletonNoMono<SystemCaller>.Instance.OnEvent("Pause", "Guide", "-1");
            }
            else
            {
                SingletonNoMono<SystemCaller>.Instance.OnEvent("Pause", "0", "-1");
            }
            RCPausePanel Lp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPausePanel>(null, null);
            if (Lp != null)
            {
                Lp.Show();
            }
        }
        else if (go == mBtnSuperStart.gameObject)
        {
            // Super start needs prop 20005 with amount 5. Otherwise the mini shop opens, and its
            // callback checks again before calling the rocket.
            if (pd.IsPropEnough(20005, 5))
            {
                SuperStartFunc();
            }
            else
            {
                RCMiniShopPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null, null);
                if (panel != null)
                {
                    panel.SetGoodType(false);
                    // Same steps as SuperStartFunc, run only if the purchase made the prop enough.
                    panel.SetAction(flag =>
                    {
                        panel.Hide();
                        if (pd.IsPropEnough(20005, 5))
                        {
                            mBtnSuperStart.Hide();
                            mCharaterLogic.CallRocket();
                        }
                    }, null);
                    panel.Show();
                }
            }
        }
        else if (go == mBtnSkill.gameObject )
        {
            // A skill needs the player alive, canSkill true and a charge left. The charge is spent
            // only when a skill starts.
            if (SEHGameData.Instance.RoleHp>0) 
            {
                if (Gd.canSkill)
                {
                    if (CurRoleSkillNum > 0)
                    {
                        Gd.canSkill = false;
                        if (mIsSkill == false && mCharaterLogic.GetRunRoleSkill() != true)
                        {
                            mCharaterLogic.RunRoleSkill();
                            mIsSkill = true;
                            CurRoleSkillNum--;
                            RoleSkillNum.SetText("X" + CurRoleSkillNum.ToString());
                        }
                    }
                }
                else
                {
                    ShowTool("正在使用道具");
                }
                // The counter label is refreshed even when no skill started.
                SkillNum.SetText((pd.GetPropNum(20027) + pd.pBigSkill).ToString());

            }
        }
        else if (go == mBtnBigSkill.gameObject)
        {
            // The skill fires whenever the combined count is positive. A charge is spent only in a
            // first endless run, taking pBigSkill before prop 20027.
            if ((pd.pBigSkill+ pd.GetPropNum(20027)) > 0)
            {
                mCharaterLogic.UniqueSkillMode();
                if (pd.pIsFirstEndless)
                {
                    if (pd.pBigSkill > 0)
                    {
                        pd.pBigSkill--;
                    }
                    else if (pd.GetPropNum(20027) > 0)
                    {
                        pd.ReductPropFunc(20027, 1);
                    }
                }
            }
            else
            {
                ShowTool("道具已用完");
                List<int> list = new List<int>();
                list.Add(204);
                UIManager.Instance.GiftClickList(list);
            }
            mBtnBigSkillNum.SetText((pd.pBigSkill + pd.GetPropNum(20027)).ToString());
        }
    }

    /// <summary>
    /// Public entry for super start; the player's rocket call starts the effect.
    /// </summary>
    public void SuperStartFunc()
    {
        mBtnSuperStart.Hide();
        mCharaterLogic.CallRocket();
    }

    /// <summary>
    /// Returns the mission slider to its empty state, with placeholder icons and the task effect
    /// hidden.
    /// </summary>
    void RefreshNoneMission()
    {
        ResetTaskSlider();
        ResetTaskEffect();
        ResetTaskIcon();
    }

    void ResetTaskSlider()
    {
        mMisSlider.value = 0;
        mTaskSliderFillImg.image.fillAmount = mMisSlider.value;
        mTagNum.SetText("0%");
        mMisTag.Hide();
    }

    void ResetTaskEffect()
    {
        // Even with zero delay, the hide runs in a coroutine and so does not happen in the same
        // call.
        HideEffectUI("TaskEffect", 0);
    }

    void ResetTaskIcon()
    {
        mMisIconImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, "TaskNone")));
        mMisAward.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, "AwardNone")));
    }

    void TaskGuideInit()
    {
        if (pd.pIsFinishTaskGuide)
            return;
        SingletonNoMono<RCGuideManager>.Instance.DisplayTaskGuide();

    }


    /// <summary>
    /// Type ids missing from RCTaskInfoData are not shown as tasks; 110 switches to the boss UI
    /// instead. Known tasks fill the slider and slide it in.
    /// </summary>
    public void OnTaskInitPoint(TaskCalData taskData)
    {
        if (!ConfigDataT<RCTaskInfoData>.dataMap.ContainsKey(taskData.TaskTypeId))
        {
            if (taskData.TaskTypeId == 110)
            {
                DisplayBossUI();
            }
            return;
        }

        mMisIconImg.Show();
        mTaskProcessEffect.SetActive(true);
        CommonPart(taskData, true);
        PlayTaskSlider(true);
    }

    public void OnTaskInitListPoint(List<TaskCalData> taskDataList)
    {

    }

    public void OnTaskFinishPoint(TaskCalData taskData)
    {
        // The bonus animation plays for every type except 110, including ids not in
        // RCTaskInfoData.
        if (taskData.TaskTypeId != 110)
        {
            mCharaterLogic.PlayeBounsAnim();
        }
        if (!ConfigDataT<RCTaskInfoData>.dataMap.ContainsKey(taskData.TaskTypeId))
        {
            if (taskData.TaskTypeId == 110)
            {
                Debug.Log("Boss Finish");
                DisplayNormalUI();
            }
            return;
        }

        // Stops every running coroutine on the panel: pending effect hides, the task timers, an
        // earlier FinishMis and the best-score intro.
        StopAllCoroutines();
        //重置
        if (taskData.TaskTypeId == 50 || taskData.TaskTypeId == 2)
        {
            mIsDisOrCoinTask = false;
        }

        if (taskData.TaskTypeId == 50)
        {
            mDistanceCalData = null;
        }
        else if (taskData.TaskTypeId == 40)
        {
            mParaglidingCalData = null;
        }
        else if (taskData.TaskTypeId == 90)
        {
            mBigBollCalData = null;
        }
        else if (taskData.TaskTypeId == 100)
        {
            mCannonCalData = null;
        }

        // TaskCalManager is told about the finish before the HUD plays the award sequence.
        TaskCalManager.Instance.SetFinishInfo(taskData);

        PlayEffectUI("TaskEffect");

        mMisSlider.value = 1;
        mTaskSliderFillImg.image.fillAmount = mMisSlider.value;
        mTagNum.SetText(taskData.TaskMaxData.ToString());

        if (mAwardList != null)
        {
            for (int i = 0; i < mAwardList.Count; i++)
            {
                mAwardList[i].Hide();
            }
        }
        // Awards are separated by '|'; for example "a:1|b:2" yields two entries and shows two
        // award items.
        string awardStr = GetAwardData(taskData.TaskTypeId, taskData.TaskMaxData);
        Debug.Log(awardStr);
        while (TaskPropList.Count < awardStr.Split('|').Length)
            initTaskPropItem();

        // All items are hidden first, so items left from a larger earlier award do not stay
        // visible.
        for (int i = 0; i < TaskPropList.Count; i++)
        {
            TaskPropList[i].Hide();
        }

        // Awards are separated by '|'. TaskPropList needs at least that many items, which
        // initTaskPropItem adds two at a time.
        for (int i = 0; i < awardStr.Split('|').Count(); i++)
        {
            TaskPropList[i].Show();
            TaskPropList[i].initProp(awardStr.Split('|')[i], taskData.TaskTypeId);
        }

        // Plays the award effect, then FinishMis clears the task effect about 1.8 s later while
        // the slider slides out.
        PlayEffectUI("EUI_GameP_07");
        mTaskCount++;
        TaskGuideFinish();

        StartCoroutine("FinishMis");
        PlayTaskSlider(false);
    }

    /// <summary>
    /// Adds two TaskPropItems under mPropAward on each call, named taskItem0 and taskItem1 every
    /// time.
    /// </summary>
    void initTaskPropItem()
    {
        TaskPropItem propItem = null;

        for (int j = 0; j < 2; j++)
        {
            propItem = AddElement<TaskPropItem>(mPropAward, string.Format("taskItem{0}", j));
            propItem.gameObject.transform.localScale = new Vector3(1, 1, 1);
            TaskPropList.Add(propItem);
        }
    }

    void TaskGuideFinish()
    {
        if (pd.pIsFinishTaskGuide)
            return;

        SingletonNoMono<RCGuideManager>.Instance.DisplayTaskFinish();
    }

    public void OnTaskCurPoint(TaskCalData taskData)
    {
        CommonPart(taskData);
    }

    /// <summary>
    /// 获取奖品数据
    /// </summary>
    /// <param name="id">任务ID</param>
    /// <param name="targetCount">任务目标值</param>
    /// <returns></returns>
    string GetAwardData(int id, int targetCount = 0)
    {


        string str = string.Empty;
        int filtId = 0;
        // filtTaskType maps target values to award indexes, and the first key equal to targetCount
        // wins. With no match the index stays 0. For example, {500:1, 1000:2} with target 1000
        // gives getAward[2].
        foreach (var item in ConfigDataT<RCTaskInfoData>.dataMap[id].filtTaskType)
        {
            if (item.Key == targetCount)
            {
                filtId = item.Value;
                break;
            }
        }
        str = ConfigDataT<RCTaskInfoData>.dataMap[id].getAward[filtId];

        return str;
    }

    /// <summary>
    /// On init it sets the icon, the award sprite and the task tip, where the tip's {0} is replaced
    /// by TaskMaxData. On every call it refreshes the slider, the counters and the text from the
    /// current data.
    /// </summary>
    void CommonPart(TaskCalData taskData, bool IsInitTask = false)
    {
        if (IsInitTask)
        {
            mMisIconImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, ConfigDataT<RCTaskInfoData>.dataMap[taskData.TaskTypeId].iconImg)));
            string awardName = GetAwardData(taskData.TaskTypeId, taskData.TaskMaxData);
            mMisAward.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(AWARDPATH, awardName.Split(':')[0])));
            mMisTag.Show();
            string tip = ConfigDataT<RCTaskInfoData>.dataMap[taskData.TaskTypeId].content;
            PlayEffectUI("EUI_GameP_06", string.Format(tip, taskData.TaskMaxData));
        }

        // Progress is a float ratio; for example 350 of 500 gives 0.7. The cast keeps integer
        // division from truncating it to 0.
        mMisSlider.value = (float)taskData.TaskCurData / (float)taskData.TaskMaxData;
        CurPropNum.SetText(taskData.TaskCurData.ToString() + "/" + taskData.TaskMaxData.ToString());
        CurPropText.SetText(string.Format(ConfigDataT<RCTaskInfoData>.dataMap[taskData.TaskTypeId].content, taskData.TaskMaxData));
        CurProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, ConfigDataT<RCTaskInfoData>.dataMap[taskData.TaskTypeId].iconImg)));

        mTaskSliderFillImg.image.fillAmount = mMisSlider.value;
        mTagNum.SetText(taskData.TaskCurData.ToString());

        if (IsInitTask)
        {
            if (taskData.TaskTypeId != 50 && taskData.TaskTypeId != 2)
            {
                LoopShortTask();
            }
            TaskGuideInit();
        }
        else
        {
            if (taskData.TaskTypeId != 50 && taskData.TaskTypeId != 2)
            {
                LoopShortTask();
            }
        }

        if (taskData.TaskTypeId != 50 && taskData.TaskTypeId != 2)
        {
            LoopLongTask();
        }
        LoopLongTask();


    }

    /// <summary>
    /// The coroutine is started and stopped by name, so StopCoroutine with the same string can
    /// cancel it. This restarts its 6 s wait.
    /// </summary>
    void LoopShortTask()
    {
        StopCoroutine("HideTaskObj");
        StartCoroutine("HideTaskObj", 6f);
    }

    void LoopLongTask()
    {
        StopCoroutine("HideTaskObjByNot");
        StartCoroutine("HideTaskObjByNot");
    }

    IEnumerator HideTaskObj(float time = 3f)
    {
        yield return new WaitForSeconds(time);
    }

    IEnumerator HideTaskObjByNot()
    {
        yield return new WaitForSeconds(20f);
        yield return new WaitForSeconds(6f);
    }

    /// <summary>
    /// Waits 1.8 s in total and then clears the task effect, which OnTaskFinishPoint turned on.
    /// </summary>
    IEnumerator FinishMis()
    {
        yield return new WaitForSeconds(0.8f);
        yield return new WaitForSeconds(1f);
        ResetTaskEffect();
    }

    /// <summary>
    /// mTaskObj needs two UITweenPosition components. The first slides the task panel in after
    /// activating it, and the second slides it out.
    /// </summary>
    void PlayTaskSlider(bool Isforward = true)
    {
        if (Isforward)
        {
            mIsPlayedTaskAni = Isforward;
            mTaskObj.SetActive(true);
            mTaskObj.GetComponents<UGUI.UITweenPosition>()[0].enabled = true;
            mTaskObj.GetComponents<UGUI.UITweenPosition>()[0].ResetToBeginning();

        }
        else
        {
            mIsPlayedTaskAni = Isforward;
            mTaskObj.GetComponents<UGUI.UITweenPosition>()[1].enabled = true;
            mTaskObj.GetComponents<UGUI.UITweenPosition>()[1].ResetToBeginning();
        }
    }



    /// <summary>
    /// Entering space freezes the distance task, because Update checks pIsInSpace, stores the coin
    /// count and stops the task timers.
    /// </summary>
    public void OnTaskHide()
    {
        TaskCalManager.Instance.pIsInSpace = true;
        mSpaceCoin = mCoinCount;

        if (TaskCalManager.Instance.pIsTasking)
        {
            StopCoroutine("HideTaskObj");
            StopCoroutine("HideTaskObjByNot");
        }
    }

    /// <summary>
    /// Leaving space moves the distance offset so that distance covered in space does not count.
    /// For example, with progress 200 and distance 1500 the offset becomes 1300, so the next frame
    /// still reads 200.
    /// </summary>
    public void OnTaskRestore()
    {
        mSpaceCoin = mCoinCount - mSpaceCoin;

        if (TaskCalManager.Instance.pIsTasking)
        {
            if (mDistanceCalData != null)
            {
                mDistanceCalData.TaskOffsetData = (int)mDistanceCount - mDistanceCalData.TaskCurData;
            }

            if (!mIsDisOrCoinTask)
            {
                LoopShortTask();
                LoopLongTask();
            }
        }

        TaskCalManager.Instance.pIsInSpace = false;

        // Shows the award effect with sprite 20004 on every restore, whether or not a task is
        // running.
        mPropAward.GetComponent<UIImage>().SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(AWARDPATH, 20004)));
        PlayEffectUI("EUI_GameP_07");
    }

    public void OnTaskClean()
    {
        if (TaskCalManager.Instance.pIsTasking)
        {
            StopCoroutine("HideTaskObj");
            StopCoroutine("HideTaskObjByNot");
        }
    }

    /// <summary>
    /// The effect length is skillTime at the config's getSkillLevel index. When any pet buffer
    /// exists, field 5 of the current pet's '|'-separated entry is added; for example 8 plus "2"
    /// gives 10.
    /// </summary>
    void RefreshSkill()
    {
        mSkillTotalCDTime = ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].skillCD;
        if (pd.SPetSkillBuf.Count > 0)
        {
            mSkillTotalEftTime = ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].skillTime[ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].getSkillLevel] + int.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[5]);
        }
        else
        {
            mSkillTotalEftTime = ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].skillTime[ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].getSkillLevel];
        }

        ResetSkillData();
        mImgSkill.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].skillImg)));
        mImgSkillName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].skillNameImg)));
    }

    void ResetSkillData()
    {
        mImgSkillMask.Hide();
        mSkillCDTime = 0;
        mIsSkill = false;
    }

    /// <summary>
    /// Only level 0 shows the best-score intro.
    /// </summary>
    void DisplayBestScore()
    {
        if (pd.pCurSelectLevel == 0)
        {
            StartCoroutine(DealyShowBestScore());
        }
    }

    /// <summary>
    /// Shows the best score after 3 s, hides it 3 s later, and after 2 more seconds lets Update
    /// show the gap. The whole sequence takes 8 s and is cancelled by StopAllCoroutines.
    /// </summary>
    IEnumerator DealyShowBestScore()
    {
        yield return new WaitForSeconds(3f);
        mTxtBestCount.SetText(pd.pBestScore.ToString());
        mImgBestDis.Show();
        yield return new WaitForSeconds(3f);
        mImgBestDis.Hide();
        yield return new WaitForSeconds(2f);
        mIsDealyShowBest = true;
    }
    /// <summary>
    /// Both the slot count and the filled images come from rankHp at the role's current level.
    /// </summary>
    void ResetHpInfo()
    {
        SetHpInfo();
        RefreshHpImg(ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].rankHp[pd.GetRoleLevel(pd.pInGameModelName)]);
    }

    /// <summary>
    /// Activates the first hpNum slot parents and deactivates the rest; for example hpNum 3 with
    /// five slots keeps slots 1 to 3.
    /// </summary>
    void SetHpInfo()
    {
        int hpNum = ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].rankHp[pd.GetRoleLevel(pd.pInGameModelName)];
        for (int i = 0, len = mListImgHp.Count; i < len; i++)
        {
            if (i < hpNum)
            {
                mListImgHp[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                mListImgHp[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the first hp images; for example hp 2 shows indexes 0 and 1. An hp of 0 or less hides
    /// them all.
    /// </summary>
    public void RefreshHpImg(int hp)
    {
        for (int i = 0, len = mListImgHp.Count; i < len; i++)
        {
            if (hp - 1 >= i)
            {
                mListImgHp[i].Show();
            }
            else
            {
                mListImgHp[i].Hide();
            }
        }
    }

    private void DisplayBossUI()
    {
        OnTaskClean();
        SetBaseInfoPos(false);
    }

    /// <summary>
    /// Shows the boss health bar; BossHpShow records that it is up.
    /// </summary>
    public void DisplayBossHPAni()
    {
        if (mBossUIInfo == null)
            return;
        mBossUIInfo.Show();
        BossHpShow = true;
    }

    /// <summary>
    /// Restores the normal layout, then hides the whole Bottom group until DisplayBaseInfoUI shows
    /// it again.
    /// </summary>
    private void DisplayNormalUI()
    {
        SetBaseInfoPos();
        mBtnBigSkill.Hide();
        mObjBaseInfo.SetActive(false);
    }

    public void DisplayBaseInfoUI()
    {
        mObjBaseInfo.SetActive(true);
    }

    /// <summary>
    /// With isNormalUI true, the bottom group is shown and the two groups are placed by level. With
    /// false, nothing changes.
    /// </summary>
    private void SetBaseInfoPos(bool isNormalUI = true)
    {
        if (isNormalUI)
        {
            mObjBaseInfo.SetActive(true);
            if (pd.pCurSelectLevel == 0)
            {
                CommonSetPos(mRectTransBottomLeft, mAnchorsTopRight, mPosBottomLeft3[0]);
            }
            else
            {
                CommonSetPos(mRectTransBottomLeft, mAnchorsTopRight, mPosBottomLeft2[0]);
            }

            CommonSetPos(mRectTransPause, mAnchorsTopLeft, mPosPause[0]);
        }
    }

    /// <summary>
    /// For example, anchors (1,1,1,1) with position (-191,-65) place the pivot 191 units left of
    /// and 65 below the parent's top-right corner.
    /// </summary>
    private void CommonSetPos(RectTransform target, Vector4 anchors, Vector3 pos)
    {
        target.anchorMin = new Vector2(anchors.x, anchors.y);
        target.anchorMax = new Vector2(anchors.z, anchors.w);
        target.anchoredPosition3D = pos;
    }

    /// <summary>
    /// Calls are ignored while the coin tween is running. The finish callback clears the flag, so
    /// at most one replay is in flight.
    /// </summary>
    public void DisplayPickCoinUIEffect()
    {
        if (!mIsUIPickCoinFinish)
        {
            mIsUIPickCoinFinish = true;
            mUIPickCoinEft.enabled = true;
            mUIPickCoinEft.ResetToBeginning();
            mUIPickCoinEft.AddOnFinished(PickCoinEvent);
        }
    }

    /// <summary>
    /// Removing the callbacks keeps repeated plays from stacking handlers on the tween.
    /// </summary>
    private void PickCoinEvent(UGUI.UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        mIsUIPickCoinFinish = false;
        mUIPickCoinEft.enabled = false;

    }

    /// <summary>
    /// Only registers the close action for the title tip. The action hides and clears the tip and
    /// clears ActivityOnlineCtl's list.
    /// </summary>
    public void OpenAchiTip()
    {
        if (mUITitleTipInfo != null)
        {
            mUITitleTipInfo.SetAction(flag =>
            {
                mUITitleTipInfo.Hide();
                mUITitleTipInfo.Clear();
                ActivityOnlineCtl.Instance.ClearListA();
            });
        }

    }

    //就是用该方法判断 boss出现按钮显示不显示
    public void DisplayBtnBigSkill()
    {
        // Update decides the big-skill button's visibility again every frame, so this choice holds
        // only until the next frame.
        if (Gd.BossShow == false)
        {
            mBtnBigSkill.Show();
        }
        else
        {
            mBtnBigSkill.Hide();
        }
    }

    /// <summary>
    /// Shows the collect popup. It merges the inclusive id ranges of the given CollectMainData ids,
    /// picks one id at random, counts it in its group's entry in knowledgeNumList, and shows its
    /// text.
    /// </summary>
    public void CollectInit(string Collectid)
    {
        Collect.gameObject.SetActive(true);
        CollectText.gameObject.SetActive(true);
        SEHGameData.Instance.ShowCollect = true;
        mCollectFadeStarted = false;


        List<int> IdRangeTemp = new List<int>();
        for (int i = 0; i < Collect.transform.childCount; i++)
        {
            Collect.transform.GetChild(i).GetComponents<UGUI.UITweenColor>()[0].enabled = true;
            Collect.transform.GetChild(i).GetComponents<UGUI.UITweenColor>()[0].ResetToBeginning();

        }

        // Ids are separated by '|'; for example "2|3" with ranges [5,8] and [9,10] gives six
        // candidates.
        for (int i = 0; i < Collectid.Split('|').Count(); i++)
        {
            for (int j = ConfigDataT<CollectMainData>.dataMap[int.Parse(Collectid.Split('|')[i])].Range[0]; j <= ConfigDataT<CollectMainData>.dataMap[int.Parse(Collectid.Split('|')[i])].Range[1]; j++)
            {
                IdRangeTemp.Add(j);

            }
        }

        // Any entry of the merged range can be picked.
        int index = RandomHelper.GetRandom(0, IdRangeTemp.Count);
        // Keys are expected to run 1 to Count without gaps. Each group whose range holds the
        // picked id updates entry j - 1 as "j|count" and sets its title sprite.
        for (int j = 1; j <= ConfigDataT<CollectMainData>.dataMap.Keys.Count; j++)
        {

            if (IdRangeTemp[index] <= ConfigDataT<CollectMainData>.dataMap[j].Range[1] && IdRangeTemp[index] >= ConfigDataT<CollectMainData>.dataMap[j].Range[0])
            {
                int m;
                // A zero in knowledgeList means the id has not been seen. This check runs before
                // the text branch below records the id, so the group count rises only on the first
                // sighting.
                if (pd.knowledgeList[IdRangeTemp[index] - 1] == 0)
                {
                    m = int.Parse(pd.knowledgeNumList[j - 1].Split('|')[1]) + 1;
                    pd.CollectKnowNews[IdRangeTemp[index] - 1] = true;
                }
                else
                {
                    m = int.Parse(pd.knowledgeNumList[j - 1].Split('|')[1]);
                }
                CollectTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCollectPanel/{0}", string.Format("GT_{0}",j ))));
                string str = j.ToString() + "|" + m.ToString();
                pd.knowledgeNumList[j - 1] = str;
                pd.KnowNews[j - 1] = true;
            }
        }
        // Ids beyond the CollectData count show the text of entry 1 and are not recorded in
        // knowledgeList.
        if (IdRangeTemp[index] > ConfigDataT<CollectData>.dataMap.Keys.Count)
        {
            CollectText.SetText(("<color=#ffffff>" + ConfigDataT<CollectData>.dataMap[1].WContent1 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[1].RContent1 + "</color><color=#ffffff>"
                + ConfigDataT<CollectData>.dataMap[1].WContent2 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[1].RContent2 + "</color><color=#ffffff>"
                + ConfigDataT<CollectData>.dataMap[1].WContent3 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[1].RContent3 + "</color>"));
        }
        else
        {
            CollectText.SetText(("<color=#ffffff>" + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].WContent1 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].RContent1 + "</color><color=#ffffff>"
                + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].WContent2 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].RContent2 + "</color><color=#ffffff>"
                + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].WContent3 + "</color><color=#fff66a>" + ConfigDataT<CollectData>.dataMap[IdRangeTemp[index]].RContent3 + "</color>"));
            // Records the discovery order: knowledgeNum rises and the id's slot stores the new
            // value.
            if (pd.knowledgeList[IdRangeTemp[index] - 1] == 0)
            {
                pd.knowledgeNum++;
                pd.knowledgeList[IdRangeTemp[index] - 1] = pd.knowledgeNum;
            }

        }

    }

    /// <summary>
    /// Plays the egg popup: the sound and effect start, EggPic is placed at (80,0,0) for
    /// MoveToList, and both groups' in-tweens restart.
    /// </summary>
    public void EggCollectPanel()
    {
        eggEffect.SetActive(true);
        SEHAudioManager.Instance.PlayAudio("GetProp", false, true, AudioType.Sound);
        EggPic.transform.localPosition = new Vector3(80, 0, 0);
        EggPic.Show();
        EggCollect.Show();
        EggCollect.transform.GetChild(1).GetChild(1).transform.localScale = new Vector3(1, 1, 1);
        EggCollect.transform.GetChild(0).GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
        EggCollect.transform.GetChild(0).GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
        EggCollect.transform.GetChild(1).GetChild(1).GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
        EggCollect.transform.GetChild(1).GetChild(1).GetComponents<UGUI.UITweenerBase>()[0].enabled = true;


        // Earlier eggs fill at once, the newest slot waits for EggShow, and empty slots hide. For
        // example, with three eggs slots 0 and 1 fill now, slot 2 fills at 1.6 s and slot 3 is
        // hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i < pd.pEggList.Count && i != pd.pEggList.Count - 1)
            {
                EggImgList[i].SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, string.Format("Egg_{0}", pd.pEggList[i]))));
                EggCollect.transform.GetChild(0).GetChild(i).GetChild(0).gameObject.SetActive(true);

            }
            else if (i == pd.pEggList.Count - 1)
            {
                Invoke("EggShow", 1.6f);
            }
            else
            {
                EggCollect.transform.GetChild(0).GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
        // HideShow plays the out-tweens 3 s after the popup opens.
        Invoke("HideShow", 3);
    }

    /// <summary>
    /// Refills every slot up to the egg count, including the newest.
    /// </summary>
    void EggShow()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i < pd.pEggList.Count)
            {
                EggCollect.transform.GetChild(0).GetChild(i).GetChild(0).gameObject.SetActive(true);
                EggCollect.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<UIImage>().SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GAMEPANEL, string.Format("Egg_{0}", pd.pEggList[i]))));
            }
        }
    }

    /// <summary>
    /// Plays the second tweener on both groups, then turns off the egg effect 0.5 s later.
    /// </summary>
    void HideShow()
    {
        EggCollect.transform.GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
        EggCollect.transform.GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
        EggCollect.transform.GetChild(1).GetChild(1).GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
        EggCollect.transform.GetChild(1).GetChild(1).GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
        StartCoroutine(HideEggEffect(0.5f));
    }
    IEnumerator HideEggEffect(float time)
    {
        yield return new WaitForSeconds(time);
        eggEffect.SetActive(false);
    }

    /// <summary>
    /// Steps EggPic toward slot pEggList.Count - 1 at 900 units per second. From (80,0,0) to
    /// (-326,-151,0) is about 433 units, about 0.48 s. MoveTowards returns the exact target on
    /// arrival, so the equality check ends the move.
    /// </summary>
    void MoveToList()
    {
        if (pd.pEggList.Count > 0)
        {
            EggPic.transform.localPosition = Vector3.MoveTowards(EggPic.transform.localPosition, EggPos[pd.pEggList.Count - 1], 900 * Time.deltaTime);
            if (EggPic.transform.localPosition == EggPos[pd.pEggList.Count - 1])
            {
                SEHGameData.Instance.GetEgg = false;
                EggPic.Hide();
            }
        }
    }


    /// <summary>
    /// 显示获得的道具
    /// </summary>
    /// <param name="PropType">道具id</param>
    public void GetPropTip(int PropType, int PropNum)
    {
        // The icon uses AWARDPATH with the prop id, and the amount shows as "+n".
        GetProp.Show();
        GetPropImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(AWARDPATH,PropType)));
        GetPropNum.SetText("+" + PropNum.ToString());
        // Each call queues its own hide, so a hide from an earlier call can close a newer tip
        // before its 2 s are up.
        Invoke("HideGetPropTip", 2.0f); 
    }

    void HideGetPropTip()
    {
        GetProp.Hide();
    }
}
