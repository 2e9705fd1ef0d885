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
		RunSetup.StartLevel(3);
		UserCtl player = RunSetup.Player;
		var f = typeof(SEHRunner).GetField("mESEHAction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		string last = "";
		for (int i = 0; i < 1800; i++)
		{
			Engine.RunFrames(1);
			if (RunSetup.Shown<RCGuidePanel>()) { mOut.WriteLine("guide " + i); RunSetup.Click<RCGuidePanel>("Section/FinalKill/BtnFinalKill"); }
			GameObject bo = GameObject.Find("Boss1(Clone)"); SEHBossLogic2 boss = bo == null ? null : bo.GetComponent<SEHBossLogic2>();
			string s = f.GetValue(player) + " " + (boss == null ? "-" : boss.pBossStatus.ToString());
			if (s != last) { mOut.WriteLine(i + " " + s + " z " + player.transform.position.z); last = s; }
		}
		foreach (System.Exception e in Engine.Exceptions) mOut.WriteLine(e.ToString());
	}
}
