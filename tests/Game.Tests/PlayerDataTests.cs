using System.IO;
using Xunit;

public class PlayerDataTests
{
    [Fact]
    public void SavedPlayerDataIsWhatTheNextStartLoads()
    {
        RCPlayerData pd = RCPlayerData.Instance;
        pd.pIsFirstGame = false;
        pd.AddAll(20004, 500);
        pd.SetRoleUnLock(2101);
        pd.SetLevelUnLock(2, 3, 0);
        pd.Save();

        // The save is encrypted: no field name is readable in the file.
        string file = Path.Combine(TestSetup.pDataFolder, "SaveRes", "RCPlayerData.json");
        Assert.DoesNotContain("pIsFirstGame", File.ReadAllText(file));

        // Next start: a new player object reads the same file.
        RCPlayerData next = new RCPlayerData();
        Assert.True(next.pIsFirstGame);
        next.Load();
        int stars;
        int trial;
        Assert.False(next.pIsFirstGame);
        Assert.Equal(pd.GetPropNum(20004), next.GetPropNum(20004));
        Assert.True(next.GetRoleUnlock(2101));
        Assert.True(next.GetLevelUnLock(2, out stars, out trial));
        Assert.Equal(3, stars);
    }
}
