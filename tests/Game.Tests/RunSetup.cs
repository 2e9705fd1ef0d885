using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A fresh start of the game for the run tests: no objects, no singletons, a new save, the
/// first-game guide played through the game's own buttons (as the README's guide command), then,
/// for a case, the save changed and the game started again from it.
/// </summary>
static class RunSetup
{
	public static void Boot(Action<RCPlayerData> save)
	{
		DeleteSaves();
		StartFromSave();
		PlayGuide();
		if (save == null) return;
		RCPlayerData pd = RCPlayerData.Instance;
		save(pd);
		pd.Save();
		StartFromSave();
	}

	/// <summary>
	/// A new player's first-game guide, as the README's guide command plays it: level 10's run with
	/// its swipe steps and the egg, the egg hatched; ends on the main screen with the pet.
	/// </summary>
	public static void PlayGuide()
	{
		Press("RCStartPanel/BtnStart");
		Press("RCGuidePanel/Section/Main/mBtnStar");
		RunUntil(() => Guide("Left"), 20f);
		Engine.Swipe(Vector2.left);
		RunUntil(() => Guide("Right"), 5f);
		Engine.Swipe(Vector2.right);
		RunUntil(() => Guide("victorypanel"), 60f);
		Press("RCGuidePanel/Section/victorypanel/mBtnVicBack");
		RunUntil(() => Guide("Egg"), 5f);
		Press("RCGuidePanel/Section/Egg/mBtnEgg");
		Press("RCGuidePanel/Section/EggIncubation/mBtnEggIncubation");
		Press("RCGuidePanel/Section/EggIncubation/OpenBtn");
		Press("RCGuidePanel/Section/GetBox/GetBoxBtn");
		Press("RCPetShowPanel/Top/CloseBtn");
		Press("RCPetPanel/Mask/Top/closeBtn");
		Engine.RunSeconds(1f);
	}

	static bool Guide(string section)
	{
		Transform node = UIManager.Instance.pCanvase.transform.Find("RCGuidePanel/Section/" + section);
		return node != null && node.gameObject.activeInHierarchy;
	}

	// A click on a UI node by its path from the canvas, as the host's click command.
	static void Press(string path)
	{
		Engine.Click(UIManager.Instance.pCanvase.transform.Find(path).gameObject);
		Engine.RunSeconds(0.5f);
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
