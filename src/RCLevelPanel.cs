/*
 * Drives the level selection panel. On create it clones one hidden item template into each
 * numbered slot of the scroll content. On each show it rebuilds the items, scrolls to a level and
 * starts a chain of tweens. If a star entry is pending, a star first flies from that level to the
 * box button, and its finish runs DisplayOpenLevel. That starts PlayAni, whose hide tween hands
 * off to HideEvent and then ShowEvent, which move the head marker and, for an opened level, unlock
 * it and grant its awards. While a chain runs, mIsDisplayAni blocks level and button clicks. Start
 * checks stamina and hands control to the main panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UGUI;

/// <summary>
/// OnCreate finds its children by path, so the prefab needs the Scroll, Bottom, physical,
/// CloseContent and StarMove hierarchies named there.
/// </summary>
public class RCLevelPanel:UIBoxBase
{
    private UIImage advertisement;
    private UnityEngine.UI.ScrollRect mScroll;
    private RCMainPanel mMainPanel;
    /// <summary>
    /// Tells HideEvent which level gets the head marker: Select moves it to mChooseLevel, while
    /// Open keeps it on mLastLevel and plays the open effect. Only Open makes ShowEvent unlock and
    /// reward.
    /// </summary>
    private enum EAniType
    {
        Select,
        Open
    }
    #region UI
    private UIButton mBtnClose;
    private UIButton mBtnStart;
    private UIButton mPhyPuls;
    private UIText phyNum;
    /// <summary>
    /// Index i holds the item for level i+1, which is why level ids are turned into indexes with id
    /// - 1 throughout.
    /// </summary>
    private List<RCLevelItem> mListLevelItem = new List<RCLevelItem>();
    private Transform mTransContent;
    private GameObject mObjOrigin;
    /// <summary>
    /// Bound in OnShow; Update and the tween callbacks read it.
    /// </summary>
    private RCPlayerData pd;
	#endregion
    /// <summary>
    /// Level that carries the head marker. SetScroll sets it from pGameCount and OnLevelClick from
    /// the selected item, and the tween callbacks read it.
    /// </summary>
    private int mLastLevel;
    /// <summary>
    /// Set and cleared only through BtnShowHide; OnLevelClick and OnButtonClick return early while
    /// it is true.
    /// </summary>
    private bool mIsDisplayAni;
    private GameObject mObjBottom;
    //体力计时器
    private UIText PhyTimer;
    private int Sce;
    private int min;
    protected override void OnCreate()
    {
        advertisement = GetElement<UIImage>("Image");
        PhyTimer = GetElement<UIText>("physical/timer");
        mBtnClose = GetElement<UIButton>("CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        phyNum = GetElement<UIText>("physical/Text");
        mBtnStart = GetElement<UIButton>("Bottom/BtnStart");
        mBtnStart.OnBindEventClick(OnButtonClick);

        mPhyPuls = GetElement<UIButton>("physical/puls");
        mPhyPuls.OnBindEventClick(OnButtonClick);

        mScroll = transform.FindChild("Scroll").GetComponent<UnityEngine.UI.ScrollRect>();
        mObjOrigin = transform.FindChild("Scroll/LevelItem").gameObject;
        mObjOrigin.SetActive(false);
        mTransContent = transform.FindChild("Scroll/Content");
        // Content needs child transforms named "1" up to pMaxLevel. Each gets a clone of the
        // hidden template, reset to zero position, identity rotation and unit scale so it sits
        // exactly on its slot.
        for (int i = 1, max = MonoSingleton<ActivityOnlineCtl>.Instance.pMaxLevel; i <= max; i++)
        {
            Transform tr = mTransContent.FindChild(i.ToString());
            GameObject obj = Instantiate(mObjOrigin, tr);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);

            // The item component is added at runtime, so Create runs before InitItem. Its click
            // callback reports the level id to OnLevelClick.
            RCLevelItem item = obj.AddComponent<RCLevelItem>();
            item.Create();
            item.InitItem(i);
            item.OnLevelClick = OnLevelClick;
            mListLevelItem.Add(item);
        }
		
        mObjBottom = transform.FindChild("Bottom").gameObject;
        // The trial popup starts hidden, and its confirm button leads to OnTrialConfirm.
        mUITrialInfo = GetElement<RCUITrialInfo>("UITrialInfo");
        mUITrialInfo.OnTrialConfirm = OnTrialConfirm;
        mUITrialInfo.Hide();

        mImgBoxTip = GetElement<UIImage>("StarMove/BtnBox/ImgBox/Tip");
        mBtnBox = GetElement<UIButton>("StarMove/BtnBox");
        mBtnBox.OnBindEventClick(OnButtonClick);
        mUIBoxInfo = GetElement<UIBoxInfo>("UIBoxInfo");
        mUIBoxInfo.Hide();
        mTransBox = mBtnBox.transform;
        Transform objStarMove = transform.FindChild("StarMove");
        // Star sprites are the StarMove children "1" to "3", giving list indexes 0 to 2 for
        // StarMove.
        for (int i = 1, max = 3; i <= max; i++)
        {
            mListStarMove.Add(objStarMove.FindChild(i.ToString()));
        }
    }
    /// <summary>
    /// Runs every frame. It refreshes the lock state of the first 20 items and the stamina text and
    /// countdown, then rewrites unlock records once StarNum passes each threshold.
    /// </summary>
    void Update()
    {
        // The bound is fixed at 20, so the list must hold at least 20 items or the indexer throws.
        for (int i = 0; i < 20; i++)
        {
            mListLevelItem[i].jiesuo();
        }
        phyNum.SetText(RCPlayerData.Instance.pPhysical.ToString());
        if (PhyTimer != null && pd != null)
        {
            // The countdown shows only while stamina is below pMaxPhy; at or above it the timer is
            // hidden.
            if (pd.pPhysical < MonoSingleton<ActivityOnlineCtl>.Instance.pMaxPhy)
            {
                // pPhyTime is in seconds: 125 gives 125/60 = 2 and 125%60 = 5, shown as "02:05".
                int minutes = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pPhyTime / 60f);
                int seconds = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pPhyTime % 60f);
                // Pads to two digits only; 100 minutes or more print in full, so 6000 seconds
                // gives "100:00".
                string minutesStr = (minutes < 10) ? ("0" + minutes) : minutes.ToString();
                string secondsStr = (seconds < 10) ? ("0" + seconds) : seconds.ToString();
                PhyTimer.SetText(minutesStr + ":" + secondsStr);
                PhyTimer.Show();
            }
            else
            {
                PhyTimer.Hide();
            }
        }
        int chapterNum;
        int levelNum;
        // The thresholds are checked separately. At 30 stars the records for ids 5, 10 and 15 are
        // all set to chapter 0, level 0, and this repeats every frame.
        if (pd.StarNum >= 8)
        {
            pd.GetLevelUnLock(5, out chapterNum, out levelNum);
            pd.SetLevelUnLock(5, 0, 0);
        }
        if (pd.StarNum >= 20)
        {
            pd.GetLevelUnLock(10, out chapterNum, out levelNum);
            pd.SetLevelUnLock(10, 0, 0);
        }
        if (pd.StarNum >= 30)
        {
            pd.GetLevelUnLock(15, out chapterNum, out levelNum);
            pd.SetLevelUnLock(15, 0, 0);
        }
        if (pd.StarNum >= 47)
        {
            pd.GetLevelUnLock(20, out chapterNum, out levelNum);
            pd.SetLevelUnLock(20, 0, 0);
        }
    }
    /// <summary>
    //初始化显示,防止指针混乱
    /// </summary>
    private void ResetLevelUIInfo(bool isInit = true)
    {
        // With isInit the item is rebuilt by InitItem using its own id; otherwise only RefreshUI
        // runs. Both paths end by hiding all flying stars.
        for (int i = 0, max = mListLevelItem.Count; i < max; i++)
        {
            if (isInit)
            {
                int id = mListLevelItem[i].pId;
                mListLevelItem[i].InitItem(id);
            }
            else
            {
                mListLevelItem[i].RefreshUI();
            }
        }
        ResetListStarMove();
    }



    #region star move with xiaoxiao and displayBox

    /// <summary>
    /// Box button transform; its world position is turned into canvas space as the end point of the
    /// star flight.
    /// </summary>
    Transform mTransBox;
    //动画中的星星
    List<Transform> mListStarMove = new List<Transform>();
    /// <summary>
    /// Trial popup whose confirm is routed to OnTrialConfirm.
    /// </summary>
    private RCUITrialInfo mUITrialInfo;

    private UIButton mBtnBox;
    private UIImage mImgBoxTip;
    private UIBoxInfo mUIBoxInfo;

    private void ResetListStarMove()
    {
        for (int i = 0, max = mListStarMove.Count; i < max; i++)
        {
            mListStarMove[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 星星加载,未点击开始时运行,判断是否在宝箱中加入星星
    /// </summary>
    void StarMove()
    {
        // pStrNewLevelStars is read as "level|count": the level picks which item the star flies
        // from, and the count picks the star sprite.
        if (!string.IsNullOrEmpty(pd.pStrNewLevelStars))
        {
            // Hides start and close and sets mIsDisplayAni, so no click breaks into the flight.
            BtnShowHide(false);
            Vector3 boxPos = GetAdjustUIPos(mTransBox.position);
            string[] strs = pd.pStrNewLevelStars.Split('|');
            int flyIndex = int.Parse(strs[1]);
            // Counts 1 to 3 map to stars 0 to 2, and larger counts are clamped to 2; "3|2" flies
            // star 1 from level 3's item.
            int starIndex = flyIndex >= 3 ? 2 : flyIndex - 1;
            CommonStarMoveAni(mListStarMove[starIndex], GetAdjustUIPos(mListLevelItem[int.Parse(strs[0]) - 1].transform.position), boxPos);
            // The entry is cleared and saved at once so the flight plays a single time.
            // DisplayOpenLevel then runs from StarMoveEvent.
            pd.pStrNewLevelStars = string.Empty;
            pd.Save();
        }
        else
        {
            // With nothing to fly, the open or select animation starts right away.
            DisplayOpenLevel();
        }
    }

    /// <summary>
    /// Positions are canvas-local, matching GetAdjustUIPos. ResetToBeginning restarts a tween that
    /// already ran, and the finish handler added here is removed in StarMoveEvent, so it fires once
    /// per flight.
    /// </summary>
    void CommonStarMoveAni(Transform stars, Vector3 origin, Vector3 target)
    {
        stars.localPosition = origin;
        UITweenPosition uiPosition = stars.GetComponent<UITweenPosition>();
        uiPosition.from = origin;
        uiPosition.to = target;
        uiPosition.enabled = true;
        uiPosition.ResetToBeginning();
        uiPosition.AddOnFinished(StarMoveEvent);
        stars.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes its own handler, hides the stars and unlocks buttons, then goes on into
    /// DisplayOpenLevel, which locks the buttons again for its own tween.
    /// </summary>
    void StarMoveEvent(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        ResetListStarMove();
        BtnShowHide(true);
        DisplayOpenLevel();
        DisplayBoxAni();
    }

    void DisplayBoxAni()
    {      
    }

    #endregion

    /// <summary>
    /// Ignores clicks during an animation and on the item already selected.
    /// </summary>
    private void OnLevelClick(int id)
    {
        if (mIsDisplayAni)
        {
            return;
        }
        if (mListLevelItem[id - 1].pIsSelect)
        {
            return;
        }

        // The currently selected item becomes mLastLevel and the start of the Select chain toward
        // id. If no item is selected, the click does nothing.
        foreach (RCLevelItem item in mListLevelItem)
        {
            if (item.pIsSelect)
            {
                mChooseLevel = id;
                mEAniType = EAniType.Select;
                mLastLevel = item.pId;
                PlayAni(item.pId);
                break;
            }
        }
    }
	
    /// <summary>
    /// 判断打开的是哪个关卡,探索的地方
    /// 将要打开的和现在所选择的关卡
    /// </summary>
    private void DisplayOpenLevel()
    {
        // For ids 4, 9, 14 and 19 the open animation needs both a positive pending award and more
        // stars than the level's PassstarNum. If either is missing, nothing plays and the buttons
        // stay as they are.
        if (pd.pCurSelectLevel == 4 || pd.pCurSelectLevel == 9 || pd.pCurSelectLevel == 14 || pd.pCurSelectLevel == 19)//探索的地方
        {
            if (ConfigDataT<RCLevelData>.dataMap[pd.pCurSelectLevel].PassstarNum < pd.StarNum && pd.pLevelAward != 0 && pd.pLevelAward>0)
            {
                mEAniType = EAniType.Open;
                PlayAni(mLastLevel);
            }
        }
        else if((pd.pCurSelectLevel != 4) || (pd.pCurSelectLevel != 9) || (pd.pCurSelectLevel != 14) || (pd.pCurSelectLevel != 19))
        {
            // A positive pLevelAward plays Open, anything else plays Select; both start from the
            // marker on mLastLevel.
            if (pd.pLevelAward != 0 && pd.pLevelAward>0)
            {
                mEAniType = EAniType.Open;
                PlayAni(mLastLevel);
                Debug.Log("星星数量：" + pd.StarNum);
            }
            else
            {
                mEAniType = EAniType.Select;
                PlayAni(mLastLevel);
                Debug.Log("星星数量：" + pd.StarNum);
            }
        }
        else if((pd.pCurSelectLevel == 4) || (pd.pCurSelectLevel == 10) || (pd.pCurSelectLevel == 15) || (pd.pCurSelectLevel == 20))
        {
            if (pd.LevelStar[pd.pCurSelectLevel] > 0 && pd.pLevelAward >0)
            {
                mEAniType = EAniType.Open;
                PlayAni(mLastLevel);
                Debug.Log("星星数量：" + pd.StarNum);
            }
            else
            {
                mEAniType = EAniType.Select;
                PlayAni(mLastLevel);
                Debug.Log("星星数量：" + pd.StarNum);
            }
        }
        else
        {
            mEAniType = EAniType.Select;
            PlayAni(mLastLevel);
            Debug.Log("星星数量：" + pd.StarNum);
        }
    }

    /// <summary>
    /// Locks buttons and starts the shrink tween on the level's head marker, and HideEvent carries
    /// the chain on. Indexes above 20 do nothing, so the buttons keep their state.
    /// </summary>
    private void PlayAni(int index)
    {
        if (index <= 20)
        {
            BtnShowHide(false);
            mListLevelItem[index - 1].DisplayImgHead(true);
            UITweenScale uis = mListLevelItem[index - 1].pUIHideImgHead;
            // Added on each run; HideEvent removes all handlers first, so an old handler never
            // fires again.
            uis.AddOnFinished(HideEvent);
            uis.enabled = true;
            uis.ResetToBeginning();
        }
    }

    /// <summary>
    /// Hides the marker on mLastLevel and shows it on the target. Open keeps mLastLevel: with
    /// mLastLevel 4, level 4 grows back and plays EUI_LvlP_02. Select moves it to mChooseLevel.
    /// ShowEvent follows when the grow tween ends.
    /// </summary>
    private void HideEvent(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();

        mListLevelItem[mLastLevel - 1].DisplayImgHead(false);

        int current = (mEAniType == EAniType.Open) ? mLastLevel : mChooseLevel;

        mListLevelItem[current - 1].DisplayImgHead(true);
        UITweenScale uis = mListLevelItem[current - 1].pUIShowImgHead;
        uis.AddOnFinished(ShowEvent);
        uis.enabled = true;
        uis.ResetToBeginning();

        if (mEAniType == EAniType.Open)
        {
            mListLevelItem[current - 1].PlayEffect("EUI_LvlP_02");
        }
    }

    /// <summary>
    /// Unlocks the buttons. For Open, it writes an unlock record for the id held in pLevelAward,
    /// refreshes the items, grants each configured award pair through AddAll and opens the reward
    /// panel. It then zeroes pLevelAward and saves so the grant happens once.
    /// </summary>
    private void ShowEvent(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        BtnShowHide(true);
        if (mEAniType == EAniType.Open)
        {
            int openId = pd.pLevelAward;

            pd.SetLevelUnLock(openId, 0, 0);
            ResetLevelUIInfo(false);
            // If the id has no config entry or its award map is empty, the unlock still happens
            // but nothing is granted or shown.
            if (ConfigDataT<RCLevelData>.dataMap.ContainsKey(pd.pLevelAward))
            {
                Dictionary<int, int> pUnlockstar = ConfigDataT<RCLevelData>.dataMap[pd.pLevelAward].pAward;
                if (pUnlockstar.Count > 0)
                {
                    foreach (KeyValuePair<int, int> kv in pUnlockstar)
                    {
                        pd.AddAll(kv.Key, kv.Value);
                    }
                    ShowRCGetPanel _dl = new ShowRCGetPanel();
                    _dl.Init(
                        ConfigDataT<RCLevelData>.dataMap[pd.pLevelAward].pAward,
                        string.Empty,
                        "hdjl",
                        
						null,
                        null
                        );

                }

            }
            pd.pLevelAward = 0;
            pd.Save();
        }
    }

    /// <summary>
    /// 开启试用 解锁方式有点特殊
    /// </summary>
    /// <param name="levelIndex"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    private bool CommonTrial(int levelIndex, System.Action<bool> action = null)
    {
        // Returns true only when the level's config names a non-zero trial role, after passing it
        // to DisplayTrialRole. A missing entry or role 0 returns false without calling action.
        bool isTrial = false;
        if (ConfigDataT<RCLevelData>.dataMap.ContainsKey(levelIndex))
        {
            int trial = ConfigDataT<RCLevelData>.dataMap[levelIndex].pTrialRole;
            if (trial != 0)
            {

                isTrial = true;
                DisplayTrialRole(trial, levelIndex, action);
            }
        }
        return isTrial;
    }

    /// <summary>
    /// Skips the popup and calls action(true) when the record's level number is 1 or every role is
    /// unlocked. Otherwise an already owned role is swapped for the one GetRandomRoleUnLock
    /// returns. The popup shows that role and the main panel's model switches to it.
    /// </summary>
    private void DisplayTrialRole(int role, int levelIndex, System.Action<bool> action)
    {
        int chapterNum;
        int levelNum;
        pd.GetLevelUnLock(levelIndex, out chapterNum, out levelNum);

        if (levelNum == 1)
        {
            if (action != null)
            {
                action(true);
                // This clears only the local parameter; the caller's delegate is not touched.
                action = null;
            }
            return;
        }

        if (pd.GetAllRoleUnlock())
        {
            if (action != null)
            {
                action(true);
                action = null;
            }
            return;
        }

        if (pd.GetRoleUnlock(role))
        {
            role = pd.GetRandomRoleUnLock();
        }
        if (mUITrialInfo != null)
        {
            mUITrialInfo.SetTrialRole(role);
            mUITrialInfo.Show();

            RCMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
            if (mainPanel != null)
            {
                // Saves the current model so it can be found again later. The model name must
                // parse as an int, or int.Parse throws.
                pd.pLastGameModelName = int.Parse(mainPanel.pRoleManager.GetCurModelName());
                pd.pInGameModelName = role;
                mainPanel.pRoleManager.ActiveModel(role.ToString());
            }
        }
    }

    /// <summary>
    /// Writes level number 1 into the selected level's record and keeps its chapter, which makes
    /// DisplayTrialRole skip the popup for that level from then on. It then raises the role to its
    /// configured max level and starts the game.
    /// </summary>
    private void OnTrialConfirm(int id)
    {
        int chapterNum;
        int levelNum;
        pd.GetLevelUnLock(pd.pCurSelectLevel, out chapterNum, out levelNum);
        pd.SetLevelUnLock(pd.pCurSelectLevel, chapterNum, 1);
        pd.SetRoleLevel(id, ConfigDataT<RCRoleInfoData>.dataMap[id].roleMaxLevel);
        StartFun(true);
    }

    /// <summary>
    /// Target of the Select animation, set by OnLevelClick; it starts at 1.
    /// </summary>
    int mChooseLevel = 1;
    private System.Action<bool> mAction;
    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }
    private EAniType mEAniType;//动画类型

    /// <summary>
    /// Sends "selectlevel" with "1" (OnHide sends "2"), binds pd, resets the animation state and
    /// calls RefreshUI. BtnShowHide() runs last, so it shows the buttons again and clears
    /// mIsDisplayAni even after a chain that RefreshUI started.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "1");

        pd = RCPlayerData.Instance;
        mIsDisplayAni = false;
        mEAniType = EAniType.Select;
        mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        RefreshUI();
        BtnShowHide();
    }
    /// <summary>
    /// 刷新界面下面
    /// </summary>
    private void RefreshUI()
    {
        // SetScroll must come before StarMove, because it sets mLastLevel, which PlayAni and
        // HideEvent read.
        ResetLevelUIInfo(true);

        SetScroll();
        StarMove();
        SetBoxTip();
        ResetBoxImgTrans();
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "2");
        if (mAction != null)
        {
            mAction = null;
        }
    }

    private void SetScroll()
    {
        int level = 0;

        // The scroll target is the level of a pending star entry, or GetMiniLevel when there is
        // none.
        if (!string.IsNullOrEmpty(pd.pStrNewLevelStars))
        {
            level = int.Parse(pd.pStrNewLevelStars.Split('|')[0]);
        }
        else
        {
            level = pd.GetMiniLevel();
        }
        // The marker goes on pGameCount, which must be at least 1 to index the list.
        mLastLevel = pd.pGameCount;
        mListLevelItem[mLastLevel - 1].DisplayImgHead(true);
        int index = 0;
        // Levels up to 1 scroll to 0 and levels from the item count up scroll to 1. In between,
        // the slot's absolute y is divided by the content height: y -600 in 2400-high content
        // gives 0.25.
        if (level <= 1)
        {
            mScroll.verticalNormalizedPosition = 0f;
        }
        else if (level >= mListLevelItem.Count)
        {
            mScroll.verticalNormalizedPosition = 1f;
        }
        else
        {
            index = (level >= mListLevelItem.Count) ? mListLevelItem.Count - 1 : level - 1;
            mScroll.verticalNormalizedPosition = Mathf.Abs(mListLevelItem[index].transform.parent.localPosition.y) / mTransContent.GetComponent<RectTransform>().sizeDelta.y;//换算纵坐标的百分比
        }
    }
    /// <summary>
    /// Ignored while an animation runs.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        if (mIsDisplayAni)
        {
            return;
        }
        if (go == mBtnClose.gameObject)
        {
            // Turns role audio back on in the main panel before closing.
            mMainPanel.ControlRoleAudio(true);
            Hide();
        }
        else if (go == mBtnStart.gameObject)
        {
            pd.pClickStartNum += 1;

            List<int> lsItem = new List<int>();
            lsItem.Add(203);
            // Counts the click, then goes through GiftClickList with item 203. Its callback calls
            // CanBegin whatever flag it receives.
            UIManager.Instance.GiftClickList(lsItem, delegate(bool flag) { CanBegin(); }, 0);
        }
        else if (go == mBtnBox.gameObject)
        {
            if (mUIBoxInfo != null)
            {
                DisplayCurEft(false);
                // While the box popup is open the current-level effect is hidden; the popup's hide
                // action restores it and refreshes the red dot.
                mUIBoxInfo.SetAction((flag) =>
                {
                    DisplayCurEft(true);
                    SetBoxTip();
                });
                mUIBoxInfo.Show();
            }
        }
        else if (go == mPhyPuls.gameObject)
        {
            RCShopPanel uiHome = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
            if (uiHome != null)
            {
                uiHome.Show();
            }
        }
    }
    private void CanBegin()
    {
        // Any stamina above 0 starts the level; at 0 or below a confirm tip opens and the shortage
        // sound plays.
        if (pd.pPhysical > 0)
        {
            DisplayCurEft(false);
            BeginLevel();
        }
        else if(pd.pPhysical<=0)
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足！赶紧去购买吧");
            SEHAudioManager.Instance.PlayAudio("ShortagePower", false, true, AudioType.Sound);
        }
    }

    private void BeginLevel()
    {
        SEHAudioManager.Instance.PlayAudio("playgame", false, true, AudioType.Sound);

        // Without the main panel the start sound plays but no level starts.
        if (mMainPanel == null)
        {
            return;
        }
        // Copies the first selected item's id into pCurSelectLevel; with none selected the old
        // value is used.
        foreach (RCLevelItem item in mListLevelItem)
        {
            if (item.pIsSelect)
            {
                pd.pCurSelectLevel = item.pId;
                break;
            }
        }
        SceneSectionManager.Instance.StartGamePre(pd.pCurSelectLevel);
        StartFun(false);
    }
    private void StartFun(bool isTrailStart = false)
    {
        CommonStart();
    }
    private void CommonStart()
    {
        mMainPanel.BtnStart_Func();
        Hide();
    }
    //整体页面
    private void BtnShowHide(bool isShow = true)
    {
        // The buttons and mIsDisplayAni move together: hidden buttons mean a chain is running and
        // clicks are ignored.
        if (isShow)
        {
            mBtnStart.Show();
            mBtnClose.Show();
            mIsDisplayAni = false;
        }
        else
        {
            mBtnStart.Hide();
            mBtnClose.Hide();
            mIsDisplayAni = true;
        }
    }

    private void DisplayCurEft(bool isShow = true)
    {
        // Only the first selected item is changed.
        for (int i = 0, max = mListLevelItem.Count; i < max; i++)
        {
            if (mListLevelItem[i].pIsSelect)
            {
                mListLevelItem[i].ShowHideCurEft(isShow);
                break;
            }
        }
    }

    #region ui宝箱

    private void ResetBoxImgTrans()
    {
    }

    private void SetBoxTip()
    {
        // Without the box popup, the red dot keeps its current state.
        if (mUIBoxInfo != null)
        {
            if (mUIBoxInfo.IsCanOpenBox())
            {
                mImgBoxTip.Show();
            }
            else
            {
                mImgBoxTip.Hide();
            }
        }
    }
    #endregion

    #region ui动画部分
    /// <summary>
    /// Calls SetScroll again half a second after the coroutine starts.
    /// </summary>
    IEnumerator DealyRefresh()
    {
        yield return new WaitForSeconds(.5f);
        SetScroll();
    }

    //获取动画坐标
    private Vector3 GetAdjustUIPos(Vector3 targetPos)
    {
        // Projects a world point through the UI camera to the screen, then into the canvas rect's
        // local space, which the star tween's localPosition uses; z is set to 0.
        Vector2 screenPt = UIManager.Instance.pUICamera.WorldToScreenPoint(targetPos);
        Vector2 anchor = TransformUIPos(screenPt, UIManager.Instance.pCanvase.GetComponent<RectTransform>(), UIManager.Instance.pCanvase.worldCamera);
        return new Vector3(anchor.x, anchor.y, 0f);
    }

    private Vector2 TransformUIPos(Vector2 value, RectTransform canvasRT, Camera canvasCamera)
    {
        Vector2 result = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRT, value, canvasCamera, out result);
        return result;
    }

    #endregion

}
