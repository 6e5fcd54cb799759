/*
 * Plays missions of the Game scene. Each test starts a mission by pack and index, acts through Run
 * commands (click, slide, enter, stay, wait, send), and checks the truck, crane, panels,
 * PlayerData and Time.timeScale. Attach puts the hook tip into a broken car's JoinPoint and
 * presses Attach. Tow adds the tow button and keeps the car in the Finish trigger, which the
 * finish tests show ends in the win panel. Helper reads the text of the newest active helper
 * popup. Buttons whose click is refused with "can't be pressed now" are completed by invoking
 * GMHZ_Show.IncentivizedComplited directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    static string Helper()
    {
        // When more than one Helper(Clone) is active, the one latest in root order is read. Last
        // throws if none is active.
        return Host.Roots.Last(go => go.name == "Helper(Clone)" && go.activeSelf).GetComponentInChildren<Text>().text;
    }

    static void Attach(int mission)
    {
        Run("enter " + HookTip + " Missions/Car" + mission + "/JoinPoint");
        Run("wait 0.1");
        Run("click GUI/Tow/Attach");
    }

    static void Tow(int mission)
    {
        Attach(mission);
        Run("click GUI/TowCar/TowButton");
        Run("wait 0.2");
        Run("stay Finish Car" + mission);
    }

    static bool GuisShown()
    {
        return new[] { "GUI/Common", "GUI/Car", "GUI/Tow", "GUI/TowCar" }.Any(path => Find(path).activeSelf);
    }

    [Fact]
    public void MissionStartSetsSceneAndDropsUpgradedTruck()
    {
        StartMenu();
        // Set on the menu's profile before the mission loads. Engine level 2 gives 300 + 2 × 20 =
        // 340 torque, and steering type 2 turns on the accelerometer.
        PlayerData.carInformation.carInfo[0].EngineUpgrade = 2;
        PlayerData.instance.SetSteeringType(2);
        StartMission(1, 2);
        var car = GameManager.instance.PlayerCarControllerV2;
        Assert.Equal("Mission 3: a car broke down.\nTow it to the finish.", Find<Text>("MissionText/Text").text);
        Assert.True(Find("MissionText").activeSelf);
        Assert.Equal(0.5f, Find<DigitalRuby.RainMaker.RainScript>("Rain").RainIntensity);
        Assert.True(Find("Missions/Car2").activeSelf);
        Assert.False(Find("Missions/Car1").activeSelf);
        Assert.Same(Find("Missions/Car2").transform, Find<TargetArrow>("Arrow").target);
        Assert.InRange(Vector3.Distance(new Vector3(400, 0.1f, 300), Find("Finish").transform.position), 0, 0.001f);
        Assert.True(Find("MissionObjects/Objects(3)").activeSelf);
        Assert.False(Find("MissionObjects/Objects(1)").activeSelf);
        // The truck is dropped at (400, 0, 0) in work mode, which ends by itself within a second.
        Assert.Equal(new Vector3(400, 0, 0), Find(Truck).transform.position);
        Assert.Equal(340, car.engineTorque);
        Assert.True(car.useAccelerometerForSteer && !car.steeringWheelControl);
        Assert.True(Find<TowController>(Truck).workMode);
        Assert.False(Find("TestUI/Info").activeSelf);
        Run("wait 1");
        Assert.False(Find<TowController>(Truck).workMode);
    }

    [Fact]
    public void DrivingControlsToggle()
    {
        StartMission(1, 0);
        var car = GameManager.instance.PlayerCarControllerV2;
        Assert.False(Find("GUI/Car/DiffLock/DiffOn").activeSelf);
        // Low gear swaps 300 torque and top speed 100 for 600 and 50, and a second click restores
        // them. Each toggle also swaps its On/Off child images.
        Run("click GUI/Car/DiffLock");
        Assert.True(car.difflock && Find("GUI/Car/DiffLock/DiffOn").activeSelf && !Find("GUI/Car/DiffLock/DiffOff").activeSelf);
        Run("click GUI/Car/DiffLock");
        Assert.True(!car.difflock && Find("GUI/Car/DiffLock/DiffOff").activeSelf);
        Run("click GUI/Car/LowGear");
        Assert.Equal((600f, 50f), (car.engineTorque, car.maxspeed));
        Assert.True(Find("GUI/Car/LowGear/LowOn").activeSelf && !Find("GUI/Car/LowGear/LowOff").activeSelf);
        Run("click GUI/Car/LowGear");
        Assert.Equal((300f, 100f), (car.engineTorque, car.maxspeed));
        Assert.True(Find("GUI/Car/LowGear/LowOff").activeSelf);
        Run("click GUI/Car/GearBox");
        Assert.True(car.reverseGear);
        Assert.Equal("dr2", Find<Image>("GUI/Car/GearBox").sprite.name);
        Run("click GUI/Car/GearBox");
        Assert.False(car.reverseGear);
        Assert.Equal("dr1", Find<Image>("GUI/Car/GearBox").sprite.name);
        // Steer1 to Steer3 choose the wheel, the accelerometer, or neither. The last choice is
        // stored as steeringType 3.
        Run("click GUI/Car/Steer1");
        Assert.True(car.steeringWheelControl && !car.useAccelerometerForSteer);
        Run("click GUI/Car/Steer2");
        Assert.True(!car.steeringWheelControl && car.useAccelerometerForSteer);
        Run("click GUI/Car/Steer3");
        Assert.True(!car.steeringWheelControl && !car.useAccelerometerForSteer);
        Assert.Equal(3, PlayerData.steeringType);
        Assert.True(Find<TowController>(Truck).workMode);
        Run("click GUI/Tow/DriveMode");
        Assert.False(Find<TowController>(Truck).workMode);
    }

    [Fact]
    public void AttachCouplesCarAndTowButtonReleasesIt()
    {
        StartMission(1, 0);
        const string arm = Truck + "/Crane/Base/PartFirst";
        foreach (var (slider, value) in new[] { ("CraneRotate", 1), ("CraneSlide", 0), ("HookMove", 1) })
        {
            Run("slide GUI/Tow/" + slider + " " + value);
        }
        Run("wait 5");
        foreach (var slider in new[] { "CraneRotate", "CraneSlide", "HookMove" })
        {
            Run("slide GUI/Tow/" + slider + " 0.5");
        }
        Attach(0);
        var car = GameManager.instance.PlayerCarControllerV2;
        // Coupling joins Car0's rigidbody to a CharacterJoint on the truck and places the car
        // about 2.2 ahead of the hook. It drops power to 150 torque and top speed 80, and points
        // the arrow at Finish.
        var joint = Find(Truck).GetComponentInChildren<CharacterJoint>();
        Assert.Equal((-46f, 90f, 15f, 3f), (joint.lowTwistLimit.limit, joint.highTwistLimit.limit, joint.swing1Limit.limit, joint.swing2Limit.limit));
        Assert.Same(Find<Rigidbody>("Car0"), joint.connectedBody);
        Assert.Equal(EvacuationState.Coupled, Find<CarEvacuation>("Car0").State);
        var hook = Find(Truck + "/Crane/Base/PartFirst/PartSecond/HookBase/Hook").transform;
        Assert.InRange(Vector3.Distance(hook.position + hook.forward * 2.2f, Find("Car0").transform.position), 0, 0.1f);
        Assert.Equal((150f, 80f), (car.engineTorque, car.maxspeed));
        Assert.True(RCCCarCamera.instance.towPosition);
        Assert.Equal("Great! Now tow this car to the destination.", Helper());
        Assert.Same(Find("Finish").transform, Find<TargetArrow>("Arrow").target);
        // Ten seconds after coupling, the crane is back at rest even though it was driven to its
        // limits beforehand.
        Run("wait 10");
        Assert.InRange(Find(arm + "/PartSecond/HookBase/Hook").transform.localPosition.y, -0.1f, 0);
        Assert.Equal(0f, Find(arm + "/PartSecond").transform.localPosition.z);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, Find(arm).transform.localRotation), 0, 0.5f);
        Run("click GUI/Tow/DriveMode");
        Assert.False(Find<TowController>(Truck).workMode);

        // Decoupling removes the joint within 0.1 s, restores 300 and 100, and points the arrow
        // back at the car.
        Run("click GUI/TowCar/TowButton");
        Run("wait 0.1");
        Assert.Null(Find(Truck).GetComponentInChildren<CharacterJoint>());
        Assert.Equal((300f, 100f), (car.engineTorque, car.maxspeed));
        Assert.False(RCCCarCamera.instance.towPosition || car.towCoupled);
        Assert.Equal(EvacuationState.Decoupled, Find<CarEvacuation>("Car0").State);
        Assert.Same(Find("Car0").transform, Find<TargetArrow>("Arrow").target);
    }

    [Fact]
    public void CraneSlidersMovePartsUpToTheirLimits()
    {
        StartMission(1, 0);
        const string arm = Truck + "/Crane/Base/PartFirst";
        // After one second the arm has turned about 20° and the slide reads about −3, so the rates
        // are about 20°/s and 3 units/s.
        Run("slide GUI/Tow/CraneRotate 1");
        Run("slide GUI/Tow/CraneSlide 0");
        Run("slide GUI/Tow/HookMove 1");
        Run("wait 1");
        Assert.InRange(Quaternion.Angle(Quaternion.identity, Find(arm).transform.localRotation), 19, 21);
        Assert.InRange(Find(arm + "/PartSecond").transform.localPosition.z, -3.1f, -2.9f);
        // By five seconds every move has hit its limit: 5 × 20 = 100° is held at 70°, 5 × 3 = 15
        // is held at −5.5, and the hook is held at −10.
        Run("wait 4");
        var hook = Find(arm + "/PartSecond/HookBase/Hook").transform;
        Assert.InRange(Quaternion.Angle(Quaternion.identity, Find(arm).transform.localRotation), 69.5f, 70.01f);
        Assert.Equal(-5.5f, Find(arm + "/PartSecond").transform.localPosition.z);
        Assert.Equal(-10f, hook.localPosition.y);
        var cable = Find<LineRenderer>(Truck + "/Crane/Cable");
        Assert.Equal(hook.position, cable.GetPosition(1));
        Assert.Equal(hook.parent.position, cable.GetPosition(0));

        // A hook back at its top within 0.4 of the regulator must not stop part one turning.
        Run("slide GUI/Tow/HookMove 0");
        Run("wait 4");
        Find(Truck + "/Crane/Regulator").transform.position = hook.position;
        // Turning back at 20°/s takes the arm from 70° to about 50° in one second, while the hook
        // stays at its top.
        Run("slide GUI/Tow/CraneRotate 0");
        // The wait runs on another task with a 10 s limit, so frames that never end fail the test
        // instead of hanging it.
        var frames = System.Threading.Tasks.Task.Run(() => Run("wait 1"));
        Assert.True(frames.Wait(10000), "the push-away loop never ends");
        Assert.InRange(Quaternion.Angle(Quaternion.identity, Find(arm).transform.localRotation), 49, 51);
        Assert.Equal(0f, hook.localPosition.y);
    }

    [Fact]
    public void FinishPaysUnlocksAndStopsTheMission()
    {
        StartMission(1, 0);
        // Mission 0 pays 100, so gold goes from 3000 to 3100. Time stops, and no rating request is
        // logged.
        Tow(0);
        Assert.True(Find("WinPanel").activeSelf);
        Assert.Equal("100", Find<Text>("WinPanel/Reward").text);
        Assert.Equal(3100, PlayerData.Gold);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GuisShown());
        Assert.True(Find("MissionObjects/Objects(1)").activeSelf);
        Assert.DoesNotContain(Log, line => line.StartsWith("Rate us"));
        Assert.Empty(Host.Errors);
        Host.Reset();
        StartMenu();
        Assert.Equal(1, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.Equal(3100, PlayerData.Gold);
    }

    [Fact]
    public void LastMissionUnlocksNothingPastThePackAndAsksForRating()
    {
        StartMission(1, 25);
        // Raised so the last mission, index 25, counts as reached. Winning it pays 250, leaves the
        // highest level at 25 and logs the rating request.
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 25;
        Tow(25);
        Assert.Equal("250", Find<Text>("WinPanel/Reward").text);
        Assert.Equal(25, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.Contains(Log, line => line.StartsWith("Rate us"));
    }

    [Fact]
    public void TimedMissionFailsAtZeroUnlessCompletedAndCheckpointMovesTarget()
    {
        StartMission(1, 3);
        // Mission 3 runs a 03:00 timer. Checkpoint1 moves the task target to (0, 0, 150) and hands
        // over to Checkpoint2.
        Assert.Equal("03:00", Find<Text>("Timer/Time").text);
        Run("enter Checkpoint1 " + Truck);
        Assert.Equal(new Vector3(0, 0, 150), Find("TaskController").transform.position);
        Assert.True(Find("Checkpoint2").activeSelf && !Find("Checkpoint1").activeSelf);
        // At 00:00 the lose panel waits about two seconds more, so it is absent after 180 s and
        // present after 2.1 s more.
        Run("wait 180");
        Assert.Equal("00:00", Find<Text>("Timer/Time").text);
        Assert.False(Find("LosePanel").activeSelf);
        Run("wait 2.1");
        Assert.True(Find("LosePanel").activeSelf);

        // After the mission is towed and Play is called, 182 s pass with no loss and the timer is
        // hidden.
        StartMission(1, 3);
        Tow(3);
        GameManager.instance.Play();
        Run("wait 182");
        Assert.False(Find("LosePanel").activeSelf);
        Assert.False(Find("Timer").activeSelf);
    }

    [Fact]
    public void CrashShowsLoseScreenAfterTwoSecondsAndItsButtonsWork()
    {
        StartMission(1, 0);
        // The driving panels hide at once, but the lose panel only appears between 1.9 s and 2.1 s
        // later, with time stopped.
        Run("enter LoseZone " + Truck);
        Assert.False(GuisShown());
        Assert.Equal(10, Find<RCCCamManager>("MainCamera").cameraChangeCount);
        Run("wait 1.9");
        Assert.False(Find("LosePanel").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("LosePanel").activeSelf);
        Assert.Equal("Learn from this fail, driver! And get better next time.", Helper());
        Assert.Equal(0f, Time.timeScale);
        // Restart hides the panel and resumes time. GameOver sent with a text shows that text in
        // the helper.
        Run("click LosePanel/Restart");
        Assert.False(Find("LosePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Run("send GameManager GameOver Too late!");
        Assert.True(Find("LosePanel").activeSelf);
        Assert.Equal("Too late!", Helper());
        Run("wait 0.1");
        Run("click LosePanel/Menu");
        Assert.Equal("Menu", Host.ActiveScene);
    }

    [Fact]
    public void PauseResumeAutoCompleteNextAndMenu()
    {
        StartMission(1, 0);
        Run("click GUI/Common/Pause");
        Assert.Equal(0f, Time.timeScale);
        Run("click PausePanel/Resume");
        Assert.Equal(1f, Time.timeScale);
        Run("click GUI/Common/Pause");
        // The AutoComplete click is refused. Invoking the callback then closes the pause panel and
        // wins mission 0 for 100.
        Assert.EndsWith("can't be pressed now", Run("click PausePanel/AutoComplete"));
        GMHZ_Show.IncentivizedComplited();
        Assert.False(Find("PausePanel").activeSelf);
        Assert.Equal("100", Find<Text>("WinPanel/Reward").text);
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.1");
        Run("click WinPanel/Next");
        Assert.Equal(1, PlayerData.missionLevel);
        Assert.True(Find("Missions/Car1").activeSelf);
        Run("click GUI/Common/Pause");
        Run("click PausePanel/Menu");
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.True(PlayerData.isLoadedFromGame);
    }

    [Fact]
    public void SkipUnlocksNextAndGoesToMenuAfterTheLast()
    {
        // From mission 24 with highest level 24, a skip after losing moves to mission 25 and
        // unlocks it. Skipping mission 25 returns to the menu and unlocks nothing more.
        StartMission(1, 24);
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 24;
        Run("enter LoseZone " + Truck);
        Run("wait 2.1");
        Assert.EndsWith("can't be pressed now", Run("click LosePanel/Skip"));
        GMHZ_Show.IncentivizedComplited();
        Run("wait 0.1");
        Assert.Equal(25, PlayerData.missionLevel);
        Assert.Equal(25, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
        Assert.True(Find("Missions/Car25").activeSelf);
        Run("enter LoseZone " + Truck);
        Run("wait 2.1");
        GMHZ_Show.IncentivizedComplited();
        Run("wait 0.1");
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.Equal(25, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);
    }

    [Fact]
    public void FirstMissionRestartPutsBackFirstTruckAndHidesNext()
    {
        // With the blue truck saved as current, pack 0 mission 0 spawns BlueTowTruck, but Restart
        // brings back the red pickup.
        StartMenu();
        var cars = PlayerData.carInformation.carInfo;
        cars[0].current = false;
        cars[1].Bougth = cars[1].current = true;
        PlayerData.instance.SaveData();
        StartMission(0, 0);
        Assert.NotNull(Find("BlueTowTruck(Clone)"));
        Run("click GUI/Common/Pause");
        Run("click PausePanel/Restart");
        Assert.NotNull(Find(Truck));

        // In a debug build AutoComplete works on a plain click. Next stays hidden both here and
        // after mission 25 of pack 1.
        Debug.isDebugBuild = true;
        Run("click GUI/Common/Pause");
        Run("click PausePanel/AutoComplete");
        Assert.True(Find("WinPanel").activeSelf);
        Assert.False(Find("WinPanel/Next").activeSelf);
        StartMission(1, 25);
        Run("click GUI/Common/Pause");
        Run("click PausePanel/AutoComplete");
        Assert.False(Find("WinPanel/Next").activeSelf);
    }

    [Fact]
    public void MapMarksAndPopupsFloatFromThePool()
    {
        StartMission(1, 0);
        Assert.False(Find("Map").activeSelf);
        // Each mark's anchoredPosition is its target's screen point from MapCamera. The camera is
        // off again by 0.6 s.
        Run("click GUI/Common/MapButton");
        Assert.True(Find("Map").activeSelf);
        var camera = Find<Camera>("MapCamera");
        Assert.True(camera.enabled);
        foreach (var (mark, target) in new[] { ("PlayerMark", Truck), ("CarMark", "Missions/Car0"), ("FinishMark", "Finish") })
        {
            Assert.Equal((Vector2)camera.WorldToScreenPoint(Find(target).transform.position), Find<RectTransform>("Map/" + mark).anchoredPosition);
        }
        Run("wait 0.6");
        Assert.False(camera.enabled);
        Run("click Map/Close");
        Assert.False(Find("Map").activeSelf);

        // The popup shows 0.2 above the truck and hides after about 2 s. The next popup reuses the
        // same pooled object, so Pool keeps one child.
        Run("send GameManager Popup Nice tow!");
        var popup = Find("Pool/Popup(Clone)");
        Assert.True(popup.activeSelf);
        Assert.Equal("Nice tow!", popup.GetComponentInChildren<Text>().text);
        Assert.Equal(Find(Truck).transform.position + Vector3.up * 0.2f, popup.transform.position);
        Run("wait 2.1");
        Assert.False(popup.activeSelf);
        Run("send GameManager Popup Again");
        Assert.Equal(1, Find("Pool").transform.childCount);
        Assert.True(popup.activeSelf);

        GameManager.instance.OpenHelper("Look at the map");
        Assert.Equal("Look at the map", Helper());
    }
}
