using UnityEngine;
using Xunit;

// The run: the main screen's level button starts level 10 + MapId (LevelID.xml): the runner dashes
// off the start area onto the level's roads, collects what its triggers touch and ends at the finish
// line, in the water or by a hit; the results box closes the run.
public class RunTests
{
	const float Lane = 4.4f;

	// Level 11 from the start: coins on the middle lane, untouched coins on the left lane, a magnet
	// that pulls the next left-lane coins in, the finish line, the results and back to the main screen.
	[Fact]
	public void ALevelRunsFromTheStartToTheResults()
	{
		RunSetup.StartLevel(1);
		RCPlayerData pd = RCPlayerData.Instance;
		int bank = pd.GetPropNum(20004);
		Assert.True(RunSetup.Shown<RCGamePanel>());
		Assert.Equal(11, pd.pCurSelectLevel);

		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		RCGamePanel hud = RunSetup.Page<RCGamePanel>();
		// start area 4 and the middle lane 8, not the left lane's 8; the magnet's 7 and the next 8,
		// and the 12 it pulls in from the left lane of the roads before the finish
		Assert.Equal(39, hud.pCoinCount);
		Assert.True(hud.pScoreCount > 0);
		Assert.Equal(2, pd.challengeNumList[0]);

		// the results offer gift 212 over a stopped game; closing it lets the results count on
		Engine.RunSeconds(1f);
		Assert.True(RunSetup.Shown<RCGiftPanel>());
		RunSetup.Click<RCGiftPanel>("Content/Gift/BtnClose");
		Engine.RunSeconds(5f);
		RCVictoryPanel results = RunSetup.Page<RCVictoryPanel>();
		Assert.Equal("39", results.transform.Find("Content/Board/Grid/Share/Coin/Text").GetComponent<UIText>().GetText());
		RunSetup.Click<RCVictoryPanel>("Top/BtnMain");
		Engine.RunSeconds(1f);
		Assert.Equal(bank + 39, pd.GetPropNum(20004));
		Assert.True(RunSetup.Shown<RCMainPanel>());
		Assert.Empty(Engine.Exceptions);
	}

	// With a role that has no coin bonus (2101), closing the results still banks the run's coins; a
	// replay that earns fewer stars keeps the level's best.
	[Fact]
	public void ARoleWithoutTheCoinBonusBanksTheRunsCoins_AReplayKeepsTheBestStars()
	{
		RunSetup.StartLevel(1, delegate (RCPlayerData p)
		{
			p.SetRoleUnLock(2101);
			p.pInGameModelName = 2101;
			p.pStarList[10] = 3;
		});
		RCPlayerData pd = RCPlayerData.Instance;
		int bank = pd.GetPropNum(20004);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		int coins = RunSetup.Page<RCGamePanel>().pCoinCount;
		Assert.True(coins > 0);
		Engine.RunSeconds(1f);
		RunSetup.Click<RCGiftPanel>("Content/Gift/BtnClose");
		Engine.RunSeconds(5f);
		RunSetup.Click<RCVictoryPanel>("Top/BtnMain");
		Engine.RunSeconds(1f);
		Assert.Equal(bank + coins, pd.GetPropNum(20004));
		Assert.Equal(3, pd.pStarList[10]);
		Assert.Empty(Engine.Exceptions);
	}

	// Swipes move the runner one lane at a time and not past the edge; only the coins on its lane are
	// collected, and the HUD counts them.
	[Fact]
	public void SwipesChangeTheLaneAndTheLaneDecidesTheCoins()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(142f);
		Assert.Equal(12, SceneSectionManager.Instance.pPickCoin);
		Engine.Swipe(Vector2.left);
		Engine.RunSeconds(0.5f);
		Assert.Equal(-Lane, player.transform.position.x, 2);
		Engine.Swipe(Vector2.left);
		Engine.RunSeconds(0.5f);
		Assert.Equal(-Lane, player.transform.position.x, 2);
		Assert.Equal(0, player.pCurRoadPosId);

