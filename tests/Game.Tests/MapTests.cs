using System;
using UnityEngine;
using Xunit;
using static RunSetup;

// Group "Map": the map screen (RCMapPanel), the level screen (RCLevelPanel with its items and the
// star box UIBoxInfo), the unlock prompt, the first-game guide and the main-scene hand-off, each
// reached through the game's own buttons.
public class MapTests
{
	// Job "upgrade a map": the main screen's map button opens the map screen; the upgrade button
	// spends the map's cost and moves its progress on; the arrows and swipes walk the maps; close
	// goes back.
	[Fact]
	public void MapButtonOpensMap_UpgradeSpendsCoinsAndAdvances_CloseReturnsToMain()
	{
		Boot(delegate (RCPlayerData p) { p.AddAll(20004, 5000 - p.GetPropNum(20004)); });
		RCPlayerData pd = RCPlayerData.Instance;
		RCMainPanel main = Page<RCMainPanel>();
		Assert.True(main.pIsShow);

		Click(main, "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.True(map.pIsShow);
		Assert.False(main.pIsShow);
		Assert.Equal("1000", Text(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost/PropNum"));
		Assert.Equal("0/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Step0"));
		Assert.False(Active(map, "Mask/Content/Maplist/Map1/Step1"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(4000, pd.GetPropNum(20004));
		Assert.Equal("1/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Step1"));

		Click(map, "Mask/Content/Map/Right/Image");
		Assert.Equal(2, pd.MapId);
		Assert.True(Active(map, "Mask/Content/Maplist/Map2"));
		Assert.False(Active(map, "Mask/Content/Maplist/Map1"));
		Assert.True(Active(map, "Mask/Tip"));

		// a swipe to the right on the map goes back to the previous map
		Engine.Swipe(Vector2.right, map.transform.Find("Mask/Content/Maplist").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.Equal(1, pd.MapId);
		Assert.True(Active(map, "Mask/Content/Maplist/Map1"));

		// a finger that drifts a few pixels is still a tap: no map changes
		Engine.Swipe(new Vector2(-3, 0), map.transform.Find("Mask/Content/Maplist").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.Equal(1, pd.MapId);

		Click(map, "Mask/Content/Top/CloseBtn");
		Assert.False(map.pIsShow);
		Assert.True(main.pIsShow);

		Engine.Swipe(new Vector2(-3, 0), main.transform.Find("Common/FunBtns/UpBtns/Common/MapBtn").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.True(map.pIsShow);
		Assert.Equal(1, pd.MapId);
		Assert.Empty(Engine.Exceptions);
	}

	// The last step finishes the map: the next map and its role unlock, the unlock prompt shows
	// and its button moves on to the new map.
	[Fact]
	public void LastUpgradeFinishesMap_UnlocksNextMapAndRole()
	{
		Boot(delegate (RCPlayerData p)
		{
			p.pMapschedule[0] = 5;
			p.pMapLevel[0] = 5;
			p.AddAll(20004, 3500 - p.GetPropNum(20004));
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Click(Page<RCMainPanel>(), "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.False(pd.isUnlockMap(2));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(6, pd.pMapschedule[0]);
		Assert.Equal(0, pd.GetPropNum(20004));
		Assert.True(pd.isUnlockMap(2));
		Assert.Equal("6/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Collect/Finshed"));
		Assert.False(Active(map, "Mask/Content/Map/UpGrand"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Max/Effect"));
		Engine.RunSeconds(0.5f);
		Assert.True(Active(map, "Mask/Content/UnLockMap"));

		Assert.False(pd.GetRoleUnlock(2101));
		Click(map, "Mask/Content/UnLockMap/mBtnChangeMap");
		Assert.Equal(2, pd.MapId);
		Assert.True(pd.GetRoleUnlock(2101));
		Assert.False(Active(map, "Mask/Content/UnLockMap"));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand"));
		Assert.Equal("2000", Text(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost/PropNum"));
		Assert.Empty(Engine.Exceptions);
	}

	// The upgrade spends a held map item (20038) before coins; without either nothing moves.
	[Fact]
	public void UpgradeSpendsMapItemFirst_ShortOfCoinsDoesNothing()
	{
		Boot(delegate (RCPlayerData p)
		{
			p.AddAll(20038, 1);
			p.AddAll(20004, 999 - p.GetPropNum(20004));
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Click(Page<RCMainPanel>(), "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.Equal("1", Text(map, "Mask/Content/Map/UpGrand/Tip/Text"));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand/UpGrandbg/UpGrandImg"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(0, pd.GetPropNum(20038));
		Assert.Equal(999, pd.GetPropNum(20004));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(999, pd.GetPropNum(20004));
		Assert.Equal("1/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "choose a level": the level screen (from the results' level button) shows the open levels
	// with their stars; a click on an open level moves the head there.
	[Fact]
	public void LevelScreenShowsOpenLevels_ClickSelectsLevel()
	{
		RCLevelPanel level = OpenLevelPanel(delegate (RCPlayerData p)
		{
			p.SetLevelUnLock(2, 0, 0);
			p.SetLevelUnLock(3, 0, 0);
			p.LevelStar[1] = 3;
			p.LevelStar[3] = 1;
		});
		Assert.Equal(20, level.GetComponentsInChildren<RCLevelItem>().Length);
		RCLevelItem one = Item(level, 1), three = Item(level, 3), four = Item(level, 4);
		Assert.True(Active(one, "TxtUnlock"));
		Assert.True(Active(one, "Stars/3/Image"));
		Assert.True(Active(three, "Stars/1/Image"));
		Assert.False(Active(three, "Stars/2/Image"));
		Assert.True(Active(four, "Txtlock"));
		Assert.False(Active(four, "Stars"));
		Assert.Equal("4", four.transform.Find("Txtlock").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Item(level, 10).pIsSelect);

		Engine.Click(three.gameObject);
		Engine.RunSeconds(3f);
		Assert.True(three.pIsSelect);
		Assert.False(one.pIsSelect);
		Assert.True(Active(three, "ImgHead"));
		Assert.False(Active(one, "ImgHead"));

		// a locked level is not chosen
		Engine.Click(four.gameObject);
		Engine.RunSeconds(3f);
		Assert.True(three.pIsSelect);
		Assert.False(four.pIsSelect);
		Assert.Empty(Engine.Exceptions);
	}

	// Job "start a level": the start button passes the gift offer, then the chosen level is recorded,
	// a stamina point is spent and its run starts.
	[Fact]
	public void StartButtonStartsTheChosenLevelsRun()
	{
		RCLevelPanel level = OpenLevelPanel(delegate (RCPlayerData p) { p.SetLevelUnLock(2, 0, 0); });
		RCPlayerData pd = RCPlayerData.Instance;
		int stamina = pd.pPhysical;
		Engine.Click(Item(level, 2).gameObject);
		Engine.RunSeconds(3f);

		Click(level, "Bottom/BtnStart");
		RCGiftPanel gift = Page<RCGiftPanel>();
		Assert.True(gift.pIsShow);
		Assert.Equal(2, pd.pClickStartNum); // the main screen's start counted the first
		Click(gift, "Content/Gift/BtnClose");
		Assert.False(level.pIsShow);
		Assert.Equal(2, pd.pCurSelectLevel);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCGamePanel>() && RunSetup.Player != null && !RunSetup.Player.LockStatue(), 10f));
		Assert.Equal(stamina - 1, pd.pPhysical);
		Assert.False(Shown<RCMainPanel>());
		Assert.Empty(Engine.Exceptions);
	}

	// Without stamina (the last point spent on the run before) the start button (after the gift
	// offer) starts nothing and a tip says so.
	[Fact]
	public void StartWithoutStaminaShowsTipAndStartsNothing()
	{
		RCLevelPanel level = OpenLevelPanel(delegate (RCPlayerData p)
		{
			p.SetLevelUnLock(2, 0, 0);
			p.pPhysical = 1;
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Engine.Click(Item(level, 2).gameObject);
		Engine.RunSeconds(3f);

		Click(level, "Bottom/BtnStart");
		RCGiftPanel gift = Page<RCGiftPanel>();
		Assert.True(gift.pIsShow);
		Click(gift, "Content/Gift/BtnClose");
		RCTipPanel tip = Page<RCTipPanel>();
		Assert.True(tip.pIsShow);
		Assert.Contains("体力不足", Text(tip, "Content/BG/Text"));
		Assert.True(level.pIsShow);
		Assert.True(Page<RCMainPanel>().pIsShow);
		Assert.Equal(0, pd.pPhysical);
		Assert.Empty(Engine.Exceptions);
	}

	// Back from a won level: its new stars fly into the box once, then the next level (opened by
	// the win) plays its opening; both marks are cleared in the save. A clean run of level 11 earns
	// 2 stars. Its results have no level button (a failed run's have), so level 12's run (map 2)
	// follows.
	[Fact]
	public void AfterAWinStarsFlyToBoxAndNextLevelOpens_Once()
	{
		StartLevel(1, delegate (RCPlayerData p)
		{
			p.pIsFirstEndless = true;
			p.setUnLockMap(2);
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Assert.True(RunSetup.RunUntil(() => Shown<RCVictoryPanel>(), 40f));
		Assert.Equal("11|2", pd.pStrNewLevelStars);
		Assert.True(pd.newGetLevelUnLock(12));
		Engine.RunSeconds(1f);
		Click(Page<RCGiftPanel>(), "Content/Gift/BtnClose");
		Click(Page<RCVictoryPanel>(), "Top/BtnMain");
		Click(Page<RCMainPanel>(), "Common/FunBtns/UpBtns/Common/MapBtn");
		Click(Page<RCMapPanel>(), "Mask/Content/Map/Right/Image");
		Click(Page<RCMapPanel>(), "Mask/Content/Top/CloseBtn");
		Click(Page<RCMainPanel>(), "Common/FunBtns/RightTopBtns/Common/BtnStar");
		RCLevelPanel level = LevelButtonAfterAFall();
		Assert.True(Active(level, "StarMove/2"));
		Assert.False(Active(level, "StarMove/3"));
		Assert.Equal(string.Empty, pd.pStrNewLevelStars);
		Assert.Equal(12, pd.pLevelAward);

		Engine.RunSeconds(4f);
		Assert.False(Active(level, "StarMove/2"));
		Assert.True(Active(Item(level, 12), "TxtUnlock"));
		Assert.Equal(0, pd.pLevelAward);
		Assert.True(Item(level, 11).pIsSelect);

		// both marks are cleared in the save: a later visit plays nothing more
		RCPlayerData saved = new RCPlayerData();
		saved.Load();
		Assert.Equal(0, saved.pLevelAward);
		Assert.Equal(string.Empty, saved.pStrNewLevelStars);
		Assert.Empty(Engine.Exceptions);
	}

	// The gate levels 5, 10, 15, 20 open by stars (8, 20, 30, 47): short of them a click on the gate
	// brings the unlock prompt naming the stars needed; enough stars open the gate on the screen.
	[Fact]
	public void GateLevelOpensByStars_ShortOfStarsShowsUnlockPrompt()
	{
		RCLevelPanel level = OpenLevelPanel(delegate (RCPlayerData p)
		{
			for (int i = 2; i <= 4; i++) p.SetLevelUnLock(i, 0, 0);
			p.StarNum = 7;
		});
		RCPlayerData pd = RCPlayerData.Instance;
		RCLevelItem five = Item(level, 5);
		Assert.False(pd.newGetLevelUnLock(5));

		Engine.Click(five.gameObject);
		Engine.RunSeconds(0.5f);
		RCUnLockLevelPanel prompt = Page<RCUnLockLevelPanel>();
		Assert.True(prompt.pIsShow);
		Assert.Contains("8", Text(prompt, "BuyBtn/Text"));
		Assert.False(five.pIsSelect);
		Click(prompt, "BuyBtn/ImgBuy/Cost");
		Assert.True(prompt.pIsShow);
		Assert.False(pd.newGetLevelUnLock(5));
		Click(prompt, "BtnClose/Image");
		Assert.False(prompt.pIsShow);

		pd.StarNum = 8;
		Engine.RunSeconds(0.5f);
		Assert.True(pd.newGetLevelUnLock(5));
		Assert.False(pd.newGetLevelUnLock(15));
		Assert.True(Active(five, "TxtUnlock"));
		Engine.Click(five.gameObject);
		Engine.RunSeconds(3f);
		Assert.True(five.pIsSelect);
		Assert.False(prompt.pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	// The star box: with its star cost gathered the box tip shows and opening spends the stars and
	// gives the box's items in a reward popup; short of stars there is no tip and nothing is given.
	[Fact]
	public void StarBoxOpensWithEnoughStars_ShortGivesNothing()
	{
		RCLevelPanel level = OpenLevelPanel(delegate (RCPlayerData p) { p.pLevelStars = 12; });
		RCPlayerData pd = RCPlayerData.Instance;
		int coins = pd.GetPropNum(20004);
		Assert.True(Active(level, "StarMove/BtnBox/ImgBox/Tip"));

		Click(level, "StarMove/BtnBox");
		UIBoxInfo box = level.transform.Find("UIBoxInfo").GetComponent<UIBoxInfo>();
		Assert.True(box.pIsShow);
		Assert.Equal("12/10", Text(box, "Process/Image/Text"));
		Click(box, "EUI_LvlP_Box/BtnBox");
		Engine.RunSeconds(1f);
		Assert.Equal(2, pd.pLevelStars);
		Assert.Equal(1, pd.pOpenLevelBox);
		Assert.Equal(coins + 1000, pd.GetPropNum(20004));
		Assert.Equal(5, pd.GetPropNum(20005));

		// the reward popup; its close shows the next box (id 2), which wants 10 more stars
		RCGetPanel reward = Page<RCGetPanel>();
		Assert.True(reward.pIsShow);
		Click(reward, "Content/BtnSure");
		Assert.False(reward.pIsShow);
		Assert.Equal("2/10", Text(box, "Process/Image/Text"));
		Click(box, "BtnClose");
		Assert.False(box.pIsShow);
		Assert.False(Active(level, "StarMove/BtnBox/ImgBox/Tip"));

		// short of the next box's stars: no tip, and the box gives nothing
		Click(level, "StarMove/BtnBox");
		Assert.Equal("2/10", Text(box, "Process/Image/Text"));
		Click(box, "EUI_LvlP_Box/BtnBox");
		Engine.RunSeconds(1f);
		Assert.Equal(2, pd.pLevelStars);
		Assert.Equal(1, pd.pOpenLevelBox);
		Assert.Equal(coins + 1000, pd.GetPropNum(20004));
		Click(box, "BtnClose");
		Assert.False(box.pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	// Transition "cut": the main screen's role arrow plays the cut screen over the role change; it
	// closes itself after its second, and the main screen's buttons still answer.
	[Fact]
	public void RoleArrowPlaysCutTransition_ThatClosesItself()
	{
		Boot(delegate (RCPlayerData p) { p.SetRoleUnLock(2101); });
		RCMainPanel main = Page<RCMainPanel>();
		Assert.Equal("1101", main.pRoleManager.GetCurModelName());

		Engine.Click(main.transform.Find("Common/CommonBtn/BtnRight").gameObject);
		Engine.RunFrames(3);
		RCCutPanel cut = Page<RCCutPanel>();
		Assert.True(cut.pIsShow);
		Assert.Equal("2101", main.pRoleManager.GetCurModelName());
		Engine.RunSeconds(1f);
		Assert.False(cut.pIsShow);
		Assert.True(main.pIsShow);
		// the arrow leaves the main screen's buttons working: settings opens
		Engine.Click(main.transform.Find("Common/FunBtns/LeftTopBtns/Common/BtnSetting").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.True(Page<RCSettingPanel>().pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	// Challenge 1 opens when map 1 is done: before, its card only tips (though a level pass has
	// marked it); the map's last upgrade opens it.
	[Fact]
	public void ChallengeOneOpensWhenMapOneIsDone_NotBefore()
	{
		Boot(delegate (RCPlayerData p)
		{
			p.pMapschedule[0] = 4;
			p.pMapLevel[0] = 4;
			p.challengeNumList[0] = 2;
			p.AddAll(20004, 6500 - p.GetPropNum(20004));
		});
		RCPlayerData pd = RCPlayerData.Instance;
		RCMainPanel main = Page<RCMainPanel>();
		const string card = "Mask/ChallengeList/Challenge/Viewport/Content/Item1/Common/";
		Click(main, "Common/FunBtns/BottomBtns/Common/ChallengeBtn");
		Engine.RunSeconds(1f);
		Assert.False(Active(Page<RCChallengePanel>(), card + "FinishBG"));
		Click(Page<RCChallengePanel>(), card + "mBtnChallenge");
		Assert.Equal(6500, pd.GetPropNum(20004));
		Assert.True(Page<RCTipPanel>().pIsShow);
		Click(Page<RCTipPanel>(), "Content/Btns/BtnConfirm");
		Click(Page<RCChallengePanel>(), "Mask/mBtnClose/mBtnClose");

		// the last two upgrades (3000, 3500) finish map 1
		Click(main, "Common/FunBtns/UpBtns/Common/MapBtn");
		Click(Page<RCMapPanel>(), "Mask/Content/Map/UpGrand/UpGrandbg");
		Click(Page<RCMapPanel>(), "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(0, pd.GetPropNum(20004));
		Assert.Equal("6/6", Text(Page<RCMapPanel>(), "Mask/Content/Collect/Text"));
		Click(Page<RCMapPanel>(), "Mask/Content/Top/CloseBtn");

		Click(main, "Common/FunBtns/BottomBtns/Common/ChallengeBtn");
		Engine.RunSeconds(1f);
		Assert.True(Active(Page<RCChallengePanel>(), card + "FinishBG"));
		Click(Page<RCChallengePanel>(), card + "mBtnChallenge");
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.Equal(3, pd.challengeNumList[0]);
		Assert.Empty(Engine.Exceptions);
	}

	// The main screen's shop, tower and house buttons open nothing: after a tap on each, the other
	// buttons still answer.
	[Fact]
	public void ButtonsThatOpenNothing_LeaveTheOtherButtonsWorking()
	{
		Boot(null);
		RCMainPanel main = Page<RCMainPanel>();
		foreach (string button in new string[] { "RightTopBtns/Common/BtnShop", "BottomBtns/Common/BtnSLG", "BottomBtns/Common/BtnHouse" })
		{
			Click(main, "Common/FunBtns/" + button);
			Click(main, "Common/FunBtns/LeftTopBtns/Common/BtnSetting");
			Assert.True(Page<RCSettingPanel>().pIsShow);
			Click(Page<RCSettingPanel>(), "Case/BtnClose");
			Engine.RunSeconds(0.5f);
			Assert.False(Page<RCSettingPanel>().pIsShow);
		}
		Assert.Empty(Engine.Exceptions);
	}

	// The first-game guide: on a first game the main screen hides its button groups and the guide
	// shows its start step, whose button starts level 10; its run brings the swipe steps and picks up
	// the guide egg, so back from the results the guide resumes at the egg step.
	[Fact]
	public void FirstGameGuideShowsStartStep_ResumesAtEggStep()
	{
		BootFirstGame();
		Click(Page<RCStartPanel>(), "BtnStart");
		RCMainPanel main = Page<RCMainPanel>();
		RCGuidePanel guide = Page<RCGuidePanel>();
		Assert.True(main.pIsShow);
		Assert.True(guide.pIsShow);
		Assert.True(Active(guide, "Section/Main/mBtnStar"));
		Assert.False(Active(guide, "Section/Egg"));
		Assert.False(main.UpCommon.activeSelf);
		Assert.False(main.BottonCommon.activeSelf);
		Assert.Equal(EGuideType.Main, SingletonNoMono<RCGuideManager>.Instance.pCurGuideType);
		Assert.Equal(0, RCPlayerData.Instance.pFinishGuideStep);

		// its start button sends the new player into level 10's run
		int stamina = RCPlayerData.Instance.pPhysical;
		Click(guide, "Section/Main/mBtnStar");
		Assert.False(guide.pIsShow);
		Assert.Equal(10, RCPlayerData.Instance.pCurSelectLevel);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCGamePanel>() && RunSetup.Player != null && !RunSetup.Player.LockStatue(), 10f));
		Assert.Equal(stamina - 1, RCPlayerData.Instance.pPhysical);
		Assert.False(main.pIsShow);

		// the guide's swipe props on its road pause the run at their step; only the guided swipe
		// moves the runner, and the right step ends the swipe guide
		Assert.True(RunSetup.RunUntil(() => Active(Page<RCGuidePanel>(), "Section/Left"), 20f));
		guide = Page<RCGuidePanel>();
		Assert.Equal(0f, Time.timeScale);
		Engine.Swipe(Vector2.right);
		Engine.RunSeconds(0.5f);
		Assert.True(Active(guide, "Section/Left"));
		Engine.Swipe(Vector2.left);
		Assert.True(RunSetup.RunUntil(() => Active(guide, "Section/Right"), 5f));
		Assert.Equal(-4.4f, RunSetup.Player.transform.position.x, 2);
		Engine.Swipe(Vector2.right);
		Engine.RunSeconds(0.5f);
		Assert.False(Active(guide, "Section/Right"));
		Assert.Equal(0f, RunSetup.Player.transform.position.x, 2);
		Assert.False(SingletonNoMono<RCGuideManager>.Instance.pIsInSlideGuide);

		// the run picks up the guide egg; back from the results, the guide goes on at its egg step
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 40f));
		Assert.True(RCPlayerData.Instance.IsPickEgg);
		Assert.Single(RCPlayerData.Instance.pEggList);
		Click(Page<RCGuidePanel>(), "Section/victorypanel/mBtnVicBack");
		Engine.RunSeconds(3f);
		guide = Page<RCGuidePanel>();
		Assert.True(guide.pIsShow);
		Assert.True(Active(guide, "Section/Egg/mBtnEgg"));
		Assert.False(Active(guide, "Section/Main"));
		Assert.Equal(4, RCPlayerData.Instance.pFinishGuideStep);
		Assert.False(Page<RCMainPanel>().RightTopCommon.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	// ---- helpers ----

	// The level screen as the game opens it: the results' level button, shown after a failed run
	// once the first boss is beaten; level 12's run (map 2) ends in its water.
	static RCLevelPanel OpenLevelPanel(Action<RCPlayerData> save)
	{
		StartLevel(2, delegate (RCPlayerData p) { p.pIsFirstEndless = true; save(p); });
		RCLevelPanel level = LevelButtonAfterAFall();
		Engine.RunSeconds(3f);
		return level;
	}

	// From level 12's run: the revive box closed, the results' gift offer closed, the level button.
	static RCLevelPanel LevelButtonAfterAFall()
	{
		Assert.True(RunSetup.RunUntil(() => Shown<RCRebornPanel>(), 20f));
		Click(Page<RCRebornPanel>(), "Common/BtnClose");
		Assert.True(RunSetup.RunUntil(() => Shown<RCGiftPanel>(), 5f));
		Click(Page<RCGiftPanel>(), "Content/Gift/BtnClose");
		Click(Page<RCVictoryPanel>(), "Content/Btns/BtnLevel");
		Assert.True(Shown<RCLevelPanel>());
		return Page<RCLevelPanel>();
	}

	static RCLevelItem Item(RCLevelPanel level, int id)
	{
		return level.transform.Find("Scroll/Content/" + id).GetComponentInChildren<RCLevelItem>();
	}

	// A new player: no save.
	static void BootFirstGame()
	{
		RunSetup.DeleteSaves();
		RunSetup.StartFromSave();
	}

	static void Click(Component page, string path)
	{
		Transform node = page.transform.Find(path);
		Assert.True(node != null && node.gameObject.activeInHierarchy, "no visible node " + path);
		Engine.Click(node.gameObject);
		Engine.RunSeconds(0.5f);
	}

	static string Text(Component page, string path)
	{
		return page.transform.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	static bool Active(Component page, string path)
	{
		return page.transform.Find(path).gameObject.activeInHierarchy;
	}
}
