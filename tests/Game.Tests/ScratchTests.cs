using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchTests
{
	readonly ITestOutputHelper mOut;
	public ScratchTests(ITestOutputHelper o) { mOut = o; }
	[Fact]
	public void Scratch()
	{
		RunSetup.StartLevel(5);
		UserCtl player = RunSetup.Player;
		var f = typeof(SEHRunner).GetField("mESEHAction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		for (int i = 0; i < 40; i++)
		{
			Engine.RunSeconds(0.5f);
			GameObject co = GameObject.Find("Chaser1(Clone)");
			mOut.WriteLine(i + " " + (player == null ? "none" : player.transform.position + " " + f.GetValue(player) + " sec " + SceneSectionManager.Instance.pSectionState + " hp " + SEHGameData.Instance.RoleHp) + " chaser " + (co == null ? "-" : co.transform.position.ToString()) + " vic " + RunSetup.Shown<RCVictoryPanel>() + " reb " + RunSetup.Shown<RCRebornPanel>());
		}
		foreach (System.Exception e in Engine.Exceptions) mOut.WriteLine(e.ToString());
	}
}
