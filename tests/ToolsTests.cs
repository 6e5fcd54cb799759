/*
 * Drives whole missions, the menu, and standalone utility classes through the GameTest host and
 * checks what they produce. Each test starts a scene with StartMission or StartMenu and then
 * issues text commands through Run, such as click, enter, stay, move, slide, wait, send, key, type
 * and menu. It reads results back through Find, Log, Time.timeScale and the singleton instances.
 * Several tests depend on step order: a window must be shown before its Close is clicked, and a
 * wait must pass before a timed effect is checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : GameTest
{
    /// <summary>
    /// Compares vectors by distance rather than exact equality, with a 0.01 tolerance, because
    /// physics and transform results carry float error; the message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void FirstMissionTutorialStepsShowOnceAndStopTime()
    {
        // Mission 0 is the one that runs the tutorial; the second test starts mission 1 and
        // expects Window10 to stay hidden on the same trigger.
        StartMission(0, 0);
        Run("click MissionText/Close");
        Run("enter TutorTrigger " + Truck);
        Assert.True(Find("TutorialV2/Window10").activeSelf);
        Run("wait 0.1");
        // Each tutorial window shown here is expected to freeze the game with timeScale 0 until it
        // is clicked, which restores 1.
        Assert.Equal(0, Time.timeScale);
        Run("click TutorialV2/Window10");
        Assert.False(Find("TutorialV2/Window10").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("move " + Truck + " 2 0 31");
        Run("stay TutorParking " + Truck);
        // The truck is moved to (2, 0, 31), and staying in the parking trigger is expected to snap
        // it to the fixed spot (0, 0, 34).
        Near(new Vector3(0, 0, 34), Find(Truck).transform.position);
        Assert.True(Find("TutorialV2/Window9").activeSelf);
        Run("wait 0.1");
        Run("click TutorialV2/Window9");
        Run("slide GUI/Tow/CraneRotate 1");
        Run("wait 4");
        Assert.True(Find("TutorialV2/Window13").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("click TutorialV2/Window13");
        Run("wait 0.1");
        Assert.False(Find("TutorialV2/Window13").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Window12 must not appear before the crane slide is set to 0, so this checks the step
        // order rather than a timer alone.
        Assert.False(Find("TutorialV2/Window12").activeSelf);
        Run("slide GUI/Tow/CraneSlide 0");
        Run("wait 2");
        Assert.True(Find("TutorialV2/Window12").activeSelf);
        Run("click TutorialV2/Window12");
        Run("slide GUI/Tow/HookMove 1");
        Run("wait 4");
        Assert.True(Find("TutorialV2/Window14").activeSelf);
        Run("click TutorialV2/Window14");
        Assert.True(PlayerData.isTutorialCompleted);
        // Resetting the host and clearing the flag by hand proves StartMenu reloads completion
        // from saved data instead of keeping it in memory.
        Host.Reset();
        PlayerData.isTutorialCompleted = false;
        StartMenu();
        Assert.True(PlayerData.isTutorialCompleted);
    }

    [Fact]
    public void TutorialWindowsCloseAfterHalfASecondAndSlidesClickThrough()
    {
        StartMission(1, 0);
        Run("click MissionText/Close");
        Run("enter TutorTrigger " + Truck);
        Assert.False(Find("TutorialV2/Window10").activeSelf);
        for (int n = 1; n <= 5; n++)
        {
            Run("send Tutorial ShowTutorialWindow " + n);
            Assert.Equal("Tutorial step " + n, Find<Text>("Tutorial/MainText/Text").text);
            // A click on Close within the first half second is expected to be ignored, so the
            // window is still open and time still stopped after the wait; only the second click
            // closes it.
            Run("click Tutorial/Window" + n + "/Close");
            Run("wait 0.5");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find("Tutorial/Window" + n).activeSelf);
            Run("click Tutorial/Window" + n + "/Close");
            Assert.False(Find("Tutorial/Window" + n).activeSelf);
            Assert.Equal(1, Time.timeScale);
            // Sending the same step again after it was closed must not reopen it, so each numbered
            // window shows at most once per run.
            Run("send Tutorial ShowTutorialWindow " + n);
            Assert.False(Find("Tutorial/Window" + n).activeSelf);
        }
        Assert.Equal(1, Time.timeScale);
        // The harvest slides are expected in this exact order, and each Next advances one slide;
        // after the third the panel is inactive.
        foreach (var slide in new[] { "Drive up to the tree.", "Knock it down.", "Load the logs." })
        {
            Assert.Equal(slide, Find<Text>("HarvestTutorial/Text").text);
            Run("click HarvestTutorial/Next");
        }
        Assert.False(Find("HarvestTutorial").activeSelf);
    }

    [Fact]
    public void PropsReactToTheTruck()
    {
        StartMission(1, 0);
        Run("move " + Truck + " 0 0 20");
        Run("enter Fence " + Truck);
        // (1, 0, -1).normalized * 5 is about (3.54, 0, -3.54), a push of speed 5 along that
        // diagonal.
        Near(new Vector3(1, 0, -1).normalized * 5, Find<Rigidbody>("Fence").velocity);
        Run("enter Snow " + Truck);
        Assert.True(GameManager.instance.inDirt);
        Run("exit Snow " + Truck);
        Assert.False(GameManager.instance.inDirt);
        Run("enter TargetMarker " + Truck);
        Assert.False(Find<MeshRenderer>("TargetMarker").enabled);
        Run("exit TargetMarker " + Truck);
        Assert.True(Find<MeshRenderer>("TargetMarker").enabled);
        Run("enter Water " + Truck);
        // After entering the water, the test waits just over two seconds before the lose panel is
        // expected.
        Run("wait 2.1");
        Assert.True(Find("LosePanel").activeSelf);
    }

    [Fact]
    public void TreeHitByTheBreakerFallsThenLosesItsPhysics()
    {
        StartMission(1, 0);
        for (int i = 0; i < 3; i++)
        {
            // These Log objects are plain GameObjects parented under Trees so the harvester step
            // has extra children to act on.
            new GameObject("Log").transform.SetParent(Find("Trees").transform);
        }
        Run("enter Harvester Trees/Tree");
        var tree = Find("Trees/Tree");
        // Trees held the tree plus the three new logs; after the hit it is expected to hold only
        // the tree, which has four children.
        Assert.Equal(1, Find("Trees").transform.childCount);
        Assert.Equal(4, tree.transform.childCount);
        Assert.NotNull(tree.GetComponent<Rigidbody>());
        Assert.True(tree.GetComponent<Collider>().enabled);
        Assert.Equal(tree.transform, Find("Trees/Tree/Branch").transform.parent);
        Assert.False(Find("WinchPanel").activeSelf);
        // Rigidbody and Collider are expected to be gone after about five seconds, so the fallen
        // tree stops taking part in physics.
        Run("wait 5.1");
        Assert.Null(tree.GetComponent<Rigidbody>());
        Assert.Null(tree.GetComponent<Collider>());
    }

    [Fact]
    public void FarTrafficCarsSwitchOffAndNearOnesOn()
    {
        StartMission(1, 0);
        // The check waits a little over one second because traffic cars are toggled by distance to
        // the truck, not on every frame.
        Run("wait 1.1");
        Assert.True(Find("Traffic/TrafficCar0").activeSelf);
        Assert.False(Find("Traffic/TrafficCar1").activeSelf);
        Run("move " + Truck + " 0 0 300");
        Run("wait 1");
        Assert.False(Find("Traffic/TrafficCar0").activeSelf);
        Assert.True(Find("Traffic/TrafficCar1").activeSelf);
    }

    [Fact]
    public void CarSetUpAppliesOnceSnapsAndDamps()
    {
        StartMenu();
        // The upgrade is saved before the mission starts, because the truck reads it at setup;
        // level 2 is expected to give torque 900.
        PlayerData.carInformation.currentCar.EngineUpgrade = 2;
        PlayerData.instance.SaveData();
        StartMission(1, 0);
        Run("wait 0.1");
        var truck = Find("LoggingTruck");
        Assert.Equal(900, truck.GetComponent<RCCCarControllerV2>().engineTorque);
        // Once applied, the RefreshUpgrade component is expected to remove itself, and the Log
        // check proves the setup ran only once.
        Assert.Null(truck.GetComponent<RefreshUpgrade>());
        Assert.Single(Log, line => line == "применение модификаций");
        var body = truck.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 0.4f);
        Run("wait 0.1");
        Run("move LoggingTruck 5 0 5");
        body.velocity = new Vector3(0, 0, 5);
        // Toggling the truck off and on is expected to snap it back to the origin despite the move
        // to (5, 0, 5).
        truck.SetActive(false);
        truck.SetActive(true);
        Near(Vector3.zero, truck.transform.position);
        Run("wait 0.02");
        // The expected 0.324 is far from the 5 assigned before the toggle, so re-enabling must
        // replace that velocity instead of keeping it.
        Near(new Vector3(0, 0, 0.324f), body.velocity);
    }

    [Fact]
    public void EffectsFollowShakePulseFaceAndSound()
    {
        StartMission(1, 0);
        // A yaw of 90 degrees turns the camera's forward from (0, 0, 1) to (1, 0, 0), which is why
        // the finish sprite is expected to face Vector3.right below.
        Find("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("move Effects/RopeEnd 4 0 3");
        Run("slide GUI/Tow/HookMove 1");
        Run("wait 0.7");
        Near(new Vector3(4, 0, 3), Find<LineRenderer>("Effects/Rope").GetPosition(1));
        var hook = Find(HookTip).transform.parent;
        // Lowering the hook for 0.7 s should drop it more than one unit, and the crane cable's
        // second point must follow its world position.
        Assert.True(hook.localPosition.y < -1);
        Near(hook.position, Find<LineRenderer>(Truck + "/Crane/Cable").GetPosition(1));
        var materials = Find<MeshRenderer>("Effects/Glass").sharedMaterials;
        // The glass materials are expected to get successive render queues, 3001 and 3002, which
        // fixes their draw order.
        Assert.Equal(new[] { 3001, 3002 }, materials.Select(item => item.renderQueue));
        Assert.NotEqual(Quaternion.identity, Find("Effects/Shake").transform.localRotation);
        Assert.Equal(1.03f, Find("Effects/Pulse").transform.localScale.x);
        Run("wait 1.2");
        // The shake is expected to settle back to identity rotation once the extra 1.2 s have
        // passed.
        Assert.Equal(Quaternion.identity, Find("Effects/Shake").transform.localRotation);
        Near(Vector3.right, Find("Finish/Sprite").transform.forward);
        var noise = new Noise(5);
        // 500 consecutive samples from a Noise seeded with 5 must all stay within -1 to 1.
        Assert.All(Enumerable.Range(0, 500).Select(i => noise.Update()), value => Assert.InRange(value, -1f, 1f));
        var loop = AudioManager.instance.loopSource;
        Run("send " + Truck + " PlayTowSound");
        // The tow sound must play on the looping source with the hydraulic clip, and the stop
        // message must halt it.
        Assert.True(loop.isPlaying && loop.loop);
        Assert.Equal("hydraulic", loop.clip.name);
        Run("send " + Truck + " StopTowSound");
        Assert.False(loop.isPlaying);
    }

    [Fact]
    public void DevPanelShowsTheLevelAndJumpsToTheTypedMission()
    {
        // The dev panel is shown only in debug builds, so the flag is set before the mission
        // starts.
        Debug.isDebugBuild = true;
        StartMission(1, 2);
        Assert.True(Find("TestUI/Info").activeSelf);
        Assert.Equal("LEVEL: 2\n", Find<Text>("TestUI/Info").text);
        Run("key M");
        Assert.True(Find("TestUI/Mission").activeSelf);
        // Typing "go to 5" and pressing Return jumps to that mission: the info text changes and
        // the truck moves to that level's start.
        Run("type TestUI/Mission go to 5");
        Run("key Return");
        Run("wait 0.1");
        Assert.Equal("LEVEL: 5\n", Find<Text>("TestUI/Info").text);
        Near(new Vector3(1000, 0, 0), Find(Truck).transform.position);
        Assert.False(Find("TestUI/Mission").activeSelf);
        // Each T press toggles the Back element, so two presses restore its earlier state.
        Run("key T");
        Assert.False(Find("TestUI/Back").activeSelf);
        Run("key T");
        Assert.True(Find("TestUI/Back").activeSelf);
    }

    [Theory]
    [InlineData("com.zalteza.towing")]
    [InlineData("com.zalteza")]
    public void StoreButtonsOpenThePublisherSearchAndTheGamePage(string id)
    {
        // Both identifiers run the same check: the rate button is expected to build its details
        // URL from whatever Application.identifier holds.
        Application.identifier = id;
        StartMenu();
        Run("click FreeGames/Button");
        Run("click RateUs/Button");
        Assert.Contains("OpenURL: market://search?q=pub:Sample+Publisher+C", Log);
        Assert.Contains("OpenURL: market://details?id=" + id, Log);
    }

    [Fact]
    public void TerrainTreeToolsPlaceAndRemoveMarkersAndTrees()
    {
        StartMission(1, 0);
        var terrain = Find("Terrain").transform;
        // SetTreeToDestroy is expected to add four markers under the terrain, the first at (-400,
        // 0, -400) and the last at (400, 0, 300).
        Run("menu Terrain SetTreeToDestroy");
        Assert.Equal(4, terrain.childCount);
        Near(new Vector3(-400, 0, -400), terrain.GetChild(0).position);
        Near(new Vector3(400, 0, 300), terrain.GetChild(3).position);
        // A Rigidbody is added by hand only so DeleteRb has one to strip.
        terrain.GetChild(1).gameObject.AddComponent<Rigidbody>();
        Run("menu Terrain DeleteRb");
        Assert.Null(terrain.GetChild(1).GetComponent<Rigidbody>());
        Run("menu Terrain DeleteTreeToDestroy");
        Assert.Equal(0, terrain.childCount);
        Run("menu Terrain SetTreeToDestroy");
        Run("menu Terrain DeleteObjects");
        Assert.Equal(0, terrain.childCount);
        Run("menu Terrain RemoveTree");
        // After RemoveTree the remaining trees keep their order, with x positions 0.6 then 0.2.
        Assert.Equal(new[] { 0.6f, 0.2f }, Find<Terrain>("Terrain").terrainData.treeInstances.Select(tree => tree.position.x));
    }

    [Fact]
    public void MissionObjectToolsMakeSortAndListFifteenSlots()
    {
        StartMission(1, 0);
        var objects = Find("MissionObjects").transform;
        Run("menu MissionObjects DestroyOldMission");
        Assert.Equal(0, objects.childCount);
        Run("menu MissionObjects InstatuateSetActiveObj");
        // Moving " (15)" to the front puts the children out of order so Sort has something to fix.
        Find("MissionObjects/ (15)").transform.SetAsFirstSibling();
        Run("menu MissionObjects Sort");
        Run("menu MissionObjects InitSetActiveObj");
        var names = Find<SetObjActiveOnLevel>("MissionObjects").setActiveObj.Select(item => item.name);
        // The expected order is numeric, 1 through 15; a plain string sort would put " (10)" right
        // after " (1)".
        Assert.Equal(Enumerable.Range(1, 15).Select(n => " (" + n + ")"), names);
        Run("move Checkpoint1 3 40 100");
        // Set keeps x and z but brings the checkpoint from y 40 down to 0.
        Run("menu Checkpoint1 Set");
        Near(new Vector3(3, 0, 100), Find("Checkpoint1").transform.position);
    }

    [Fact]
    public void GameContextItemsActAsInTheEditor()
    {
        StartMission(1, 0);
        var car = GameManager.instance.PlayerCarControllerV2;
        Run("menu " + Truck + " T1");
        Assert.Equal(150, car.engineTorque);
        Run("menu " + Truck + " T2");
        var body = Find<Rigidbody>("Missions/Car1");
        // The hook tip must be inside the car's JoinPoint before CreateJoint, so the joint gets
        // that car's Rigidbody as its connected body.
        Run("enter " + HookTip + " Missions/Car1/JoinPoint");
        Run("menu " + Truck + " CreateJoint");
        Assert.Equal(150, car.engineTorque);
        Assert.Equal(80, car.maxspeed, 3);
        Assert.Same(body, Find<CharacterJoint>(Truck + "/Crane/Base/PartFirst/PartSecond/HookBase/Hook/AnchorHook/TowCollider").connectedBody);
        var career = GameManager.instance.taskController.career;
        career[1].description = "";
        Run("menu TaskController Parse Description");
        // The parsed description is expected to hold a literal backslash followed by n, not a line
        // break.
        Assert.Equal("Mission 2: a car broke down.\\nTow it to the finish.", career[1].description);
        Run("menu TaskController Complete Mission");
        Assert.True(Find("WinPanel").activeSelf);
        Run("menu GameManager Pause");
        Assert.Equal(0, Time.timeScale);
        Run("menu GameManager Delete All Saves");
        Assert.False(PlayerPrefs.HasKey("GoldCurrent"));
        PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel = 3;
        // LoadHigest loads the mission stored as the highest level, and one host frame is run
        // before the truck position is checked.
        Run("menu GameManager LoadHigest");
        Host.Frame();
        Near(new Vector3(600, 0, 0), Find(Truck).transform.position);
    }

    [Fact]
    public void MenuContextItemsBuildLevelsAndClearTheProfile()
    {
        StartMenu();
        Run("menu LevelPack0 CreateLevel");
        var content = Find("LevelPack0/Content").transform;
        // CreateLevel is expected to leave 26 buttons; the last one is labelled "26" but holds
        // mission 25, so labels are one-based and missions zero-based.
        Assert.Equal(26, content.childCount);
        Assert.Equal("26", content.GetChild(25).Find("Text").GetComponent<Text>().text);
        Assert.Equal(25, content.GetChild(25).GetComponent<LevelButton>().mission);
        var cars = PlayerData.carInformation;
        cars.carInfo.ForEach(item => item.current = false);
        cars.carInfo[1].Bougth = cars.carInfo[1].current = true;
        cars.carInfo[1].EngineUpgrade = 3;
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 5;
        Run("menu PlayerData Clear");
        Assert.Equal(0, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.False(cars.carInfo[1].Bougth);
        Assert.Equal(0, cars.carInfo[1].EngineUpgrade);
        // Clearing the profile resets every purchase and upgrade and makes the first car current
        // again, even though car 1 was current before.
        Assert.Same(cars.carInfo[0], cars.currentCar);
        Assert.False(PlayerPrefs.HasKey("NotFirstTime"));
    }

    [Fact]
    public void UtilitiesKeepTheirKeysChainsAndLists()
    {
        var table = new MultiKeyDictionary<string, int, string>();
        Assert.False(table.ContainsKey("a", 1));
        // Reading table["a"] creates the inner map, so the assignment works without adding "a"
        // first.
        table["a"][1] = "x";
        Assert.True(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("b", 1));
        Assert.Single(table);
        // Reading a missing key returns an empty inner map and also adds it, which is why Count
        // rises from one to two.
        Assert.Empty(table["b"]);
        Assert.Equal(2, table.Count);

        var gui = new GameObject("Gui").AddComponent<GUIControllerManipulator>();
        var calls = new List<float>();
        System.Action<float> listener = calls.Add;
        gui.AddEventListener("Tag", listener);
        // Adding the same delegate twice yields two calls per event, and removing an unrelated
        // lambda changes nothing.
        gui.AddEventListener("Tag", listener);
        gui.RemoveEventListener("Tag", value => { });
        gui.RaiseGuiEvent("Tag", 1);
        Assert.Equal(new float[] { 1, 1 }, calls);
        // Removing the combined listener + listener delegate takes out both copies, so the second
        // event adds no calls.
        gui.RemoveEventListener("Tag", listener + listener);
        gui.RaiseGuiEvent("Tag", 2);
        Assert.Equal(2, calls.Count);

        var cars = Resources.Load<CarInformation>("Data/CarInfo");
        Assert.Equal("Blue Tow Truck", cars.GetCarOfType(CarType.BlueTowTruck).name);
        Assert.Equal(CarType.RedPickup, cars.currentCar.type);
        cars.carInfo[1].EngineUpgrade = 2;
        // Unlike the profile clear above, this Clear leaves no current car and resets every car's
        // purchase and upgrade.
        cars.Clear();
        Assert.Null(cars.currentCar);
        Assert.All(cars.carInfo, car => Assert.False(car.Bougth || car.EngineUpgrade > 0));
        var packs = Resources.Load<LevelPackInformation>("Data/level_pack_information");
        packs.levelPackInfo.ForEach(pack => pack.currentHighestLevel = 4);
        packs.Clear();
        Assert.All(packs.levelPackInfo, pack => Assert.Equal(0, pack.currentHighestLevel));
    }
}
