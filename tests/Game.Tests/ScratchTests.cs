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
		RunSetup.StartLevel(2, pd => pd.AddAll((int)PropID.Diamond, 2));
		RunSetup.RunUntil(() => RunSetup.Shown<RCRebornPanel>(), 20f);
		UserCtl player = RunSetup.Player;
		float z = player.transform.position.z;
		RunSetup.Click<RCRebornPanel>("BuyBtn/BuyBtn/ImgBuy");
		Engine.RunSeconds(1f);
		player.transform.position = new Vector3(0f, 0.02f, z - 2f);
		for (int i = 0; i < 20; i++) { Engine.RunSeconds(0.2f); mOut.WriteLine(player.transform.position + " die " + player.IsPlayerDie() + " shown " + RunSetup.Shown<RCRebornPanel>() + " ts " + Time.timeScale); }
		foreach (Water w in new Water[0]) {}
		foreach (System.Exception e in Engine.Exceptions) mOut.WriteLine(e.ToString());
	}
	class Water {}
}
