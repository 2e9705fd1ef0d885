using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A fresh start of the game for the run tests: no objects, no singletons, a save written for the
/// case, then the bootstrap object and the frames that load the main screen and the track.
/// </summary>
static class RunSetup
{
	public static void Boot(Action<RCPlayerData> save)
	{
		Engine.Reset();
		ClearSingletons();
		DeleteSaves();
		RCPlayerData pd = RCPlayerData.Instance;
		pd.pIsFirstGame = false;
		pd.pIsFinishGuide = true;
		if (save != null) save(pd);
		pd.Save();
		StartFromSave();
	}

	/// <summary>
	/// The program started again from the save: no objects, no singletons, then the bootstrap
	/// object and the frames that load the main screen and the track.
	/// </summary>
	public static void StartFromSave()
	{
		Engine.Reset();
		ClearSingletons();
		new GameObject("GameInterface").AddComponent<GameInterface>();
		Engine.RunSeconds(3f);
	}

	/// <summary>The player data read again from the save, as at the next start.</summary>
	public static RCPlayerData ReadSave()
	{
		typeof(RCPlayerData).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		return RCPlayerData.Instance;
	}

	/// <summary>A new player: no save.</summary>
	public static void DeleteSaves()
	{
		string saves = Path.Combine(TestSetup.pDataFolder, "SaveRes");
		if (Directory.Exists(saves))
		{
			foreach (string file in Directory.GetFiles(saves)) File.Delete(file);
		}
	}

	/// <summary>
	/// Boots with map mapId open and selected, and presses the main screen's level button: the
	/// level 10 + mapId starts (see LevelID.xml); returns once the runner runs on its own.
	/// </summary>
	public static void StartLevel(int mapId, Action<RCPlayerData> save = null)
	{
		Boot(pd =>
		{
			pd.MapId = mapId;
			pd.setUnLockMap(mapId);
			if (save != null) save(pd);
		});
		RCMainPanel main = State.GetUIPage<RCMainPanel>();
		Engine.Click(main.transform.Find("Common/FunBtns/RightTopBtns/Common/BtnStar").gameObject);
		RunUntil(() => Player != null && !Player.LockStatue(), 10f);
	}

	/// <summary>Runs frames until the condition holds (true) or the seconds are over (false).</summary>
	public static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if (done()) return true;
			Engine.RunFrames(1);
		}
		return done();
	}

	/// <summary>Runs until the runner has passed z (world).</summary>
	public static void RunTo(float z)
	{
		RunUntil(() => Player.transform.position.z >= z, 30f);
	}

	// The game's singletons live in static fields (mInstance, SingletonNoMono<T>); a new process
	// would start without them.
	static void ClearSingletons()
	{
		foreach (Type t in typeof(GameInterface).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			Type b = t.BaseType;
			if (b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(SingletonNoMono<>)) Clear(b, null);
			Clear(t, t);
		}
	}

	static void Clear(Type t, Type only)
	{
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral || f.IsInitOnly) continue;
			if (only != null && f.FieldType != only) continue;
			f.SetValue(null, null);
		}
	}

	public static UserCtl Player { get { return SEHCharacterManager.Instance.pPlayer; } }

	public static GameState State { get { return GameStateManager.Instance.pCurrentGS; } }

	public static T Page<T>() where T : UIBoxBase { return State.GetUIPage<T>(); }

	public static bool Shown<T>() where T : UIBoxBase { T p = Page<T>(); return p != null && p.pIsShow; }

	public static void Click<T>(string path) where T : UIBoxBase
	{
		Engine.Click(Page<T>().transform.Find(path).gameObject);
		Engine.RunFrames(1);
	}
}
