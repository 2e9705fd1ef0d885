using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs of the special parts of the run, through the program as it joins the pieces: the plane-shooter
// section, the boss fight, the chaser and the space section; then the rules that they rest on.
public class SpecialTests
{
	// ---- the plane-shooter section ----

	// The plane section runs on the section logic in mode 2 ("2是飞机"): a level is laid, then
	// PlaneSectionManager feeds it the player plane's position every frame.
	static PlanePlayer StartPlaneSection()
	{
		RunSetup.Boot(null);
		Assert.Empty(Engine.Exceptions);
		SceneSectionManager.Instance.UseMode = 2;
		SceneSectionManager.Instance.StartGamePre(1);
		GameObject scene = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Plane/PlaneScene")) as GameObject;
		PlaneSectionManager psm = scene.GetComponent<PlaneSectionManager>();
		PlanePlayer plane = scene.transform.Find("Player").GetComponent<PlanePlayer>();
		psm.Init();
		PlanePlayer.Instance = plane;
		plane.Init();
		psm.SetActionStart(true);
		return plane;
	}

	static Transform AddEnemy(Vector3 pos)
	{
		return PlaneSectionManager.Instance.AddProp("EnemyPlane", "Prefabs/GameScene/Prop/EnemyPlane", pos);
	}

	static List<AniBullet> Bullets(bool enemy)
	{
		List<AniBullet> list = new List<AniBullet>();
		foreach (AniBullet b in PoolsManager.Instance.GetPoolByName("Pool1").GetComponentsInChildren<AniBullet>())
		{
			if ((b.GetComponent<ItemBase>().type == PropType.OtherASide) == enemy) list.Add(b);
		}
		return list;
	}

	[Fact]
	public void PlaneSection_PlaneFliesWhereSentShootsForwardAndDownsAnEnemyPlane()
	{
		PlanePlayer plane = StartPlaneSection();
		Assert.Equal(new Vector3(0, 12, 0), plane.transform.position);
		Transform enemy = AddEnemy(new Vector3(0, 12, 20));

		// sent to the right lane, it flies there and drifts on forward
		plane.SetTargetPos(new Vector3(3, 12, 1));
		Engine.RunSeconds(1.5f);
		Vector3 pos = plane.transform.position;
		Assert.InRange(pos.x, 2f, 3f);
		Assert.True(pos.z > 0.5f);
		plane.SetTargetPos(new Vector3(0, 12, pos.z));
		Engine.RunSeconds(1.5f);

		// a volley: one bullet from each shot point, flying forward
		List<AniBullet> shots = Bullets(false);
		Assert.True(shots.Count >= 2);
		float z = shots[0].transform.position.z;
		Engine.RunFrames(5);
		Assert.True(shots[0].transform.position.z > z + 0.5f);
		Assert.Contains(shots, b => b.transform.position.x < plane.transform.position.x);
		Assert.Contains(shots, b => b.transform.position.x > plane.transform.position.x);

		// the enemy plane comes on and shoots back; it falls to the plane's third hit
		Assert.True(enemy.gameObject.activeSelf);
		Assert.True(enemy.position.z < 20);
		Engine.RunSeconds(6f);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.NotEmpty(Bullets(true));
		Assert.True(plane.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	static bool Despawned(string pool, Transform t)
	{
		return PoolsManager.Instance.GetPoolByName(pool).IsDespawn(t);
	}

	[Fact]
	public void PlaneSection_EnemyPlaneTakesThreeHitsAndLeavesTheSection()
	{
		StartPlaneSection();
		// off the plane's line of fire, so only the bullets put on it here hit it
		Transform enemy = AddEnemy(new Vector3(10, 12, 10));
		Engine.RunFrames(2);
		for (int hit = 1; hit <= 3; hit++)
		{
			PlaneSectionManager.Instance.AddBullet("40052", "Prefabs/GameScene/Prop/ERBox01", enemy.position);
			Engine.RunFrames(3);
			Assert.Equal(hit < 3, enemy.gameObject.activeSelf);
		}
		// the downed plane is taken out of the section and back to the pool
		Engine.RunFrames(2);
		Assert.True(Despawned("PropPool", enemy));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PlaneSection_WingmenFillTheSlotsFollowAndGoDownWithThePlane()
	{
		PlanePlayer plane = StartPlaneSection();
		List<Transform> wingmen = new List<Transform>();
		for (int pick = 1; pick <= 4; pick++)
		{
			PlaneSectionManager.Instance.AddProp("WingmanProp", "Prefabs/GameScene/Prop/WingmanProp", plane.transform.position);
			Engine.RunFrames(3);
			foreach (AniWingmanPlane w in PoolsManager.Instance.GetPoolByName("PropPool").GetComponentsInChildren<AniWingmanPlane>())
			{
				if (!wingmen.Contains(w.transform)) wingmen.Add(w.transform);
			}
			// the left and right slots get a wingman; the third slot is only marked; a fourth gets none
			Assert.Equal(Math.Min(pick, 2), wingmen.Count);
		}
		Engine.RunSeconds(3f);
		Vector3 p = plane.transform.position;
		Assert.True(Vector3.Distance(p + new Vector3(-3, 0, -1), wingmen[0].position) < 0.1f);
		Assert.True(Vector3.Distance(p + new Vector3(3, 0, -1), wingmen[1].position) < 0.1f);
		Assert.Contains(Bullets(false), b => Mathf.Abs(b.transform.position.x - wingmen[0].position.x) < 0.1f);

		// shot down by three enemy bullets, the left wingman frees its slot for the next pick-up
		for (int hit = 0; hit < 3; hit++)
		{
			PlaneSectionManager.Instance.AddBullet("40195", "Prefabs/GameScene/Prop/EEBox01", wingmen[0].position);
			Engine.RunFrames(3);
		}
		Assert.False(wingmen[0].gameObject.activeSelf);
		// away from the bullets that lie where the left wingman fell
		plane.SetTargetPos(plane.transform.position + new Vector3(5, 0, 0));
		Engine.RunSeconds(2f);
		PlaneSectionManager.Instance.AddProp("WingmanProp", "Prefabs/GameScene/Prop/WingmanProp", plane.transform.position);
		Engine.RunFrames(3);
		Transform again = null;
		foreach (AniWingmanPlane w in PoolsManager.Instance.GetPoolByName("PropPool").GetComponentsInChildren<AniWingmanPlane>())
		{
			if (w.transform != wingmen[1]) again = w.transform;
		}
		Assert.NotNull(again);
		Engine.RunFrames(2);
		Assert.Equal(plane.transform.position.x - 3, again.position.x, 2);

		// the plane takes nine enemy bullets and flies on; the tenth downs it, and its wingmen go with it
		for (int hit = 1; hit <= 10; hit++)
		{
			PlaneSectionManager.Instance.AddBullet("40195", "Prefabs/GameScene/Prop/EEBox01", plane.transform.position);
			Engine.RunFrames(2);
			Assert.Equal(hit < 10, plane.gameObject.activeSelf);
		}
		Assert.True(Despawned("PropPool", wingmen[1]));
		Assert.True(Despawned("PropPool", again));
		Assert.Empty(Engine.Exceptions);
	}
}
