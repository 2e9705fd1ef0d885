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
		RunSetup.StartLevel(2);
		for (int i = 0; i < 60; i++)
		{
			Engine.RunSeconds(0.25f);
			UserCtl p = RunSetup.Player;
			mOut.WriteLine(i + ": " + (p == null ? "none" : p.transform.position + " skill " + p.GetSkill() + " fire " + p.pSEHAtk.pIsFireModel + " die " + p.IsPlayerDie()) + " coins " + (SceneSectionManager.Instance == null ? -1 : SceneSectionManager.Instance.pPickCoin) + " ex " + Engine.Exceptions.Count);
		}
		foreach (System.Exception e in Engine.Exceptions) mOut.WriteLine(e.ToString());
	}
}
