using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RunSetup;

// The social screens, each opened from the main screen's button as a player would: sign-in,
// achievements, challenges, album, leaderboard with its name editor, settings, about, home and the
// complaint form; then the task page, which the main screen shows when a scene can be unlocked.
public class SocialTests
{
	const string MAIN = "RCMainPanel/Common/FunBtns/";
	const string SIGN_CARDS = "RCSignPanel/Content/PropList/prop/Viewport/Props/";
	const string ACHI_INFO = "RCAchiPanel/UIAchiInfo/Scroll/View/Content/";
	const string CHALLENGES = "RCChallengePanel/Mask/ChallengeList/Challenge/Viewport/Content/";
	const string ALBUMS = "RCCollectPanel/Mask/CollectMain/CollectMainList/Collect/Viewport/Content/";
	const string FACTS = "RCCollectPanel/Collect/BodyCollect/BodyCollect/Viewport/Content/";
	const string RANKS = "RCRankPanel/Case/Ranking/Viewport/Content/";
	const int COIN = 20004;
	const int DIAMOND = 20005;

	// Job "sign in": today's day card pays its row once, then the next day the next card; the
	// seventh card gives the role, and the second week reads rows 8..14.
	[Fact]
	public void SignInPaysTodaysCardOnce_DaySevenGivesTheRole_SecondWeekReadsItsRows()
	{
		Boot(null);
		RCPlayerData pd = RCPlayerData.Instance;
		Assert.True(Visible(MAIN + "LeftTopBtns/Common/BtnSign/Image"));
		Click(MAIN + "LeftTopBtns/Common/BtnSign");

		// a new player can claim day 1 only, and no day is stamped yet
		for (int day = 1; day <= 7; day++)
		{
			Assert.Equal(day == 1, Visible(SignCard(day) + "liqu"));
			Assert.False(Visible(SignCard(day) + "Had"));
		}
		Click(SignCard(1) + "liqu");
		Assert.Equal(500, pd.GetPropNum(COIN));
		Assert.False(pd.CheckSignDate());
		Assert.True(Visible(SignCard(1) + "Had"));
		Assert.False(Visible(SignCard(1) + "liqu"));
		Assert.Equal("500", Text("RCGetPanel/Content/Item/ContextInfo0/Num"));
		Click("RCGetPanel/Content/BtnSure");
		Click("RCSignPanel/Content/BG/BtnClose");
		Assert.False(Visible("RCSignPanel"));
		Assert.False(Visible(MAIN + "LeftTopBtns/Common/BtnSign/Image"));

		// the same day again: day 1 stays stamped, no card can be claimed
		Click(MAIN + "LeftTopBtns/Common/BtnSign");
		for (int day = 1; day <= 7; day++)
		{
			Assert.False(Visible(SignCard(day) + "liqu"));
			Assert.Equal(day == 1, Visible(SignCard(day) + "Had"));
		}
		Click("RCSignPanel/Content/BG/BtnClose");

		// the seventh day gives role 4101
		pd.pSignCount = 7;
		pd.pPreSignDate = DateTime.Now.AddDays(-1).ToString();
		Click(MAIN + "LeftTopBtns/Common/BtnSign");
		Assert.True(Visible(SignCard(7) + "liqu"));
		Assert.False(pd.GetRoleUnlock(4101));
		Click(SignCard(7) + "liqu");
		Assert.True(pd.GetRoleUnlock(4101));
		Assert.Equal(8, pd.pSignCount);
		Click("RCGetPanel/Content/BtnSure");
		Click("RCSignPanel/Content/BG/BtnClose");

		// the next day starts week two: its first card pays row 8
		pd.pPreSignDate = DateTime.Now.AddDays(-1).ToString();
		Click(MAIN + "LeftTopBtns/Common/BtnSign");
		Click(SignCard(1) + "liqu");
		Assert.Equal(500 + 800, pd.GetPropNum(COIN));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "claim an achievement": a reached tier pays once and is saved as claimed; an unreached
	// tier's button does nothing; the red points of the item and of the main screen go.
	[Fact]
	public void AchievementTierPaysOnceWhenReached()
	{
		// "sign in {0} days": tier 0 needs 3, tier 1 needs 7 (the finished guide's achievement, 0,
		// already claimed)
		Boot(pd => { pd.SetAchieveBase(new AchieveBase(4, 3, string.Empty)); pd.SetAchieveBase(new AchieveBase(0, 1, "111")); });
		Assert.True(Visible(MAIN + "RightTopBtns/Common/BtnAchievement/RedPoint"));
		Click(MAIN + "RightTopBtns/Common/BtnAchievement");
		Engine.RunSeconds(5f);
		string item = "RCAchiPanel/Achieve/Scroll/Common/Content/Achieve4/";
		Assert.True(Visible(item + "Tag"));
		Click(item + "BtnClick");
		Assert.True(Visible("RCAchiPanel/UIAchiInfo"));
		Assert.Equal("3/7", Text(ACHI_INFO + "Rank1/Grid/Item1/Slider/Text"));

		RCPlayerData pd = RCPlayerData.Instance;
		Click(ACHI_INFO + "Rank1/Grid/Item1/BtnGet");
		Assert.Equal(0, pd.GetPropNum(COIN));
		Assert.False(Visible("RCGetPanel"));

		Click(ACHI_INFO + "Rank0/Grid/Item0/BtnGet");
		Assert.Equal(200, pd.GetPropNum(COIN));
		Assert.True(Visible("RCGetPanel"));
		Click("RCGetPanel/Content/BtnSure");
		Assert.False(Visible(ACHI_INFO + "Rank0/Grid/Item0/BtnGet"));
		Assert.True(Saved().GetAchieveBase(4).GetStatue(0));
		Assert.False(Saved().GetAchieveBase(4).GetStatue(1));

		Click("RCAchiPanel/UIAchiInfo/BtnClose");
		Assert.False(Visible(item + "Tag"));
		Click("RCAchiPanel/BtnClose");
		Assert.False(Visible(MAIN + "RightTopBtns/Common/BtnAchievement/RedPoint"));
		Assert.Empty(Engine.Exceptions);
	}

	// The finished guide's achievement (one target for its three tiers): the main screen shows its
	// first tier's tip; the achievement list gives it the icon of its last tier, which pays once.
	[Fact]
	public void GuideAchievementShowsItsTip_ItsTierPaysOnce()
	{
		// the guide done, its achievement not counted yet: the main screen counts it when it shows,
		// and the tip has shown and closed itself during the start
		Boot(pd => pd.SetAchieveBase(new AchieveBase(0, 0, string.Empty)));
		Assert.Equal("成就初级Achievement 0达成", Text("RCMainPanel/Common/UITitleTipInfo/TitleTip0/Text"));
		Click(MAIN + "RightTopBtns/Common/BtnAchievement");
		Engine.RunSeconds(5f);
		string item = "RCAchiPanel/Achieve/Scroll/Common/Content/Achieve0/";
		Assert.Equal("achi_0_C", Node(item + "BtnClick").GetComponent<Image>().sprite.name);
		Click(item + "BtnClick");
		Click(ACHI_INFO + "Rank0/Grid/Item0/BtnGet");
		Assert.Equal(200, RCPlayerData.Instance.GetPropNum(COIN));
		Click("RCGetPanel/Content/BtnSure");
		Assert.False(Visible(ACHI_INFO + "Rank0/Grid/Item0/BtnGet"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "collect a challenge reward": the card pays its own row (not the row of the map the
	// player is on), once, then cools down; a card whose map is still locked only tips.
	[Fact]
	public void ChallengeCardPaysItsOwnRewardOnce_LockedCardOnlyTips()
	{
		Boot(pd =>
		{
			pd.MapId = 2;
			pd.setUnLockMap(2);
			pd.pMapLevel[0] = 6;
			pd.challengeNumList[0] = 2;
		});
		RCPlayerData pd2 = RCPlayerData.Instance;
		Click(MAIN + "BottomBtns/Common/ChallengeBtn");
		Engine.RunSeconds(1f);
		Assert.Equal("1000", Text(CHALLENGES + "Item1/Common/ChallengeInfo/PassInfo/PropNum"));
		Assert.False(Visible(CHALLENGES + "Item1/Common/ChallengeTimer"));

		Click(CHALLENGES + "Item1/Common/mBtnChallenge");
		Assert.Equal(1000, pd2.GetPropNum(COIN));
		Assert.Equal(10, pd2.GetPropNum(DIAMOND));
		Assert.Equal(3, pd2.challengeNumList[0]);
		Assert.False(Visible(CHALLENGES + "Item1/Common/mBtnChallenge"));
		Assert.True(Visible(CHALLENGES + "Item1/Common/ChallengeTimer"));
		Click("RCGetPanel/Content/BtnSure");

		// map 3 is locked: its card only tips
		Click(CHALLENGES + "Item3/Common/mBtnChallenge");
		Assert.Equal("对应地图开通后即可参与挑战", TipText());
		Assert.Equal(1000, pd2.GetPropNum(COIN));
		Assert.Equal(0, pd2.challengeNumList[2]);

		Click("RCChallengePanel/Mask/mBtnClose/mBtnClose");
		Assert.False(Visible("RCChallengePanel"));
		Assert.Empty(Engine.Exceptions);
	}

	// When the cooldown of challenge 2 runs out while the challenges are open, only challenge 2
	// becomes ready again: challenge 1's reward, waiting to be collected, stays.
	[Fact]
	public void ChallengeCooldownEndReadiesOnlyItsOwnCard()
	{
		Boot(pd =>
		{
			pd.setUnLockMap(2);
			pd.pMapLevel[0] = 6;
			pd.challengeNumList[0] = 2;
		});
		RCPlayerData pd2 = RCPlayerData.Instance;
		pd2.challengeNumList[1] = 3;
		MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime1 = 0.05f;
		Click(MAIN + "BottomBtns/Common/ChallengeBtn");
		Engine.RunSeconds(1f);
		Assert.Equal(1, pd2.challengeNumList[1]);
		Assert.Equal(2, pd2.challengeNumList[0]);
		Assert.True(Visible(CHALLENGES + "Item2/Common/mBtnChallenge"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "read the album": an album with found facts opens them newest first; a new fact pays a
	// reward once; an album without facts only tips; the 20-facts milestone pays, the 80 one not
	// yet; the album works again when opened a second time.
	[Fact]
	public void AlbumOpensFoundFacts_NewFactAndMilestonePayOnce()
	{
		Boot(pd =>
		{
			pd.knowledgeNumList[0] = "1|2";
			pd.knowledgeList[0] = 1;
			pd.knowledgeList[2] = 2;
			pd.knowledgeNum = 20;
			pd.CollectKnowNews[2] = true;
		});
		RCPlayerData pd2 = RCPlayerData.Instance;
		Click(MAIN + "BottomBtns/Common/CollectBtn");
		Engine.RunSeconds(1f);
		Assert.Equal("<color=#5d59ff>20</color>/150", Text("RCCollectPanel/Mask/CollectMain/silder/Num"));
		Assert.Equal("2/15", Text(ALBUMS + "CollectItem0/Common/UnLock/Text"));

		Click(ALBUMS + "CollectItem1/Common/Btn");
		Assert.Equal("去跑酷捡到相关小知识才能解锁图鉴哦！", TipText());
		Assert.False(Visible("RCCollectPanel/Collect"));
		Click("RCTipPanel/Content/Btns/Know");
		Assert.False(Visible("RCTipPanel"));

		Click(ALBUMS + "CollectItem0/Common/Btn");
		Assert.True(Visible("RCCollectPanel/Collect"));
		Assert.StartsWith("<color=#602819>Fact 3:", Text(FACTS + "BodyItem1/Common/Content"));
		Assert.StartsWith("<color=#602819>Fact 1:", Text(FACTS + "BodyItem2/Common/Content"));
		Assert.True(Visible(FACTS + "BodyItem3/Common/Lock"));
		Assert.False(Visible(FACTS + "BodyItem2/Common/mBtnLq"));

		Dictionary<int, int> before = Props(pd2);
		Click(FACTS + "BodyItem1/Common/mBtnLq");
		Assert.True(PaidOneRowOf(ConfigDataT<CollectPropData>.dataMap.Values, before, Props(pd2)));
		Assert.False(pd2.CollectKnowNews[2]);
		Assert.True(Visible(FACTS + "BodyItem1/Common/tick"));
		Assert.False(Visible(FACTS + "BodyItem1/Common/mBtnLq"));
		Click("RCGetPanel/Content/BtnSure");
		Click("RCCollectPanel/Collect/Mask/CloseBtn");

		int coins = pd2.GetPropNum(COIN);
		Click("RCCollectPanel/Mask/CollectMain/silder/reward/reward20/lqBtn");
		Assert.Equal(coins + 20, pd2.GetPropNum(COIN));
		Assert.False(Visible("RCCollectPanel/Mask/CollectMain/silder/reward/reward20/lqBtn"));
		int diamonds = pd2.GetPropNum(DIAMOND);
		Click("RCCollectPanel/Mask/CollectMain/silder/reward/reward80/lqBtn");
		Assert.Equal(diamonds, pd2.GetPropNum(DIAMOND));
		Assert.True(Visible("RCCollectPanel/Mask/CollectMain/silder/reward/reward80/lqBtn"));

		Click("RCCollectPanel/Mask/CollectMain/CloseBtn/CloseBtn");
		Assert.False(Visible("RCCollectPanel"));
		Click(MAIN + "BottomBtns/Common/CollectBtn");
		Engine.RunSeconds(1f);
		Click(ALBUMS + "CollectItem1/Common/Btn");
		Assert.Equal("去跑酷捡到相关小知识才能解锁图鉴哦！", TipText());
		Click("RCTipPanel/Content/Btns/Know");
		Click(ALBUMS + "CollectItem0/Common/Btn");
		Assert.StartsWith("<color=#602819>Fact 3:", Text(FACTS + "BodyItem1/Common/Content"));
		Assert.False(Visible(FACTS + "BodyItem1/Common/mBtnLq"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "see my place": the best score picks the tier and places the player's row among its
	// runners; the editor refuses an empty or too long name and keeps a typed good one with the
	// avatar, which the player's row shows.
	// Below 1000 points the player is unranked.
	[Fact]
	public void LeaderboardPlacesThePlayer_EditorChecksTheName()
	{
		Boot(pd => pd.pBestScore = 8000);
		RCPlayerData pd2 = RCPlayerData.Instance;
		Click(MAIN + "BottomBtns/Common/RankBtn");
		Assert.Equal("8000", Text("RCRankPanel/BestDis/Text"));
		Assert.True(Visible("RCRankPanel/RoleLevel"));
		Assert.False(Visible("RCRankPanel/Unrank"));
		Assert.Equal("1", Text(RANKS + "Item119/RankNum"));
		Assert.Equal("19", Text(RANKS + "Item100/RankNum"));
		Transform player = Node(RANKS + "Item100");
		Assert.Equal("Item102", player.parent.GetChild(player.GetSiblingIndex() - 1).name);
		Assert.Equal("Item101", player.parent.GetChild(player.GetSiblingIndex() + 1).name);

		Click("RCRankPanel/BtnEditor");
		InputField input = Node("RCRankEditorPanel/InputName").GetComponent<InputField>();
		input.text = string.Empty;
		Click("RCRankEditorPanel/Case/BtnSure");
		Assert.Equal("昵称填写不能为空", TipText());
		input.text = "Runner7";
		Click("RCRankEditorPanel/Case/BtnSure");
		Assert.Equal("昵称填写过长", TipText());
		Assert.True(Visible("RCRankEditorPanel"));
		Assert.Equal(string.Empty, pd2.roleName);

		input.text = "Bob";
		Click("RCRankEditorPanel/Context/ScrollView/Viewport/Content/Item2/BtnSelect");
		Click("RCRankEditorPanel/Case/BtnSure");
		Assert.Equal("修改成功！", TipText());
		Assert.False(Visible("RCRankEditorPanel"));
		Assert.Equal("B o b ", pd2.roleName);
		Assert.Equal("head3", pd2.roleHeadNum);
		Assert.Equal("B o b ", Text(RANKS + "Item100/roleName"));
		Assert.Empty(Engine.Exceptions);

		Boot(pd => pd.pBestScore = 500);
		Click(MAIN + "BottomBtns/Common/RankBtn");
		Assert.True(Visible("RCRankPanel/Unrank"));
		Assert.False(Visible("RCRankPanel/RoleLevel"));
		Assert.False(Visible(RANKS + "Item0"));
		Assert.Equal("1", Text(RANKS + "Item19/RankNum"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "switch music and sound off": each switch shows its state, is saved at once and is what
	// the next start shows.
	[Fact]
	public void SettingsSwitchesAreSavedAndShownAfterARestart()
	{
		Boot(null);
		string setting = MAIN + "LeftTopBtns/Common/BtnSetting";
		Click(setting);
		Assert.True(Visible("RCSettingPanel/Case/MusicImage/Open"));
		Assert.False(Visible("RCSettingPanel/Case/MusicImage/Close"));

		Click("RCSettingPanel/Case/MusicImage/Btn");
		Click("RCSettingPanel/Case/SoundImage/Btn");
		Assert.False(Visible("RCSettingPanel/Case/MusicImage/Open"));
		Assert.True(Visible("RCSettingPanel/Case/MusicImage/Close"));
		Assert.True(Visible("RCSettingPanel/Case/SoundImage/Close"));
		Assert.False(Saved().pIsMusic);
		Assert.False(Saved().pIsSound);
		Click("RCSettingPanel/Case/BtnClose");
		Assert.False(Visible("RCSettingPanel"));

		StartFromSave();
		Click(setting);
		Assert.True(Visible("RCSettingPanel/Case/MusicImage/Close"));
		Assert.True(Visible("RCSettingPanel/Case/SoundImage/Close"));
		Click("RCSettingPanel/Case/MusicImage/Btn");
		Assert.True(Saved().pIsMusic);
		Assert.False(Saved().pIsSound);
		Assert.Empty(Engine.Exceptions);
	}

	// Job "read about the game": the settings' about button opens the SDK's about text.
	[Fact]
	public void AboutPageShowsTheAboutText()
	{
		Boot(null);
		Click(MAIN + "LeftTopBtns/Common/BtnSetting");
		Click("RCSettingPanel/Case/BtnAbout");
		Assert.Equal(SingletonNoMono<SystemCaller>.Instance.AboutInfo(), Text("RCAboutPanel/Content/Text"));
		Click("RCAboutPanel/BtnClose");
		Assert.False(Visible("RCAboutPanel"));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "home": upgrade 1 bought with coins shows its model and stays bought after a restart;
	// upgrade 2 without enough coins opens the mini shop; closing gives back the main buttons.
	[Fact]
	public void HomeUpgradeBoughtWithCoinsShowsItsModel_NotEnoughCoinsOpensTheMiniShop()
	{
		const string ITEMS = "RCHomePanel/ScrollView/Viewport/Content/";
		Boot(pd => pd.AddAll(COIN, 1500));
		Click(MAIN + "BottomBtns/Common/BtnHome");
		Assert.True(Visible("RCHomePanel"));
		Assert.False(Visible(MAIN));
		foreach (int id in ConfigDataT<RCHomeData>.dataMap.Keys)
		{
			Assert.True(Visible(ITEMS + "item" + id + "/BtnBuy"));
		}
		Assert.False(HomeModelShown("Home1"));

		Click(ITEMS + "item1/BtnBuy");
		Assert.Equal(500, RCPlayerData.Instance.GetPropNum(COIN));
		Assert.Equal("500", Text("RCHomePanel/UICoinDiamond/Coin/Text"));
		Assert.True(HomeModelShown("Home1"));
		Engine.RunSeconds(5f);
		Click(ITEMS + "item2/BtnBuy");
		Assert.True(Visible("RCMiniShopPanel"));
		Assert.Equal(500, RCPlayerData.Instance.GetPropNum(COIN));
		Click("RCMiniShopPanel/CloseBtn");
		Click("RCHomePanel/BtnClose");
		Assert.False(Visible("RCHomePanel"));
		Assert.True(Visible(MAIN));

		StartFromSave();
		Click(MAIN + "BottomBtns/Common/BtnHome");
		Assert.True(HomeModelShown("Home1"));
		Assert.False(HomeModelShown("Home2"));
		Assert.Empty(Engine.Exceptions);
	}

	// The task page: the tenth game started from the main screen's level button reaches the first
	// scene's goal; back on the main screen the page shows, unlocks the scene, pays 3 diamonds once
	// and moves on to the second scene's goal.
	[Fact]
	public void TenthGameShowsTheTaskPage_ItUnlocksTheFirstSceneAndPaysOnce()
	{
		RunSetup.StartLevel(1, pd => pd.pClickStartNum = 9);
		RunSetup.Click<RCGamePanel>("Bottom/Pause/BtnPause");
		RunSetup.Click<RCPausePanel>("BtnBG/BtnQuit");
		Engine.RunSeconds(8f);
		RCPlayerData pd2 = RCPlayerData.Instance;
		Assert.True(Visible("RCTaskPanel"));
		Assert.True(pd2.GetUnlockScene(1));
		Assert.Equal(3, pd2.GetPropNum(DIAMOND));
		Assert.Contains("1/20", Text("RCTaskPanel/Detail/Task"));
		Click("RCTaskPanel/Content/BtnClose");

		// the main screen shown again: no page, no second pay
		Click(MAIN + "UpBtns/Common/MapBtn");
		Click("RCMapPanel/Mask/Content/Top/CloseBtn");
		Assert.True(Visible(MAIN));
		Assert.False(Visible("RCTaskPanel"));
		Assert.Equal(3, Saved().GetPropNum(DIAMOND));
		Assert.Empty(Engine.Exceptions);
	}

	// With both scenes' targets met (ten games, every level passed), the main screen's task page
	// unlocks one scene after the other; each unlock pays its 3 diamonds once.
	[Fact]
	public void TwoScenesReadyAtOnce_EachUnlockPaysOnce()
	{
		Boot(delegate (RCPlayerData pd)
		{
			pd.pClickStartNum = 10;
			for (int i = 0; i < pd.pStarList.Count; i++)
			{
				pd.pStarList[i] = 1;
			}
		});
		RCPlayerData pd2 = RCPlayerData.Instance;
		Assert.True(Visible("RCTaskPanel"));
		Engine.RunSeconds(1.5f);
		Assert.Equal(3, pd2.GetPropNum(DIAMOND));
		Click("RCGetPanel/Content/BtnSure");
		Engine.RunSeconds(3f);
		Assert.True(pd2.GetUnlockScene(2));
		Click("RCGetPanel/Content/BtnSure");
		Engine.RunSeconds(2f);
		Assert.Equal(6, pd2.GetPropNum(DIAMOND));
		Assert.Equal(6, Saved().GetPropNum(DIAMOND));
		Assert.Empty(Engine.Exceptions);
	}

	// Job "complain": the main screen's button opens the form; with a field empty the tip asks for it
	// and nothing is posted; a full form reaches the activity server, which keeps it, and the page
	// closes with thanks.
	[Fact]
	public void ComplaintNeedsEveryField_ThenPostsToTheServer()
	{
		ActivityServer server = new ActivityServer();
		server.Start(0);
		Engine.HostMap[ActivityServer.HOST] = "127.0.0.1:" + server.pPort;
		try
		{
			Boot(null);
			Click(MAIN + "LeftTopBtns/Common/BtnComplaint");
			Node("RCComplaintPanel/Content/InputMsg").GetComponent<InputField>().text = "the coins are gone";
			Node("RCComplaintPanel/Content/InputName").GetComponent<InputField>().text = "Bob";
			Click("RCComplaintPanel/Content/BtnSend");
			Assert.Equal("请将内容填写完整", TipText());
			// a post's answer would come over a real socket and close the page
			for (int i = 0; i < 25; i++)
			{
				System.Threading.Thread.Sleep(20);
				Engine.RunFrames(1);
			}
			Assert.True(Visible("RCComplaintPanel"));

			Node("RCComplaintPanel/Content/InputPhone").GetComponent<InputField>().text = "12345";
			Click("RCComplaintPanel/Content/BtnSend");
			// the answer comes over a real socket: wait for it in wall-clock time
			for (int i = 0; i < 250 && Visible("RCComplaintPanel"); i++)
			{
				System.Threading.Thread.Sleep(20);
				Engine.RunFrames(1);
			}
			Assert.False(Visible("RCComplaintPanel"));
			Assert.Equal("已收到投诉,谢谢您的反馈,我们将尽快回复", TipText());
			List<string> posted = server.pComplaints;
			Assert.Single(posted);
			LitJson.JsonData body = LitJson.JsonMapper.ToObject(posted[0]);
			Assert.Equal("12345", body["phone"].ToString());
			Assert.Equal("Bob", body["name"].ToString());
			Assert.Equal("the coins are gone", body["content"].ToString());
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			Engine.HostMap.Remove(ActivityServer.HOST);
			server.Stop();
		}
	}

	static RCPlayerData Saved()
	{
		RCPlayerData saved = new RCPlayerData();
		saved.Load();
		return saved;
	}

	static string SignCard(int day)
	{
		return SIGN_CARDS + "Item" + day + "/Prop1/";
	}

	static string TipText()
	{
		return Visible("RCTipPanel") ? Text("RCTipPanel/Content/BG/Text") : null;
	}

	// A home model (a pooled copy of its view) is shown on the home panel.
	static bool HomeModelShown(string model)
	{
		foreach (UIHomeModel m in Node("RCHomePanel").GetComponentsInChildren<UIHomeModel>(true))
		{
			if (m.pTransModel.name.StartsWith(model)) return m.pTransModel.gameObject.activeInHierarchy;
		}
		return false;
	}

	static Dictionary<int, int> Props(RCPlayerData pd)
	{
		Dictionary<int, int> props = new Dictionary<int, int>();
		foreach (int id in new int[] { 20001, 20002, COIN, DIAMOND })
		{
			props[id] = pd.GetPropNum(id);
		}
		return props;
	}

	// The props changed by exactly the items of one reward row.
	static bool PaidOneRowOf(IEnumerable<CollectPropData> rows, Dictionary<int, int> before, Dictionary<int, int> after)
	{
		foreach (CollectPropData row in rows)
		{
			bool match = true;
			foreach (int id in before.Keys)
			{
				int got;
				row.getItem.TryGetValue(id, out got);
				if (after[id] - before[id] != got) match = false;
			}
			if (match) return true;
		}
		return false;
	}
}
