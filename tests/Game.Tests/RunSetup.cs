using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A fresh start of the game for the run tests: no objects, no singletons, a save written for the
/// case, then the bootstrap object and a second of frames (the main screen and the loaded track).
/// </summary>
static class RunSetup
{
	public static void Boot(Action<RCPlayerData> save)
	{
		Engine.Reset();
		ClearSingletons();
		string saves = Path.Combine(TestSetup.pDataFolder, "SaveRes");
		if (Directory.Exists(saves))
		{
			foreach (string file in Directory.GetFiles(saves)) File.Delete(file);
		}
		RCPlayerData pd = RCPlayerData.Instance;
		pd.pIsFirstGame = false;
		pd.pIsFinishGuide = true;
		if (save != null) save(pd);
		pd.Save();
		ClearSingletons();
		new GameObject("GameInterface").AddComponent<GameInterface>();
		Engine.RunSeconds(3f);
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
}
