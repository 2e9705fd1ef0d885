using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RunTests
{
	readonly ITestOutputHelper mOut;
	public RunTests(ITestOutputHelper o) { mOut = o; }

	[Fact]
	public void Scratch()
	{
		RunSetup.Boot(null);
		RCMainPanel main = RunSetup.State.GetUIPage<RCMainPanel>();
		mOut.WriteLine("main " + (main != null && main.pIsShow));
		Engine.Click(main.transform.Find("Common/FunBtns/RightTopBtns/Common/BtnStar").gameObject);
		for (int i = 0; i < 30; i++)
		{
			Engine.RunSeconds(1f);
			UserCtl p = RunSetup.Player;
			foreach (RoadPoint rp in PoolsManager.Instance.GetComponentsInChildren<RoadPoint>(false)) mOut.WriteLine("   rp " + rp.transform.position + " " + rp.GetComponent<BoxCollider>().enabled + " " + rp.gameObject.activeInHierarchy);
			mOut.WriteLine(i + ": " + (p == null ? "none" : p.transform.position + " " + p.GetType()) + " coins " + (SceneSectionManager.Instance == null ? -1 : SceneSectionManager.Instance.pPickCoin) + " ex " + Engine.Exceptions.Count);
		}
		foreach (System.Exception e in Engine.Exceptions) mOut.WriteLine(e.ToString());
	}
}
