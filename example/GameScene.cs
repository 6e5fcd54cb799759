/*
 * Builds the whole Game scene in code and wires its scripts together by assigning their fields,
 * private ones through Set. Objects are created before anything that refers to them. The panels,
 * text manager, arrow and missions feed the TaskController. The TaskController, together with the
 * GUI groups, buttons and sliders, feeds the GameManager. The win panel's buttons and the Steer
 * buttons are added only once the GameManager exists. Prefabs.Register has to run first, because
 * Prefabs.Popup and Prefabs.TreeMarker are assigned only there.
 */
using System.Collections.Generic;
using Construction;
using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "Game" scene: one map with a start, a broken-down car and a finish for every mission, the
/// mission GUIs and panels, tutorials, traffic and props.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Sets the length of both the mission task list and the per-mission object groups; missions
    /// are spaced 200 apart along X, so the last starts at x = 5000.
    /// </summary>
    public const int Missions = 26;

    public static void Build()
    {
        Obj("PlayerData").Add<PlayerData>();
        var loading = Obj("Loading").Add<Loading>();
        loading.Back = Obj("Back", loading.gameObject, active: false);
        var audio = Obj("Audio").Add<AudioManager>();
        // The Audio object ends up with four AudioSources: these two, plus the mud and splash
        // sources the GameManager gets further down.
        audio.soundSource = audio.gameObject.Add<AudioSource>();
        audio.loopSource = audio.gameObject.Add<AudioSource>();
        audio.clips = new List<AudioClip>();
        foreach (var clip in new[] { "win", "fail", "hydraulic" })
        {
            // Each clip is 44100 samples of one channel at 44100 Hz, so one second long, named
            // win, fail or hydraulic.
            audio.clips.Add(AudioClip.Create(clip, 44100, 1, 44100, false));
        }
        var mainCamera = Obj("MainCamera", null, 0, 5, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.Add<Camera>();
        mainCamera.Add<RCCCarCamera>();
        mainCamera.Add<RCCCamManager>();
        var mapCamera = Obj("MapCamera", null, 0, 300, 0);
        // Turned 90 degrees about X and placed 300 up, so the orthographic map camera looks
        // straight down.
        mapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        mapCamera.Add<Camera>().orthographic = true;
        var rain = Obj("Rain").Add<RainScript>();
        // The pool's only prefab is the in-game popup, so Prefabs.Register must already have
        // filled Prefabs.Popup.
        var pool = Obj("Pool").Add<MonoPull>();
        pool.prefabs = new List<GameObject> { Prefabs.Popup };
        var ground = Obj("Ground");
        ground.tag = "Terrain";
        // A box 1 thick centred at y = -0.5 puts the top face at y = 0, the height the cars and
        // triggers are placed at.
        Box(ground, new Vector3(0, -0.5f, 0), new Vector3(20000, 1, 20000));

        var finish = Obj("Finish");
        finish.tag = "Finish";
        // A trigger 8 by 2 by 8 centred at y = 1, so it spans from the ground up to y = 2.
        Box(finish, new Vector3(0, 1, 0), new Vector3(8, 2, 8), true);
        var finishMission = finish.Add<FinishMission>();
        // Floor sits 0.1 below the finish root; objectTransform is private, so it goes through
        // Set.
        finishMission.Floor = Obj("Floor", finish, 0, -0.1f).transform;
        finishMission.Set("objectTransform", Obj("Sprite", finish, 0, 3).transform);

        // The four GUI groups are handed to the GameManager below, and Car is also the
        // TaskController's only gameGUI entry.
        var gui = Obj("GUI");
        var common = Obj("Common", gui);
        var carGui = Obj("Car", gui);
        var towGui = Obj("Tow", gui);
        var towCarGui = Obj("TowCar", gui);
        var pausePanel = Obj("PausePanel", active: false);
        // A persistent listener that calls SetActive(true) on the inactive pause panel.
        Btn("Pause", common, pausePanel, "SetActive", true);
        // LOW and DIFF each get an On child and an Off child further down.
        var low = Btn("LowGear", carGui, "LOW").gameObject;
        var diff = Btn("DiffLock", carGui, "DIFF").gameObject;
        var gearBox = Btn("GearBox", carGui, "D");
        var gearBoxScroll = Obj("GearBoxScroll", carGui).Add<Scrollbar>();
        var attach = Btn("Attach", towGui, "ATTACH");
        var driveMode = Btn("DriveMode", towGui, "DRIVE");
        var tow = Btn("TowButton", towCarGui, "TOW");
        // The dashboard button script goes on the TOW button's own object.
        var towButton = tow.gameObject.Add<RCCUIDashboardButton>();

        var lose = LosePanel();
        var win = WinPanel();
        var textManager = MissionText();
        var arrow = Obj("Arrow").Add<TargetArrow>();
        var missions = Obj("Missions");
        // career holds the mission tasks by zero-based index, and setActive holds one object group
        // per mission.
        var career = new Task[Missions];
        var missionObjects = Obj("MissionObjects");
        var setActive = new GameObject[Missions];
        for (int i = 0; i < Missions; i++)
        {
            career[i] = Mission(i, missions);
            // Group names count from one: index 0 gets Objects(1) and index 25 gets Objects(26).
            setActive[i] = Obj(string.Format("Objects({0})", i + 1), missionObjects);
        }
        var task = Obj("TaskController").Add<TaskController>();
        task.win_screen = win;
        task.lose_screen = lose;
        task.textManager = textManager;
        task.FiishPrefab = finish;
        task.targetArrow = arrow;
        task.career = career;
        task.gameGUI = new[] { carGui };
        task.Description = Resources.Load<TextAsset>("Data/mission_descriptions");
        var objectsOnLevel = missionObjects.Add<SetObjActiveOnLevel>();
        objectsOnLevel.setActiveObj = setActive;
        objectsOnLevel.FinishPrefab = finish;
        objectsOnLevel.TaskCTRL = task;

        var tutorial = Tutorial();
        var manager = Obj("GameManager").Add<GameManager>();
        manager.pull = pool;
        manager.winMenu = win;
        manager.taskController = task;
        manager.lose_screen = lose;
        manager.tutorialController = tutorial;
        manager.commonGUI = common;
        manager.commonCarGUI = carGui;
        manager.towGUI = towGui;
        manager.towCarGUI = towCarGui;
        // Each On child starts inactive and each Off child active.
        manager.lowOnButton = Obj("LowOn", low, active: false);
        manager.lowOffButton = Obj("LowOff", low);
        manager.diffLockOnButton = Obj("DiffOn", diff, active: false);
        manager.diffLockOffButton = Obj("DiffOff", diff);
        manager.gearBoxButton = gearBox;
        manager.gearBoxScrollbar = gearBoxScroll;
        manager.attachCarButton = attach;
        manager.driveModeButton = driveMode;
        manager.towButton = towButton;
        manager.craneRotScollbar = Slider("CraneRotate", towGui);
        manager.craneScollbar = Slider("CraneSlide", towGui);
        manager.handScrollbar = Slider("HookMove", towGui);
        manager.rainScript = rain;
        manager.DirtImage = Obj("Dirt", gui).Add<Image>();
        manager.MudAudioSource = audio.gameObject.Add<AudioSource>();
        manager.SplashAudioSource = audio.gameObject.Add<AudioSource>();
        // The LoadingScreen goes on the Loading object's Back child, which was created inactive.
        manager.LoadScreen = loading.Back.Add<LoadingScreen>();
        manager.CameraMap = mapCamera;
        WinButtons(win, manager);
        // Find works here only because Tutorial() above has already built TutorialV2 and its
        // Window14 button; that button then also calls TutorialCompleted on the manager.
        Commands.Find("TutorialV2/Window14").GetComponent<Button>().onClick.AddPersistentListener(manager, "TutorialCompleted");
        for (int type = 1; type <= 3; type++)
        {
            // Buttons Steer1 to Steer3 each pass their number as the argument to SetStereringType.
            Btn("Steer" + type, carGui, manager, "SetStereringType", type);
        }

        PausePanel(pausePanel);
        Map(common);
        var timer = Obj("Timer").Add<Timer>();
        timer.timerObj = Obj("Clock", timer.gameObject);
        timer.timerText = Label("Time", timer.gameObject);
        Props();
        var testUI = Obj("TestUI").Add<TestUI>();
        testUI.Back = Obj("Back", testUI.gameObject);
        testUI.TestInfo = Label("Info", testUI.gameObject);
        // The Info label starts hidden and the Mission input field inactive, leaving only Back
        // visible.
        testUI.TestInfo.gameObject.SetActive(false);
        testUI.Mission = Obj("Mission", testUI.gameObject, active: false).Add<InputField>();
    }

    /// <summary>
    /// Mission i: start, finish and the car to tow, along its own strip of the map. Every third
    /// mission has rain and every fourth a clock.
    /// </summary>
    static Task Mission(int i, GameObject missions)
    {
        // Each mission gets its own strip along X. Index 3 sits at x = 600, with its start at z 0,
        // its car at z 40 and its finish at z 300.
        float x = i * 200;
        var car = Obj("Car" + i, missions, x, 0, 40, false);
        // A box 1.5 tall centred at y = 0.75, so the inactive car rests on the ground at y = 0.
        Box(car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4));
        // Kinematic, so forces and collisions don't move it.
        car.Add<Rigidbody>().isKinematic = true;
        car.Add<CarEvacuation>();
        // The join trigger sits at z 2.2, just past the front of the box, whose half-length is 2.
        var join = Obj("JoinPoint", car, 0, 0.5f, 2.2f);
        Box(join, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), true);
        join.Add<JoinCarEvacuation>();
        return new Task
        {
            description = i == 0 ? "Welcome to the job!\\nDrive to the broken car. Hook it and tow it to the finish."
                : "Mission " + (i + 1) + ": a car broke down.\\nTow it to the finish.",
            StartPosition = Obj("Start" + i, missions, x).transform,
            FinishPosition = Obj("Finish" + i, missions, x, 0, 300).transform,
            carToEvacuate = car,
            needRain = i % 3 == 2,
            isOnTimer = i % 4 == 3,
            time = 180
        };
    }

    static ManipulatorScrollbar Slider(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        // The scrollbar starts halfway.
        go.Add<Scrollbar>().value = 0.5f;
        var slider = go.Add<ManipulatorScrollbar>();
        // The event name is the object name: CraneRotate, CraneSlide or HookMove. These are the
        // same strings the truck prefab's Manipulator is given as its part events.
        slider.eventName = name;
        return slider;
    }

    static GameObject LosePanel()
    {
        var panel = Obj("LosePanel", active: false);
        // Restart and Menu are private fields of PanelLose, so they go through Set, which returns
        // the component for chaining.
        panel.Add<PanelLose>()
            .Set("Restart", Btn("Restart", panel, "RESTART"))
            .Set("Menu", Btn("Menu", panel, "MENU"));
        Btn("Skip", panel, "SKIP").gameObject.Add<SkipLevelButton>();
        return panel;
    }

    static WinScreen WinPanel()
    {
        var panel = Obj("WinPanel", active: false);
        var win = panel.Add<WinScreen>();
        win.rewardText = Label("Reward", panel);
        return win;
    }

    /// <summary>
    /// The win panel's buttons call GameManager, which is made after the panel.
    /// </summary>
    static void WinButtons(WinScreen win, GameManager manager)
    {
        // Next also carries a NextLevelButton script alongside its manager listener.
        Btn("Next", win.gameObject, manager, "NextLevel").gameObject.Add<NextLevelButton>();
        Btn("Restart", win.gameObject, manager, "Restart");
        Btn("Menu", win.gameObject, manager, "Menu");
    }

    static TextManager MissionText()
    {
        var panel = Obj("MissionText");
        Label("Text", panel);
        // Close hides the whole MissionText panel by calling SetActive(false) on it, and the same
        // button is handed to TutorInit.
        var close = Btn("Close", panel, panel, "SetActive", false);
        close.gameObject.Add<TutorInit>().Set("Close", close);
        // textObject is the panel, not the Text label inside it.
        return Obj("TextManager").Add<TextManager>().Set("textObject", panel);
    }

    static void PausePanel(GameObject panel)
    {
        var pause = panel.Add<PanelPause>()
            .Set("Menu", Btn("Menu", panel, "MENU"))
            .Set("Restart", Btn("Restart", panel, "RESTART"));
        // Resume has a persistent SetActive(false) on the panel; Menu and Restart get no listener
        // here and are handed to PanelPause instead.
        Btn("Resume", panel, panel, "SetActive", false);
        // The auto-complete button's script receives the PanelPause component through its private
        // _panelPause field.
        Btn("AutoComplete", panel, "COMPLETE").gameObject.Add<ButtonAutoCompliteMission>().Set("_panelPause", pause);
    }

    static void Map(GameObject common)
    {
        var map = Obj("Map");
        map.Add<Popup>().closeOnAwake = true;
        var mapPopup = map.Add<MapPopup>();
        // The three marks are bare RectTransforms under the map; the map's Close button calls
        // MapPopup.Close, and MapButton in the Common group calls MapPopup.Show.
        mapPopup.PlayerMark = Rect("PlayerMark", map);
        mapPopup.TargetMark = Rect("FinishMark", map);
        mapPopup.TowtMark = Rect("CarMark", map);
        Btn("Close", map, mapPopup, "Close");
        Btn("MapButton", common, mapPopup, "Show");
    }

    /// <summary>
    /// Both tutorials: windows 1 to 5 of the first, closed by their buttons, and the numbered
    /// windows of the second with their triggers.
    /// </summary>
    static TutorialController Tutorial()
    {
        var root = Obj("Tutorial");
        var mainText = Obj("MainText", root, active: false);
        Label("Text", mainText);
        var tutorial = root.Add<TutorialController>();
        var windows = new List<GameObject>();
        var texts = new List<string>();
        for (int i = 1; i <= 5; i++)
        {
            windows.Add(Obj("Window" + i, root, active: false));
            // windows[i - 1] because the list is zero-based, while the window names and the
            // ExitTutorial argument run from 1 to 5.
            Btn("Close", windows[i - 1], tutorial, "ExitTutorial", i);
            texts.Add("Tutorial step " + i);
        }
        // mainText, tutorialWindows and texts are private, and the two lists hold five entries
        // each, in matching order.
        tutorial.Set("mainText", mainText).Set("tutorialWindows", windows).Set("texts", texts);
        tutorial.TutorObject = Obj("TutorObject", root, active: false);

        var second = Obj("TutorialV2").Add<TutorialControllerV2>();
        // Fifteen slots, of which only 9, 10, 12, 13 and 14 are filled below; the rest stay null.
        second.windows = new GameObject[15];
        foreach (var index in new[] { 10, 9, 12, 13, 14 })
        {
            // Each window is itself an inactive button labelled OK, stored at the slot matching
            // its number.
            var window = Btn("Window" + index, second.gameObject, "OK", false);
            window.gameObject.Add<AddOnClickListener>();
            second.windows[index] = window.gameObject;
        }
        var trigger = Obj("TutorTrigger", null, 0, 0, 20);
        Box(trigger, Vector3.zero, new Vector3(10, 4, 2), true);
        // This trigger refers to tutorial 10, the same number as Window10.
        trigger.Add<OnTutorialTriggerEnter>().Set("indexOfTutorial", 10);
        // The parking trigger spans z 31 to 37, just short of the first mission's car at z 40.
        var parking = Obj("TutorParking", null, 0, 0, 34);
        Box(parking, Vector3.zero, new Vector3(4, 4, 6), true);
        parking.Add<TutorEvacuatePosition>();
        var manipulator = Obj("TutorManipulator").Add<TutorManipulator>();
        manipulator.CloseManipulators = Obj("CloseManipulators", manipulator.gameObject);
        // All three manipulator flags start enabled.
        manipulator.Rotate = manipulator.Position = manipulator.Hook = true;

        var harvest = Obj("HarvestTutorial");
        var slides = harvest.Add<KostylHarvestTutorial>();
        slides.tutorialText = Label("Text", harvest);
        slides.slides = new[] { "Drive up to the tree.", "Knock it down.", "Load the logs." };
        // Next calls OnScreenClick on the slide script, which holds the three slide texts.
        Btn("Next", harvest, slides, "OnScreenClick");
        return tutorial;
    }

    /// <summary>
    /// Checkpoints, lose and snow volumes, breakable props, trees, traffic, a set-up car, a
    /// terrain with trees, and small effects.
    /// </summary>
    static void Props()
    {
        // Checkpoint2 starts inactive at z 150 and is handed to Checkpoint1 as its next target;
        // only Checkpoint1, at z 100, gets a trigger box.
        var second = Obj("Checkpoint2", null, 0, 0, 150, false);
        var first = Obj("Checkpoint1", null, 0, 0, 100);
        Box(first, Vector3.zero, new Vector3(10, 4, 2), true);
        first.Add<Checkpoint>().Set("newTarget", second.transform);
        first.Add<CheckPointInstaller>();
        // TowTarget, inactive at z 250, becomes SetNewTarget's next target.
        Obj("CoupleTarget").Add<SetNewTarget>().Set("newTarget", Obj("TowTarget", null, 0, 0, 250, false).transform);
        // The lose zone sits at x -50, the water at x 50 and the snow at z -50, each a trigger box
        // with its own script.
        Box(Obj("LoseZone", null, -50), Vector3.zero, new Vector3(10, 10, 10), true).gameObject.Add<LoseTrigger>();
        Box(Obj("Water", null, 50), Vector3.zero, new Vector3(10, 10, 10), true).gameObject.Add<GameOver>();
        Box(Obj("Snow", null, 0, 0, -50), Vector3.zero, new Vector3(20, 4, 20), true).gameObject.Add<SnowTrigger>();
        // Sits at z 40 like the mission cars, with a 12 by 6 by 12 trigger around it.
        var marker = Obj("TargetMarker", null, 0, 0, 40);
        marker.Add<MeshRenderer>();
        Box(marker, Vector3.zero, new Vector3(12, 6, 12), true);
        marker.Add<PlayerCloseToTarget>();
        var fence = Obj("Fence", null, 10, 0, 10);
        Box(fence, Vector3.zero, Vector3.one, true);
        fence.Add<BreakableObject>().destrucitonForce = 500;

        var winch = Obj("WinchPanel");
        var trees = Obj("Trees", null, -20, 0, 20);
        var tree = Obj("Tree", trees);
        tree.tag = "Tree";
        // The tree's box collider is added disabled.
        Box(tree, new Vector3(0, 3, 0), new Vector3(1, 6, 1)).enabled = false;
        Obj("Branch", trees, 0, 4, 0);
        var breaker = Obj("Harvester", null, -20, 0, 16);
        Box(breaker, Vector3.zero, new Vector3(3, 3, 3), true);
        // The harvester's winch close button hides WinchPanel by calling SetActive(false) on it.
        breaker.Add<ObjectBreaker>().winchButtonClose = Btn("Close", winch, winch, "SetActive", false);

        var traffic = Obj("Traffic");
        for (int i = 0; i < 3; i++)
        {
            // Traffic cars at z 100, 300 and 500.
            Obj("TrafficCar" + i, traffic, 0, 0, 100 + i * 200).Add<CarAI>();
        }
        traffic.Add<CarOptimizer>();

        var loggingTruck = Obj("LoggingTruck", null, 30, 0, -30);
        loggingTruck.Add<LoggingTruckManipulator>();
        loggingTruck.Add<LoggingTruckModification>();
        loggingTruck.Add<RefreshUpgrade>();
        loggingTruck.Add<AlignCar>();
        // kostilBody receives the Rigidbody added to the same truck object.
        loggingTruck.Add<kostilBody>().SelfRigidbody = loggingTruck.Add<Rigidbody>();

        // Placed at -500, -500 with a size of 1000 by 1000, the terrain spans -500 to 500 on both
        // X and Z, centred on the origin.
        var terrainObject = Obj("Terrain", null, -500, 0, -500);
        var data = new TerrainData();
        data.size = new Vector3(1000, 600, 1000);
        // Tree positions are fractions of the terrain size, so (0.1, 0, 0.1) lands at world x
        // -400, z -400.
        data.treeInstances = new[]
        {
            new TreeInstance { position = new Vector3(0.1f, 0, 0.1f) },
            new TreeInstance { position = new Vector3(0.2f, 0, 0.3f) },
            new TreeInstance { position = new Vector3(0.6f, 0, 0.4f) },
            new TreeInstance { position = new Vector3(0.9f, 0, 0.8f) }
        };
        terrainObject.Add<Terrain>().terrainData = data;
        // The terrain and its collider share one TerrainData object.
        terrainObject.Add<TerrainCollider>().terrainData = data;
        // Needs Prefabs.TreeMarker, which Prefabs.Register assigns.
        terrainObject.Add<TerrainChange>().objToDestoy = Prefabs.TreeMarker;

        var effects = Obj("Effects");
        var rope = Obj("Rope", effects).Add<Rope>();
        // The rope runs from 5 up to 3 forward, within Effects.
        rope.startPosition = Obj("RopeStart", effects, 0, 5).transform;
        rope.endPosition = Obj("RopeEnd", effects, 0, 0, 3).transform;
        Obj("Shake", effects).Add<ShakeObject>();
        Obj("Pulse", effects).Add<ScileObject>();
        var queue = Obj("Glass", effects);
        var glass = queue.Add<MeshRenderer>();
        glass.sharedMaterials = new[] { new Material(), new Material() };
        // The first of the two new materials becomes the shared material.
        glass.sharedMaterial = glass.sharedMaterials[0];
        var renderQueue = queue.Add<SetRenderQueue>();
        renderQueue.queue = 3000;
        renderQueue.queues = new[] { 3001, 3002 };
    }
}
