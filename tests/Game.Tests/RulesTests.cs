using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static RunSetup;

// Rules of the project's own classes that the screens and the run rest on: the player save's
// rules as their callers use them and the game clock.
public class RulesTests
{
	const int COIN = 20004, DIAMOND = 20005, STAMINA = 20006;

	[Fact]
	public void Props_EnoughIsSpentShortIsKept_AddAllRoutesRolesAndStamina()
	{
		RCPlayerData pd = NewPlayer();
		int coins = pd.GetPropNum(COIN);
		Assert.Equal(0, pd.GetPropNum(20037));

		// short: nothing is taken; exactly enough: all of it is taken
		Assert.False(pd.IsPropEnough(COIN, coins + 1));
		Assert.Equal(coins, pd.GetPropNum(COIN));
		pd.AddAll(DIAMOND, 12);
		Assert.False(pd.IsPropEnough(DIAMOND, 13));
		Assert.True(pd.IsPropEnough(DIAMOND, 12));
		Assert.Equal(0, pd.GetPropNum(DIAMOND));
		Assert.False(pd.IsPropEnough(DIAMOND, 1));

		// a new prop is added, a held one grows; the big-skill item is spent one at a time in a run
		pd.AddAll(20027, 2);
		pd.AddAll(20027, 1);
		pd.ReductPropFunc(20027, 1);
		Assert.Equal(2, pd.GetPropNum(20027));

		// a role id unlocks the role and is no prop; the reward screens tell them apart
		Assert.False(pd.GetRoleUnlock(4101));
		pd.AddAll(4101, 1);
		Assert.True(pd.GetRoleUnlock(4101));
		Assert.Equal(0, pd.GetPropNum(4101));
		Assert.False(pd.IsPropInfo(4101));
		Assert.True(pd.IsPropInfo(COIN));
		Dictionary<int, int> pack = new Dictionary<int, int>();
		pack.Add(4101, 1);
		pack.Add(COIN, 100);
		Assert.Equal(4101, pd.FirstKey(pack));

		// stamina is the pPhysical that the level screen shows and a run spends
		int stamina = pd.pPhysical;
		pd.AddAll(STAMINA, 5);
		Assert.Equal(stamina + 5, pd.pPhysical);
		Assert.Equal(pd.pPhysical, pd.GetPropNum(STAMINA));
		Assert.True(pd.IsPropEnough(STAMINA, 2));
		Assert.Equal(stamina + 3, pd.pPhysical);

		// what was given survives the next start
		pd.Save();
		RCPlayerData next = RunSetup.ReadSave();
		Assert.Equal(2, next.GetPropNum(20027));
		Assert.True(next.GetRoleUnlock(4101));
		Assert.Equal(stamina + 3, next.pPhysical);
	}

	[Fact]
	public void Levels_OnlyTheFirstIsOpen_BestStarsAndTrialAreKept_NextLevelAndScrollTargets()
	{
		RCPlayerData pd = NewPlayer();
		int stars, trial;
		Assert.True(pd.GetLevelUnLock(1, out stars, out trial));
		Assert.Equal(0, stars);
		Assert.False(pd.GetLevelUnLock(2, out stars, out trial));
		// endless (0, 99) and past the last level are no levels of the list
		Assert.False(pd.GetLevelUnLock(0, out stars, out trial));
		Assert.False(pd.GetLevelUnLock(21, out stars, out trial));
		Assert.False(pd.newGetLevelUnLock(99));
		Assert.Equal(1, pd.GetMaxUnLockLevel());
		Assert.Equal(1, pd.GetMiniLevel());

		// the result screen: stars of level 1, then the next level opens with none
		pd.GetLevelUnLock(1, out stars, out trial);
		pd.SetLevelUnLock(1, 2, trial);
		pd.SetLevelUnLock(2, 0, 0);
		Assert.True(pd.newGetLevelUnLock(2));
		Assert.Equal(2, pd.GetMaxUnLockLevel());
		Assert.Equal(2, pd.GetMiniLevel());

		// a worse run keeps the best stars; the level screen's gate re-opening keeps them too
		pd.SetLevelUnLock(1, 1, 0);
		pd.SetLevelUnLock(1, 0, 0);
		pd.GetLevelUnLock(1, out stars, out trial);
		Assert.Equal(2, stars);

		// a trial start marks the level (third field 1) and keeps its stars; a later pass keeps the mark
		pd.SetLevelUnLock(1, stars, 1);
		pd.SetLevelUnLock(1, 3, 0);
		pd.GetLevelUnLock(1, out stars, out trial);
		Assert.Equal(3, stars);
		Assert.Equal(1, trial);

		// a star gate level opened by stars alone
		pd.SetLevelUnLock(5, 0, 0);
		Assert.Equal(5, pd.GetMaxUnLockLevel());
		Assert.False(pd.newGetLevelUnLock(4));

		// the level id indexes LevelStar directly; the endless ids are the endless mode
		Assert.Equal(21, pd.LevelStar.Count);
		int index;
		pd.pCurSelectLevel = 99;
		Assert.True(pd.IsEndLessMode(out index));
		pd.pCurSelectLevel = 0;
		Assert.True(pd.IsEndLessMode(out index));
		pd.pCurSelectLevel = 20;
		Assert.False(pd.IsEndLessMode(out index));
		Assert.Equal(20, index);

		pd.Save();
		pd = RunSetup.ReadSave();
		pd.GetLevelUnLock(1, out stars, out trial);
		Assert.Equal(3, stars);
		Assert.Equal(1, trial);
		Assert.True(pd.newGetLevelUnLock(5));
	}

