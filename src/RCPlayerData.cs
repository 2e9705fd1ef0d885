/*
 * Holds the whole player save as one object, created when first used. The constructor builds the
 * defaults for a new player; Load replaces them with the saved copy and works out how long the
 * game was closed; Save writes the exit time first. Most records are '|'-separated strings inside
 * lists, read with Split and int.Parse and rewritten through SetPart or a FindProp lookup. Role,
 * clothing and pet records are found by list position, so the lists the constructor fills must
 * keep their sizes. Prop changes go through AddAll, which also turns role ids into unlocks and the
 * energy id into pPhysical.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 玩家存档: 公有字段即存档内容 (LocalDataBase.Load 按公有字段拷贝), internal 字段只在本次运行有效.
/// 道具/货币按道具id (200xx, 如 20004 金币, 20005 钻石) 记在 pPropList 的 "id|数量" 里;
/// 角色id 为 角色序号*1000+101 (1101..5101), 给角色即解锁角色.
/// </summary>
[System.Serializable]
public class RCPlayerData : LocalDataBase<RCPlayerData>
{
    private const int ROLE_COUNT = 5;
    private const int MAP_COUNT = 5;
    private const int LEVEL_COUNT = 20;
    private const int CLOTH_COUNT = 8;
    private const int EGG_MAX = 4;          //蛋位只有4个
    private const int PET_SKILL_COUNT = 7;  //5个宠物技能 + 角色技能 + 血量
    private const int COIN_ID = 20004;
    private const int ENERGY_ID = 20006;    //体力
    private const string EXIT_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

    private static RCPlayerData mInstance;

    public static RCPlayerData Instance
    {
        get
        {
            // The first access builds the defaults and then lets Load overwrite them from the
            // save. The constructor reads ConfigDataT<CollectMainData>, so that table must already
            // be loaded.
            if (mInstance == null)
            {
                mInstance = new RCPlayerData();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    #region 存档
    public bool pIsFirstGame = true;
    public bool pIsMusic = true;
    public bool pIsSound = true;
    public bool pIsFinishGuide = false;
    public bool pIsFinishHitGuide = false;
    public bool pIsFinishBossGuide = false;
    public bool pIsFinishHomeGuide = false;
    public bool pIsFinishTaskGuide = false;
    public bool pIsFirstGuideGift = false;
    public bool pIsGetFreeGift = false;
    public bool pIsFirstEndless = false;
    public int pFinishGuideStep = 0;
    public bool IsNovie = false;
    public bool IsPickEgg = false;
    public int WeChatGift = 0;

    //道具 "id|数量"
    public List<string> pPropList = new List<string>();
    /// <summary>
    /// Energy count. GetPropNum and AddAll read and write this field for ENERGY_ID instead of
    /// pPropList.
    /// </summary>
    public int pPhysical = GlobalInitValue.Physical;
    public float pPhyRecordTimer = 0;
    public int pHpNum = GlobalInitValue.HpNun;
    public int pSpeed = GlobalInitValue.SpeedNum;
    public int pMagnetNum = GlobalInitValue.MagnetNum;
    public int pBigSkill = GlobalInitValue.BigSkillNum;
    public int pDCoinNum = GlobalInitValue.DCoinNum;
    public int pBufferScore = 1;
    public List<int> pShopLimitList = new List<int>();
    public int Show41 = 0;
    public int Show42 = 0;
    public int Show43 = 0;
    public int Show44 = 0;
    public int Show51 = 0;

    //角色
    public int pInGameModelName = 1101;
    public int pLastGameModelName = 0;
    /// <summary>
    /// Role 1101 starts unlocked.
    /// </summary>
    public List<int> pRoleUnLockList = new List<int>() { 1101 };
    public List<int> pRoleLevelList = new List<int>();
    public List<int> pRoleSkillNumList = new List<int>();
    public string roleName = string.Empty;
    public string roleHeadNum = "head1";
    public int headNum = 0;
    public int CurRoleRank = 0;

    //服装, 每个角色一项: ClothList "角色id|帽|身|手|脚", 其余 "0|槽1..槽8"
    public List<string> ClothList = new List<string>();
    public List<string> ClothUnLockList = new List<string>();
    public List<string> ClothHadList = new List<string>();
    public List<string> ClothChangeHadList = new List<string>();
    public int ClickClothList = 0;
    public bool NewCloth = false;
    public List<int> NewClothid = new List<int>();

    //关卡 "解锁|星数|试玩"
    public List<string> pLevelList = new List<string>();
    public int pCurSelectLevel = 1;
    public int pGameCount = 1;
    public int StarNum = 0;
    public List<int> pStarList = new List<int>();
    public List<int> LevelStar = new List<int>();
    public int pLevelStars = 0;
    public int pLevelAward = 0;
    public string pStrNewLevelStars = string.Empty;
    public int pOpenLevelBox = 0;
    public int pClickStartNum = 0;
    public int pEndless = 0;
    public int pIsOpenEndless = 0;
    public int pBestScore = 0;
    public int pBestDistance = 0;
    public int pSection = 0;
    public int pSpaceSection = 0;
    public int pSubwaySection = 0;

    //地图
    public int MapId = 1;
    /// <summary>
    /// Map 1 starts unlocked; MapNum counts this list.
    /// </summary>
    public List<int> pMapUnLockList = new List<int>() { 1 };
    public List<int> pMapLevel = new List<int>();
    public List<int> pMapschedule = new List<int>();
    public List<int> MapMaxScore = new List<int>();
    public List<int> challengeNumList = new List<int>();
    public List<Vector3> MapPos = new List<Vector3>() { new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0) };
    public float pChallengeRecordTimer = 0;
    public float pChallengeRecordTimer1 = 0;
    public float pChallengeRecordTimer2 = 0;
    public float pChallengeRecordTimer3 = 0;
    public float pChallengeRecordTimer4 = 0;

    //蛋
    public List<int> pEggList = new List<int>();
    public int eggTypeId = 1;
    public bool isClickEgg = false;
    public bool isClickFree = false;
    public float pEggRecordTimer = 0;
    public float pFreeEggRecordTimer = 0;
    public int EggLq = 0;
    public int FreeEggLq = 0;
    public int QEgg = 0;
    public int ClickeggNum = 0;
    public int ClickCostNum = 0;
    public bool NewEgg = false;

    //宠物, 每只一项: PetNum "序号|宠物id", PetSkillId "技能1|技能2",
    //PetSkill/PetMaxSkillBuf/SPetSkillBuf 为7项: 技能1..5, 角色技能, 血量
    public List<string> PetNum = new List<string>();
    public List<string> PetSkillId = new List<string>();
    public List<string> PetSkill = new List<string>();
    public List<string> PetMaxSkillBuf = new List<string>();
    public List<string> SPetSkillBuf = new List<string>();
    public int PetidNum = 0;
    public int CurPetid = 0;
    public bool NewPet = false;

    //图鉴
    public List<int> knowledgeList = new List<int>();
    public List<bool> CollectKnowNews = new List<bool>();
    public List<string> knowledgeNumList = new List<string>();
    public List<bool> KnowNews = new List<bool>();
    public int knowledgeNum = 0;

    //签到, 成就, 升级, 场景
    public string pPreSignDate = string.Empty;
    public int pSignCount = 1;
    public List<string> pAchieveList = new List<string>();
    /// <summary>
    /// Upgrade props start at level 0, stored as "id|level".
    /// </summary>
    public List<string> pListUpgradeProp = new List<string>() { "20012|0", "20016|0", "20001|0", "20017|0", "20002|0" };
    public List<int> pUnlockSceneList = new List<int>();

    public int BackMain = 0;
    public string pExitTime = string.Empty;
    #endregion

    #region 本次运行
    internal bool isInGame = true;
    internal int InEggTime = 0;
    internal string ExitData = string.Empty;
    internal float eggQuit = 0;
    internal float FreeeggQuit = 0;
    internal float ChallengeTimeQuit = 0;
    internal bool isShowMod = false;
    internal bool pIsVictoryflag = false;
    internal bool Robot_HitMeArse = false;
    internal int RebornNum = 1;
    /// <summary>
    /// Filled by addGameProp during a run.
    /// </summary>
    internal List<string> GamePropList = new List<string>();
    #endregion

    public RCPlayerData()
    {
        // A new save starts with only the coin entry; AddAll appends any other prop the first time
        // it is granted.
        pPropList.Add(COIN_ID + "|" + GlobalInitValue.pCoin);
        for (int i = 1; i <= ROLE_COUNT; i++)
        {
            pRoleLevelList.Add(0);
            pRoleSkillNumList.Add(0);
            // Role i gets id i*1000+101 and four empty wear slots; for example "2101||||" splits
            // into five fields.
            ClothList.Add((i * 1000 + 101) + "||||");
            // Nine fields: field 0 is unused and fields 1..8 are the clothing slots, matching
            // CLOTH_COUNT.
            ClothUnLockList.Add("0|0|0|0|0|0|0|0|0");
            ClothHadList.Add("0|0|0|0|0|0|0|0|0");
            ClothChangeHadList.Add("0|0|0|0|0|0|0|0|0");
        }
        for (int i = 1; i <= LEVEL_COUNT; i++)
        {
            // Only level 1 starts unlocked. The fields are the unlocked flag, the stars and the
            // trial flag.
            pLevelList.Add(i == 1 ? "1|0|0" : "0|0|0");
            pStarList.Add(0);
        }
        //按关卡id (1..20) 取, 0 不用
        for (int i = 0; i <= LEVEL_COUNT; i++)
        {
            LevelStar.Add(0);
        }
        for (int i = 0; i < MAP_COUNT; i++)
        {
            pMapLevel.Add(0);
            pMapschedule.Add(0);
            MapMaxScore.Add(0);
            challengeNumList.Add(0);
        }
        //图鉴按 CollectMainData 的范围 (卡片id从1开始)
        int cardCount = 0;
        // Adds one "key|0" counter per CollectMainData row. With an empty table, every knowledge
        // list stays empty.
        foreach (KeyValuePair<int, CollectMainData> kv in ConfigDataT<CollectMainData>.dataMap)
        {
            knowledgeNumList.Add(kv.Key + "|0");
            KnowNews.Add(false);
            // Range[1] is treated as the highest card id, so cardCount ends as the largest of
            // them.
            if (kv.Value.Range[1] > cardCount)
            {
                cardCount = kv.Value.Range[1];
            }
        }
        // One slot per card; for example, ranges ending at 10 and 24 give 24 slots.
        for (int i = 0; i < cardCount; i++)
        {
            knowledgeList.Add(0);
            CollectKnowNews.Add(false);
        }
    }

    /// <summary>
    /// 存档时记下时间, 下次读档据此算离开了多久
    /// </summary>
    public override void Save()
    {
        // The invariant culture and the fixed format keep this stamp readable by TryParseExact in
        // Load, whatever the device locale.
        pExitTime = DateTime.Now.ToString(EXIT_TIME_FORMAT, CultureInfo.InvariantCulture);
        base.Save();
    }

    /// <summary>
    /// 读档后算出上次退出的日期 (ExitData "日|月|年") 和离开的秒数
    /// </summary>
    public override void Load()
    {
        base.Load();
        //空存档或没有退出时间的存档: 当作刚退出
        DateTime exitTime;
        if (!DateTime.TryParseExact(pExitTime, EXIT_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out exitTime))
        {
            exitTime = DateTime.Now;
        }
        // No zero padding: day 5 of month 3 gives "5|3|" followed by the year.
        ExitData = exitTime.Day + "|" + exitTime.Month + "|" + exitTime.Year;
        float quit = (float)(DateTime.Now - exitTime).TotalSeconds;
        // A clock set back after exit would give a negative span, so it is clamped to 0 and the
        // timers never run backwards.
        if (quit < 0)
        {
            quit = 0;
        }
        // All three runtime timers start from the same number of elapsed seconds.
        eggQuit = quit;
        FreeeggQuit = quit;
        ChallengeTimeQuit = quit;
    }

    #region 道具
    //list 里以 "id|" 开头的一项的位置, 没有是 -1
    public int FindProp(List<string> list, int id)
    {
        // Matching on "id|" rather than on id avoids prefix clashes: the key "2|" does not match
        // "20004|5".
        string key = id + "|";
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].StartsWith(key))
            {
                return i;
            }
        }
        return -1;
    }

    private bool IsRoleId(int id)
    {
        // Accepts only 1101, 2101, 3101, 4101 and 5101. 1201 fails the %1000 test and 6101 fails
        // the upper bound.
        return id >= 1101 && id <= ROLE_COUNT * 1000 + 101 && id % 1000 == 101;
    }

    public int GetPropNum(int id)
    {
        // Energy is kept in pPhysical, not in pPropList, so this getter and AddAll both treat it
        // separately.
        if (id == ENERGY_ID)
        {
            return pPhysical;
        }
        int index = FindProp(pPropList, id);
        if (index < 0)
        {
            // A prop that was never granted counts as zero.
            return 0;
        }
        return int.Parse(pPropList[index].Split('|')[1]);
    }

    /// <summary>
    /// 加 num 个道具id; 角色id 解锁角色, 体力加到 pPhysical
    /// </summary>
    public void AddAll(int id, int num)
    {
        if (IsRoleId(id))
        {
            // num is not used for roles; any grant simply unlocks the role once.
            SetRoleUnLock(id);
            return;
        }
        if (id == ENERGY_ID)
        {
            pPhysical += num;
            return;
        }
        int index = FindProp(pPropList, id);
        if (index < 0)
        {
            pPropList.Add(id + "|" + num);
        }
        else
        {
            // Rewrites the entry with the new total; "20004|50" plus 20 becomes "20004|70".
            pPropList[index] = id + "|" + (GetPropNum(id) + num);
        }
    }

    public void ReductPropFunc(int id, int num)
    {
        // Reuses AddAll with the count negated, so role and energy ids are routed the same way.
        AddAll(id, -num);
    }

    /// <summary>
    /// 够就扣掉并返回 true, 不够不扣
    /// </summary>
    public bool IsPropEnough(int id, int num)
    {
        // With 30 coins, asking for 50 returns false and leaves 30; asking for 20 returns true and
        // leaves 10.
        if (GetPropNum(id) < num)
        {
            return false;
        }
        ReductPropFunc(id, num);
        return true;
    }

    public int FirstKey(Dictionary<int, int> dic)
    {
        // Returns the key the dictionary enumerates first, or 0 when it is empty.
        foreach (KeyValuePair<int, int> kv in dic)
        {
            return kv.Key;
        }
        return 0;
    }

    /// <summary>
    /// 是道具 (不是角色)
    /// </summary>
    public bool IsPropInfo(int id)
    {
        return !IsRoleId(id);
    }

    /// <summary>
    /// 本局捡到的道具, GamePropList "id|数量", 结算时发放
    /// </summary>
    public void addGameProp(int id)
    {
        int index = FindProp(GamePropList, id);
        if (index < 0)
        {
            GamePropList.Add(id + "|1");
        }
        else
        {
            // Each call counts one pickup; "20005|2" becomes "20005|3".
            GamePropList[index] = id + "|" + (int.Parse(GamePropList[index].Split('|')[1]) + 1);
        }
    }

    public int GetShopLimit(int id)
    {
        // Returns 1 once SetShopLimit has recorded the id, otherwise 0.
        return pShopLimitList.Contains(id) ? 1 : 0;
    }

    public void SetShopLimit(int id)
    {
        if (!pShopLimitList.Contains(id))
        {
            pShopLimitList.Add(id);
        }
    }

    /// <summary>
    /// 百分比概率
    /// </summary>
    public bool GetProbability(int percent)
    {
        // Range(0, 100) on ints gives 0..99, so percent 30 succeeds for 30 of the 100 values. 100
        // or more always succeeds; 0 or less never does.
        return UnityEngine.Random.Range(0, 100) < percent;
    }
    #endregion

    #region 角色
    private int RoleIndex(int roleId)
    {
        // Turns a role id into a list index: 1101 -> 0, 3101 -> 2, 5101 -> 4.
        return (roleId - 101) / 1000 - 1;
    }

    public bool GetRoleUnlock(int roleId)
    {
        return pRoleUnLockList.Contains(roleId);
    }

    public void SetRoleUnLock(int roleId)
    {
        if (!pRoleUnLockList.Contains(roleId))
        {
            pRoleUnLockList.Add(roleId);
        }
    }

    public bool GetAllRoleUnlock()
    {
        // True only when every role from 1101 to 5101 is in pRoleUnLockList.
        for (int i = 1; i <= ROLE_COUNT; i++)
        {
            if (!GetRoleUnlock(i * 1000 + 101))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 随机一个还没解锁的角色 (试玩和推荐用); 全部解锁时返回当前角色
    /// </summary>
    public int GetRandomRoleUnLock()
    {
        List<int> lockList = new List<int>();
        for (int i = 1; i <= ROLE_COUNT; i++)
        {
            if (!GetRoleUnlock(i * 1000 + 101))
            {
                lockList.Add(i * 1000 + 101);
            }
        }
        if (lockList.Count == 0)
        {
            return pInGameModelName;
        }
        // The int Range excludes its upper bound, so each locked role has the same chance of being
        // picked.
        return lockList[UnityEngine.Random.Range(0, lockList.Count)];
    }

    public int GetRoleLevel(int roleId)
    {
        return pRoleLevelList[RoleIndex(roleId)];
    }

    public void SetRoleLevel(int roleId, int level)
    {
        pRoleLevelList[RoleIndex(roleId)] = level;
    }

    /// <summary>
    /// 每局角色技能次数, 集齐全套服装后为 1
    /// </summary>
    public int RoleSkillNum(int roleId)
    {
        return pRoleSkillNumList[RoleIndex(roleId)];
    }

    public void SetRoleSkillNum(int roleId, int num)
    {
        pRoleSkillNumList[RoleIndex(roleId)] = num;
    }
    #endregion

    #region 服装
    private string SetPart(string info, int index, string value)
    {
        // Replaces one '|' field by its index and joins the fields again. The field count does not
        // change, so the index must already exist.
        string[] parts = info.Split('|');
        parts[index] = value;
        return string.Join("|", parts);
    }

    public string ClothInfomation(int roleId, int part)
    {
        // Field 0 of a ClothList entry is the role id, so part 1..4 reads a worn slot.
        return ClothList[RoleIndex(roleId)].Split('|')[part];
    }

    /// <summary>
    /// 穿上: part 1帽 2身 3手 4脚
    /// </summary>
    public void changeCloth(int roleId, int part, string materialsName)
    {
        int index = RoleIndex(roleId);
        ClothList[index] = SetPart(ClothList[index], part, materialsName);
    }

    /// <summary>
    /// 点选一件已解锁的服装: 记为正在穿, 同部位的另一件 (槽号差4) 取消
    /// </summary>
    public void GetClickCloth(int clothId, int role)
    {
        // role here is the 1-based role number, not a role id. A slot that is not unlocked is
        // ignored.
        if (ClothUnLockList[role - 1].Split('|')[clothId] != "1")
        {
            return;
        }
        // Slots pair up across the two halves, 2 <-> 6 and 7 <-> 3, so picking one clears its
        // partner.
        int other = clothId > 4 ? clothId - 4 : clothId + 4;
        // The partner is cleared before the chosen slot is set, so a pair never ends up with both
        // set to 1.
        string had = SetPart(ClothChangeHadList[role - 1], other, "0");
        ClothChangeHadList[role - 1] = SetPart(had, clothId, "1");
    }

    public void GetUnLockCloth(int roleId, int clothId)
    {
        int index = RoleIndex(roleId);
        ClothUnLockList[index] = SetPart(ClothUnLockList[index], clothId, "1");
        NewCloth = true;
    }

    public bool AllClothUnLock(int roleId)
    {
        string[] parts = ClothUnLockList[RoleIndex(roleId)].Split('|');
        // Field 0 is skipped; only slots 1..8 count.
        for (int i = 1; i <= CLOTH_COUNT; i++)
        {
            if (parts[i] != "1")
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 下一件还没解锁的服装, 角色序号*10+槽号 (如 23); 全部解锁时为 0
    /// </summary>
    public int BackClothid()
    {
        // Scans roles in order and then slots, so the first gap wins: if role 1 is complete and
        // role 2 lacks slot 1, the result is 21.
        for (int role = 1; role <= ROLE_COUNT; role++)
        {
            string[] parts = ClothUnLockList[role - 1].Split('|');
            for (int i = 1; i <= CLOTH_COUNT; i++)
            {
                if (parts[i] != "1")
                {
                    return role * 10 + i;
                }
            }
        }
        return 0;
    }
    #endregion

    #region 关卡
    public bool GetLevelUnLock(int level, out int stars, out int trial)
    {
        stars = 0;
        trial = 0;
        // Out-of-range levels read as locked, with zero stars and trial.
        if (level < 1 || level > pLevelList.Count)
        {
            return false;
        }
        // The entry's fields are the unlocked flag, the stars and the trial flag.
        string[] parts = pLevelList[level - 1].Split('|');
        stars = int.Parse(parts[1]);
        trial = int.Parse(parts[2]);
        return parts[0] == "1";
    }

    /// <summary>
    /// 解锁关卡, 星数和试玩标记只增不减
    /// </summary>
    public void SetLevelUnLock(int level, int stars, int trial)
    {
        int oldStars;
        int oldTrial;
        GetLevelUnLock(level, out oldStars, out oldTrial);
        // An old entry "1|3|0" given stars 1 and trial 1 becomes "1|3|1".
        pLevelList[level - 1] = "1|" + Mathf.Max(stars, oldStars) + "|" + Mathf.Max(trial, oldTrial);
    }

    public bool newGetLevelUnLock(int level)
    {
        int stars;
        int trial;
        return GetLevelUnLock(level, out stars, out trial);
    }

    public int GetMaxUnLockLevel()
    {
        // Starts at 1, so level 1 is returned even when nothing is unlocked.
        int max = 1;
        // Keeps the last unlocked index found, so a locked level in between does not end the scan.
        for (int i = 1; i <= pLevelList.Count; i++)
        {
            if (newGetLevelUnLock(i))
            {
                max = i;
            }
        }
        return max;
    }

    /// <summary>
    /// 最前面一个已解锁但还没得星的关卡
    /// </summary>
    public int GetMiniLevel()
    {
        int stars;
        int trial;
        for (int i = 1; i <= pLevelList.Count; i++)
        {
            if (GetLevelUnLock(i, out stars, out trial) && stars == 0)
            {
                return i;
            }
        }
        // When every unlocked level already has stars, this falls back to the highest unlocked
        // level.
        return GetMaxUnLockLevel();
    }

    /// <summary>
    /// 0 和 99 是无尽模式
    /// </summary>
    public bool IsEndLessMode(out int levelIndex)
    {
        // levelIndex always gets the current selection, endless mode or not.
        levelIndex = pCurSelectLevel;
        return pCurSelectLevel == 0 || pCurSelectLevel == 99;
    }

    /// <summary>
    /// 星星宝箱: 下一个要开的宝箱id
    /// </summary>
    public int GetLevelBoxIndex()
    {
        // pOpenLevelBox is the last opened box id (0 before any box is opened), so the first box
        // is 1.
        return pOpenLevelBox + 1;
    }

    public void SetLevelBox(int boxId)
    {
        pOpenLevelBox = boxId;
    }
    #endregion

    #region 地图
    /// <summary>
    /// 已解锁的地图数
    /// </summary>
    public int MapNum
    {
        get { return pMapUnLockList.Count; }
    }

    public bool isUnlockMap(int mapId)
    {
        return pMapUnLockList.Contains(mapId);
    }

    public void setUnLockMap(int mapId)
    {
        if (!pMapUnLockList.Contains(mapId))
        {
            pMapUnLockList.Add(mapId);
        }
    }

    /// <summary>
    /// 地图进度 (pMapschedule) 加一; 加完还没到 mapMaxLevel 返回 true, 到了 (地图完成) 返回 false.
    /// pMapLevel 是地图的等级 (下一步的消耗按它取), 随进度一起升: 没完成的一步在这里升, 完成的那一步
    /// 由地图界面升, 地图完成时两者都是 mapMaxLevel (挑战按它开启)
    /// </summary>
    public bool UpGrandMap(int mapId)
    {
        // mapId is 1-based and the progress lists use mapId - 1. The dictionary indexer throws
        // KeyNotFoundException if MapData has no such row.
        float max = ConfigDataT<MapData>.dataMap[mapId].mapMaxLevel;
        // With mapMaxLevel 3: progress 1 -> 2 raises pMapLevel and returns true; 2 -> 3 returns
        // false without raising it; later calls stay at 3 and return false.
        if (pMapschedule[mapId - 1] < max)
        {
            pMapschedule[mapId - 1]++;
        }
        if (pMapschedule[mapId - 1] < max)
        {
            pMapLevel[mapId - 1]++;
            return true;
        }
        return false;
    }
    #endregion

    #region 蛋和宠物
    public void SaveEgg(int eggType)
    {
        // An egg offered while all slots are full is discarded.
        if (pEggList.Count < EGG_MAX)
        {
            pEggList.Add(eggType);
        }
    }

    /// <summary>
    /// 孵出一只宠物: 随机宠物, 两个不同的技能 (1..5), 各项等级上限随机 (不超过升级表的级数)
    /// </summary>
    public void setPetSkill()
    {
        // Copies the keys so one can be drawn by index, each with the same chance.
        List<int> petIds = new List<int>(ConfigDataT<PetData>.dataMap.Keys);
        int petId = petIds[UnityEngine.Random.Range(0, petIds.Count)];
        int skill1 = UnityEngine.Random.Range(1, 6);
        // Draws skill2 from four values and shifts it past skill1, which gives a different skill
        // with even odds. If skill1 is 3, a drawn 3 becomes 4 and a drawn 2 stays 2.
        int skill2 = UnityEngine.Random.Range(1, 5);
        if (skill2 >= skill1)
        {
            skill2++;
        }
        string[] max = new string[PET_SKILL_COUNT];
        string[] zero = new string[PET_SKILL_COUNT];
        for (int i = 0; i < PET_SKILL_COUNT; i++)
        {
            // Upgrade rows 1..7 match the seven items. Each cap is 1..levelCount, so a level below
            // the cap always indexes inside UpGrandCost.
            int levelCount = ConfigDataT<PetUpGrandData>.dataMap[i + 1].UpGrandCost.Count;
            max[i] = UnityEngine.Random.Range(1, levelCount + 1).ToString();
            zero[i] = "0";
        }
        // PetidNum only grows, so serial numbers stay unique. This class still finds pets by list
        // position (petId - 1).
        PetidNum++;
        PetNum.Add(PetidNum + "|" + petId);
        PetSkillId.Add(skill1 + "|" + skill2);
        PetSkill.Add(string.Join("|", zero));
        PetMaxSkillBuf.Add(string.Join("|", max));
        SPetSkillBuf.Add(string.Join("|", zero));
        // The first pet hatched becomes the current pet. CurPetid is a 1-based list position.
        if (CurPetid == 0)
        {
            CurPetid = PetNum.Count;
        }
        //孵出后宠物界面显示这只新宠物
        SEHGameData.Instance.pPetId = PetNum.Count;
        NewPet = true;
    }

    /// <summary>
    /// 宠物升级一项: kind 1 时 slot 直接是项号 (6 角色技能, 7 血量), kind 0 时 slot 是宠物的第几个技能.
    /// 花费按升级表当前等级取, 够才升; 加成 (SPetSkillBuf) 每级加 1
    /// </summary>
    public void UpGrandPetSkill(int petId, int slot, int kind, int costType)
    {
        // If PetSkillId is "4|2", kind 0 with slot 2 selects item 2, while kind 1 with slot 7
        // selects the HP item.
        int item = slot;
        if (kind == 0)
        {
            item = int.Parse(PetSkillId[petId - 1].Split('|')[slot - 1]);
        }
        int level = int.Parse(PetSkill[petId - 1].Split('|')[item - 1]);
        // At the cap, nothing happens and nothing is charged.
        if (level >= int.Parse(PetMaxSkillBuf[petId - 1].Split('|')[item - 1]))
        {
            return;
        }
        // Level 0 pays UpGrandCost[0], so each entry is the price of the next level.
        int cost = ConfigDataT<PetUpGrandData>.dataMap[item].UpGrandCost[level];
        // IsPropEnough deducts the cost on success, and the save is written right away.
        if (IsPropEnough(costType, cost))
        {
            PetSkill[petId - 1] = SetPart(PetSkill[petId - 1], item - 1, (level + 1).ToString());
            SPetSkillBuf[petId - 1] = SetPart(SPetSkillBuf[petId - 1], item - 1, (level + 1).ToString());
            Save();
        }
        else
        {
            // 付不起: 金币钻石去商城 (1), 其他 (果实) 去孵蛋 (2)
            RCCostTipPanel tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCCostTipPanel>();
            tip.setTip(costType == COIN_ID || costType == 20005 ? 1 : 2, costType, cost);
            tip.Show();
        }
    }
    #endregion

    #region 签到, 成就, 升级, 场景
    /// <summary>
    /// 今天还没签到
    /// </summary>
    public bool CheckSignDate()
    {
        DateTime preDate;
        // An empty or unparsable date counts as not signed.
        if (!DateTime.TryParse(pPreSignDate, out preDate))
        {
            return true;
        }
        // Compares calendar days in local time, so signing is allowed again once the date changes.
        return preDate.Date < DateTime.Now.Date;
    }

    public AchieveBase GetAchieveBase(int achieveType)
    {
        int index = FindProp(pAchieveList, achieveType);
        if (index < 0)
        {
            // An achievement with no record starts at progress 0 with an empty status.
            return new AchieveBase(achieveType, 0, string.Empty);
        }
        string[] parts = pAchieveList[index].Split('|');
        // Entries have the form "type|progress|status", the same format SetAchieveBase writes.
        return new AchieveBase(achieveType, int.Parse(parts[1]), parts[2]);
    }

    //不在成就列表里的特殊成就
    public AchieveBase GetAchieveBase(EnumDataDef.DifferenceData achieveType)
    {
        return GetAchieveBase((int)achieveType);
    }

    public void SetAchieveBase(AchieveBase achieve)
    {
        string info = achieve.pAchieveType + "|" + achieve.pAchieveProcess + "|" + achieve.pStatue;
        int index = FindProp(pAchieveList, achieve.pAchieveType);
        if (index < 0)
        {
            pAchieveList.Add(info);
        }
        else
        {
            pAchieveList[index] = info;
        }
    }

    public UpgradeBase GetUpgradeBase(int id)
    {
        int index = FindProp(pListUpgradeProp, id);
        if (index < 0)
        {
            // An unknown upgrade id reports level 0; the defaults seed five ids at 0.
            return new UpgradeBase(id, 0);
        }
        return new UpgradeBase(id, int.Parse(pListUpgradeProp[index].Split('|')[1]));
    }

    public bool GetUnlockScene(int sceneId)
    {
        return pUnlockSceneList.Contains(sceneId);
    }

    public void SetUnlockScene(int sceneId)
    {
        if (!pUnlockSceneList.Contains(sceneId))
        {
            pUnlockSceneList.Add(sceneId);
        }
    }

    /// <summary>
    /// 场景1 按开始游戏的次数, 场景2 按通过的关卡数
    /// </summary>
    public UnLockSceneBase GetUnLockSceneBase(int sceneId)
    {
        UnLockSceneBase scene = new UnLockSceneBase();
        if (sceneId == 1)
        {
            scene.pCurCount = pClickStartNum;
        }
        else
        {
            // Counts the levels that have at least one star in pStarList.
            for (int i = 0; i < pStarList.Count; i++)
            {
                if (pStarList[i] > 0)
                {
                    scene.pCurCount++;
                }
            }
        }
        return scene;
    }

    public bool CanUnlockScene(int sceneId)
    {
        // Needs the scene to be still locked and its count to reach the target. RCUnlockSceneData
        // stores the target as a string, and int.Parse throws if it is not numeric.
        return !GetUnlockScene(sceneId) && GetUnLockSceneBase(sceneId).pCurCount >= int.Parse(ConfigDataT<RCUnlockSceneData>.dataMap[sceneId].target);
    }
    #endregion
}
