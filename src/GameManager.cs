/*
 * Runs a mission scene: Awake initialises the object pool and task controller, spawns and
 * configures the player's truck from saved car data, and loads a hidden helper message box, and
 * Start reads saves, applies steering and wires the gear and diff-lock buttons. The task
 * controller's MissionCompleted event leads to ShowWinMenu, while lose triggers call GameOver, and
 * both freeze play through Time.timeScale. Pause, win and lose screens share that time scale, and
 * OnSceneLoaded resets it to 1 on every scene load. Restart, NextLevel and Menu resume time,
 * update PlayerData and load the next scene, using a DLC loader when the current pack needs it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
using DigitalRuby.RainMaker;
using AppAdvisory.VSRATE;
using DLCSystem;

public class GameManager : MonoBehaviour
{
    public static GameManager instance
    {
        get
        {
            // Looked up lazily and cached; after a scene change the destroyed cached object
            // compares equal to null under Unity's rules, so the next access searches again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    private static GameManager _instance;

    public MonoPull pull;

    [Tooltip("Mission regime win menu")] public WinScreen winMenu;

    public TaskController taskController;
    public GameObject lose_screen;
    /// <summary>
    /// Static, so it survives scene reloads; compared on each loss to spot the first loss on a new
    /// mission level.
    /// </summary>
    private static int        lastLoseLevel;

    [Header("Tutorials")] public TutorialController tutorialController;
    private                      Text               _helperText;
    private                      GameObject         _helper;

    [Header("GUIs")]
    [Tooltip("Shared between all cars GUI")]
    public         GameObject commonGUI;
    [Tooltip("Shared between all cars car GUI")]
    public GameObject commonCarGUI;
    [Tooltip("Tow truck GUI")]
    public GameObject towGUI;

    public GameObject towCarGUI;

    public GameObject lowOnButton;
    public GameObject lowOffButton;
    bool              lowGear;

    public GameObject diffLockOnButton;
    public GameObject diffLockOffButton;
    Button            diff, low;

    public  bool rain;
    private bool diffLock;

    [HideInInspector] public Transform playerTransform;

    public RCCCarControllerV2 PlayerCarControllerV2;

    [Header("GUI For Linking")] public Button           gearBoxButton;
    public                             Scrollbar        gearBoxScrollbar;
    public                             Button           attachCarButton;
    public                             Button           driveModeButton;
    public                             RCCUIDashboardButton towButton;
    public                             ManipulatorScrollbar craneScollbar;
    public                             ManipulatorScrollbar handScrollbar;
    public                             ManipulatorScrollbar craneRotScollbar;

    [Header("Offroad Settings")]
    public RainScript rainScript;

    public bool  inDirt;
    public bool  isRain;
    public float rainIntensity = 1f;
    public  Image DirtImage;
    private static Action<CarInfo> dv;
    public         AudioSource    MudAudioSource;
    public         AudioSource    SplashAudioSource;

    public CarView[] cars;

    [HideInInspector]
    public CarView playerCar;

    public LoadingScreen LoadScreen;

    public GameObject CameraMap;

    private void Awake()
    {
        // The task controller is initialised before ChooseCar, which reads
        // taskController.currentTask.StartPosition to place the truck.
        pull.Init();
        taskController.Init();
        ChooseCar();

        // The helper box is created hidden here and shown later through OpenHelper with a message.
        _helper = Instantiate((GameObject)Resources.Load("Prefabs/Helper"));
        
        if (_helper != null)
        {
            _helperText = _helper.GetComponentInChildren<Text>();
        }

        if (_helper != null) _helper.SetActive(false);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Pause leaves Time.timeScale at 0 and that value carries across scene loads, so every
        // newly loaded scene starts running again.
        Time.timeScale = 1f;
    }

    void Start()
    {
        GMHZ_Show.Instance.ShowNow();
        taskController.MissionCompleted += ShowWinMenu;
        
        SceneManager.sceneLoaded += OnSceneLoaded;
       
        PlayerData.instance.LoadData();
        // PlayerCarControllerV2 was set by ChooseCar during Awake, which Unity runs before this
        // Start, so the steering setting applies to the spawned truck.
        SetStereringType(PlayerData.steeringType);
        driveModeButton.onClick.RemoveAllListeners();
        driveModeButton.onClick.AddListener(() => SwitchWorkMode(false));

        // GetComponentInParent also checks the object itself; if no Button is found, both
        // diff-lock indicators are hidden and the feature is unavailable.
        diff = diffLockOffButton.GetComponentInParent<Button>();
        if (diff)
        {
            diff.onClick.RemoveAllListeners();
            diff.onClick.AddListener(DiffLock);
        }
        else
        {
            diffLockOffButton.SetActive(false);
            diffLockOnButton.SetActive(false);
        }

        // The low-gear button is found and handled the same way as the diff-lock button.
        low = lowOnButton.GetComponentInParent<Button>();
        if (low)
        {
            low.onClick.RemoveAllListeners();
            low.onClick.AddListener(LowGear);
        }
        else
        {
            lowOnButton.SetActive(false);
            lowOffButton.SetActive(false);
        }
    }

    public void AddGold(int reward)
    {
        PlayerData.Gold += reward;
    }

    void ChooseCar()
    {
        {
            var carGameObject = Resources.Load<GameObject>("Cars/" + PlayerData.carInformation.currentCar.type);
            // Spawned 100 units above the start point, then lowered onto the ground below.
            playerCar = Instantiate(carGameObject, taskController.currentTask.StartPosition.position + Vector3.up * 100,
                Quaternion.identity).GetComponent<CarView>();
            playerCar.view.SetActive(true);
            playerCar.view.GetComponent<RCCCarControllerV2>().enabled = true;
            var towGear = playerCar.GetComponent<TowGear>();
            towGear.gearBoxButton    = gearBoxButton;
            towGear.gearBoxScrollbar = gearBoxScrollbar;
            var towController = playerCar.GetComponent<TowController>();
            towController.Init(attachCarButton,towButton,driveModeButton);
            // Each engine upgrade adds 20 before scaling: engineOriginal 100, two upgrades and
            // engineKoef 1.5 give (100 + 40) * 1.5 = 210.
            playerCar.view.GetComponent<RCCCarControllerV2>().engineTorque =
                (PlayerData.carInformation.currentCar.engineOriginal + 20 *
                    PlayerData.carInformation.currentCar.EngineUpgrade) * PlayerData.carInformation.engineKoef;
            // Brakes follow the same pattern with 15 per upgrade: brakeOriginal 50, one upgrade
            // and brakeKoef 2 give (50 + 15) * 2 = 130.
            playerCar.view.GetComponent<RCCCarControllerV2>().brake = (PlayerData.carInformation.currentCar.brakeOriginal + 15 *
                                                                       PlayerData.carInformation.currentCar.BrakeUpgrade) * PlayerData.carInformation.brakeKoef; 

            var particles = playerCar.view.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].transform.gameObject.SetActive(true);
            }

            var dirtContainer = playerCar.transform.Find("DirtParticles");

            for (int i = 0; i < dirtContainer.childCount - 1; i++)
                dirtContainer.GetChild(i).gameObject.SetActive(true);
            inDirt = false;
            playerTransform = playerCar.transform;
            FindObjectOfType<RCCCarCamera>().playerCar = this.playerTransform;
            PlayerCarControllerV2 = playerCar.view.GetComponent<RCCCarControllerV2>();
            towGear.Init();
            commonGUI.SetActive(true);
            commonCarGUI.SetActive(true);

            if (taskController.currentTask.StartPosition != null)
            {
                playerTransform.transform.rotation = taskController.currentTask.StartPosition.rotation;
                if (playerCar.FloorTransform!= null)
                {
                    RaycastHit hit;
                    // Casts straight down from the truck's floor point; the hit distance is how
                    // far the truck must drop to rest on the surface below.
                    if (!Physics.Raycast(new Ray(playerCar.FloorTransform.position, Vector3.down), out hit))
                    {
                        return;
                    }

                    var diff = Vector3.down* hit.distance;
                    playerCar.transform.position += diff;
                }
                else
                {
                    playerTransform.transform.position = taskController.currentTask.StartPosition.position;
                }
               
                
            }
        }
        // Work mode is on while the truck settles; StartDrive turns it off one second later,
        // measured in scaled time.
        SwitchWorkMode(true);
        Invoke("StartDrive", 1);
    }

    void StartDrive()
    {
        SwitchWorkMode(false);
    }

    public void TutorialCompleted()
    {
        PlayerData.instance.TutorialCompleted();
       PlayerData.instance.SaveData();
    }

    /// <summary>
    /// Sets the tow controller's mode; ChooseCar turns it on at spawn, and StartDrive and the
    /// drive-mode button turn it off.
    /// </summary>
    public void SwitchWorkMode(bool workMode)
    {
        playerCar.GetComponent<TowController>().workMode = workMode;
    }
    

    public void ShowWinMenu()
    {
        // Asks for a rating on odd mission levels from 7 up: 7, 9, 11 and so on.
        if (PlayerData.missionLevel >= 7 && PlayerData.missionLevel % 2 == 1)
        {
            RateUsManager.ShowRateUsMessage();
        }
        AudioManager.instance.PlaySound("win");
        Pause();
        foreach (GameObject markerGui in taskController.gameGUI)
            markerGui.SetActive(false);
        towCarGUI.SetActive(false);
        towGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
  
    }

    public void DiffLock()
    {
        // The indicators show the state being switched to: when diff lock is off, the On indicator
        // appears.
        if (instance.diffLock)
        {
            diffLockOnButton.SetActive(false);
            diffLockOffButton.SetActive(true);
        }
        else
        {
            diffLockOnButton.SetActive(true);
            diffLockOffButton.SetActive(false);
        }

        RCCCarControllerV2 currentCar = PlayerCarControllerV2;
        if (diffLock)
        {
            // Turning diff lock off also puts the gearbox back on automatic.
            currentCar.automaticGear = true;
            currentCar.difflock = false;
            diffLock = false;
        }
        else
        {
            currentCar.difflock = true;
            diffLock = true;
        }
    }

    public void LowGear()
    {
        if (instance.lowGear)
        {
            lowOnButton.SetActive(false);
            lowOffButton.SetActive(true);
        }
        else
        {
            lowOnButton.SetActive(true);
            lowOffButton.SetActive(false);
        }

        RCCCarControllerV2 currentCar = PlayerCarControllerV2;
        // Low gear trades top speed for pulling force and back: torque 300 with max speed 100
        // becomes 600 and 50 when enabled, then 300 and 100 again when disabled.
        if (lowGear)
        {
            currentCar.automaticGear = true;
            currentCar.engineTorque = currentCar.engineTorque / 2;
            currentCar.maxspeed = currentCar.maxspeed * 2;
            lowGear = false;
        }
        else
        {
            // When not reversing, entering low gear drops to gear 0 and switches to manual
            // shifting.
            if (!currentCar.reverseGear)
            {
                currentCar.currentGear = 0;
            }
            currentCar.automaticGear = false;
           
            currentCar.engineTorque = currentCar.engineTorque * 2;
            currentCar.maxspeed = (currentCar.maxspeed / 2);
            

            lowGear = true;
        }
    }

    /// <summary>
    /// The string overload does the same at once with a caller-given message; this one lets two
    /// scaled seconds pass through ShowGameOver before pausing and showing the lose screen with a
    /// fixed message.
    /// </summary>
    public void GameOver()
    {
        foreach (GameObject markerGui in taskController.gameGUI)
            markerGui.SetActive(false);
        towGUI.SetActive(false);
        towCarGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        FindObjectOfType<RCCCamManager>().cameraChangeCount = 10;
        FindObjectOfType<RCCCamManager>().ChangeCamera();
       

        StartCoroutine("ShowGameOver");
    }

    public void GameOver(string text)
    {
        foreach (GameObject markerGui in taskController.gameGUI)
           markerGui.SetActive(false);
        towGUI.SetActive(false);
        towCarGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        FindObjectOfType<RCCCamManager>().cameraChangeCount = 10;
        FindObjectOfType<RCCCamManager>().ChangeCamera();
        Pause();
        lose_screen.SetActive(true);
        OpenHelper(text);
        AudioManager.instance.PlaySound("fail");
        GMHZ_Show.Instance.ShowNow();
        
        // Resets the per-level loss count only on the first loss at a mission level different from
        // the last one recorded.
        if (PlayerData.missionLevel != lastLoseLevel)
        {
            lastLoseLevel  = PlayerData.missionLevel;
            loseThatLevel  = 0;
        }
    }
    

    public void OpenHelper(string text)
    {
        _helperText.text = text;
        _helper.SetActive(true);
    }

    IEnumerator ShowGameOver()
    {
        // WaitForSeconds uses scaled time, so the delay also stalls if time is already paused.
        yield return new WaitForSeconds(2);
        Pause();
        Debug.Log("Game Over");
        lose_screen.SetActive(true);
        OpenHelper("Learn from this fail, driver! And get better next time.");
        AudioManager.instance.PlaySound("fail");
        GMHZ_Show.Instance.ShowNow();
        if (PlayerData.missionLevel != lastLoseLevel)
        {
            lastLoseLevel  = PlayerData.missionLevel;
            loseThatLevel  = 0;
        }
    }

    [ContextMenu("Pause")]
    public void Pause()
    {
        Time.timeScale = 0;
    }

    public void Play()
    {
        Time.timeScale = 1;
    }

    public void Restart()
    {
        Play();

        // Restarting the very first mission of the first pack forces the first car as current,
        // clearing the flag on every other car.
        if (PlayerData.missionPack == 0 && PlayerData.missionLevel == 0)
        {
            PlayerData.carInformation.carInfo.ForEach(car => car.current = false);
            PlayerData.carInformation.carInfo[0].current = true;
        }

        LoadGameLevel();
    }

    private void LoadGameLevel()
    {
        var sceneName = PlayerData.levelPackInformation.CurrentLevelPackInfo.SceneName;
        // DLC packs show the loading backdrop and load through DLCManager; built-in packs use
        // Loading.LoadLevel.
        if (!PlayerData.levelPackInformation.CurrentLevelPackInfo.isDLC)
        {
            Loading.LoadLevel(sceneName);
        }
        else
        {
            Loading.Instance.Back.SetActive(true);
            DLCManager.Instance.LoadSceneFromDLC(sceneName);
        }
    }

    public void Menu()
    {
        instance.Play();
        // Time resumes before leaving, and the flag and other player data are saved before the
        // menu scene loads.
        PlayerData.isLoadedFromGame = true;
        PlayerData.instance.SaveData();
        Loading.LoadLevel("Menu");
    }

    public void NextLevel()
    {
        int highestLevel = PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel;

        // At the pack's highest level there is no next mission, so the game returns to the menu
        // instead.
        if (PlayerData.missionLevel == highestLevel)
        {
            Menu();
            return;
        }

        instance.Play();
        // The level is advanced and saved before loading, so the new scene starts on the next
        // mission.
        PlayerData.missionLevel++;
        PlayerData.instance.SaveData();
        LoadGameLevel();
    }

    IEnumerator cr_LoadLevel(string scene)
    {
        // Copies load progress into the loading screen every frame until the load reports done,
        // then resumes time two frames later.
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        while (!ao.isDone)
        {
            LoadScreen.value = ao.progress;
            yield return null;
        }

        yield return null;
        ao.allowSceneActivation = true;

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Play();
    }

    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        // Jumps straight to the pack's currentHighestLevel and loads the Game scene.
        PlayerData.missionLevel = PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel;
        Loading.LoadLevel("Game");
    }

    [ContextMenu("Delete All Saves")]
    public void DeleteAll()
    {
        // Erases every PlayerPrefs key, clearing all saves.
        PlayerPrefs.DeleteAll();
        Debug.Log("All Saves Deleted ");
    }

    [ContextMenu("Disable Convex")]
    void DisableConvex()
    {
        // Only active objects are returned, so mesh colliders on inactive objects stay as they
        // are.
        MeshCollider[] meshColliders = FindObjectsOfType<MeshCollider>();

        foreach (MeshCollider meshCollider in meshColliders)
        {
            meshCollider.convex = false;
        }
    }

    public void SetStereringType(int type)
    {
        PlayerData.steeringType = type;
        Debug.Log("Exception " + type);
        var car = PlayerCarControllerV2;

        // Type 1 uses the on-screen wheel, 2 the accelerometer and 3 neither; any other value
        // leaves the controller's flags unchanged but is still stored.
        if (PlayerData.steeringType == 1)
        {
            car.steeringWheelControl = true;
            car.useAccelerometerForSteer = false;
        }

        if (PlayerData.steeringType == 2)
        {
            car.steeringWheelControl = false;
            car.useAccelerometerForSteer = true;
        }

        if (PlayerData.steeringType == 3)
        {
            car.useAccelerometerForSteer = false;
            car.steeringWheelControl = false;
        }
        // A failed save is logged and swallowed, so the new steering type stays applied for this
        // session.
        try
        {
             PlayerData.instance.SaveData();
        }
        catch (Exception)
        {
            Debug.Log("SaveException");
        }        
    }

    public void Popup(string message)
    {
        // Takes a Popup from the pool, shows it in white at the truck, then nudges it 0.2 up along
        // the truck's own up axis.
        var newPopup = pull.Pop("Popup").GetComponent<InGamePopup>();
        newPopup.Show(playerTransform.position, Color.white, message, 0f);
        newPopup.transform.Translate(0, 0.2f, 0, playerTransform);
    }

    private static int loseThatLevel = 0;
}