	[Fact]
	public void SignIn_NewPlayerAndAnotherDayMaySign_SameDayMayNotEvenAfterARestart()
	{
		RCPlayerData pd = NewPlayer();
		Assert.True(pd.CheckSignDate());

		// the sign screen writes the date as DateTime.Now.ToString()
		pd.pPreSignDate = DateTime.Now.ToString();
		Assert.False(pd.CheckSignDate());
		pd.Save();
		Assert.False(RunSetup.ReadSave().CheckSignDate());

		pd = RCPlayerData.Instance;
		pd.pPreSignDate = DateTime.Now.AddDays(-1).ToString();
		Assert.True(pd.CheckSignDate());
		pd.pPreSignDate = DateTime.Now.Date.AddSeconds(-1).ToString();
		Assert.True(pd.CheckSignDate());
		pd.pPreSignDate = DateTime.Now.Date.ToString();
		Assert.False(pd.CheckSignDate());
	}

	[Fact]
	public void Roles_LevelAndSkillCountArePerRole_RandomOfferIsALockedRole_AllOwnedOffersTheCurrent()
	{
		RCPlayerData pd = NewPlayer();
		Assert.True(pd.GetRoleUnlock(1101));
		Assert.Equal(1101, pd.pInGameModelName);

		// role id n*1000+101 is the n-th role: its level and skill count are its own
		pd.SetRoleLevel(3101, 4);
		pd.SetRoleSkillNum(5101, 1);
		Assert.Equal(4, pd.GetRoleLevel(3101));
		Assert.Equal(0, pd.GetRoleLevel(1101));
		Assert.Equal(0, pd.GetRoleLevel(2101));
		Assert.Equal(1, pd.RoleSkillNum(5101));
		Assert.Equal(0, pd.RoleSkillNum(4101));

		// the trial offer is a role not yet owned
		pd.SetRoleUnLock(2101);
		pd.SetRoleUnLock(2101);
		Assert.Equal(2, pd.pRoleUnLockList.Count);
		for (int i = 0; i < 50; i++)
		{
			int offer = pd.GetRandomRoleUnLock();
			Assert.Contains(offer, new int[] { 3101, 4101, 5101 });
		}
		Assert.False(pd.GetAllRoleUnlock());
		pd.SetRoleUnLock(3101);
		pd.SetRoleUnLock(4101);
		pd.SetRoleUnLock(5101);
		Assert.True(pd.GetAllRoleUnlock());
		pd.pInGameModelName = 4101;
		Assert.Equal(4101, pd.GetRandomRoleUnLock());

		pd.Save();
		pd = RunSetup.ReadSave();
		Assert.Equal(4, pd.GetRoleLevel(3101));
		Assert.True(pd.GetAllRoleUnlock());
	}

