using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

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
		Click("RCStartPanel/BtnStart");
		Click("RCGuidePanel/Section/Main/mBtnStar");
		RunUntil(() => Guide("Left"), 20f);
		Engine.Swipe(Vector2.left);
		RunUntil(() => Guide("Right"), 5f);
		Engine.Swipe(Vector2.right);
		RunUntil(() => Guide("victorypanel"), 60f);
		Click("RCGuidePanel/Section/victorypanel/mBtnVicBack");
		RunUntil(() => Guide("Egg"), 5f);
		Click("RCGuidePanel/Section/Egg/mBtnEgg");
		Click("RCGuidePanel/Section/EggIncubation/mBtnEggIncubation");
		Click("RCGuidePanel/Section/EggIncubation/OpenBtn");
		Click("RCGuidePanel/Section/GetBox/GetBoxBtn");
		Click("RCPetShowPanel/Top/CloseBtn");
		Click("RCPetPanel/Mask/Top/closeBtn");
		Engine.RunSeconds(1f);
	}

	static bool Guide(string section)
	{
		return Visible("RCGuidePanel/Section/" + section);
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

	/// <summary>A UI node by its path from the canvas, as the host's click command names it.</summary>
	public static Transform Node(string path)
	{
		return UIManager.Instance.pCanvase.transform.Find(path);
	}

	public static bool Visible(string path)
	{
		Transform node = Node(path);
		return node != null && node.gameObject.activeInHierarchy;
	}

	public static string Text(string path)
	{
		return Node(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	public static string Sprite(string path)
	{
		return Node(path).GetComponent<UnityEngine.UI.Image>().sprite.name;
	}

	/// <summary>A click on a visible node, then half a second of the game.</summary>
	public static void Click(string path)
	{
		Assert.True(Visible(path), "not visible: " + path);
		Engine.Click(Node(path).gameObject);
		Engine.RunSeconds(0.5f);
	}

	/// <summary>The billing stand-in answers paid for what the action orders, and unpaid again after.</summary>
	public static void Paid(Action action)
	{
		PhoneSdk.Billing.AnswerPaid = true;
		try { action(); }
		finally { PhoneSdk.Billing.AnswerPaid = false; }
	}
}
