using System;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Runs once before any test touches the game: Application.dataPath points at a fresh
/// &lt;tmp&gt;/Assets, so LocalDataBase saves go to &lt;tmp&gt;/SaveRes (its save path is fixed at first use).
/// </summary>
static class TestSetup
{
    public static string pDataFolder;

    [ModuleInitializer]
    internal static void Init()
    {
        pDataFolder = Path.Combine(Path.GetTempPath(), "GameTests_" + Guid.NewGuid().ToString("N"));
        UnityEngine.Application.dataPath = Path.Combine(pDataFolder, "Assets");
    }
}