	[Fact]
	public void Clothes_BoughtSlotIsTheRolesOwn_WearingOneTakesOffItsPair_NextLockedClothIsRoleTimesTenPlusSlot()
	{
		RCPlayerData pd = NewPlayer();
		// nothing bought: the next cloth an egg gives is role 1, slot 1
		Assert.Equal(11, pd.BackClothid());
		Assert.False(pd.AllClothUnLock(2101));

		// a locked cloth cannot be worn
		pd.GetClickCloth(3, 2);
		Assert.Equal("0|0|0|0|0|0|0|0|0", pd.ClothChangeHadList[1]);

		// role 2, slot 3 bought: only that slot of that role
		pd.GetUnLockCloth(2101, 3);
		Assert.True(pd.NewCloth);
		Assert.Equal("0|0|0|1|0|0|0|0|0", pd.ClothUnLockList[1]);
		Assert.Equal("0|0|0|0|0|0|0|0|0", pd.ClothUnLockList[0]);

		// slots n and n+4 dress the same part: wearing one takes the other off
		pd.GetClickCloth(3, 2);
		Assert.Equal("0|0|0|1|0|0|0|0|0", pd.ClothChangeHadList[1]);
		pd.GetUnLockCloth(2101, 7);
		pd.GetClickCloth(7, 2);
		Assert.Equal("0|0|0|0|0|0|0|1|0", pd.ClothChangeHadList[1]);

		// the worn part's material, part 1 hat .. 4 feet, is what the model reads for that role
		pd.changeCloth(2101, 3, "zzxskin_3hand_Captain2101");
		Assert.Equal("zzxskin_3hand_Captain2101", pd.ClothInfomation(2101, 3));
		Assert.Equal(string.Empty, pd.ClothInfomation(2101, 1));
		Assert.Equal(string.Empty, pd.ClothInfomation(1101, 3));

		// all eight of role 1: the role's set is complete and the next cloth is role 2's first locked one
		for (int slot = 1; slot <= 8; slot++) pd.GetUnLockCloth(1101, slot);
		Assert.True(pd.AllClothUnLock(1101));
		Assert.Equal(21, pd.BackClothid());
		for (int role = 2; role <= 5; role++)
		{
			for (int slot = 1; slot <= 8; slot++) pd.GetUnLockCloth(role * 1000 + 101, slot);
		}
		Assert.Equal(0, pd.BackClothid());

		pd.Save();
		pd = RunSetup.ReadSave();
		Assert.True(pd.AllClothUnLock(5101));
		Assert.Equal("zzxskin_3hand_Captain2101", pd.ClothInfomation(2101, 3));
	}

	[Fact]
	public void EggsAndPets_FourEggSlots_HatchedPetHasTwoSkills_UpgradeCostsByLevelUpToItsCap()
	{
		RCPlayerData pd = NewPlayer();
		for (int i = 1; i <= 5; i++) pd.SaveEgg(i);
		Assert.Equal(new List<int>() { 1, 2, 3, 4 }, pd.pEggList);

		pd.setPetSkill();
		pd.setPetSkill();
		Assert.Equal(2, pd.PetNum.Count);
		Assert.Equal(1, pd.CurPetid);
		Assert.True(pd.NewPet);
		for (int pet = 0; pet < 2; pet++)
		{
			Assert.Equal((pet + 1).ToString(), pd.PetNum[pet].Split('|')[0]);
			Assert.True(ConfigDataT<PetData>.dataMap.ContainsKey(int.Parse(pd.PetNum[pet].Split('|')[1])));
			string[] skills = pd.PetSkillId[pet].Split('|');
			Assert.Equal(2, skills.Length);
			Assert.NotEqual(skills[0], skills[1]);
			foreach (string s in skills) Assert.InRange(int.Parse(s), 1, 5);
			string[] caps = pd.PetMaxSkillBuf[pet].Split('|');
			Assert.Equal(7, caps.Length);
			for (int item = 1; item <= 7; item++)
			{
				Assert.InRange(int.Parse(caps[item - 1]), 1, ConfigDataT<PetUpGrandData>.dataMap[item].UpGrandCost.Count);
			}
			Assert.Equal("0|0|0|0|0|0|0", pd.PetSkill[pet]);
			Assert.Equal("0|0|0|0|0|0|0", pd.SPetSkillBuf[pet]);
		}

		// the pet screen's first skill button (kind 0, slot 1) upgrades the item of the pet's first skill
		int skill = int.Parse(pd.PetSkillId[1].Split('|')[0]);
		pd.PetMaxSkillBuf[1] = "2|2|2|2|2|2|2";
		pd.UpGrandPetSkill(2, 1, 0, COIN);
		Assert.Equal("0|0|0|0|0|0|0", pd.PetSkill[1]);
		pd.AddAll(COIN, 300 + 600 + 50 - pd.GetPropNum(COIN));
		pd.UpGrandPetSkill(2, 1, 0, COIN);
		pd.UpGrandPetSkill(2, 1, 0, COIN);
		Assert.Equal("2", pd.PetSkill[1].Split('|')[skill - 1]);
		Assert.Equal("2", pd.SPetSkillBuf[1].Split('|')[skill - 1]);
		Assert.Equal(50, pd.GetPropNum(COIN));
		Assert.Equal("0|0|0|0|0|0|0", pd.PetSkill[0]);
		// at the cap nothing more is bought
		pd.AddAll(COIN, 5000);
		pd.UpGrandPetSkill(2, 1, 0, COIN);
		Assert.Equal("2", pd.PetSkill[1].Split('|')[skill - 1]);
		Assert.Equal(5050, pd.GetPropNum(COIN));

		// the hp button (kind 1, slot 7) pays diamonds from row 7
		pd.AddAll(DIAMOND, 10);
		pd.UpGrandPetSkill(2, 7, 1, DIAMOND);
		Assert.Equal("1", pd.PetSkill[1].Split('|')[6]);
		Assert.Equal(0, pd.GetPropNum(DIAMOND));

		// the upgrade saves itself
		pd = RunSetup.ReadSave();
		Assert.Equal("1", pd.PetSkill[1].Split('|')[6]);
		Assert.Equal(2, pd.PetidNum);
	}

