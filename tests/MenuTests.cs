/*
 * Runs the Menu scene end to end. Each test starts the menu, presses buttons with Run("click …")
 * on slash paths, and then checks the PlayerData statics, the shown texts, which panels are active
 * and which scene is loaded. The profile test calls Host.Reset followed by StartMenu to play a
 * relaunch, so anything that comes back must have gone through the saved data file. OpenGarage is
 * the shared way into the garage. The garage and upgrade paths clicked after it depend on both of
 * its clicks succeeding.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Presses the pack button, then the first level button in that pack's list, which opens the
    /// garage. The #1 suffix picks the first of the same-named LevelButton clones, as the
    /// level-list test's labels 1 and 26 for #1 and #26 bear out.
    /// </summary>
    static void OpenGarage(int pack)
    {
        Run("click Packs/Pack" + pack);
        Run("click LevelPack" + pack + "/Content/LevelButton(Clone)#1");
    }

    [Fact]
    public void ProfileIsMadeSavedRestoredAndCleared()
    {
        StartMenu();
        var cars = PlayerData.carInformation.carInfo;
        Assert.StartsWith("Welcome, driver!", Find<Text>("Helper(Clone)/Text").text);
        // A new profile starts with 3000 gold and the first truck bought and in use. It is written
        // to playerDatav0_1.dat at once, inside this test's own data folder.
        Assert.Equal(3000, PlayerData.Gold);
        Assert.True(cars[0].Bougth && cars[0].current);
        Assert.True(File.Exists(DataPath + "/playerDatav0_1.dat"));
        OpenGarage(1);
        // Gold goes from 3000 to 500 when the blue truck is bought for 2500, then to 200 after the
        // 300 engine step. The relaunch below expects 200 and engine level 1 on car 1.
        Run("click Garage/BlueTowTruck/Buy");
        Run("click Upgrade/engine");
        Run("click Upgrade/UpgradeButton");
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 4;
        Run("send PlayerData SetSteeringType 2");
        Assert.Empty(Host.Errors);

        Host.Reset();
        // Zeroed by hand so that the 2 asserted below can only come from the saved profile.
        PlayerData.steeringType = 0;
        StartMenu();
        cars = PlayerData.carInformation.carInfo;
        Assert.StartsWith("Welcome back!", Find<Text>("Helper(Clone)/Text").text);
        Assert.Equal(200, PlayerData.Gold);
        Assert.True(cars[1].Bougth && cars[1].current && !cars[0].current);
        Assert.Equal(1, cars[1].EngineUpgrade);
        Assert.Equal(4, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.Equal(2, PlayerData.steeringType);

        // Clear prints nothing and resets the profile in place: the same car objects still held in
        // cars now read as defaults. SaveData then writes that state, so the third launch greets a
        // new driver again.
        Assert.Equal("", Run("menu PlayerData Clear"));
        Assert.True(cars[0].Bougth && cars[0].current && !cars[1].Bougth && !cars[1].current);
        Assert.Equal(0, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.Equal(3000, PlayerData.Gold);
        PlayerData.instance.SaveData();

        Host.Reset();
        StartMenu();
        Assert.StartsWith("Welcome, driver!", Find<Text>("Helper(Clone)/Text").text);
        Assert.Equal(3000, PlayerData.Gold);
        Assert.True(PlayerData.carInformation.carInfo[0].current && !PlayerData.carInformation.carInfo[1].Bougth);
    }

    [Fact]
    public void LevelListUnlocksUpToHighestAndOpensGarage()
    {
        StartMenu();
        // With highest level 2, buttons 1 to 3 are open and buttons from 4 on are locked, one
        // level past the highest. Button #3 starts mission index 2, and a locked button refuses
        // the click.
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 2;
        Run("click Packs/Pack1");
        const string button = "LevelPack1/Content/LevelButton(Clone)#";
        Assert.Equal(26, Find<LevelPackMenu>("LevelPack1").levelButtons.Count);
        Assert.Equal("1", Find<Text>(button + "1/Text").text);
        Assert.Equal("26", Find<Text>(button + "26/Text").text);
        Assert.False(Find<Image>(button + "3/Mask/Lock").enabled);
        Assert.True(Find<Image>(button + "4/Mask/Lock").enabled);
        Assert.False(Find<Button>(button + "4").interactable);
        Assert.EndsWith("can't be pressed now", Run("click " + button + "4"));
        Run("click " + button + "3");
        Assert.Equal(2, PlayerData.missionLevel);
        Assert.Equal(1, PlayerData.missionPack);
        Assert.True(Find("Garage").activeSelf);
        Assert.False(Find("LevelPack1").activeSelf);
    }

    [Fact]
    public void DevBuildUnlocksAllAndFirstTutorialMissionLoadsGame()
    {
        // Set before the menu starts; it opens every button, including level 26 of pack 0. That
        // pack's first level goes straight into the Game scene.
        Debug.isDebugBuild = true;
        StartMenu();
        Run("click Packs/Pack0");
        Assert.True(Find<Button>("LevelPack0/Content/LevelButton(Clone)#26").interactable);
        Assert.False(Find<Image>("LevelPack0/Content/LevelButton(Clone)#26/Mask/Lock").enabled);
        Run("click LevelPack0/Content/LevelButton(Clone)#1");
        Assert.Equal("Game", Host.ActiveScene);
        Assert.Equal(0, PlayerData.missionPack);
        Assert.Equal(0, PlayerData.missionLevel);
    }

    [Fact]
    public void GarageShowsCardsRefusesShortGoldAndBuys()
    {
        StartMenu();
        var blue = PlayerData.carInformation.carInfo[1];
        blue.EngineUpgrade = blue.BrakeUpgrade = blue.SteerUpgrade = 1;
        OpenGarage(1);
        Assert.Equal("3000", Find<Text>("Garage/Money").text);
        Assert.StartsWith("Remember", Find<Text>("Helper(Clone)#2/Text").text);
        Assert.Equal("Blue Tow Truck", Find<Text>("Garage/BlueTowTruck/Name").text);
        Assert.Equal("2500", Find<Text>("Garage/BlueTowTruck/Cost").text);
        Assert.Equal("420", Find<Text>("Garage/BlueTowTruck/Engine/Count").text);
        Assert.Equal("145", Find<Text>("Garage/BlueTowTruck/Brakes/Count").text);
        Assert.Equal("130", Find<Text>("Garage/BlueTowTruck/Tires/Count").text);

        // The heavy wrecker costs more than the 3000 gold held, so nothing changes and the garage
        // stays open.
        Run("click Garage/HeavyWrecker/Buy");
        Assert.Equal(3000, PlayerData.Gold);
        Assert.False(PlayerData.carInformation.carInfo[2].Bougth);
        Assert.True(Find("Garage").activeSelf);

        // 3000 − 2500 leaves 500 gold, also written to PlayerPrefs under GoldCurrent. The blue
        // truck becomes current, the upgrade panel replaces the garage, and only the blue model
        // shows.
        Run("click Garage/BlueTowTruck/Buy");
        Assert.Equal(500, PlayerData.Gold);
        Assert.True(blue.Bougth && blue.current && !PlayerData.carInformation.carInfo[0].current);
        Assert.Equal(500, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.True(Find("Upgrade").activeSelf);
        Assert.False(Find("Garage").activeSelf);
        Assert.True(Find("GarageCars/BlueTowTruck").activeSelf);
        Assert.False(Find("GarageCars/RedPickup").activeSelf);
    }

    [Fact]
    public void UseOpensUpgradesAndEngineStepIsChargedThenStartLoadsGame()
    {
        StartMenu();
        OpenGarage(1);
        Run("click Garage/RedPickup/Use");
        Assert.True(Find("Upgrade").activeSelf);
        Assert.False(Find("Garage").activeSelf);
        Run("click Upgrade/engine");
        // The first engine step costs 300 and adds 20. After buying it, gold is 2700, the next
        // step costs 350 and the stat reads 300 + 20 = 320.
        Assert.Equal("300", Find<Text>("Upgrade/Price").text);
        Assert.Equal("ENGINE 300", Find<Text>("Upgrade/Info").text);
        Assert.Equal("+ 20", Find<Text>("Upgrade/Gain").text);
        Run("click Upgrade/UpgradeButton");
        Assert.Equal(2700, PlayerData.Gold);
        Assert.Equal(1, PlayerData.carInformation.carInfo[0].EngineUpgrade);
        Assert.Equal("350", Find<Text>("Upgrade/Price").text);
        Assert.Equal("320", Find<Text>("Upgrade/engine/Stat").text);
        Run("click Upgrade/Start");
        Assert.Equal("Game", Host.ActiveScene);
    }

    [Fact]
    public void UpgradeRefusesShortGoldStopsAtMaxAndDlcPackLoadsThroughDlcManager()
    {
        StartMenu();
        OpenGarage(2);
        Run("click Garage/RedPickup/Use");
        Run("click Upgrade/engine");
        var red = PlayerData.carInformation.carInfo[0];
        // With 3000 gold, steps cost 300, 350, 400, 450, 500 and 550, which is 2550 in all and
        // leaves 450. The 600 step is then refused twice, so the level stops at 6.
        for (int i = 0; i < 8; i++)
        {
            Run("click Upgrade/UpgradeButton");
        }
        Assert.Equal(6, red.EngineUpgrade);
        Assert.Equal(450, PlayerData.Gold);
        Assert.Equal("600", Find<Text>("Upgrade/Price").text);
        PlayerData.Gold = 100000;
        // With 100000 gold, levels 7 to 15 cost 600 up to 1000 in steps of 50, which is 7200 in
        // all. Level 15 is the top: the last three clicks charge nothing and the button is hidden.
        for (int i = 0; i < 12; i++)
        {
            Run("click Upgrade/UpgradeButton");
        }
        Assert.Equal(15, red.EngineUpgrade);
        Assert.Equal(100000 - 7200, PlayerData.Gold);
        Assert.Equal("MAX", Find<Text>("Upgrade/engine/Stat").text);
        Assert.False(Find("Upgrade/UpgradeButton").activeSelf);

        // For pack 2, Start first shows the loading screen and a DLCManager. The Game scene only
        // becomes active after one more Host.Frame.
        Find<Button>("Upgrade/Start").onClick.Invoke();
        Assert.True(Find("Loading/Back").activeSelf);
        Assert.NotNull(Find("DLCManager").GetComponent<DLCSystem.DLCManager>());
        Host.Frame();
        Assert.Equal("Game", Host.ActiveScene);
    }
}
