using System;
using System.IO;
using System.Reflection;
using UGUI;
using UnityEngine;
using Xunit;

// Group "Map": the map screen (RCMapPanel), the level screen (RCLevelPanel with its items and the
// star box UIBoxInfo), the unlock prompt, the first-game guide and the main-scene hand-off, each
// reached through the game's own buttons.
public class MapTests
{
	// Job "upgrade a map": the main screen's map button opens the map screen; the upgrade button
	// spends the map's cost and moves its progress on; the arrows walk the maps; close goes back.
	[Fact]
	public void MapButtonOpensMap_UpgradeSpendsCoinsAndAdvances_CloseReturnsToMain()
	{
		BootReturning(delegate (RCPlayerData p) { p.AddAll(20004, 5000 - p.GetPropNum(20004)); });
		RCPlayerData pd = RCPlayerData.Instance;
		RCMainPanel main = Page<RCMainPanel>();
		Assert.True(main.pIsShow);

		Click(main, "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.True(map.pIsShow);
		Assert.False(main.pIsShow);
		Assert.Equal("1000", Text(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost/PropNum"));
		Assert.Equal("0/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Step0"));
		Assert.False(Active(map, "Mask/Content/Maplist/Map1/Step1"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(4000, pd.GetPropNum(20004));
		Assert.Equal("1/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Step1"));

		Click(map, "Mask/Content/Map/Right/Image");
		Assert.Equal(2, pd.MapId);
		Assert.True(Active(map, "Mask/Content/Maplist/Map2"));
		Assert.False(Active(map, "Mask/Content/Maplist/Map1"));
		Assert.True(Active(map, "Mask/Tip"));

		Click(map, "Mask/Content/Top/CloseBtn");
		Assert.False(map.pIsShow);
		Assert.True(main.pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	// The last step finishes the map: the next map and its role unlock, the unlock prompt shows
	// and its button moves on to the new map.
	[Fact]
	public void LastUpgradeFinishesMap_UnlocksNextMapAndRole()
	{
		BootReturning(delegate (RCPlayerData p)
		{
			p.pMapschedule[0] = 5;
			p.AddAll(20004, 1000 - p.GetPropNum(20004));
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Click(Page<RCMainPanel>(), "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.False(pd.isUnlockMap(2));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(6, pd.pMapschedule[0]);
		Assert.Equal(0, pd.GetPropNum(20004));
		Assert.True(pd.isUnlockMap(2));
		Assert.Equal("6/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.True(Active(map, "Mask/Content/Collect/Finshed"));
		Assert.False(Active(map, "Mask/Content/Map/UpGrand"));
		Assert.True(Active(map, "Mask/Content/Maplist/Map1/Max/Effect"));
		Engine.RunSeconds(0.5f);
		Assert.True(Active(map, "Mask/Content/UnLockMap"));

		Assert.False(pd.GetRoleUnlock(2101));
		Click(map, "Mask/Content/UnLockMap/mBtnChangeMap");
		Assert.Equal(2, pd.MapId);
		Assert.True(pd.GetRoleUnlock(2101));
		Assert.False(Active(map, "Mask/Content/UnLockMap"));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand"));
		Assert.Equal("2000", Text(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost/PropNum"));
		Assert.Empty(Engine.Exceptions);
	}

	// The upgrade spends a held map item (20038) before coins; without either nothing moves.
	[Fact]
	public void UpgradeSpendsMapItemFirst_ShortOfCoinsDoesNothing()
	{
		BootReturning(delegate (RCPlayerData p)
		{
			p.AddAll(20038, 1);
			p.AddAll(20004, 999 - p.GetPropNum(20004));
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Click(Page<RCMainPanel>(), "Common/FunBtns/UpBtns/Common/MapBtn");
		RCMapPanel map = Page<RCMapPanel>();
		Assert.Equal("1", Text(map, "Mask/Content/Map/UpGrand/Tip/Text"));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand/UpGrandbg/UpGrandImg"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(0, pd.GetPropNum(20038));
		Assert.Equal(999, pd.GetPropNum(20004));
		Assert.True(Active(map, "Mask/Content/Map/UpGrand/UpGrandbg/Cost"));

		Click(map, "Mask/Content/Map/UpGrand/UpGrandbg");
		Assert.Equal(1, pd.pMapschedule[0]);
		Assert.Equal(999, pd.GetPropNum(20004));
		Assert.Equal("1/6", Text(map, "Mask/Content/Collect/Text"));
		Assert.Empty(Engine.Exceptions);
	}

	// ---- helpers ----

	// A returning player whose first-game guide is done; setup changes the save before the start.
	static void BootReturning(Action<RCPlayerData> setup)
	{
		string saves = Path.Combine(TestSetup.pDataFolder, "SaveRes");
		if (Directory.Exists(saves))
		{
			foreach (string file in Directory.GetFiles(saves)) File.Delete(file);
		}
		ResetPlayerData();
		RCPlayerData pd = RCPlayerData.Instance;
		pd.pIsFirstGame = false;
		pd.pIsFinishGuide = true;
		if (setup != null) setup(pd);
		pd.Save();
		Boot();
	}

	// A fresh process as far as the game can tell (as StartTests.Boot).
	static void Boot()
	{
		Engine.Reset();
		ResetPlayerData();
		new GameObject("GameInterface").AddComponent<GameInterface>();
		Engine.RunSeconds(1f);
	}

	static void ResetPlayerData()
	{
		typeof(RCPlayerData).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	static T Page<T>() where T : UIBoxBase
	{
		return GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>();
	}

	static void Click(UIBoxBase page, string path)
	{
		Transform node = page.transform.Find(path);
		Assert.True(node != null && node.gameObject.activeInHierarchy, "no visible node " + path);
		Engine.Click(node.gameObject);
		Engine.RunSeconds(0.5f);
	}

	static string Text(UIBoxBase page, string path)
	{
		return page.transform.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	static bool Active(UIBoxBase page, string path)
	{
		return page.transform.Find(path).gameObject.activeInHierarchy;
	}
}
