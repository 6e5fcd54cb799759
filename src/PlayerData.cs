/*
 * Keeps player progress for the session in one persistent object: the first instance survives
 * scene loads, loads the car and level-pack assets from Resources, greets the player and restores
 * saved data, and later copies destroy themselves. Gold is stored in PlayerPrefs and the remaining
 * state in a BinaryFormatter file under persistentDataPath, and SaveData writes both. Most state
 * is static, so other scripts read it directly but save through PlayerData.instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using DG.Tweening;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance;

    public static CarInformation carInformation;
    public static LevelPackInformation levelPackInformation;
    public static int missionLevel;

    public static int steeringType;
    public static bool isTutorialCompleted;
    public static bool menuSteeringChoose;

    public static bool CrosPropmoShowed;

    public static bool isLoadedFromGame;

    public static Action OnGoldChanged;
    public static Action OnTutorialCompleted;
    public bool SkipMessageStart;
    static int gold;
    /// <summary>
    /// Index into levelPackInformation.levelPackInfo used by CurrentLevelPackInfo.
    /// </summary>
    public static int missionPack = 1;

    /// <summary>
    /// Setting Gold raises OnGoldChanged; the direct writes to the gold field in LoadData and
    /// LoadDefault do not.
    /// </summary>
    public static int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            if (OnGoldChanged != null)
            {
                OnGoldChanged();
            }
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            // Load Data
            carInformation = Resources.Load<CarInformation>("Data/CarInfo");
            levelPackInformation = Resources.Load<LevelPackInformation>("Data/level_pack_information");

            GameObject helper = Instantiate(Resources.Load("Prefabs/Helper")) as GameObject;
            // NotFirstTime is set on the first launch, so only that launch shows the first
            // greeting; ClearData deletes the key again.
            if (!PlayerPrefs.HasKey("NotFirstTime"))
            {
                helper.GetComponentInChildren<UnityEngine.UI.Text>().text = "Welcome, driver! A lot people need out there need our help, so let’s waster no time!";
                PlayerPrefs.SetString("NotFirstTime", "NotFirstTime");
            }
            else
            {
                helper.GetComponentInChildren<UnityEngine.UI.Text>().text = "Welcome back! Ready for another busy day?";
            }


            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        SkipMessageStart = false;
    }

    private string savePath = "/playerDatav0_1.dat";

    public void LoadData()
    {
        // A missing GoldCurrent key means there is no save, or ClearData wiped it, so defaults are
        // built and written; otherwise gold comes from PlayerPrefs and the rest from the file.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
        }
        else
        {

            gold = PlayerPrefs.GetInt("GoldCurrent");
            LoadBinaryFile();
               
        }
    }

    void LoadDefault()
    {
        gold = Debug.isDebugBuild ? 100500 : 3000;
        gold = 3000;
        isTutorialCompleted = false;
        menuSteeringChoose = false;
        // Initialize runs before SaveData so the written file already has the first car owned and
        // selected.
        Initialize();
        SaveData();
    }

    public void TutorialCompleted()
    {
        if (!isTutorialCompleted)
        {
            isTutorialCompleted = true;
            if (OnTutorialCompleted != null)
            {
                OnTutorialCompleted();
            }
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.Save();
        SaveToBinaryFile();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    [ContextMenu("Clear")]
    public void ClearData()
    {

        // PlayerPrefs are wiped first so that LoadDefault, which saves, starts from empty keys;
        // the assets are reset in memory before the first car is owned again.
        PlayerPrefs.DeleteAll();
        levelPackInformation.Clear();
        carInformation.Clear();
        LoadDefault();


    }

    void SaveToBinaryFile()
    {
        // File.Create truncates an existing save, so each call rewrites the whole file.
        using (FileStream fileStream = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            Debug.Log("Save game count of levelPackInformation.levelPackInfo: " + levelPackInformation.levelPackInfo.Count);
            GameData data = new GameData()
            {
                steeringType = steeringType,
                isTutorialCompleted = isTutorialCompleted,
                menuSteeringChoose = menuSteeringChoose,
                cars = carInformation.carInfo.ToArray(),
                levelPackInfo = levelPackInformation.levelPackInfo.ToArray(),
                currentCar = CarType.RedPickup,
                isLoadedFromGame = isLoadedFromGame
            };
            binaryFormatter.Serialize(fileStream, data);
        }
    }

    void LoadBinaryFile()
    {
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream fileStream = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                GameData data = (GameData)binaryFormatter.Deserialize(fileStream);
                steeringType = data.steeringType;
                isTutorialCompleted = data.isTutorialCompleted;
                menuSteeringChoose = data.menuSteeringChoose;
                // The asset lists are replaced by lists built from the deserialized arrays, so
                // after loading, the cars and packs in memory are the saved objects and not the
                // asset's own entries.
                carInformation.carInfo = new List<CarInfo>(data.cars);
                levelPackInformation.levelPackInfo = new List<LevelPackInfo>(data.levelPackInfo);
                isLoadedFromGame = data.isLoadedFromGame;
                Debug.Log("Load game count of levelPackInformation.levelPackInfo: " + levelPackInformation.levelPackInfo.Count);
            }
        }
        else
        {
            // When the PlayerPrefs key exists but the file does not, the cars get their default
            // selection and a file is written so the next launch finds one.
            Initialize();
            SaveToBinaryFile();
        }
    }

    void Initialize()
    {
        // Deselects every car, then owns and selects index 0, so the car list must not be empty.
        carInformation.carInfo.ForEach(car => car.current = false);
        carInformation.carInfo[0].Bougth = true;
        carInformation.carInfo[0].current = true;
    }
}
