using System;
using System.IO;
using System.Runtime.CompilerServices;

// The tests share the engine's and the game's static state, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs once before any test touches the game: Application.dataPath points at a fresh
/// &lt;tmp&gt;/Assets, so LocalDataBase saves go to &lt;tmp&gt;/SaveRes (its save path is fixed at first use).
/// Its Resources is the repo's Assets/Resources (a link), so the views and tables load from there.
/// </summary>
static class TestSetup
{
    public static string pDataFolder;

    [ModuleInitializer]
    internal static void Init()
    {
        pDataFolder = Path.Combine(Path.GetTempPath(), "GameTests_" + Guid.NewGuid().ToString("N"));
        string assets = Path.Combine(pDataFolder, "Assets");
        Directory.CreateDirectory(assets);
        Directory.CreateSymbolicLink(Path.Combine(assets, "Resources"), Path.Combine(RepoRoot(), "Assets", "Resources"));
        UnityEngine.Application.dataPath = assets;
    }

    static string RepoRoot()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (File.Exists(Path.Combine(dir.FullName, "Game.sln"))) return dir.FullName;
        }
        throw new InvalidOperationException("Game.sln not found above " + AppContext.BaseDirectory);
    }
}
