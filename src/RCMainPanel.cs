/*
 * Runs the game's main menu screen. OnCreate looks up every widget by its hierarchy path and
 * routes nearly all buttons to the one OnButtonClick dispatcher, which a shared click lock in
 * SEHGameData gates. OnShow rebuilds the 3D role scene, plays the entry tweens of four button
 * groups, and refreshes the map carousel, red dots and gift buttons. A press and release on the
 * map button either open the map panel or set isChange, which Update turns into a swipe: pd.MapPos
 * targets move by 600 and MoveTo eases the map nodes toward them each frame. Starting a level
 * plays the exit tweens, and when the bottom group's exit tween finishes, FinishEvent calls
 * StartFunc, which spends stamina, saves and hides the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using Object = UnityEngine.Object;

public class RCMainPanel : UIBoxBase {

    /// <summary>
    /// Press and release pointer positions on the map button. CheckMousePos compares only their x
    /// values.
    /// </summary>
    private Vector3 DownPos = new Vector3(0, 0, 0);
    private Vector3 UpPos = new Vector3(0, 0, 0);
    private const string PATH = "Image/RCat/RCMainPanel/{0}";
    private const string SLGPATH = "Image/RCat/RCSLGPanel/{0}";
    /// <summary>
    /// One PointItem per map config entry. initPointItem clears and refills it on every show.
    /// </summary>
    List<PointItem> PointList = new List<PointItem>();
    /// <summary>
    /// Speed of the map carousel in local units per second, used by MoveTo. One 600-unit slot shift
    /// takes 600 / 2300 ≈ 0.26 s, about 16 frames at 60 fps.
    /// </summary>
    private int MapSpeed = 2300;
    public UIButton mBtnMap;
    /// <summary>
    /// Set on every release of the map button and consumed by the next Update, which swipes only
    /// when CheckMousePos reports a horizontal drag.
    /// </summary>
    bool isChange = false;
    GameObject Pointobject;
    UIButton AddPetEgg;
    UIText TestText;
    public UIImage Common;
    public GameObject BottonCommon;
    public GameObject LeftTopCommon;
    public GameObject RightTopCommon;
    public GameObject UpCommon;
    UIButton mBtnRole;//随机人物改变按钮
    UIRawImage mRawPet;
    UIRawImage mRawRole;
    UIButton giftTest;
    UIImage advertisement;
    UIText physical;//体力
    UIButton Btnphysical;//购买体力按钮
    UIText BestDic;//最高分数
    UIText ScoreBuffe;
    public UIButton mBtnNoviceGift;//新手礼包
    UIButton mBtnThreeStarGift;//三星礼包
    UIButton ButtonBuffe;
    UIButton mBtnTool;
    private UIButton mBtnCloth;
    DateTime dt;
    private bool mIsFirstMain = true;//是否是第一次返回主界面
    List<GameObject> mPointsList = new List<GameObject>();
    UIButton mBtnSLG;
    UIButton mBtnUpgrade;
    UIButton mBtnSetting;
    UIButton mBtnShop;
    UIButton mBtnSign;
    UIImage SignRedPoint;
    UIButton mBtnActivity;
    UIButton mBtnComplaint;
    UIButton mBtnAchievement;
    UIButton mBtnMiddle;
    UIButton mBtnHouse;
    UIButton mBtnLevel;
    UIButton mBtnMore;
    private UIButton mRankBtn;
    private UIButton mEggBtn;
    private UIButton mPetBtn;
    private UIButton mPetShowBtn;
    private UIButton mChallengeBtn;
    private UIButton mBtnCollect;
    UIImage clothTipPic;
    UIImage EggPic;
    UIImage PetTipPic;
    private float TipTimer = 0;
    private float TipShowTimer;
    private  bool TipStar = false;
    private UIImage mRoleName;
    private GameObject mFunBtns;
    private GameObject mRolePoint;
    /// <summary>
    /// One-shot suppression. When it is false, CreateMainScene skips ControlRoleAudio once and then
    /// sets it back to true.
    /// </summary>
    private bool mIsOpenRoleAudio = true;

    public CJRoleManage pRoleManager
    {
        get { return mRoleManager; }
    }

    public UITitleTipInfo pUITitleTipInfo
    {
        get { return mUITitleTipInfo; }
    }

    public bool pIsOpenRoleAudio
    {
        set { mIsOpenRoleAudio = value; }
    }

    private RCPlayerData pd;

    /// <summary>
    /// Parallel lists with one entry per button group, in the order bottom, left-top, right-top,
    /// up. Entry i is the first UITweenerBase of the group here and the second in mOutUIPosList.
    /// </summary>
    private System.Collections.Generic.List<UGUI.UITweenerBase> mInUIPosList;
    private System.Collections.Generic.List<UGUI.UITweenerBase> mOutUIPosList;
    /// <summary>
    /// True while the exit tweens run. It stops BtnStart_Func from registering FinishEvent twice.
    /// FinishEvent and OnShow reset it.
    /// </summary>
    private bool mIsUIPlaying;
    private UITitleTipInfo mUITitleTipInfo;
    private UIMainMood mUIMainMood;
    private UICoinDiamond mUICoinDiamond;
    private UIScoreInfo mUIScoreInfo;
    private UIButton mBtnHome;
    private UIButton mBtnLeft;
    private UIButton mBtnRight;
    private GameObject mObjCommonBtn;
    private UIText mTxtPhyTimer;//体力剩余时间
    /// <summary>
    /// Cached pages, each created on first use by its Refresh method and reused afterwards.
    /// </summary>
    private RCAchiPanel mAchiPanel;
    private RCSignPanel mSignPanel;
    private UpgradePanel mUpgradePanel;
    private RCGiftTestPanel mGiftTestPanel;
    private CJRoleManage mRoleManager;
    private Timer mDisPlayTimer;
    /// <summary>
    /// Set by CreateMainScene. StartWithoutLoading plays an effect on it, so a show must happen
    /// before a level starts.
    /// </summary>
    private RCMainScene mMainScene;
    /// <summary>
    /// Every lookup uses a fixed hierarchy path, so renaming or moving a node in the prefab breaks
    /// it here. Most buttons fire on click. The map button fires on press and release, the egg
    /// button on press, and two buttons use the add-click binding.
    /// </summary>
    protected override void OnCreate()
    {
        AddPetEgg = GetElement<UIButton>("ADDEGG");
        // Bound on press, so the shop opens as soon as the finger goes down.
        AddPetEgg.OnBindEventDown(OnButtonClick);
        TestText = GetElement<UIText>("ADDEGG/Text");

        mBtnCollect = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/CollectBtn");//收藏
        mBtnCollect.OnBindEventClick(OnButtonClick);
        mBtnMap = GetElement<UIButton>("Common/FunBtns/UpBtns/Common/MapBtn");
        // The map button needs both the down and up events: the down handler records DownPos and
        // the up handler records UpPos, telling a tap from a swipe.
        mBtnMap.OnBindEventDown(OnButtonClick);
        mBtnMap.OnBindEventUp(OnButtonUp);
        clothTipPic = GetElement<UIImage>("Common/FunBtns/RightTopBtns/Common/BtnCloth/pic");
        EggPic = GetElement<UIImage>("Common/FunBtns/RightTopBtns/Common/BtnEgg/pic");
        PetTipPic = GetElement<UIImage>("Common/FunBtns/RightTopBtns/Common/BtnPet/pic");
        Common = GetElement<UIImage>("Common");
        mRawRole = GetElement<UIRawImage>("Common/Role");
        mRawPet = GetElement<UIRawImage>("Common/Pet");
        mBtnRole = GetElement<UIButton>("Common/mBtnRole");
        mBtnRole.OnBindEventClick(OnButtonClick);
        giftTest = GetElement<UIButton>("Common/testGift");
        giftTest.OnBindEventClick(OnButtonClick);
        advertisement = GetElement<UIImage>("Common/Image");
        mFunBtns = transform.FindChild("Common/FunBtns").gameObject;
        physical = GetElement<UIText>("Common/Physical/Text");
        Btnphysical = GetElement<UIButton>("Common/Physical");
        Btnphysical.OnBindEventClick(OnButtonClick);
        BestDic = GetElement<UIText>("Common/FunBtns/UpBtns/Common/BestDic/Text");
        ButtonBuffe = GetElement<UIButton>("Common/FunBtns/UpBtns/Common/BestDic/btnBuffr");
        ButtonBuffe.OnBindEventClick(OnButtonClick);
        ScoreBuffe = GetElement<UIText>("Common/FunBtns/UpBtns/Common/BestDic/btnBuffr/buffe");
        mChallengeBtn = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/ChallengeBtn");//挑战
        mChallengeBtn.OnBindEventClick(OnButtonClick);
        mBtnCloth = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnCloth");//服装
        mBtnCloth.OnBindEventClick(OnButtonClick);
        mBtnSLG = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/BtnSLG");//塔防
        mBtnSLG.OnBindEventClick(OnButtonClick);
        mBtnHouse = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/BtnHouse");//基因复制
        mBtnHouse.OnBindEventClick(OnButtonClick);
        mBtnHome = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/BtnHome");
        mBtnHome.OnBindEventClick(OnButtonClick);
        mBtnLevel = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnStar");//关卡
        mBtnLevel.OnBindEventClick(OnButtonClick);
        mBtnThreeStarGift = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/mBtnThreeStarGift");//三星礼包
        mBtnThreeStarGift.OnBindEventClick(OnButtonClick);
        mBtnComplaint = GetElement<UIButton>("Common/FunBtns/LeftTopBtns/Common/BtnComplaint");//投诉反馈
        mBtnComplaint.OnBindEventClick(OnButtonClick);
        mBtnActivity = GetElement<UIButton>("Common/FunBtns/LeftTopBtns/Common/BtnActivity");//活动
        mBtnActivity.OnBindEventClick(OnButtonClick);
        mBtnSign = GetElement<UIButton>("Common/FunBtns/LeftTopBtns/Common/BtnSign");//签到
        mBtnSign.OnBindEventClick(OnButtonClick);
        SignRedPoint = GetElement<UIImage>("Common/FunBtns/LeftTopBtns/Common/BtnSign/Image");
        mBtnUpgrade = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnUpgrade");//进化
        mBtnUpgrade.OnBindEventClick(OnButtonClick);
        mBtnSetting = GetElement<UIButton>("Common/FunBtns/LeftTopBtns/Common/BtnSetting");//设置
        mBtnSetting.OnBindEventClick(OnButtonClick);
        mEggBtn = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnEgg");
        mEggBtn.OnBindEventClick(OnButtonClick);
        mPetBtn = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnPet");
        mPetBtn.OnBindEventClick(OnButtonClick);
        mBtnNoviceGift = GetElement<UIButton>("Common/FunBtns/LeftTopBtns/Common/BtnGift");//福利大厅
        mBtnNoviceGift.OnBindEventAddClick(OnButtonClick);
        mBtnShop = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnShop");//商店
        mBtnShop.OnBindEventClick(OnButtonClick);
        mBtnAchievement = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnAchievement");//成就
        mBtnAchievement.OnBindEventClick(OnButtonClick);
        mBtnTool = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/Tool");//道具
        mBtnTool.OnBindEventClick(OnButtonClick);
        mBtnMore = GetElement<UIButton>("Common/FunBtns/RightTopBtns/Common/BtnMore");//更多
        mBtnMore.OnBindEventClick(OnButtonClick);
        mBtnMiddle = GetElement<UIButton>("Common/FunBtns/MiddleBtns/BtnMiddle");//中间按钮
        mBtnMiddle.OnBindEventClick(OnButtonClick);
        mBtnLeft = GetElement<UIButton>("Common/CommonBtn/BtnLeft");//左按钮
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnRight = GetElement<UIButton>("Common/CommonBtn/BtnRight");//右按钮
        mBtnRight.OnBindEventClick(OnButtonClick);
        mRankBtn = GetElement<UIButton>("Common/FunBtns/BottomBtns/Common/RankBtn");
        mRankBtn.OnBindEventClick(OnButtonClick);

        mPetShowBtn = GetElement<UIButton>("Common/mBtnPet");
        mPetShowBtn.OnBindEventAddClick(OnButtonClick);

        mObjCommonBtn = transform.FindChild("Common/CommonBtn").gameObject;

        mRoleName = GetElement<UIImage>("Common/Board/Name");

        mRolePoint = transform.FindChild("Common/RolePoint").gameObject;

        // Cached player data singleton. Every later method reads and writes progress through it.
        pd = RCPlayerData.Instance;

        // Both lists must exist before CommondAddUIGroup fills them.
        mInUIPosList = new List<UITweenerBase>();
        mOutUIPosList = new List<UITweenerBase>();
        CommondAddUIGroup("Common/FunBtns/BottomBtns");
        CommondAddUIGroup("Common/FunBtns/LeftTopBtns");
        CommondAddUIGroup("Common/FunBtns/RightTopBtns");
        CommondAddUIGroup("Common/FunBtns/UpBtns");
        BottonCommon = transform.FindChild("Common/FunBtns/BottomBtns/Common").gameObject;
        LeftTopCommon = transform.FindChild("Common/FunBtns/LeftTopBtns/Common").gameObject;
        RightTopCommon = transform.FindChild("Common/FunBtns/RightTopBtns/Common").gameObject;
        UpCommon = transform.FindChild("Common/FunBtns/UpBtns/Common").gameObject;
        mUITitleTipInfo = GetElement<UITitleTipInfo>("Common/UITitleTipInfo");
        mUIMainMood = GetElement<UIMainMood>("Common/UIMainMood");
        mUIMainMood.Hide();


        // Each child of Points must have an "Image" child, or the lookup below fails with a null
        // reference.
        Transform pointsParent = transform.FindChild("Common/CommonBtn/Points");

        for (int i = 0, iMax = pointsParent.childCount; i < iMax; i++)
        {
            mPointsList.Add(pointsParent.GetChild(i).FindChild("Image").gameObject);
        }


        mUIScoreInfo = GetElement<UIScoreInfo>("Common/FunBtns/UIScoreInfo");
        mUICoinDiamond = GetElement<UICoinDiamond>("Common/FunBtns/UICoinDiamond");
        mTxtPhyTimer = GetElement<UIText>("Common/Physical/TxtPhyTimer");


        // Parent under which initPointItem creates the map selector items. It starts inactive.
        Pointobject = transform.FindChild("Common/FunBtns/UpBtns/Common/Point/Point").gameObject;
        Pointobject.SetActive(false);
    }

    /// <summary>
    /// Expects the node to carry at least two UITweenerBase components. The first goes to the entry
    /// list and the second to the exit list, in the order GetComponents returns them. With fewer
    /// than two, the indexing throws.
    /// </summary>
    private void CommondAddUIGroup(string node)
    {
        var com = transform.FindChild(node).GetComponents<UITweenerBase>();

        mInUIPosList.Add(com[0]);
        mOutUIPosList.Add(com[1]);

    }

    /// <summary>
    /// Shows only the map node of the current map, child MapId - 1. For example, MapId 3 leaves
    /// only child 2 active.
    /// </summary>
    public void LevelMap()//地图图标
    {
        for (int i = 0; i < mBtnMap.transform.childCount; i++)
        {
            if (i == pd.MapId - 1)
            {
                mBtnMap.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                mBtnMap.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        // For the five leading children of the current map node, the schedule check runs last and
        // decides the final state. A child stays active when its index is at most
        // pMapschedule[MapId - 1]. With a schedule of 2, children 0 to 2 are active and children 3
        // and 4 are hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i == mBtnMap.transform.GetChild(pd.MapId - 1).transform.childCount)
            {
                if (pd.isUnlockMap(pd.MapId))
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).transform.GetChild(i).gameObject.SetActive(true);
                } 
            }
            else
            {
                if (i == pd.MapId - 1)
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).transform.GetChild(i).gameObject.SetActive(false);
                }

                if (i <= pd.pMapschedule[pd.MapId - 1])
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(i).transform.gameObject.SetActive(true);
                }
                else
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(i).transform.gameObject.SetActive(false);
                }
            }
        }
        MaxEffect();
    }

    /// <summary>
    /// Each map node's last child holds a marker at its child 0. The marker is shown and both its
    /// tweens restart only when the current map's schedule equals mapMaxLevel in the map config.
    /// Otherwise the current map's marker is hidden and its second tween disabled.
    /// </summary>
    void MaxEffect()
    {
        if (pd.pMapschedule[pd.MapId - 1] == ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel)
        {
            for (int i = 1; i <= 5; i++)
            {
                if (i == pd.MapId)
                {

                    if (pd.pMapschedule[pd.MapId - 1] == ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel)
                    {
                        mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 1).GetChild(0).gameObject.SetActive(true);
                        mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
                        mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();

                        mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
                        mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
                    }
                }
                else
                {
                    mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].enabled = false;
                    // Hides the markers of the other map nodes among the first five while the
                    // current one is at max.
                    mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 1).GetChild(0).gameObject.SetActive(false);

                }
            }
        }
        else
        {
            mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UGUI.UITweenerBase>()[1].enabled = false;
            mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every caller passes pd.MapId, so the lock check and the tween target refer to the same map.
    /// An unlocked map restarts the tween on each grandchild under its first N children, where N is
    /// the number of map config entries, and hides the child at childCount - 3. A locked map shows
    /// that child instead.
    /// </summary>
    void MapAddUIGroup(int mapId)
    {
        if (pd.isUnlockMap(pd.MapId))
        {
            for (int j = 0; j < ConfigDataT<MapData>.dataMap.Keys.Count; j++)
            {
                for (int i = 0; i < mBtnMap.transform.GetChild(mapId - 1).GetChild(j).transform.childCount; i++)
                {
                    (mBtnMap.transform.GetChild(mapId - 1).GetChild(j).transform.GetChild(i).GetComponent<UGUI.UITweenerBase>()).enabled = true;
                    mBtnMap.transform.GetChild(mapId - 1).GetChild(j).transform.GetChild(i).GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
                }
            }

            mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 3).gameObject.SetActive(false);
        }
        else {
            mBtnMap.transform.GetChild(pd.MapId - 1).GetChild(mBtnMap.transform.GetChild(pd.MapId - 1).childCount - 3).gameObject.SetActive(true);
        }

        // Finishes with LevelMap, so the visibility set above is refreshed from the schedule and
        // the max marker.
        LevelMap();
    }

    /// <summary>
    /// Callback of the bottom group's exit tween. It clears all finish listeners so the next
    /// BtnStart_Func registers exactly one. It then starts the level and releases the play guard.
    /// </summary>
    private void FinishEvent(UGUI.UITweenerBase ui)
    {

        mOutUIPosList[0].RemoveAllOnFinished();
        StartFunc();
        mIsUIPlaying = false;
    }


    protected override void OnShow()
    {
        base.OnShow();
        // The analytics event is reported only once the guide is finished.
        Debug.Log(pd.pEggList.Count);
        //上报神策
        if (pd.pIsFinishGuide)
        {
            SystemCaller.Instance.OnEvent("MainPanel", "0", "0");
        }

        // MapAddUIGroup runs before CreateMainScene, so the map UI is ready even when the scene
        // provides no role manager.
        MapAddUIGroup(pd.MapId);
        Common.Show();

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Hide();
        }

        CreateMainScene();

        // The exit tweens are disabled before InUIEffect restarts the entry tweens, so the two
        // don't act on the groups at the same time.
        mIsUIPlaying = false;

        for (int i = 0, iMax = mOutUIPosList.Count; i < iMax; i++)
        {
            mOutUIPosList[i].enabled = false;
        }

        InUIEffect();

        #region 一般主界面操作

        CommonPart();
        #endregion

        //领取每日登陆奖励检测
        if (pd.CheckSignDate())
        {
            SignRedPoint.Show();
        }
        else
        {
            SignRedPoint.Hide();
        }


        // The map selector, map icons and new-item pulses are rebuilt on every show, after
        // CommonPart has applied the guide state.
        initPointItem();

        LevelMap();
        TipShow();
        // The novice gift button is visible only while pd.IsNovie is false.
        if (pd.IsNovie)
        {
            mBtnNoviceGift.Hide();
        }
        else
        {
            mBtnNoviceGift.Show();
        }

        // a scene whose task is done: the task page unlocks it and pays
        if (pd.CanUnlockScene(1) || pd.CanUnlockScene(2))
        {
            // The callback turns role audio back on when the task page closes.
            RCTaskPanel taskPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCTaskPanel>();
            if (taskPanel != null)
            {
                taskPanel.SetAction(delegate (bool flag)
                {
                    ControlRoleAudio(true);
                });
                taskPanel.Show();
            }
        }
    }

    /// <summary>
    /// 设置某一按钮可见与不可见..(屏蔽部分的游戏外功能)
    /// </summary>
    private void CommonPart()//活动翻出
    {
        //活动
        if (SystemCaller.Instance.GameAct_Function() == 0)
        {
            mBtnActivity.Hide();
        }
        else {
            mBtnActivity.Show();
        }

        //玩家投诉
        if (SystemCaller.Instance.TouShu_Ctl() == 0)
        {
            mBtnComplaint.Hide();
        }
        else
        {
            mBtnComplaint.Show();
        }

        //其它游戏
        mBtnMore.Hide();
        if (SystemCaller.Instance.MoreGame_Function() == 1)
        {
            mBtnMore.Show();
        }

        // Guide runs before the icon refresh and turns the four button groups on or off, depending
        // on guide progress.
        Guide();

        RefreshIconTag();

        CheckOpenMode();

        mIsFirstMain = false;
        mUITitleTipInfo.Show();
    }

    void Test()
    {
        RCGiftTestPanel mgiftTestPanel;

        mgiftTestPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftTestPanel>();
        if (mgiftTestPanel != null)
        {
            mgiftTestPanel.Show();
        }
    }

    void HideBtn()//隐藏
    {
        mBtnSetting.Hide();
        mBtnSign.Hide();
        mBtnCollect.Hide();
        mChallengeBtn.Hide();
        mEggBtn.Hide();
        mPetBtn.Hide();
        mBtnCloth.Hide();
        mBtnLevel.Hide();
    }

    private void Guide()
    {
        // While the guide is unfinished, the guide panel opens at the egg step if more than two
        // steps are done and an egg was picked, and at the main start otherwise. The four corner
        // button groups stay hidden while it runs.
        RCGuideManager guideManager = SingletonNoMono<RCGuideManager>.Instance;

        if (!guideManager.IsFinishGuide())
        {
            RCGuidePanel guidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>();
            if (guidePanel != null)
            {
                
                if (pd.pFinishGuideStep > 2 && pd.IsPickEgg )
                {
                    guidePanel.Egg();
                }
                else
                {
                    
                    guidePanel.MainStart();
                }

                BottonCommon.SetActive(false);
                LeftTopCommon.SetActive(false);
                RightTopCommon.SetActive(false);
                UpCommon.SetActive(false);
                guidePanel.Show();
            }
        }
        else if (guideManager.IsFinishGuide())
        {
            // Once the guide is finished, the daily achievement moves from 0 to 1, is saved and is
            // queued for ActivityOnlineCtl. Later shows find it at 1 or more and skip this block.
            AchieveBase dayFinishGuide = pd.GetAchieveBase(EnumDataDef.DifferenceData.DayFinishGuide);
            if (dayFinishGuide.pAchieveProcess < 1)
            {
                dayFinishGuide.pAchieveProcess++;
                pd.SetAchieveBase(dayFinishGuide);
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(dayFinishGuide.pAchieveType, 0);
                pd.Save();
            }

            BottonCommon.SetActive(true);
            LeftTopCommon.SetActive(true);
            RightTopCommon.SetActive(true);
            UpCommon.SetActive(true);
        }
    }

    /// <summary>
    /// StopAllCoroutines also cancels a pending DealyDisplayChange or DealyHideEffect started by
    /// this panel.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();

        if (mUIScoreInfo != null)
        {
            mUIScoreInfo.Hide();
        }

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Hide();
        }

        ControlRoleAudio(false);

        StopAllCoroutines();

        mUITitleTipInfo.Hide();
        mUIMainMood.Hide();
    }
    //切换到连续跑模式
    public void EndlessStart(int level)
    {
        pd.pCurSelectLevel = level;
        BtnStart_Func();
        SceneSectionManager.Instance.StartGamePre(RCPlayerData.Instance.pCurSelectLevel);
    }

    /// <summary>
    /// Click lock: the first accepted click sets IsClickMainPanelBtn, and further clicks are
    /// ignored until it is cleared. Shown code clears it in the shop, SLG, house and arrow
    /// branches, in the pet-show branch when no pet is owned, in the role-upgrade close callback,
    /// and in OnButtonUp. Other branches leave it set.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        ControlRoleAudio(false);
      
        if (!SEHGameData.Instance.IsClickMainPanelBtn)
        { 
            SEHGameData.Instance.IsClickMainPanelBtn = true;
            // Opening the wardrobe clears the new-cloth flag, so TipShow stops that button's pulse
            // on the next show.
            if (go == mBtnCloth.gameObject)
            {
                pd.NewCloth = false;//消除红点

                RCToolPanel cloth = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCToolPanel>();
                if (cloth != null)
                {
                    if (pd.NewClothid.Count != 0)
                    {
                        // Takes the first character of the first new cloth id's text. For example,
                        // 3105 gives role 3.
                        cloth.Roleid = int.Parse(pd.NewClothid[0].ToString()[0].ToString());
                    }
                    else
                    {
                        // Turns the current model id into a role index. For example, "2101" gives
                        // (2101 - 101) / 1000 = 2.
                        cloth.Roleid = (int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurrentId()) - 101) / 1000;
                    }

                    cloth.Show();
                }
                Common.Hide();
                if (!SEHGameData.Instance.IsClickMainPanelBtn)
                {
                    SystemCaller.Instance.OnEvent("MainPanel", "GoToToolPanel", "0");
                }
            }
            else if (go == mBtnSetting.gameObject)//设置
            {
                var setPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSettingPanel>();
                if (setPanel != null)
                {
                    setPanel.Show();
                    setPanel.SetAction(delegate (bool falg)
                    {
                        ControlRoleAudio(true);
                    });
                }
            }
            else if (go == mBtnShop.gameObject || go == mBtnSLG.gameObject || go == mBtnHouse.gameObject)//商店
            {
                Debug.Log(pd.BackClothid());
                // these open no page that would clear the click lock
                SEHGameData.Instance.IsClickMainPanelBtn = false;
            }
            else if (go == mBtnMiddle.gameObject)//角色升级
            {
                RCUpRolePanel upRolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCUpRolePanel>();
                if (upRolePanel != null)
                {
                    upRolePanel.SetRoleManager(mRoleManager);
                    upRolePanel.SetAction(delegate (bool flag)
                    {
                        SEHGameData.Instance.IsClickMainPanelBtn = false;
                        // On close, the camera returns to its origin position and rotation from
                        // MainSceneDef.
                        UISceneCameraManager.Instance.StartMove(SingletonNoMono<MainSceneDef>.Instance.pCamOriginPos, true, SingletonNoMono<MainSceneDef>.Instance.pCamOriginRota, true, 5);
                        ControlRoleAudio(true);
                    });
                    upRolePanel.Show();
                }
            }
            else if (go == mBtnSign.gameObject)//签到
            {
                SignFunC();
            }
            else if (go == mBtnActivity.gameObject)//活动
            {
                if (SystemCaller.Instance.GameAct_Function() == 1)
                {
                    SystemCaller.Instance.GameActStart_Function();
                }
                else
                {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "暂无活动，敬请期待");
                }
            }
            else if (go == mBtnComplaint.gameObject)//反馈投诉
            {
                RCComplaintPanel complaintPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCComplaintPanel>();
                if (complaintPanel != null)
                {
                    complaintPanel.Show();
                }
            }
            else if (mBtnRight.gameObject == go)
            {
                MoveLeftRight();
                // the arrows open no panel that would clear the click lock
                SEHGameData.Instance.IsClickMainPanelBtn = false;
            }
            else if (go == mBtnUpgrade.gameObject || go == ButtonBuffe.gameObject)//升级
            {
                // The title tip is hidden and cleared before the upgrade page opens. The close
                // callback refreshes the upgrade red dot.
                mUITitleTipInfo.Hide();
                mUITitleTipInfo.Clear();
                UpgradePanel upgradePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<UpgradePanel>();
                if (upgradePanel != null)
                {
                    upgradePanel.SetAction(delegate (bool flag1)
                    {
                        RefreshUpgradeIcon();
                        ControlRoleAudio(true);
                    });
                    upgradePanel.Show();
                }
            }
            else if (go == mBtnAchievement.gameObject)
            {
                mUITitleTipInfo.Hide();
                mUITitleTipInfo.Clear();
                RCAchiPanel tPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCAchiPanel>();

                if (tPanel != null)
                {
                    tPanel.SetAction(delegate (bool flag)
                    {
                        RefreshAchiIcon();
                        ControlRoleAudio(true);
                    });
                    tPanel.Show();
                }
            }
            else if (go == mBtnHome.gameObject)
            {
                // The function buttons and arrows are hidden while the home page is open, and its
                // close callback restores them and refreshes the score info. HomeFunc below then
                // opens the upgrade page with the same hiding.
                var homePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCHomePanel>();
                if (homePanel != null)
                {
                    homePanel.SetAction(delegate (bool flag)
                    {
                        mFunBtns.SetActive(true);
                        mObjCommonBtn.SetActive(true);

                        if (mUIScoreInfo != null)
                        {
                            mUIScoreInfo.RefreshUI();
                        }

                        ControlRoleAudio(true);
                    });

                    mFunBtns.SetActive(false);
                    mObjCommonBtn.SetActive(false);
                    homePanel.Show();
                }

                HomeFunc();


            }
            else if (go == mBtnMore.gameObject)
            {
                SystemCaller.Instance.MoreGameStart_Function();
            }
            else if (go == mBtnTool.gameObject)//道具
            {
                RCToolPanel tool = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCToolPanel>();
                if (tool != null)
                {
                    // The wardrobe needs its role (1..5) before Show, as the cloth button gives it.
                    tool.Roleid = (int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurrentId()) - 101) / 1000;
                    tool.Show();
                }
            }
            else if (go == mEggBtn.gameObject)//进化
            {
                RCEggPanel mEggPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>();
                if (mEggPanel != null)
                {
                    mEggPanel.Show();

                }
            }
            else if (go == mPetBtn.gameObject)//宠物
            {
                RCPetPanel petPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>();
                if (petPanel != null)
                {
                    // Restarts the first position tween on the pet panel's mask before Show, so
                    // the slide-in starts from its beginning.
                    petPanel.Mask.GetComponents<UITweenPosition>()[0].ResetToBeginning();
                    petPanel.Mask.GetComponents<UITweenPosition>()[0].enabled = true;
                    petPanel.Show();
                }
                // Clears the new-pet flag, so the pet pulse stops on the next TipShow.
                pd.NewPet = false;


            }
            else if (go == mBtnLeft.gameObject)
            {
                MoveLeftRight(false);
                // the arrows open no panel that would clear the click lock
                SEHGameData.Instance.IsClickMainPanelBtn = false;
            }
            else if (go == mBtnLevel.gameObject)//无限
            {
                // Endless mode starts only on an unlocked map. The level id is 10 + MapId, so map
                // 2 starts level 12.
                if (pd.isUnlockMap(pd.MapId))
                {
                    pd.pClickStartNum += 1;
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
                    EndlessStart(10 + pd.MapId); 
                }
                else {
                    UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "当前小地图还未解锁哦~");
                }
                
            }
            else if (go == Btnphysical.gameObject) {//体力购买按钮
                RCShopPanel shopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
                if (shopPanel != null)
                {
                    shopPanel.Show();
                }
            }
            else if (go == mRankBtn.gameObject)
            {
                RCRankPanel rankPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRankPanel>();
                if (rankPanel != null) {
                    rankPanel.Show();
                }
            }
            else if (go == giftTest.gameObject) {//礼包界面[测试]
                // Opens a fixed chain of gift popups. Each gift's callback opens the next, and the
                // last callback does nothing.
                UIManager.Instance.GiftClick(201, delegate (bool flag) {
                    UIManager.Instance.GiftClick(202, delegate (bool flag1) {
                        UIManager.Instance.GiftClick(203, delegate (bool flag2) {
                            UIManager.Instance.GiftClick(204, delegate (bool flag3) {
                                UIManager.Instance.GiftClick(206, delegate (bool flag4) {
                                    UIManager.Instance.GiftClick(210, delegate (bool flag5) {
                                        UIManager.Instance.GiftClick(212, delegate (bool flag6) {
                                            UIManager.Instance.GiftClick(214, delegate (bool flag7) {
                                                UIManager.Instance.GiftClick(219, delegate (bool flag9) {
                                                },0); 
                                            },0);
                                        },0);
                                    },0);
                                },0);
                            },0); 
                        },0);
                    },0);
                },0);
            }
            else if (go == mBtnRole.gameObject) {//随机切换人物按钮
                var rolechange = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRoleChangePanel>();
                if (rolechange != null)
                {
                    rolechange.ShowId = (int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurrentId()) - 101) / 1000;
                    rolechange.Show();
                }
            }
            else if (go == mBtnMap.gameObject)
            {

                // The press on the map button passes through the click lock like any click and
                // sets it. OnButtonUp then records UpPos and releases the lock.
                DownPos = Input.mousePosition;
            }
            else if (go == AddPetEgg.gameObject) {

                RCShopPanel shopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
                if (shopPanel != null)
                {
                    shopPanel.Show();
                }
            }
            else if (go == mPetShowBtn.gameObject) {
                // CurPetid selects which pet the show page opens at. With no pets, nothing opens
                // and the lock is released.
                if (pd.PetNum.Count > 0)
                {
                    SEHGameData.Instance.pPetId = pd.CurPetid;//现在对应时间来显示宠物界面的相应位置
                    var petShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>();
                    if (petShowPanel != null)
                    {
                        petShowPanel.Show();
                    }
                }
                else {
                    SEHGameData.Instance.IsClickMainPanelBtn = false;
                }

                // The pet event is reported only when the lock is clear at this point.
                if (!SEHGameData.Instance.IsClickMainPanelBtn)
                {
                    SystemCaller.Instance.OnEvent("MainPanel", "GoToPetPanel", "0");
                }
            }
            else if (go == mChallengeBtn.gameObject) {//挑战
                RCChallengePanel challengePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCChallengePanel>();
                if (challengePanel != null)
                {
                    challengePanel.Show();
                }
            }
            else if (go == mBtnCollect.gameObject)
            {
                RCCollectPanel mCollectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCollectPanel>();
                if (mCollectPanel != null)
                {
                    mCollectPanel.Show();
                }
            }
            else if (go == mBtnNoviceGift.gameObject) {//福利大厅按钮
                // Each gift button reports its own analytics event, then opens its gift id with no
                // callback.
                SystemCaller.Instance.OnEvent("MainPanel", "新手礼包", "0");
                UIManager.Instance.GiftClick(216, null, 0);
            }
            else if (go == mBtnThreeStarGift.gameObject) {//三星礼包
                SystemCaller.Instance.OnEvent("MainPanel", "三星礼包", "0");
                UIManager.Instance.GiftClick(212, null, 0);
            }

        }

    }

    /// <summary>
    /// Only the map button uses the up event. It completes the press recorded in OnButtonClick.
    /// </summary>
    protected override void OnButtonUp(GameObject go)
    {
        if (go == mBtnMap.gameObject)
        {

            UpPos = Input.mousePosition;
            // Opens the map panel only on a tap. A longer horizontal drag is left to Update, which
            // turns it into a map swipe through isChange.
            if (CheckMousePos() == 0)
            {
                RCMapPanel map = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMapPanel>();
                if (map != null)
                {
                    map.Show();
                }
                SystemCaller.Instance.OnEvent("MainPanel", "GoToMapPanel", "0");
                Hide();
            }
            // isChange is set even after a tap. Update then sees CheckMousePos return 0 and leaves
            // the map as it is.
            isChange = true;
            //防止误操作代码..
            SEHGameData.Instance.IsClickMainPanelBtn = false;


        }
    }


    /// <summary>
    /// The close callback hides and re-shows the title tip, refreshes the sign red dot and restores
    /// role audio.
    /// </summary>
    public void SignFunC() {
        RCSignPanel signPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
        if (signPanel != null)
        {
            signPanel.SetAction(delegate (bool flag)
            {
                mUITitleTipInfo.Hide();
                mUITitleTipInfo.Show();
                RefreshSignIcon();
                ControlRoleAudio(true);
            });
            signPanel.Show();
        }
    }
    /// <summary>
    /// Clears the title tip, registers FinishEvent on the bottom group's exit tween and plays every
    /// exit tween. A second call while they play only clears the tip again, because mIsUIPlaying
    /// blocks a second registration.
    /// </summary>
    public void BtnStart_Func()
    {
        mUITitleTipInfo.Hide();
        mUITitleTipInfo.Clear();

        if (!mIsUIPlaying)
        {
            mOutUIPosList[0].AddOnFinished(new UnityEngine.Events.UnityAction<UGUI.UITweenerBase>(FinishEvent));
            mIsUIPlaying = true;

            ResetUIPosAni();
        }
    }

    /// <summary>
    /// Same sequence as BtnStart_Func. Its guard also blocks a start while the other's tweens play.
    /// </summary>
    private void StartUIAni()
    {

        mUITitleTipInfo.Hide();
        mUITitleTipInfo.Clear();

        if (!mIsUIPlaying)
        {
            mOutUIPosList[0].AddOnFinished(new UnityEngine.Events.UnityAction<UGUI.UITweenerBase>(FinishEvent));
            mIsUIPlaying = true;

            ResetUIPosAni();
        }
    }

    /// <summary>
    /// Stamina goes down by one only when it is above zero, so it never goes negative. The model
    /// name must parse as an int, since it is stored as the in-game model. Data is saved before the
    /// panel hides.
    /// </summary>
    private void StartFunc()
    {
        if (pd.pPhysical > 0)
        {
            pd.pPhysical--; //消耗体力
        }
        MainSceneDef.Instance.StopAllRoleAudio();

        pd.pInGameModelName = int.Parse(mRoleManager.GetCurModelName());
        pd.Save();
        Hide();

        SystemCaller.Instance.StartLevel(pd.pCurSelectLevel.ToString());

        StartWithoutLoading();
    }



    private void StartWithoutLoading()
    {
        // Needs mMainScene from an earlier CreateMainScene call, or this line throws.
        mMainScene.PlayEffect("EUI_00_06");
        MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame = true;
        MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack = true;
        MonoSingleton<ActivityOnlineCtl>.Instance.pFreeGiftCount = 0;
    }


    /// <summary>
    /// If the scene page is missing, mRoleManager keeps its previous value. If that is also null,
    /// the method returns before any model, pet or name setup.
    /// </summary>
    public void CreateMainScene()
    {
        mMainScene = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
        if (mMainScene != null)
        {
            mRoleManager = mMainScene.pRoleManager;
        }

        if (mRoleManager == null)
        {
            return;
        }

        mRoleManager.ActiveModel(pd.pInGameModelName.ToString());

        if (pd.PetNum.Count > 0)
        {
            // PetNum entries are '|' separated, and their second field is a key into the pet
            // config. CurPetid is a 1-based index into PetNum, so CurPetid 1 reads entry 0.
            SingletonNoMono<RCUILogic>.Instance.GetPetManager().ActiveSpecificModel(ConfigDataT<PetData>.dataMap[int.Parse(pd.PetNum[pd.CurPetid - 1].Split('|')[1])].ModeName);
        }

        if (mIsOpenRoleAudio)
        {
            ControlRoleAudio();
        }
        else {
            mIsOpenRoleAudio = true;
        }
        // The role's nameId fills the {0} in PATH, and the result is loaded as a sprite holder.
        mRoleName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCRoleInfoData>.dataMap[pd.pInGameModelName].nameId)));
    }


    private void RefreshIconTag()
    {
        RefreshAchiIcon();
        RefreshUpgradeIcon();
    }

    /// <summary>
    /// The page is created once and cached. Child 0 of the achievement button is its red dot.
    /// </summary>
    public void RefreshAchiIcon()
    {
        if (mAchiPanel == null)
        {
            mAchiPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCAchiPanel>();
        }

        if (mAchiPanel.CanShowMainTag())
        {

            mBtnAchievement.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            mBtnAchievement.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same lazy cache as RefreshAchiIcon. Child 0 of the sign button shows while signing is
    /// possible.
    /// </summary>
    private void RefreshSignIcon()
    {
        if (mSignPanel == null)
        {
            mSignPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
        }

        if (mSignPanel.IsCanSign())
        {

            mBtnSign.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            mBtnSign.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the same page type as the upgrade button and HomeFunc. Child 0 of the upgrade button is
    /// its red dot.
    /// </summary>
    public void RefreshUpgradeIcon()
    {
        if (mUpgradePanel == null)
        {
            mUpgradePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<UpgradePanel>();
        }

        if (mUpgradePanel.CanShowMainTag())
        {

            mBtnUpgrade.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            mBtnUpgrade.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Compares the press and release x positions on the map button. It returns 1 when the finger
    /// moved left, 2 when it moved right, and 0 when it moved less than 40 pixels, the swipe
    /// distance of InputGesture2, so a drifting tap is still a tap.
    /// </summary>
    private int CheckMousePos()
    {
        int Pos = 0;
        // The sign of DownPos.x - UpPos.x gives the direction. For example, a press at 500 and a
        // release at 430 give 70, so 1. A release at 480 gives 20, so 0.
        if ((DownPos.x - UpPos.x) > 40)
        {
            Pos = 1;
        }
        else if ((DownPos.x - UpPos.x) < -40)
        {
            Pos = 2;
        }
        else { Pos = 0; }

        return Pos;
    }

    /// <summary>
    /// left is true when the finger moved left. It advances MapId and wraps from the last config
    /// entry back to 1. A right swipe decrements it and wraps from 1 to 5. The map UI refreshes for
    /// the new id before the selector and the carousel targets move.
    /// </summary>
    void MapShow(bool left)
    {
        if (left)
        {
            if (pd.MapId < ConfigDataT<MapData>.dataMap.Keys.Count)
            {
                pd.MapId++;

                MapAddUIGroup(pd.MapId);

            }
            else
            {
                pd.MapId = 1;
                MapAddUIGroup(pd.MapId);
            }
        }
        else
        {
            if (pd.MapId > 1)
            {
                pd.MapId--;
                MapAddUIGroup(pd.MapId);

            }
            else
            {
                pd.MapId = 5;

                MapAddUIGroup(pd.MapId);
            }
        }

        ChangePoint();
        ChangeMapPos(left);
        SEHAudioManager.Instance.PlayAudio("Slide_map", false, true, AudioType.Sound);
    }



    /// <summary>
    /// Restarts the pulse tween of each button whose new-item flag is set and stops the others. The
    /// upgrade hint at childCount - 2 of each unlocked map among maps 1 to 5 is then set. Locked
    /// maps keep their hint as it was.
    /// </summary>
    public void TipShow() {
        if (pd.NewCloth)
        {
            clothTipPic.GetComponent<UITweenerBase>().enabled = true;
            clothTipPic.GetComponent<UITweenerBase>().ResetToBeginning();
        }
        else {
            clothTipPic.GetComponent<UITweenerBase>().enabled = false;
        }

        if (pd.NewPet)
        {
            PetTipPic.GetComponent<UITweenerBase>().enabled = true;
            PetTipPic.GetComponent<UITweenerBase>().ResetToBeginning();
        }
        else
        {
            PetTipPic.GetComponent<UITweenerBase>().enabled = false;
        }

        if (pd.NewEgg)
        {
            EggPic.GetComponent<UITweenerBase>().enabled = true;
            EggPic.GetComponent<UITweenerBase>().ResetToBeginning();
        }
        else
        {
            EggPic.GetComponent<UITweenerBase>().enabled = false;
        }

        for (int i = 1; i <= 5; i++)
        {
            if (pd.isUnlockMap(i))
            {
                // The hint shows when the prop count of the required type for the map's current
                // level is at least the required count, or when prop 20038 is held, and only while
                // the map is below max level. continue skips the hide below.
                if (ConfigDataT<MapData>.dataMap[i].upGrandNum[pd.pMapLevel[i - 1]] <= pd.GetPropNum(ConfigDataT<MapData>.dataMap[i].upGrandType[pd.pMapLevel[i - 1]])|| pd.GetPropNum(20038) > 0)
                {
                    if (pd.pMapLevel[i - 1] < ConfigDataT<MapData>.dataMap[i].mapMaxLevel)
                    {
                        mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 2).gameObject.SetActive(true);
                        continue;
                    }
                }
                mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 2).gameObject.SetActive(false);
            }
        }
    }


    void Update()
    {
      
        // Runs at most one swipe per release. A tap gives CheckMousePos 0, and only the flag is
        // cleared.
        if (isChange)
        {
            if (CheckMousePos() == 1)
            {
                MapShow(true);
            }
            else if (CheckMousePos() == 2)
            {
                MapShow(false);
            }
            isChange = false;
        }

        // Moves the carousel every frame, before the early return below, so it keeps moving even
        // without a role manager.
        MoveTo();

        if (pd.pMapLevel[pd.MapId - 1] == ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel)
        {
            mBtnMap.transform.GetChild(pd.MapId - 1).GetComponent<UITweenerBase>().enabled = true;
            mBtnMap.transform.GetChild(pd.MapId - 1).GetComponent<UITweenerBase>().ResetToBeginning();
        }


        // The multiplier shown is the buffer score plus the selected tool's Score, so 2 and 3
        // display "X5".
        ScoreBuffe.SetText("X" + (RCPlayerData.Instance.pBufferScore + ConfigDataT<RCToolData>.dataMap[SEHGameData.Instance.Toolid].Score).ToString());

        // Without a role manager, stamina, best score and timer text stop updating.
        if (mRoleManager == null)
        {
            return;
        }

        //主界面体力 显示

        physical.SetText(pd.pPhysical.ToString());

        // N0 groups thousands with no decimals, so 1234567 shows as 1,234,567 under a culture that
        // uses commas.
        BestDic.SetText(string.Format("{0:N0}", pd.pBestScore));


        if (mTxtPhyTimer != null && pd != null)
        {
            //体力回复开关
            //未到上限才开启倒计时读数

            float phyTime = MonoSingleton<ActivityOnlineCtl>.Instance.pPhyTime;
            // The countdown shows only below maximum stamina. For example, phyTime 125.7 gives
            // minute 2 and second 5, shown as "02:05".
            if (pd.pPhysical < MonoSingleton<ActivityOnlineCtl>.Instance.pMaxPhy)
            {
                int minute = (int)(phyTime / 60);
                int second = (int)(phyTime % 60);

                string minuteStr = minute < 10 ? "0" + minute : minute.ToString();
                string secondStr = second < 10 ? "0" + second : second.ToString();

                mTxtPhyTimer.SetText(minuteStr + ":" + secondStr);

                mTxtPhyTimer.Show();
            }
            else
            {
                mTxtPhyTimer.Hide();
            }
        }
    }

    RCGiftTestPanel GetGiftTestPanel()
    {
        if (mGiftTestPanel == null)
        {
            mGiftTestPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftTestPanel>();
        }
        return mGiftTestPanel;
    }

    private void DisplayCutPanel(bool isRight = true)
    {
        RCCutPanel cutPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCutPanel>();
        if (cutPanel != null)
        {
            cutPanel.Show();
        }
    }

    /// <summary>
    /// A role that is still locked opens the role page for the current manager and hides the cut
    /// panel. An unlocked role plays its switch audio, chosen by the numeric model name.
    /// </summary>
    public void DisplayRolePanel()
    {
        if (!pd.GetRoleUnlock(int.Parse(mRoleManager.GetCurrentId())))
        {
            var rolePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRolePanel>();
            if (rolePanel != null)
            {
                rolePanel.Show();
                rolePanel.RefreshUI(mRoleManager);
            }

            RCCutPanel cutPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCutPanel>();
            if (cutPanel != null)
            {
                cutPanel.Hide();
            }

        }
        else
        {
            MainSceneDef.Instance.PlaySwitchRoleAudio(int.Parse(mRoleManager.GetCurModelName()));
        }
    }

    /// <summary>
    /// Enables and restarts every group's entry tween from its start.
    /// </summary>
    public void InUIEffect()
    {
        for (int i = 0, iMax = mInUIPosList.Count; i < iMax; i++)
        {
            mInUIPosList[i].enabled = true;
            mInUIPosList[i].ResetToBeginning();
        }

    }


    /// <summary>
    /// Enables and restarts every exit tween. The bottom group's tween then fires FinishEvent if
    /// BtnStart_Func registered it.
    /// </summary>
    private void ResetUIPosAni()
    {
        for (int i = 0, iMax = mOutUIPosList.Count; i < iMax; i++)
        {
            mOutUIPosList[i].enabled = true;
            mOutUIPosList[i].ResetToBeginning();
        }
    }

    public void PlayEffetUI(string name)
    {
        switch (name)
        {
        }
    }
    public void HideEffect(string name, float time)
    {
        StartCoroutine(DealyHideEffect(name, time));
    }

    private IEnumerator DealyHideEffect(string name, float time)
    {
        yield return new WaitForSeconds(time);

        switch (name)
        {
        }
    }



    #region 考虑舍弃的代码
    /// <summary>
    /// 检测模式开启
    /// </summary>
    private void CheckOpenMode()
    {
        // Opens endless mode once pEndless reaches 5. The flag goes from 0 to 1 and is never set
        // back here.
        if (pd.pEndless >= 5 && pd.pIsOpenEndless == 0)
        {
            pd.pIsOpenEndless = 1;
        }
    }


    private void SetBtnStartUI(bool isMask = false)
    {
        if (isMask)
        {
            mBtnLevel.transform.FindChild("Image").gameObject.SetActive(true);
        }
        else
        {
            mBtnLevel.transform.FindChild("Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates the given model id, then runs the same locked or unlocked handling as an arrow
    /// switch.
    /// </summary>
    public void JumpToTrialRole(int id)
    {
        mRoleManager.ActiveModel(id.ToString());
        DisplayRolePanel();
    }
    #endregion
    private void MoveLeftRight(bool isRight = true)
    {
        StartCoroutine(DealyDisplayChange(isRight));
    }

    /// <summary>
    /// The cut panel is shown before the yield, and the role moves on the resumed step, so the
    /// switch happens after that panel is up.
    /// </summary>
    private IEnumerator DealyDisplayChange(bool isRight)
    {
        DisplayCutPanel(isRight);
        yield return new WaitForSeconds(0);

        if (isRight)
        {
            mRoleManager.MoveRight();
        }
        else
        {
            mRoleManager.MoveLeft();
        }

        DisplayRolePanel();
    }

    public void ControlRoleAudio(bool isPlay = true)
    {
    }

    private void OnDisplayHome()
    {

        // Does nothing while the score info reports content.
        if (mUIScoreInfo.pIsContent)
        {
            return;
        }

        ControlRoleAudio(false);

        HomeFunc();

    }

    /// <summary>
    /// Hides the function buttons and arrows while the upgrade page is open. Its close callback
    /// restores them and refreshes the score info.
    /// </summary>
    public void HomeFunc() {
        var upgradePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<UpgradePanel>();
        if (upgradePanel != null)
        {
            upgradePanel.SetAction(delegate (bool flag)
            {
                mFunBtns.SetActive(true);
                mObjCommonBtn.SetActive(true);

                if (mUIScoreInfo != null)
                {
                    mUIScoreInfo.RefreshUI();
                }

                ControlRoleAudio(true);
            });

            mFunBtns.SetActive(false);
            mObjCommonBtn.SetActive(false);
            upgradePanel.Show();
        }
    }

   //创建地图选择item
   void initPointItem() {
        // Creates one selector item per map config entry, named pointItem0, pointItem1 and so on,
        // each given a 1-based map id.
        PointItem point = null;
       PointList.Clear();
        for (int i = 0; i < ConfigDataT<MapData>.dataMap.Keys.Count; i++) {
            point = AddElement<PointItem>((Pointobject), string.Format("pointItem{0}", i));
            point.Show();
            point.InitPoint(i + 1);
            PointList.Add(point);
        }
    }

    //更新地图选择item
    public void ChangePoint() {
        // Re-runs InitPoint with the same 1-based ids after MapId changes.
        for (int i = 0; i < PointList.Count; i++) {
            PointList[i].InitPoint(i + 1);
        }
    }

    //地图item移动
    private void MoveTo() {
        for (int i = 0; i < ConfigDataT<MapData>.dataMap.Keys.Count; i++) {
            // MoveTowards moves at most Time.deltaTime * MapSpeed per frame and never overshoots,
            // so each node settles exactly on pd.MapPos[i].
            mBtnMap.transform.GetChild(i).localPosition = Vector3.MoveTowards(mBtnMap.transform.GetChild(i).localPosition, pd.MapPos[i], Time.deltaTime * MapSpeed);
        }
    }

    //地图item位置改变
    private void ChangeMapPos(bool isleft) {
        // MaxEffect runs first, against the MapId that MapShow has just changed.
        MaxEffect();
        if (!isleft)
        {
            for (int i = 0; i < ConfigDataT<MapData>.dataMap.Keys.Count; i++)
            { 
                // Slots are 600 apart on a ring from -1200 to 1200. A right swipe adds 600 and
                // wraps anything past 1200 to -1200, so 1200 becomes 1800 and then -1200.
                pd.MapPos[i] = new Vector3(pd.MapPos[i].x + 600, pd.MapPos[i].y, pd.MapPos[i].z);
                if (pd.MapPos[i].x > 1200) { pd.MapPos[i] = new Vector3(-1200, pd.MapPos[i].y, pd.MapPos[i].z); }
            }
        }
        else {
            for (int i = 0; i < ConfigDataT<MapData>.dataMap.Keys.Count; i++)
            {
                // A left swipe subtracts 600 and wraps anything below -1200 to 1200, so -1200
                // becomes -1800 and then 1200.
                pd.MapPos[i] = new Vector3(pd.MapPos[i].x - 600, pd.MapPos[i].y, pd.MapPos[i].z);
                if (pd.MapPos[i].x < -1200) { pd.MapPos[i] = new Vector3(1200, pd.MapPos[i].y, pd.MapPos[i].z); }
            }

        }

        // Recomputes the per-map upgrade hints with the same rule as TipShow, so they match after
        // the swipe.
        for (int i = 1; i <= 5; i++)
        {
            if (pd.isUnlockMap(i))
            {
                if (ConfigDataT<MapData>.dataMap[i].upGrandNum[pd.pMapLevel[i - 1]] <= pd.GetPropNum(ConfigDataT<MapData>.dataMap[i].upGrandType[pd.pMapLevel[i - 1]]) || pd.GetPropNum(20038) > 0)
                {
                    if (pd.pMapLevel[i - 1] < ConfigDataT<MapData>.dataMap[i].mapMaxLevel)
                    {
                        mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 2).gameObject.SetActive(true);
                        continue;
                    }
                }
                mBtnMap.transform.GetChild(i - 1).GetChild(mBtnMap.transform.GetChild(i - 1).childCount - 2).gameObject.SetActive(false);
            }
        }

    }
}
