using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs of the special parts of the run, through the program as it joins the pieces: the boss fight,
// the chaser, the space and bonus sections (from the main screen's level button).
public class SpecialTests
{
	// ---- the boss ----

	static float[] BossBar()
	{
		Transform hp = RunSetup.Page<RCGamePanel>().transform.Find("BossUIInfo/Hp");
		float[] fill = new float[3];
		for (int i = 0; i < 3; i++)
		{
			Transform bar = hp.Find("Fill" + (i + 1));
			fill[i] = bar.gameObject.activeSelf ? bar.GetComponent<Image>().fillAmount : -1;
		}
		return fill;
	}

	// Level 13 for a player's first boss: the runner takes up shooting, the boss's trigger calls the
	// boss ahead; its fireballs take 12 of the boss's 100 HP a hit down to 28, where the guide stops
	// the game for the final blow; the big skill fells the boss, which drops its coins, and the
	// level, whose roads repeated while the boss lived, runs on to its finish.
	[Fact]
	public void BossFight_HitsLowerItsHpAndBeatingItEndsTheFight()
	{
		RunSetup.StartLevel(3, pd => { pd.pIsFirstEndless = false; pd.pIsFinishBossGuide = false; });
		UserCtl runner = RunSetup.Player;
		Assert.True(RunSetup.RunUntil(() => SEHGameData.Instance.BossShow, 20f));
		Assert.True(runner.pSEHAtk.pIsFireModel);
		SEHBossLogic2 boss = GameObject.Find("Boss1(Clone)").GetComponent<SEHBossLogic2>();
		Assert.True(RunSetup.Page<RCGamePanel>().transform.Find("BossUIInfo").gameObject.activeSelf);
		Assert.Equal(new float[] { 1, 1, 1 }, BossBar());
		// the runner stands while the boss shows itself, then runs and shoots
		float z = runner.transform.position.z;
		Engine.RunSeconds(2f);
		Assert.Equal(z, runner.transform.position.z);
		Assert.True(RunSetup.RunUntil(() => boss.pBossStatus == SEHBossLogic2.BossStatus.Fire, 10f));
		Assert.True(RunSetup.RunUntil(() => BossBar()[2] < 1, 10f));
		// 88 of 100 over three bars of 33: two full, the third 22/33
		Assert.Equal(22f / 33f, BossBar()[2], 3);
		Assert.True(runner.transform.position.z > z);

		// at 28 hit points the guide stops the game for the big skill
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCGuidePanel>(), 30f));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new float[] { 28f / 33f, -1, -1 }, BossBar());
		RunSetup.Click<RCGuidePanel>("Section/FinalKill/BtnFinalKill");
		Assert.True(RunSetup.RunUntil(() => boss.pBossStatus == SEHBossLogic2.BossStatus.Die, 5f));
		Assert.False(RunSetup.Page<RCGamePanel>().transform.Find("BossUIInfo").gameObject.activeSelf);

		// the death camera ends the fight: the boss is gone, its coins fall, the runner runs and
		// shoots again and the first boss is marked beaten in the save
		Assert.True(RunSetup.RunUntil(() => boss == null, 10f));
		Assert.True(SEHGameData.Instance.BossDie);
		int coins = 0;
		foreach (AniDefaultSuck c in PoolsManager.Instance.GetPoolByName("PropPool").GetComponentsInChildren<AniDefaultSuck>()) coins++;
		Assert.Equal(50, coins);
		z = runner.transform.position.z;
		Engine.RunSeconds(1f);
		Assert.True(runner.transform.position.z > z + 10);
		Assert.True(runner.pSEHAtk.pIsFireModel);
		Assert.True(RunSetup.ReadSave().pIsFirstEndless);

		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 30f));
		Assert.Empty(Engine.Exceptions);
	}

	// Once the first boss is beaten a fireball takes 1 hit point; the HUD's big skill spends a charge
	// for a shot that takes 11, and with no charge left the button does nothing.
	[Fact]
	public void BossFight_LaterFireballsTakeOneAndTheBigSkillElevenForACharge()
	{
		RunSetup.StartLevel(3, pd => { pd.pIsFirstEndless = true; pd.pIsFinishBossGuide = true; pd.pBigSkill = 1; });
		Assert.True(RunSetup.RunUntil(() => SEHGameData.Instance.BossShow, 20f));
		SEHBossLogic2 boss = GameObject.Find("Boss1(Clone)").GetComponent<SEHBossLogic2>();
		FieldInfo hpField = typeof(SEHBossLogic2).GetField("m_iHp", BindingFlags.NonPublic | BindingFlags.Instance);
		Func<int> hp = () => (int)hpField.GetValue(boss);
		Assert.True(RunSetup.RunUntil(() => boss.pBossStatus == SEHBossLogic2.BossStatus.Fire, 10f));
		Transform bigSkill = RunSetup.Page<RCGamePanel>().transform.Find("BtnBigSkill");
		Assert.True(bigSkill.gameObject.activeSelf);

		List<int> drops = new List<int>();
		int last = hp();
		Action watch = () => { if (hp() != last) { drops.Add(last - hp()); last = hp(); } };
		for (float t = 0; t < 4f; t += Engine.FrameTime) { Engine.RunFrames(1); watch(); }
		Assert.NotEmpty(drops);
		Assert.All(drops, d => Assert.Equal(1, d));
		drops.Clear();
		RunSetup.Click<RCGamePanel>("BtnBigSkill");
		Assert.Equal(0, RCPlayerData.Instance.pBigSkill);
		for (float t = 0; t < 3f; t += Engine.FrameTime) { Engine.RunFrames(1); watch(); }
		Assert.Contains(11, drops);
		Assert.All(drops, d => Assert.True(d == 1 || d == 11));

		// no charge: the button fires nothing
		drops.Clear();
		RunSetup.Click<RCGamePanel>("BtnBigSkill");
		for (float t = 0; t < 3f; t += Engine.FrameTime) { Engine.RunFrames(1); watch(); }
		Assert.All(drops, d => Assert.Equal(1, d));
		Assert.Empty(Engine.Exceptions);
	}

	// ---- the chaser ----

	// A row of SEHChaserData as the attacks it throws, in order: "Type|lanes" (lanes 1..3 at x 4.5, 0,
	// -4.5); Wood once in the middle.
	static List<string> Throws(SEHChaserData row)
	{
		List<string> list = new List<string>();
		foreach (string atk in row.pAtkType)
		{
			string[] p = atk.Split('|');
			if (p[0] == "Wood") { list.Add("Wood@0"); continue; }
			for (int lane = 0; lane < 3; lane++)
			{
				if (p[1][lane] != '0') list.Add(p[0] + "@" + (4.5f - 4.5f * lane));
			}
		}
		return list;
	}

	// Level 14: the chase trigger stops the runner while the view turns round to the chaser, which
	// appears 100 behind; it throws the attacks of a chaser row along their lanes: those in the
	// runner's (middle) lane cost it a hit point, the others fly past; once all are thrown the chase is
	// over, the chaser goes, the view turns back and the level runs on to its finish.
	[Fact]
	public void Chase_TheChaserThrowsItsRowAtTheLanesUntilAllAreThrown()
	{
		RunSetup.StartLevel(4);
		SEHGameChaseManager chase = SingletonNoMono<SEHGameChaseManager>.Instance;
		UserCtl runner = RunSetup.Player;
		Assert.True(RunSetup.RunUntil(() => chase.pEChaseType == SEHGameChaseManager.EChaseType.Start, 15f));
		Transform chaser = GameObject.Find("Chaser1(Clone)").transform;
		Assert.True(SEHCameraManage.Instance.pCamAround.gameObject.activeSelf);
		Assert.False(SEHCameraManage.Instance.pCamera.enabled);
		float z = runner.transform.position.z;
		Engine.RunSeconds(1f);
		Assert.Equal(z, runner.transform.position.z);

		Assert.True(RunSetup.RunUntil(() => chase.pEChaseType == SEHGameChaseManager.EChaseType.Chase, 10f));
		Engine.RunFrames(2);
		Assert.Equal(runner.transform.position.z - 100, chaser.position.z, 1);
		List<string> thrown = new List<string>();
		List<Transform> seen = new List<Transform>();
		Assert.True(RunSetup.RunUntil(() =>
		{
			foreach (ChaseAtkBase atk in PoolsManager.Instance.GetPoolByName("EffectPool").GetComponentsInChildren<ChaseAtkBase>())
			{
				if (seen.Contains(atk.transform)) continue;
				seen.Add(atk.transform);
				thrown.Add(atk.name.Substring(0, atk.name.Length - 3) + "@" + atk.transform.position.x);
			}
			return chase.pEChaseType == SEHGameChaseManager.EChaseType.End;
		}, 10f));
		Assert.Contains(ConfigDataT<SEHChaserData>.dataMap.Values, row => string.Join(",", Throws(row)) == string.Join(",", thrown));
		Assert.Contains("@0", string.Join(",", thrown));

		// two seconds on, the last throw has landed, the chaser goes and the view turns back to the runner
		Assert.True(RunSetup.RunUntil(() => chase.pEChaseType == SEHGameChaseManager.EChaseType.None, 5f));
		Assert.Equal("x4", RunSetup.Page<RCGamePanel>().transform.Find("Bottom/Pause/Hp/HpNum").GetComponent<UIText>().GetText());
		Engine.RunFrames(1);
		Assert.True(chaser == null);
		Assert.True(RunSetup.RunUntil(() => SEHCameraManage.Instance.pCamera.enabled, 5f));
		Assert.False(runner.IsPlayerDie());
		// the chase over, the level's repeating roads give way to its finish
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 30f));
		Assert.Empty(Engine.Exceptions);
	}

	// ---- the space section ----

	static List<float> RoadHeights()
	{
		List<float> list = new List<float>();
		foreach (RoadBase r in PoolsManager.Instance.GetPoolByName("RoadPool").GetComponentsInChildren<RoadBase>()) list.Add(r.transform.position.y);
		return list;
	}

	// Level 15: the space door (SpaceAirIsland) takes the runner up into the space section: the state
	// turns to Space, the space level's roads (LevelID 19101) are laid at the space height and the
	// runner and the camera go up onto them; its first road counts in the save's space progress. The
	// exit there brings the runner down where it left the ground, the space roads go, and the level's
	// own roads lead on to the finish.
	[Fact]
	public void SpaceSection_TheDoorTakesTheRunnerUpAndTheExitBackToTheLevel()
	{
		RunSetup.StartLevel(5);
		UserCtl runner = RunSetup.Player;
		SceneSectionManager ssm = SceneSectionManager.Instance;
		float h = TheGlobalVariable.SpaceHeight;
		float left = 0;
		Assert.True(RunSetup.RunUntil(() =>
		{
			if (runner.transform.position.y < 1) left = runner.transform.position.z;
			return ssm.pSectionState == SectionState.Space;
		}, 15f));
		Engine.RunFrames(1);
		Assert.Equal(h, runner.transform.position.y, 0);
		Assert.InRange(runner.transform.position.z, -1f, 2f);
		Assert.Contains(h, RoadHeights());
		Assert.True(SEHCameraManage.Instance.transform.position.y > h);
		Assert.Equal(1, RunSetup.ReadSave().pSpaceSection);

		// on through the space road to its exit, and back down
		Assert.True(RunSetup.RunUntil(() => ssm.pSectionState == SectionState.Common, 5f));
		Engine.RunFrames(1);
		Assert.True(runner.transform.position.y < 1);
		Assert.InRange(runner.transform.position.z, left - 15, left + 15);
		Assert.DoesNotContain(h, RoadHeights());
		Assert.True(SEHCameraManage.Instance.transform.position.y < 10);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 20f));
		Assert.Empty(Engine.Exceptions);
	}

	// Level 15 after the space section: a bonus gate lets the runner through while the random prop set
	// is not full; the random prop fills it (one of type 0); the next gate lays the bonus section
	// (LevelID 19201), takes the runner up onto it with the bonus sky and empties the set; the far wall
	// brings the runner down 15 ahead of where it left, and the bonus roads and sky go.
	[Fact]
	public void BonusSection_TheGateOpensOnlyOnAFullRandomPropSet()
	{
		RunSetup.StartLevel(5);
		UserCtl runner = RunSetup.Player;
		SceneSectionManager ssm = SceneSectionManager.Instance;
		float h = TheGlobalVariable.SpaceHeight;
		Assert.True(RunSetup.RunUntil(() => ssm.pSectionState == SectionState.Space, 15f));
		Assert.True(RunSetup.RunUntil(() => ssm.pSectionState == SectionState.Common, 5f));
		float firstGate = 0;
		foreach (ActionRole_BaseCollider g in PoolsManager.Instance.GetPoolByName("PropPool").GetComponentsInChildren<ActionRole_BaseCollider>())
		{
			firstGate = firstGate == 0 ? g.transform.position.z : Mathf.Min(firstGate, g.transform.position.z);
		}
		Assert.True(firstGate > runner.transform.position.z);
		Assert.True(RunSetup.RunUntil(() => ssm.RandomPropFlag || ssm.pSectionState != SectionState.Common, 10f));
		Assert.Equal(SectionState.Common, ssm.pSectionState);
		Assert.True(runner.transform.position.z > firstGate);

		float left = 0;
		Assert.True(RunSetup.RunUntil(() =>
		{
			if (runner.transform.position.y < 1) left = runner.transform.position.z;
			return ssm.pSectionState == SectionState.Award;
		}, 5f));
		Engine.RunFrames(1);
		Assert.False(ssm.RandomPropFlag);
		Assert.Equal(h, runner.transform.position.y, 0);
		Assert.Contains(h, RoadHeights());
		Assert.NotNull(SkyBoxSubLogic.Instance);

		Assert.True(RunSetup.RunUntil(() => ssm.pSectionState == SectionState.Common, 5f));
		Engine.RunFrames(1);
		Assert.True(runner.transform.position.y < 1);
		Assert.InRange(runner.transform.position.z, left + 15, left + 17);
		Assert.DoesNotContain(h, RoadHeights());
		Assert.Null(SkyBoxSubLogic.Instance);
		Assert.True(RunSetup.RunUntil(() => RunSetup.Shown<RCVictoryPanel>(), 20f));
		Assert.Empty(Engine.Exceptions);
	}
}
