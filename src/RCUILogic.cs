/*
 * RCUILogic is a plain singleton that sits between game logic and the UI. It sends player-data and
 * fight events to registered listeners. During a broadcast a listener's removal is held back until
 * the loop ends, so the list being walked never changes. It starts coroutines on GameInterface for
 * several jobs: building UI panels one at a time 0.15 s apart, swapping the main scene for the
 * game panel, and loading a sensitive-word list in batches of 20 lines. It also adds end-of-run
 * achievement progress and pays config rewards, keeps lazily cached panel references, moves the
 * role model into and out of the dress room, and remembers the background track. BloodBase is a
 * simple current/max HP pair passed to fight listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RCUILogic : SingletonNoMono<RCUILogic>
{
    /// <summary>
    /// Player-data listeners. RegisterNotify refuses duplicates, so each listener appears at most
    /// once and gets one callback per broadcast.
    /// </summary>
    private List<IUpdateInfo> mNotifyListData = new List<IUpdateInfo>();
    /// <summary>
    /// Listeners whose removal was asked for during a broadcast. EndNotifyData removes them from
    /// mNotifyListData, then empties this list.
    /// </summary>
    private List<IUpdateInfo> mPendingListData = new List<IUpdateInfo>();
    /// <summary>
    /// True only between BeginNotifyData and EndNotifyData. While it is set, UnregisterNotify
    /// queues the removal instead of changing the list being walked.
    /// </summary>
    private bool mLockData = false;
    /// <summary>
    /// Latest player data. It is passed to every listener on each broadcast.
    /// </summary>
    private RCPlayerData mPlayerData = null;

    #region DataPipe

    /// <summary>
    /// There is no lock check here. A listener added during a broadcast goes to the end of the
    /// list, but it is not called in that broadcast, because the loop bound is captured before the
    /// loop starts.
    /// </summary>
    public void RegisterNotify(IUpdateInfo notify)
    {
        if (!this.mNotifyListData.Contains(notify))
        {
            this.mNotifyListData.Add(notify);
        }
    }

    /// <summary>
    /// Outside a broadcast the listener is removed at once. Inside one it is queued, so it stays in
    /// the list and can still get its callback later in the same loop if it comes after the current
    /// index.
    /// </summary>
    public void UnregisterNotify(IUpdateInfo notify)
    {
        if (!mLockData)
        {
            if (this.mNotifyListData.Contains(notify))
            {
                this.mNotifyListData.Remove(notify);
            }
        }
        else
        {
            if (!this.mPendingListData.Contains(notify))
            {
                mPendingListData.Add(notify);
            }
        }
    }

    /// <summary>
    /// The data is saved before listeners hear of it. A null pd throws NullReferenceException at
    /// Save, before any listener is called.
    /// </summary>
    public void SetPlayerData(RCPlayerData pd)
    {
        this.mPlayerData = pd;
        this.mPlayerData.Save();
        this.NotifyPlayerInfoUpdate();
    }

    /// <summary>
    /// Null entries are skipped. The count is read once, so listeners added by a callback are not
    /// reached in this pass.
    /// </summary>
    private void NotifyPlayerInfoUpdate()
    {
        BeginNotifyData();
        for (int i = 0, max = this.mNotifyListData.Count; i < max; ++i)
        {
            if (this.mNotifyListData[i] != null)
                this.mNotifyListData[i].UpdatePlayerInfo(this.mPlayerData);
        }
        EndNotifyData();
    }

    private void BeginNotifyData()
    {
        this.mLockData = true;
    }

    /// <summary>
    /// Queued removals are applied only after the whole loop has finished. The lock is released
    /// last, so an unregister made during this cleanup cannot slip in between.
    /// </summary>
    private void EndNotifyData()
    {
        if (this.mPendingListData.Count > 0)
        {
            for (int i = 0; i < this.mPendingListData.Count; ++i)
            {
                if (this.mNotifyListData.Contains(this.mPendingListData[i]))
                {
                    this.mNotifyListData.Remove(this.mPendingListData[i]);
                }
            }
            this.mPendingListData.Clear();
        }
        this.mLockData = false;
    }
    #endregion

    #region FightManager

    /// <summary>
    /// Fight-event listeners. They follow the same register, lock and pending rules as the
    /// player-data lists above, but with their own lock, so a fight broadcast and a data broadcast
    /// do not block each other.
    /// </summary>
    private List<IFightUpdateInfo> mNotifyListFight = new List<IFightUpdateInfo>();
    private List<IFightUpdateInfo> mPendingListFight = new List<IFightUpdateInfo>();
    private bool mLockFight = false;

    /// <summary>
    /// Duplicates are ignored, the same as in the player-data overload.
    /// </summary>
    public void RegisterNotify(IFightUpdateInfo notify)
    {
        if (!this.mNotifyListFight.Contains(notify))
        {
            this.mNotifyListFight.Add(notify);
        }
    }

    /// <summary>
    /// Removal is deferred while mLockFight is set, the same as in the player-data overload.
    /// </summary>
    public void UnregisterNotify(IFightUpdateInfo notify)
    {
        if (!mLockFight)
        {
            if (this.mNotifyListFight.Contains(notify))
            {
                this.mNotifyListFight.Remove(notify);
            }
        }
        else
        {
            if (!this.mPendingListFight.Contains(notify))
            {
                mPendingListFight.Add(notify);
            }
        }
    }
    //怪物血条索引
    private int mRequestHpId = 0;
    private Transform mTransTartget = null;
    /// <summary>
    /// Health-bar IDs start at 1 and go up by one per call. The first call returns 1, the second 2,
    /// and so on. No shown code resets them. The ID goes back through hpId and is also broadcast
    /// with the target transform.
    /// </summary>
    public void SetCreateMonsHp(out int hpId, Transform target)
    {
        //血条序列加一
        mRequestHpId++;
        hpId = mRequestHpId;
        mTransTartget = target;
        NotifyCreateMonsHp();
    }

    /// <summary>
    /// Every fight listener is asked to create a bar for the ID and transform that were just
    /// stored. The count is fixed at loop start.
    /// </summary>
    private void NotifyCreateMonsHp()
    {
        BeginNotifyFight();
        for (int i = 0, max = mNotifyListFight.Count; i < max; i++)
        {
            mNotifyListFight[i].UpdateCreateMonsHp(mRequestHpId, mTransTartget);
        }
        EndNotifyFight();
    }

    /// <summary>
    /// The last recycled bar ID and its blood values. They are kept in fields so the broadcast can
    /// read them.
    /// </summary>
    private int mRecycleHpId = 0;
    private BloodBase mMonsBlood = new BloodBase();
    /// <summary>
    /// Stores the ID and blood values, then tells every fight listener to recycle that bar.
    /// </summary>
    public void SetRecycleMonsHp(int hpId, BloodBase blood)
    {
        mRecycleHpId = hpId;
        mMonsBlood = blood;
        NotifyRecycleMonsHpUpdate();
    }

    private void NotifyRecycleMonsHpUpdate()
    {
        BeginNotifyFight();
        for (int i = 0, max = mNotifyListFight.Count; i < max; ++i)
        {
            mNotifyListFight[i].UpdateRecycleMonsHp(mRecycleHpId, mMonsBlood);
        }
        EndNotifyFight();
    }

    //boss血条
    private BloodBase mBossBlood = new BloodBase();
    /// <summary>
    /// Replaces the stored boss HP and broadcasts it to every fight listener.
    /// </summary>
    public void SetBossBloodUpdate(BloodBase blood)
    {
        mBossBlood = blood;
        NotifyBossBloodUpdate();
    }

    private void NotifyBossBloodUpdate()
    {
        BeginNotifyFight();
        for (int i = 0, max = mNotifyListFight.Count; i < max; ++i)
        {
            mNotifyListFight[i].UpdateBossHpInfo(mBossBlood);
        }
        EndNotifyFight();
    }

    //怪物血条
    private LinkedList<int> mLinkListMonsHpId = new LinkedList<int>();

    /// <summary>
    /// Locks the fight list so removals made by callbacks are queued.
    /// </summary>
    private void BeginNotifyFight()
    {
        this.mLockFight = true;
    }

    /// <summary>
    /// Applies queued fight removals, empties the queue, then unlocks, in the same order as
    /// EndNotifyData.
    /// </summary>
    private void EndNotifyFight()
    {
        if (this.mPendingListFight.Count > 0)
        {
            for (int i = 0; i < this.mPendingListFight.Count; ++i)
            {
                if (this.mNotifyListFight.Contains(this.mPendingListFight[i]))
                {
                    mNotifyListFight.Remove(this.mPendingListFight[i]);
                }
            }
            mPendingListFight.Clear();
        }
        this.mLockFight = false;
    }
    #endregion

    #region BaseMonobehaivour
    /// <summary>
    /// The two steps run in order. Unneeded panels are removed at once, then a coroutine removes
    /// the main scene and shows the game panel a frame or two later.
    /// </summary>
    public void DeleteAllUIPanel()
    {
        this.DeleteUselessUIPanel();
        this.DisPlayUIPanel();
    }

    private void DisPlayUIPanel()
    {
        GameInterface.Instance.StartCoroutine(this.DealyDisplayUIpanel());
    }

    /// <summary>
    /// Only RCMainScene, RCGamePanel, RCRebornPanel, RCPausePanel, RCVictoryPanel, RCGiftPanel and
    /// RCGetPanel are kept. Every other canvas child is hidden and passed to DeleteUI. Each child
    /// needs a UIBoxBase component, or GetType is called on null and throws.
    /// </summary>
    private void DeleteUselessUIPanel()
    {
        Transform canvasTrans = UIManager.Instance.pCanvase.transform;
        int Max = canvasTrans.childCount;
        for (int i = 0; i < Max; i++)
        {
            Transform panelTrans = canvasTrans.GetChild(i);
            System.Type type = panelTrans.GetComponent<UIBoxBase>().GetType();
            if (type != typeof(RCMainScene) &&
               type != typeof(RCGamePanel) &&
               type != typeof(RCRebornPanel) &&
               type != typeof(RCPausePanel) && type != typeof(RCVictoryPanel) &&
               type != typeof(RCGiftPanel) && type != typeof(RCGetPanel))
            {
                panelTrans.GetComponent<UIBoxBase>().Hide();
                UIManager.Instance.DeleteUI(panelTrans.GetComponent<UIBoxBase>());
            }
        }
    }

    /// <summary>
    /// Removes the first RCMainScene found on the canvas (the earlier pass deliberately kept it)
    /// and waits for end of frame. It waits one more frame end, then creates or fetches the game
    /// panel and shows it if one came back.
    /// </summary>
    private IEnumerator DealyDisplayUIpanel()
    {
        Transform canvasTrans = UIManager.Instance.pCanvase.transform;
        int Max = canvasTrans.childCount;
        for (int i = 0; i < Max; i++)
        {
            Transform panelTrans = canvasTrans.GetChild(i);
            if (panelTrans.GetComponent<UIBoxBase>().GetType() == typeof(RCMainScene))
            {
                panelTrans.GetComponent<UIBoxBase>().Hide();
                UIManager.Instance.DeleteUI(panelTrans.GetComponent<UIBoxBase>());
                yield return new WaitForEndOfFrame();
                break;
            }
        }
        yield return new WaitForEndOfFrame();
        RCGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        if (gamePanel != null)
        {
            gamePanel.Show();
        }
    }
    #endregion

    #region RealGift

    /// <summary>
    /// 1-based key into the RCGameGiftDropData table. PayGift moves it forward on each drop and
    /// wraps it back to 1.
    /// </summary>
    private int mGiftIndex = 1;
    //游戏掉落礼包
    public void GameDropGift()
    {
        // On the very first drop the free-gift flag is set and saved, and gift 213 goes ahead of
        // the table gifts. After that, gift 214 is added only while pFreeGiftCount is below 2, so
        // it appears on at most two drops (0→1, 1→2). Table gifts are added either way. The
        // finished list goes to GiftClickList.
        List<int> giftList = new List<int>();
        if (!RCPlayerData.Instance.pIsGetFreeGift)
        {
            RCPlayerData.Instance.pIsGetFreeGift = true;
            RCPlayerData.Instance.Save();
            giftList.Add(213);
            PayGift(giftList);
        }
        else
        {
            if (MonoSingleton<ActivityOnlineCtl>.Instance.pFreeGiftCount < 2)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.pFreeGiftCount++;
                giftList.Add(214);
            }
            PayGift(giftList);
        }
        UIManager.Instance.GiftClickList(giftList);
    }

    /// <summary>
    /// Appends the gift IDs of the current table row, then moves to the next row. With 3 rows,
    /// successive calls read rows 1, 2, 3, 1, 2. Keys 1 to Count must all exist in dataMap.
    /// </summary>
    private void PayGift(List<int> giftList)
    {
        giftList.AddRange(ConfigDataT<RCGameGiftDropData>.dataMap[mGiftIndex].giftsId);
        mGiftIndex++;
        if (mGiftIndex > ConfigDataT<RCGameGiftDropData>.dataMap.Count)
        {
            mGiftIndex = 1;
        }
    }
    #endregion
    #region Preload UI
    /// <summary>
    /// 最开始加载那几个逻辑
    /// </summary>
    public void PreLoadUIFirst()
    {
        // Players who have not finished the guide get the short preload with the guide panel.
        // Everyone else gets the longer list of menu panels.
        RCPlayerData rcPlayerInfo = RCPlayerData.Instance;

        if (!rcPlayerInfo.pIsFinishGuide)
        {
            GameInterface.Instance.StartCoroutine(FirstPreLoadGuideUnDone());          
        }
        else
        {
            GameInterface.Instance.StartCoroutine(FirsPreLoadGuideDone());
        }
    }
    /// <summary>
    /// 第一次未做完
    /// </summary>
    /// <returns></returns>
    private IEnumerator FirstPreLoadGuideUnDone()
    {     
        yield return new WaitForEndOfFrame();

        // Five steps with 0.15 s between them, about 0.75 s in all. Step 3 creates nothing but
        // still waits. The gift panel is created only when PublishMentGame returns 1.
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>();
                    break;
                case 1:
                    if (SystemCaller.Instance.PublishMentGame() == 1)
                    {
                        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftPanel>();
                    }
                    break;
                case 2:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
                    break;
                case 3:
                    break;
                case 4:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
                    break;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }
    /// <summary>
    /// 第一次做完
    /// </summary>
    /// <returns></returns>
    private IEnumerator FirsPreLoadGuideDone()
    {
        yield return new WaitForEndOfFrame();

        // Ten steps, one panel per step, 0.15 s apart, so panels are built over about 1.5 s. The
        // gift panel again depends on PublishMentGame returning 1.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
                    break;
                case 1:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
                    break;
                case 2:
                    if (SystemCaller.Instance.PublishMentGame() == 1)
                    {
                        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftPanel>();
                    }
                    break;
                case 3:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetPanel>();
                    break;
                case 4:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetRolePanel>();
                    break;
                case 5:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
                    break;
                case 6:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRolePanel>();
                    break;
                case 7:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>();
                    break;
                case 8:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
                    break;
                case 9:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCVictoryPanel>();
                    break;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    public void PreLoadUIAgain()
    {
        // The preload runs as a coroutine on GameInterface, so this call returns at once.
        GameInterface.Instance.StartCoroutine(DealyPreLoad());
    }

    IEnumerator DealyPreLoad()
    {
        yield return new WaitForEndOfFrame();
        // A single WaitForSeconds is reused for every pause. The main scene and main panel are
        // built first, each followed by a wait.
        WaitForSeconds wfs = new WaitForSeconds(0.15f);

        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
        yield return wfs;
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        yield return wfs;

        // Thirty steps, each followed by a 0.15 s wait, so with the two earlier waits the preload
        // takes about 4.8 s. Steps 9, 14, 16 and 21 create nothing but still wait. RCSignPanel is
        // requested at steps 0 and 5.
        for (int i = 0; i < 30; i++)
        {
            switch (i)
            {
                case 0:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
                    break;
                case 1:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGoldmemberPanel>();
                    break;
                case 2:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftPanel>();
                    break;
                case 3:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetPanel>();
                    break;
                case 4:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetRolePanel>();
                    break;
                case 5:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
                    break;
                case 6:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCTaskPanel>();
                    break;
                case 7:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRolePanel>();
                    break;
                case 8:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
                    break;
                case 9:

                    break;
                case 10:                   
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCTipPanel>();  
                    break;
                case 11:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
                    break;
                case 12:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
                    break;
                case 13:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPausePanel>();
                    break;
                case 14:
                    break;
                case 15:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCVictoryPanel>();
                    break;
                case 16:     
                    
                    break;
                case 17:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>();
                    break;
                case 18:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSettingPanel>();
                    break;
                case 19:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<UpgradePanel>();
                    break;
                case 20:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCAllUppanel>();
                    break;
                case 21:

                    break;
                case 22:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>();
                    break;
                case 23:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>();
                    break;
                case 24:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>();
                    break;
                case 25:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>();
                    break;
                case 26:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMapPanel>();
                    break;
                case 27:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCostTipPanel>();
                    break;
                case 28:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCollectPanel>();
                    break;
                case 29:
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCChallengePanel>();
                    break;
            }
            yield return wfs;
        }
    }

    /// <summary>
    /// Passes control to the current game state, which finishes its scene loading.
    /// </summary>
    public void DisplayUI()
    {
        GameStateManager.Instance.pCurrentGS.FinishLoadingScene();
    }
    #endregion
    #region Achie

    /// <summary>
    /// Adds to the scene's fruit tally and reports the same amount to the task tracker.
    /// </summary>
    public void PickFruit(int num)
    {
        SceneSectionManager.Instance.pPickFruit += num;
        TaskCalManager.Instance.Collision(TaskCalType.Fruit, num);
    }

    /// <summary>
    /// With double coin active, both the scene tally and the task report get twice the amount. For
    /// example, num 3 adds 6. The UI effect plays once per call either way.
    /// </summary>
    public void PickCoin(int num = 1)
    {
        if (SEHCharacterManager.Instance.pPlayer.pIsDoubleCoin)
        {
            SceneSectionManager.Instance.pPickCoin += num * 2;
            TaskCalManager.Instance.Collision(TaskCalType.CoinX, num * 2);
        }
        else
        {
            SceneSectionManager.Instance.pPickCoin += num;
            TaskCalManager.Instance.Collision(TaskCalType.CoinX, num);
        }
        PickCoinUIEffect();
    }

    /// <summary>
    /// Reuses the cached game panel, fetching it only while the cache is null.
    /// </summary>
    private void PickCoinUIEffect()
    {
        if (mGamePanel == null)
        {
            mGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        }
        mGamePanel.DisplayPickCoinUIEffect();
    }
    #endregion
    #region GetManager
    /// <summary>
    /// Not cached. Each call asks the game state for the main scene and returns its role manager,
    /// or null if no scene came back.
    /// </summary>
    public CJRoleManage GetRoleManager()
    {
        CJRoleManage roleManager = null;
        RCMainScene mainScene = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
        if (mainScene != null)
        {
            roleManager = mainScene.pRoleManager;
        }
        return roleManager;
    }

    private RCMainScene mMainScenePanel = null;
    /// <summary>
    /// Fetched on first use and cached afterwards.
    /// </summary>
    public RCMainScene GetMainScenePanel()
    {
        if (mMainScenePanel == null)
        {
            mMainScenePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
        }
        return mMainScenePanel;
    }

    private RCMainPanel mMainPanel = null;
    /// <summary>
    /// Fetched on first use and cached. DisplayRoleGift fills the same field.
    /// </summary>
    public RCMainPanel GetMainPanel()
    {
        if (mMainPanel == null)
        {
            mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        }
        return mMainPanel;
    }

    /// <summary>
    /// Game panel cache shared by PickCoinUIEffect, Achievement, DisplayBossHpAni,
    /// DisplayBaseInfoUI and GetGamePanel. Whichever runs first fills it.
    /// </summary>
    private RCGamePanel mGamePanel = null;
    public RCGamePanel GetGamePanel()
    {
        if (mGamePanel == null)
        {
            mGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        }
        return mGamePanel;
    }
    #endregion
    #region Task
    /// <summary>
    /// 成就
    /// </summary>
    /// <param name="isVictory"></param>
    public void Achievement(bool isVictory = true)
    {
        AchieveBase achieveBase;
        UserCtl user = SEHCharacterManager.Instance.pPlayer;
        RCPlayerData pd = RCPlayerData.Instance;
        // The run counters below are read from the game panel, so it must exist before any of them
        // is checked.
        if (mGamePanel == null)
        {
            mGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        }
        // Achievement 1 is a single step. Progress goes from 0 to 1 only once, and it is reported
        // with rank 0, not a computed rank.
        if (mGamePanel.pTaskCount > 0)
        {
            achieveBase = pd.GetAchieveBase(1);
            if (achieveBase.pAchieveProcess < 1)
            {
                achieveBase.pAchieveProcess++;
                CommonGetAward(ref pd, isVictory, ref achieveBase, 1);
                pd.SetAchieveBase(achieveBase);
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, 0);
            }
        }
        // Pattern used for achievements 5 to 10: record the rank, add this run's amount, pay any
        // rewards, store the result, and report only when the rank went up. For example, if the
        // rank was 2 and adding 300 distance makes it 3, rank 3 is reported.
        if (mGamePanel.pDistanceCount > 0)
        {
            achieveBase = pd.GetAchieveBase(5);
            int lastRank = achieveBase.GetCurRank();
            achieveBase.pAchieveProcess += mGamePanel.pDistanceCount;
            CommonGetAward(ref pd, isVictory, ref achieveBase, 5);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }
        }
        if (mGamePanel.pCoinCount > 0)
        {
            achieveBase = pd.GetAchieveBase(6);
            int lastRank = achieveBase.GetCurRank();
            achieveBase.pAchieveProcess += mGamePanel.pCoinCount;
            CommonGetAward(ref pd, isVictory, ref achieveBase, 6);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }
        }

        // Side impacts and trampoline counts come from the scene manager, not from the game panel.
        if (SceneSectionManager.Instance.pSideImpact > 0)
        {
            achieveBase = pd.GetAchieveBase(7);
            int lastRank = achieveBase.GetCurRank();
            achieveBase.pAchieveProcess += SceneSectionManager.Instance.pSideImpact;
            CommonGetAward(ref pd, isVictory, ref achieveBase, 7);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }
        }
        if (SceneSectionManager.Instance.pTrampoline > 0)
        {
            achieveBase = pd.GetAchieveBase(8);
            int lastRank = achieveBase.GetCurRank();
            achieveBase.pAchieveProcess += SceneSectionManager.Instance.pTrampoline;
            CommonGetAward(ref pd, isVictory, ref achieveBase, 8);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }

        }
        // Paragliding comes from the player controller's running total, and that total is added to
        // the progress.
        int glidingCount = user.pParaglidingTotalCount;
        if (glidingCount > 0)
        {
            achieveBase = pd.GetAchieveBase(9);    
            int lastRank = achieveBase.GetCurRank();     
            achieveBase.pAchieveProcess += glidingCount;         
            CommonGetAward(ref pd, isVictory, ref achieveBase, 9);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }           
        }
        if (SceneSectionManager.Instance.pSprint > 0)
        {
            achieveBase = pd.GetAchieveBase(10);
            int lastRank = achieveBase.GetCurRank();
            achieveBase.pAchieveProcess += SceneSectionManager.Instance.pSprint;
            CommonGetAward(ref pd, isVictory, ref achieveBase, 10);
            pd.SetAchieveBase(achieveBase);
            int curRank = achieveBase.GetCurRank();
            if (curRank > lastRank)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(achieveBase.pAchieveType, curRank);
            }
        }

        // After a defeat, the achievement tip opens only if the game panel exists and is showing.
        // GetUIPage is used so no panel is created here.
        if (!isVictory)
        {
            RCGamePanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCGamePanel>();
            if (panel != null && panel.pIsShow)
            {
                panel.OpenAchiTip();
            }
        }
        // Player data is saved once, after all the progress and reward changes.
        pd.Save();
    }


    /// <summary>
    /// Pays rewards only when isVictory is false. For each target whose status is not yet set and
    /// whose value the progress has reached, the matching getItem entry "a:b" is split, and its two
    /// ints go to AddAll. The target is then marked, so it is never paid twice. For example, with
    /// targets {1:100, 2:500} and progress 520, both are paid if still unmarked.
    /// </summary>
    private void CommonGetAward(ref RCPlayerData pd, bool isVictory, ref AchieveBase achiBase, int achiType)
    {
        if (!isVictory)
        {
            Dictionary<int, int> taskTargetCount = ConfigDataT<RCAchieveData>.dataMap[achiType].taskTargetCount;
            foreach (KeyValuePair<int, int> item in taskTargetCount)
            {
                if (!achiBase.GetStatue(item.Key) && achiBase.pAchieveProcess >= item.Value)
                {
                    string[] getItem = ConfigDataT<RCAchieveData>.dataMap[achiType].getItem[item.Key].Split(':');
                    pd.AddAll(int.Parse(getItem[0]), int.Parse(getItem[1]));
                    achiBase.SetStatue(item.Key);
                }
            }
        }
    }
    #endregion
    #region SensitiveWords

    /// <summary>
    /// Loading runs as a coroutine, so words appear in mListWords over several frames, not at once.
    /// </summary>
    public void PreLoadSensityWords()
    {
        GameInterface.Instance.StartCoroutine(OnPreLoad());
    }

    /// <summary>
    /// Reads the word library from Resources and returns early if its text is empty. Each line is
    /// trimmed, which also removes a trailing '\r', and blank or duplicate lines are skipped. After
    /// every 20 lines it waits one frame, so a large file does not stall a single frame.
    /// </summary>
    IEnumerator OnPreLoad()
    {
        yield return new WaitForEndOfFrame();

        TextAsset text = Resources.Load("Data/SensitiveWordLibrary") as TextAsset;
        string strJson = text.ToString();

        if (string.IsNullOrEmpty(strJson))
        {
            yield break;
        }

        string[] tempNames = strJson.Split('\n');
        int loopTime = 0;
        for (int i = 0, max = tempNames.Length; i < max; ++i)
        {
            string value = tempNames[i].Trim();
            if (!this.mListWords.Contains(value) && !string.IsNullOrEmpty(value))
            {
                this.mListWords.Add(value);
            }

            loopTime++;
            if (loopTime >= 20)
            {
                loopTime = 0;
                yield return new WaitForEndOfFrame();
            }
        }
    }
    /// <summary>
    /// 过滤敏感词
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public bool SensityWords(string text)
    {
        // Returns true at the first listed word found anywhere inside text. The check is an
        // ordinal substring match. If the list is empty, or still loading, fewer words are
        // checked, and an empty list always gives false.
        bool result = false;
        Debug.Log(mListWords.Count);
        foreach (string iel in mListWords)
        {
            if (text.Contains(iel))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Filtered word list. Only OnPreLoad fills it, and SensityWords reads it.
    /// </summary>
    List<string> mListWords = new List<string>();

    #endregion
    #region Gift
    public void StartGameGift(System.Action<bool> action)
    {
    }

    /// <summary>
    /// Leaves early when DropA_Function returns 0 or when pLevelAward equals pOpenEndlessIndex + 1.
    /// Otherwise, if pIsGameBack is set, it shows a random unlocked role model and the role panel,
    /// with other role audio stopped. Every exit clears pIsGameBack except the one where the main
    /// panel is null.
    /// </summary>
    public void DisplayRoleGift()
    {
        int config = SystemCaller.Instance.DropA_Function();
        if (config == 0)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack = false;
            return;
        }
        RCPlayerData pd = RCPlayerData.Instance;
        if (pd.pLevelAward == MonoSingleton<ActivityOnlineCtl>.Instance.pOpenEndlessIndex + 1)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack = false;
            return;
        }

        if (mMainPanel == null)
        {
            mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        }
        if (mMainPanel == null)
        {
            Debug.Log("Main is null");
            return;
        }
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack)
        {
            int randRoleID = pd.GetRandomRoleUnLock();
            mMainPanel.pRoleManager.ActiveModel(randRoleID.ToString());
            SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
            mMainPanel.DisplayRolePanel();
        }
        MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack = false;
    }

    /// <summary>
    /// Acts only on a game panel that already exists and is showing, because GetUIPage does not
    /// create one.
    /// </summary>
    public void DisplayPauseBtn(bool isShow)
    {
        RCGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCGamePanel>();
        if (gamePanel != null && gamePanel.pIsShow)
        {
            if (isShow)
            {
                gamePanel.pBtnPause.Show();
            }
            else
            {
                gamePanel.pBtnPause.Hide();
            }
        }
    }
    #endregion
    #region SceneInfo			

    /// <summary>
    /// Makes sure the cached game panel exists, then plays its boss HP animation.
    /// </summary>
    public void DisplayBossHpAni()
    {
        if (mGamePanel == null)
        {
            mGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        }
        mGamePanel.DisplayBossHPAni();
    }

    /// <summary>
    /// Makes sure the cached game panel exists, then refreshes its base info UI.
    /// </summary>
    public void DisplayBaseInfoUI()
    {
        if (mGamePanel == null)
        {
            mGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
        }
        mGamePanel.DisplayBaseInfoUI();
    }
    #endregion
    #region Music       
    /// <summary>
    /// Last requested background track, remembered so ResumePreviousGameMusic can restart it.
    /// </summary>
    private string mBGMusic = string.Empty;

    /// <summary>
    /// Always records the name, but restarts playback only when that track is not already playing.
    /// Calling it again with the current track leaves the music running.
    /// </summary>
    public void RecordAndPlayGameMusic(string audioName = "Background1")
    {
        mBGMusic = audioName;
        if (!SEHAudioManager.Instance.IsAudioPlaying(mBGMusic))
        {
            SEHAudioManager.Instance.StopBackground();
            SEHAudioManager.Instance.PlayAudio(mBGMusic, true, true, AudioType.BgMusic);
        }
    }

    /// <summary>
    /// Stops and restarts the remembered track every time, without checking whether it is already
    /// playing.
    /// </summary>
    public void ResumePreviousGameMusic()
    {
        SEHAudioManager.Instance.StopBackground();
        SEHAudioManager.Instance.PlayAudio(mBGMusic, true, true, AudioType.BgMusic);
    }
    #endregion
    #region DressRommAndPetManager
    /// <summary>
    /// Not cached. Each call returns the main scene's pet manager, or null if no main scene came
    /// back.
    /// </summary>
    public CJPetManager GetPetManager()
    {
        CJPetManager petManager = null;
        RCMainScene mainScene = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainScene>();
        if (mainScene != null)
        {
            petManager = mainScene.pPetManager;
        }
        return petManager;
    }

    /// <summary>
    /// When true, the dress room is spawned once and reused. The current role model is detached, so
    /// its local position becomes world space, and placed at the room's (5000,5000,5000), turned
    /// -90° on Y, and the UI scene camera is disabled. When false, the room is despawned, the model
    /// is put back under the role manager at the origin with scale 1.4, and the camera is
    /// re-enabled.
    /// </summary>
    public void ActiveDressRoom(bool value)
    {
        if (value)
        {
            if (mObjDressRoom == null)
            {
                mObjDressRoom = GameSpawnManager.Instance.SpawnUI("DressRoom", "Prefabs/GameScene/UI/DressRoom", 1).gameObject;
                mObjDressRoom.transform.localPosition = new Vector3(5000, 5000, 5000);
                mObjDressRoom.transform.localRotation = Quaternion.identity;
                mObjDressRoom.transform.localScale = Vector3.one;
            }
            CJRoleManage roleManager = GetRoleManager();
            if (roleManager != null)
            {
                Transform curRole = roleManager.GetCurModelTrans();
                curRole.SetParent(null);
                curRole.localPosition = new Vector3(5000, 5000, 5000);
                curRole.localEulerAngles = new Vector3(0, -90, 0);
                curRole.localScale = Vector3.one;
            }
            if (UISceneCameraManager.Instance != null)
            {
                UISceneCameraManager.Instance.pCamera.enabled = false;
            }
        }
        else
        {
            if (mObjDressRoom != null)
            {
                GameSpawnManager.Instance.DespawnUI(mObjDressRoom);
                mObjDressRoom = null;
            }
            CJRoleManage roleManager = GetRoleManager();
            if (roleManager != null)
            {
                Transform curRole = roleManager.GetCurModelTrans();
                curRole.SetParent(roleManager.transform);
                curRole.localPosition = Vector3.zero;
                curRole.localRotation = Quaternion.identity;
                curRole.localScale = Vector3.one * 1.4f;
            }

            if (UISceneCameraManager.Instance != null)
            {
                UISceneCameraManager.Instance.pCamera.enabled = true;
            }
        }
    }
    #endregion
    #region NewLig	


    /// <summary>
    /// Non-null only from an ActiveDressRoom(true) call until the next ActiveDressRoom(false).
    /// </summary>
    private GameObject mObjDressRoom = null;

    #endregion
    #region MainCityLightLogic

    /// <summary>
    /// Set from outside through the write-only property. ActiveMainCityLight does nothing until it
    /// has been set.
    /// </summary>
    private MainCityLightLogic mMainCityLightLogic = null;
    public MainCityLightLogic pMainCityLightLogic
    {
        set
        {
            mMainCityLightLogic = value;
        }
    }
    public void ActiveMainCityLight(bool value)
    {
        if (mMainCityLightLogic != null)
        {
            mMainCityLightLogic.Active(value);
        }
    }
    #endregion
}

/// <summary>
/// Current and maximum HP, passed to fight listeners when a bar is recycled or the boss HP changes.
/// </summary>
public class BloodBase
{
    public int pCurHp = 0;
    public int pMaxHp = 0;
}
