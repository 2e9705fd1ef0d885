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
}