		// the left lane's eight coins of the next road
		RunSetup.RunTo(176f);
		Assert.Equal(20, SceneSectionManager.Instance.pPickCoin);
		Engine.RunFrames(1);
		Assert.Equal("20", RunSetup.Page<RCGamePanel>().transform.Find("Bottom/BottomLeft/Coin/Text").GetComponent<UIText>().GetText());

		Engine.Swipe(Vector2.right);
		Engine.RunSeconds(0.5f);
		Engine.Swipe(Vector2.right);
		Engine.RunSeconds(0.5f);
		Assert.Equal(Lane, player.transform.position.x, 2);
		Assert.Empty(Engine.Exceptions);
	}

	// The magnet pulls in the coins of the other lanes while it lasts; the finish line ends it.
	[Fact]
	public void AMagnetPullsInTheOtherLanesCoinsUntilTheFinish()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(170f);
		Assert.False(player.GetMagnetStatue());
		Assert.Equal(12, SceneSectionManager.Instance.pPickCoin);
		// the magnet at the start of the road, then its seven coins and the left lane's eight
		RunSetup.RunTo(183f);
		Assert.True(player.GetMagnetStatue());
		RunSetup.RunTo(236f);
		Assert.Equal(0f, player.transform.position.x, 2);
		// and the first three of the next road's left lane
		Assert.Equal(30, SceneSectionManager.Instance.pPickCoin);
		// it would last 10 s (upgrade 20001), but the finish line ends every power-up
		RunSetup.RunTo(336f);
		Assert.True(player.GetMagnetStatue());
		RunSetup.RunTo(352f);
		Assert.False(player.GetMagnetStatue());
		Assert.Empty(Engine.Exceptions);
	}

	// Role 4101's skill doubles the coins for its time, once per charge; a press in its cooldown
	// starts nothing and spends nothing.
	[Fact]
	public void TheRoleSkillDoublesTheCoinsOncePerCharge()
	{
		RunSetup.StartLevel(1, pd => { pd.pInGameModelName = 4101; pd.SetRoleSkillNum(4101, 2); });
		UserCtl player = RunSetup.Player;
		Assert.Equal(4101, SEHCharacterManager.Instance.pPlayerName);
		RunSetup.RunTo(112f);
		Assert.Equal(4, SceneSectionManager.Instance.pPickCoin);
		RunSetup.Click<RCGamePanel>("BtnSkill/BtnSkill");
		Assert.True(player.pSEHSki.pIsDoubleCoin());
		RunSetup.RunTo(142f);
		Assert.Equal(4 + 2 * 8, SceneSectionManager.Instance.pPickCoin);
		UIText left = RunSetup.Page<RCGamePanel>().transform.Find("BtnSkill/BtnSkill/SkillNum").GetComponent<UIText>();
		Assert.Equal("X1", left.GetText());
		Assert.True(RunSetup.RunUntil(() => !player.pSEHSki.pIsDoubleCoin(), 10f));
		Engine.RunSeconds(1f);
		RunSetup.Click<RCGamePanel>("BtnSkill/BtnSkill");
		Assert.False(player.pSEHSki.pIsDoubleCoin());
		Assert.Equal("X1", left.GetText());
		Assert.Empty(Engine.Exceptions);
	}

	// Pause stops the run and continue takes it up again at a slow time that eases back to normal;
	// quit leaves the run for the main screen.
	[Fact]
	public void PauseStopsTheRunUntilContinueAndQuitLeavesIt()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(130f);
		RunSetup.Click<RCGamePanel>("Bottom/Pause/BtnPause");
		Assert.True(RunSetup.Shown<RCPausePanel>());
		float z = player.transform.position.z;
		Engine.RunSeconds(2f);
		Assert.Equal(z, player.transform.position.z);
		Assert.Equal(0f, Time.timeScale);

		RunSetup.Click<RCPausePanel>("BtnBG/BtnContinue");
		Assert.False(RunSetup.Shown<RCPausePanel>());
		Assert.True(Time.timeScale > 0f && Time.timeScale < 1f);
		Engine.RunSeconds(3f);
		Assert.True(player.transform.position.z > z + 20f);
		Assert.Equal(1f, Time.timeScale);

		RunSetup.Click<RCGamePanel>("Bottom/Pause/BtnPause");
		RunSetup.Click<RCPausePanel>("BtnBG/BtnQuit");
		Engine.RunSeconds(3f);
		Assert.True(player == null);
		Assert.True(RunSetup.Shown<RCMainPanel>());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	// Level 12 from its weapon pick-up: the runner fires at the monster ahead on its own; the
	// fireball beats it before it can reach the runner and it drops coins.
	[Fact]
	public void ShootingBeatsTheMonsterAhead()
	{
		RunSetup.StartLevel(2);
		UserCtl player = RunSetup.Player;
		Assert.False(player.pSEHAtk.pIsFireModel);
		RunSetup.RunTo(120f);
		Assert.True(player.pSEHAtk.pIsFireModel);
		AiSimplenessLogic monster = PoolsManager.Instance.GetComponentsInChildren<AiSimplenessLogic>()[0];
		Vector3 spot = monster.transform.position;
		RunSetup.RunTo(spot.z + 2f);
		Assert.True(!monster.gameObject.activeInHierarchy || Vector3.Distance(spot, monster.transform.position) > 20f);
		Assert.Equal(5, SEHGameData.Instance.RoleHp);
		Assert.True(SceneSectionManager.Instance.pPickCoin > 4);
		Assert.Empty(Engine.Exceptions);
	}

	// Drowning takes every hit point and opens the revive box; the dead runner stays where it fell. A revive costs
	// 2 diamonds times the revives so far and puts the runner on the revive point past the water;
	// without the diamonds the button does nothing, and closing the box ends the run as failed.
	[Fact]
	public void ARunnerWhoDrownsRevivesForDiamondsOrFails()
	{
		RunSetup.StartLevel(2, pd => pd.AddAll((int)PropID.Diamond, 2));
		RCPlayerData pd2 = RCPlayerData.Instance;
		UserCtl player = RunSetup.Player;
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCRebornPanel>(), 20f));
		float z = player.transform.position.z;
		Engine.RunSeconds(1f);
		Assert.True(player.IsPlayerDie());
		Assert.Equal(z, player.transform.position.z);

		RunSetup.Click<RCRebornPanel>("BuyBtn/BuyBtn/ImgBuy");
		Assert.False(RunSetup.Shown<RCRebornPanel>());
		Assert.Equal(0, pd2.GetPropNum((int)PropID.Diamond));
		Engine.RunSeconds(1f);
		Assert.False(player.IsPlayerDie());
		Assert.Equal(5, SEHGameData.Instance.RoleHp);
		Assert.True(player.transform.position.z > z + 10f);

		// the water again: 4 diamonds now, none left
		player.transform.position = new Vector3(0f, 0.02f, z - 2f);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCRebornPanel>(), 5f));
		RunSetup.Click<RCRebornPanel>("BuyBtn/BuyBtn/ImgBuy");
		Assert.True(RunSetup.Shown<RCRebornPanel>());
		Assert.True(player.IsPlayerDie());
		RunSetup.Click<RCRebornPanel>("Common/BtnClose");
		Engine.RunSeconds(1f);
		Assert.True(RunSetup.Shown<RCVictoryPanel>());
		Assert.NotEqual(2, pd2.challengeNumList[1]);
		Assert.Empty(Engine.Exceptions);
	}

	// Level 12: a barrier in the middle lane takes one hit point and leaves the runner 3 s of grace, so
	// the next barrier, 12 on, costs nothing.
	[Fact]
	public void ABarrierTakesAHitPointAndGivesAMomentsGrace()
	{
		RunSetup.StartLevel(2);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(160f);
		Assert.Equal(4, SEHGameData.Instance.RoleHp);
		Assert.True(player.pSEHSki.pIsInvincible);
		RunSetup.RunTo(173f);
		Engine.RunFrames(1);
		Assert.Equal(4, SEHGameData.Instance.RoleHp);
		Assert.False(player.IsPlayerDie());
		Assert.True(RunSetup.RunUntil(() => !player.pSEHSki.pIsInvincible, 3f));
		Assert.Empty(Engine.Exceptions);
	}

	// The results' restart credits the run's coins and runs the same level again from the start area
	// on the roads and props the first run gave back to the pools.
	[Fact]
	public void TheResultsRestartCreditsTheCoinsAndRunsTheLevelAgain()
	{
		RunSetup.StartLevel(1);
		RCPlayerData pd = RCPlayerData.Instance;
		int bank = pd.GetPropNum(20004);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Engine.RunSeconds(1f);
		RunSetup.Click<RCGiftPanel>("Content/Gift/BtnClose");
		Engine.RunSeconds(5f);
		RunSetup.Click<RCVictoryPanel>("BtnRestart/BtnRestart");
		Assert.Equal(bank + 39, pd.GetPropNum(20004));
		Assert.False(RunSetup.Shown<RCVictoryPanel>());

		// the count starts over: the same 39 coins, not 78
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Assert.Equal(39, RunSetup.Page<RCGamePanel>().pCoinCount);
		Assert.Empty(Engine.Exceptions);
	}

	// After the first-game guide, in its session: the main screen's start button runs level 11 with
	// the guide's pet over the start, a swipe changes the lane (the guide's swipe mode is over) and
	// the run reaches the results.
	[Fact]
	public void AfterTheGuideTheStartButtonRunsAndSwipesChangeTheLane()
	{
		RunSetup.Boot(null);
		RunSetup.Click<RCMainPanel>("Common/FunBtns/RightTopBtns/Common/BtnStar");
		Assert.True(RunSetup.RunUntil(() => RunSetup.Player != null && !RunSetup.Player.LockStatue(), 10f));
		Engine.Swipe(Vector2.right);
		Engine.RunSeconds(0.5f);
		Assert.Equal(Lane, RunSetup.Player.transform.position.x, 2);
		Engine.Swipe(Vector2.left);
		Engine.RunSeconds(0.5f);
		Assert.Equal(0f, RunSetup.Player.transform.position.x, 2);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Assert.Empty(Engine.Exceptions);
	}

	// Level 11's right lane: a jump over its barrier keeps every hit point.
	[Fact]
	public void AJumpClearsABarrier()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(225f);
		Engine.Swipe(Vector2.right);
		RunSetup.RunTo(238f);
		Assert.Equal(Lane, player.transform.position.x, 2);
		Engine.Swipe(Vector2.up);
		RunSetup.RunTo(252f);
		Assert.Equal(5, SEHGameData.Instance.RoleHp);
		Assert.Empty(Engine.Exceptions);
	}

	// Level 11's left lane: its task point starts the level task (collect 10 coins) with the task
	// guide's steps; the coins count on the HUD, the tenth finishes it and its reward (3 diamonds) is
	// paid once.
	[Fact]
	public void TheLevelTaskIsCountedFinishedAndRewardedOnce()
	{
		RunSetup.StartLevel(1);
		RCPlayerData pd = RCPlayerData.Instance;
		int diamonds = pd.GetPropNum((int)PropID.Diamond);
		RunSetup.RunTo(225f);
		Engine.Swipe(Vector2.left);
		Assert.True(RunSetup.RunUntil(() => GuideStep("TaskTarget"), 5f));
		RunSetup.Click<RCGuidePanel>("Section/TaskTarget/BtnTarget");
		RunSetup.Click<RCGuidePanel>("Section/TaskProcess/BtnProcess");
		RCGamePanel hud = RunSetup.Page<RCGamePanel>();
		Assert.True(RunSetup.RunUntil(() => hud.transform.Find("MissionProcess/CurProp/CurPropNum").GetComponent<UIText>().GetText() == "4/10", 5f));
		Assert.True(RunSetup.RunUntil(() => GuideStep("TaskAward"), 10f));
		Assert.Equal(1, hud.pTaskCount);
		Assert.Equal(diamonds + 3, pd.GetPropNum((int)PropID.Diamond));
		RunSetup.Click<RCGuidePanel>("Section/TaskAward/BtnAward");
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Assert.Equal(1, hud.pTaskCount);
		Assert.Equal(diamonds + 3, pd.GetPropNum((int)PropID.Diamond));
		Assert.Empty(Engine.Exceptions);
	}

	// Level 11's double coin on the left lane: picked, every coin after it counts twice.
	[Fact]
	public void APickedDoubleCoinCountsTheCoinsTwice()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(262f);
		Engine.Swipe(Vector2.left);
		RunSetup.RunTo(270f);
		Assert.True(player.pSEHSki.pIsDoubleCoin());
		int coins = SceneSectionManager.Instance.pPickCoin;
		RunSetup.RunTo(295f);
		Assert.Equal(coins + 2 * 4, SceneSectionManager.Instance.pPickCoin);
		Assert.Empty(Engine.Exceptions);
	}

	// Level 11's rocket on the right lane, past the water: it carries the runner up and faster than
	// running; the finish line, crossed in the air, sets it down and the run reaches the results.
	[Fact]
	public void ARocketCarriesTheRunnerToTheFinish()
	{
		RunSetup.StartLevel(1);
		UserCtl player = RunSetup.Player;
		RunSetup.RunTo(262f);
		Engine.Swipe(Vector2.right);
		RunSetup.RunTo(269f);
		Engine.Swipe(Vector2.up);
		Assert.True(RunSetup.RunUntil(() => player.IsRocket(), 3f));
		float z = player.transform.position.z;
		Engine.RunSeconds(0.5f);
		Assert.True(player.transform.position.z - z > 0.5f * 22f * 1.5f);
		Assert.True(player.transform.position.y > 3f);
		Assert.True(RunSetup.RunUntil(() => player.transform.position.y < 0.5f, 5f));
		Assert.Equal(SEHCharacterSki.ERocketStatue.Down, player.pSEHSki.pERocketStatue);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 10f));
		Assert.Empty(Engine.Exceptions);
	}

	// A clean run of level 11 (no steering) earns two of its three stars, which the save keeps, and
	// the fact in its middle lane reaches the album.
	[Fact]
	public void ACleanRunEarnsStarsAndAFactForTheAlbum()
	{
		RunSetup.StartLevel(1);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Engine.RunSeconds(1f);
		RunSetup.Click<RCGiftPanel>("Content/Gift/BtnClose");
		Engine.RunSeconds(5f);
		RunSetup.Click<RCVictoryPanel>("Top/BtnMain");
		Engine.RunSeconds(1f);
		RunSetup.Click<RCMainPanel>("Common/FunBtns/BottomBtns/Common/CollectBtn");
		Engine.RunSeconds(1f);
		Assert.Equal("<color=#5d59ff>1</color>/150", RunSetup.Page<RCCollectPanel>().transform.Find("Mask/CollectMain/silder/Num").GetComponent<UIText>().GetText());
		Assert.Equal(2, RunSetup.ReadSave().LevelStar[11]);
		Assert.Empty(Engine.Exceptions);
	}

	// The pause box's restart starts the level again from the start area: the count starts over and
	// the new run reaches the results.
	[Fact]
	public void ThePauseBoxRestartStartsANewRun()
	{
		RunSetup.StartLevel(1);
		RunSetup.RunTo(150f);
		RunSetup.Click<RCGamePanel>("Bottom/Pause/BtnPause");
		RunSetup.Click<RCPausePanel>("BtnBG/BtnReplayer");
		Assert.True(RunSetup.RunUntil(() => RunSetup.Player != null && RunSetup.Player.transform.position.z < 100f && !RunSetup.Player.LockStatue(), 10f));
		RunSetup.RunTo(142f);
		Assert.Equal(12, RunSetup.Page<RCGamePanel>().pCoinCount);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Assert.Empty(Engine.Exceptions);
	}

	static bool GuideStep(string section)
	{
		RCGuidePanel guide = RunSetup.Page<RCGuidePanel>();
		return guide != null && guide.pIsShow && guide.transform.Find("Section/" + section).gameObject.activeSelf;
	}
}