	[Fact]
	public void Achievements_ProgressAndClaimedTiersAreKeptPerType_RankFollowsTheReachedTiers()
	{
		// the main screen of the next start counts a finished guide as the guide's achievement
		// (targets of 1), reached at once and shown by the achievement button's red point; "play N
		// games" is not touched
		Boot(null);
		RunSetup.StartFromSave();
		RCPlayerData pd = Pd;
		AchieveBase guide = pd.GetAchieveBase(EnumDataDef.DifferenceData.DayFinishGuide);
		Assert.Equal(1, guide.pAchieveProcess);
		Assert.Equal(1, ConfigDataT<RCAchieveData>.dataMap[guide.pAchieveType].taskTargetCount[0]);
		Assert.True(Node("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnAchievement/RedPoint").gameObject.activeSelf);
		Assert.Equal(0, pd.GetAchieveBase(2).pAchieveProcess);

		// the guide's run: 364 metres and 27 coins
		AchieveBase run = pd.GetAchieveBase(5);
		Assert.Equal(364, run.pAchieveProcess);
		Assert.False(run.GetStatue(0));
		Assert.Equal(-1, run.GetCurRank());

		// the result screen adds the run's metres; 1000 reaches tier 0 of 1000/5000/20000
		run.pAchieveProcess += 1200;
		pd.SetAchieveBase(run);
		run = pd.GetAchieveBase(5);
		Assert.Equal(1564, run.pAchieveProcess);
		Assert.Equal(0, run.GetCurRank());
		Assert.Equal(27, pd.GetAchieveBase(6).pAchieveProcess);

		// claiming tier 0 marks only that tier, and writing back replaces the entry
		run.SetStatue(0);
		pd.SetAchieveBase(run);
		run.pAchieveProcess += 20000;
		pd.SetAchieveBase(run);
		Assert.Single(pd.pAchieveList.FindAll(delegate (string a) { return a.StartsWith("5|"); }));
		run = pd.GetAchieveBase(5);
		Assert.True(run.GetStatue(0));
		Assert.False(run.GetStatue(1));
		Assert.False(run.GetStatue(2));
		Assert.Equal(2, run.GetCurRank());
		run.SetStatue(2);
		Assert.True(run.GetStatue(2));
		Assert.False(run.GetStatue(1));

		pd.Save();
		pd = RunSetup.ReadSave();
		Assert.Equal(21564, pd.GetAchieveBase(5).pAchieveProcess);
		Assert.True(pd.GetAchieveBase(5).GetStatue(0));
		Assert.Equal(1, pd.GetAchieveBase(0).pAchieveProcess);
	}

