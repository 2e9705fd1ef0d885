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
		// start area 4 and the middle lane 8, not the left lane's 8; the magnet's 7 and the next 8
		Assert.Equal(27, hud.pCoinCount);
		Assert.True(hud.pScoreCount > 0);
		Assert.Equal(2, pd.challengeNumList[0]);

		Engine.RunSeconds(5f);
		RCVictoryPanel results = RunSetup.Page<RCVictoryPanel>();
		Assert.Equal("27", results.transform.Find("Content/Board/Grid/Share/Coin/Text").GetComponent<UIText>().GetText());
		RunSetup.Click<RCVictoryPanel>("Top/BtnMain");
		Engine.RunSeconds(1f);
		Assert.Equal(bank + 27, pd.GetPropNum(20004));
		Assert.True(RunSetup.Shown<RCMainPanel>());
		Assert.Empty(Engine.Exceptions);
	}
}
