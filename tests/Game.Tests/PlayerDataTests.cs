using System.IO;
using UnityEngine;
using Xunit;
using static RunSetup;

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

    // A quit saves what the player did since the last save: the day-1 sign-in and its coins.
    [Fact]
    public void TheSignInAndItsCoinsAreKeptAfterAQuit()
    {
        RunSetup.Boot(null);
        Click("RCMainPanel/Common/FunBtns/LeftTopBtns/Common/BtnSign");
        Click("RCSignPanel/Content/PropList/prop/Viewport/Props/Item1/Prop1/liqu");
        int coins = RCPlayerData.Instance.GetPropNum(20004);
        Assert.True(coins >= 500);

        Engine.Quit();
        RunSetup.StartFromSave();
        Assert.Equal(coins, RCPlayerData.Instance.GetPropNum(20004));
        Click("RCMainPanel/Common/FunBtns/LeftTopBtns/Common/BtnSign");
        Assert.False(Node("RCSignPanel/Content/PropList/prop/Viewport/Props/Item1/Prop1/liqu").gameObject.activeInHierarchy);
    }

    // An egg put to hatch goes on counting down across a quit; once its countdown has ended, it
    // opens for free after the next start.
    [Fact]
    public void AnEggCountdownGoesOnAcrossAQuitAndAnEndedOneOpens()
    {
        RunSetup.Boot(pd => pd.SaveEgg(1));
        Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnEgg");
        // no countdown runs before the egg is put to hatch (the guide's egg was opened at once)
        Assert.Equal("15:00", Text("RCEggPanel/Mask/EggBg/OpenTime/Text"));
        Click("RCEggPanel/Mask/EggBg/Incubation");
        Engine.Quit();
        RunSetup.StartFromSave();
        Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnEgg");
        Assert.StartsWith("14:5", Text("RCEggPanel/Mask/EggBg/OpenTime/Text"));

        Engine.FrameTime = 5f;
        Engine.RunSeconds(900f);
        Engine.FrameTime = 1f / 30f;
        Engine.Quit();
        RunSetup.StartFromSave();
        Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnEgg");
        Click("RCEggPanel/Mask/EggBg/OpenBtn");
        Assert.True(RunSetup.Shown<RCGetBoxPanel>());
    }
}