	[Fact]
	public void Scenes_FirstOpensAfterTenGamesSecondAfterTwentyLevelsPassed_OnlyOnce()
	{
		RCPlayerData pd = NewPlayer();
		Assert.False(pd.CanUnlockScene(1));
		pd.pClickStartNum = 9;
		Assert.False(pd.CanUnlockScene(1));
		pd.pClickStartNum = 10;
		Assert.True(pd.CanUnlockScene(1));
		Assert.Equal(10, pd.GetUnLockSceneBase(1).pCurCount);
		pd.SetUnlockScene(1);
		Assert.True(pd.GetUnlockScene(1));
		Assert.False(pd.CanUnlockScene(1));

		for (int i = 0; i < 19; i++) pd.pStarList[i] = 1;
		Assert.Equal(19, pd.GetUnLockSceneBase(2).pCurCount);
		Assert.False(pd.CanUnlockScene(2));
		pd.pStarList[19] = 3;
		Assert.True(pd.CanUnlockScene(2));
	}

	[Fact]
	public void Clock_PauseStopsGameTime_ResumeAndSlowStartBringItBack_DialogResumeOnlyUndoesAPause()
	{
		Boot(null);
		TimeManager tm = TimeManager.Instance;
		tm.GamePause();
		float t = Time.time;
		Engine.RunSeconds(1f);
		Assert.Equal(t, Time.time);
		Assert.Equal(0f, TimeManager.deltaTime);
		tm.GameResume();
		Engine.RunFrames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Engine.FrameTime, TimeManager.deltaTime, 4);

		// continue after the pause screen: slow at first, normal within about a second
		tm.GamePause();
		tm.SlowCrossNormal();
		Engine.RunFrames(1);
		Assert.InRange(Time.timeScale, 0.1f, 0.5f);
		// a dialog closing meanwhile leaves the slow start alone
		tm.GameResumeSpecial();
		Assert.True(Time.timeScale < 1f);
		Engine.RunSeconds(1f);
		Assert.Equal(1f, Time.timeScale);

		// a dialog closing after a pause resumes; with no pause it changes nothing
		tm.GamePause();
		tm.GameResumeSpecial();
		Assert.Equal(1f, Time.timeScale);
		tm.SlowCrossNormal();
		tm.CancelSlowCrossNormal();
		Engine.RunFrames(1);
		Assert.Equal(1f, Time.timeScale);
		NoExceptions();
	}

	static RCPlayerData Pd
	{
		get { return RCPlayerData.Instance; }
	}

	[Fact]
	public void Save_AnEmptySaveOrOneWithoutExitTimeStartsWithTheDefaults()
	{
		NewPlayer();
		// LocalDataBase reads an empty save as "{}"; an older save may lack the exit time
		foreach (string json in new string[] { " ", "{\"pIsFirstGame\":false,\"pSignCount\":3}" })
		{
			WriteSave(json);
			RCPlayerData pd = RunSetup.ReadSave();
			Assert.Equal(json.Trim().Length == 0, pd.pIsFirstGame);
			Assert.Equal(1, pd.pRoleUnLockList.Count);
			Assert.True(pd.GetLevelUnLock(1, out int stars, out int trial));
			Assert.True(pd.CheckSignDate());
		}
		Assert.Equal(3, Pd.pSignCount);
	}

	static void NoExceptions()
	{
		Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions.ConvertAll(delegate (Exception e) { return e.ToString(); })));
	}

	// A save file as LocalDataBase writes it, holding the given text.
	static void WriteSave(string json)
	{
		System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
		aes.Key = System.Text.Encoding.UTF8.GetBytes("PLACEHOLDER_32_BYTE_SAVE_KEY_000");
		byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
		byte[] sealedData = aes.EncryptEcb(data, System.Security.Cryptography.PaddingMode.PKCS7);
		File.WriteAllText(Path.Combine(TestSetup.pDataFolder, "SaveRes", "RCPlayerData.json"), Convert.ToBase64String(sealedData));
	}

	// A new player: no save, the player data made as the game makes it at start.
	static RCPlayerData NewPlayer()
	{
		RunSetup.DeleteSaves();
		return RunSetup.ReadSave();
	}
}
