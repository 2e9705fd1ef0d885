using UnityEngine;
using Xunit;

// Job "start the game": from the bootstrap object, a first start shows the start screen and its
// start button leads to the main screen; a returning player (saved pIsFirstGame false) goes
// straight to the main screen.
public class StartTests
{
	[Fact]
	public void FirstStartShowsStartScreenThenMainScreen_ReturningPlayerGoesStraightToMain()
	{
		// a new player: no save yet
		RunSetup.DeleteSaves();

		// first start
		RunSetup.StartFromSave();
		GameState gs = GameStateManager.Instance.pCurrentGS;
		RCStartPanel startPanel = gs.GetUIPage<RCStartPanel>();
		RCMainPanel mainPanel = gs.GetUIPage<RCMainPanel>();
		Assert.NotNull(startPanel);
		Assert.NotNull(mainPanel);
		Assert.True(startPanel.pIsShow);
		Assert.False(mainPanel.pIsShow);

		Engine.Click(startPanel.transform.Find("BtnStart").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.False(startPanel.pIsShow);
		Assert.True(mainPanel.pIsShow);

		// the start screen has cleared the first-game flag in the save; start again from it
		RunSetup.StartFromSave();
		Assert.False(RCPlayerData.Instance.pIsFirstGame);
		gs = GameStateManager.Instance.pCurrentGS;
		Assert.False(gs.GetUIPage<RCStartPanel>().pIsShow);
		Assert.True(gs.GetUIPage<RCMainPanel>().pIsShow);
	}

	// Job "wait for the loading": back from a run (pause, quit) the main state loads again behind
	// the loading screen, which shows the share of its steps done and closes when they are.
	[Fact]
	public void LoadingScreenShowsTheStepsDone_ThenCloses()
	{
		RunSetup.StartLevel(1);
		RunSetup.Click<RCGamePanel>("Bottom/Pause/BtnPause");
		RunSetup.Click<RCPausePanel>("BtnBG/BtnQuit");
		Engine.RunFrames(30);
		Assert.True(RunSetup.Shown<CJLoadingPanel>());
		string done = RunSetup.Page<CJLoadingPanel>().transform.Find("BottomProgress/TextNum").GetComponent<UnityEngine.UI.Text>().text;
		Assert.InRange(int.Parse(done.TrimEnd('%')), 1, 99);
		Engine.RunSeconds(3f);
		Assert.False(RunSetup.Shown<CJLoadingPanel>());
		Assert.True(RunSetup.Shown<RCMainPanel>());
		Assert.Empty(Engine.Exceptions);
	}
}
