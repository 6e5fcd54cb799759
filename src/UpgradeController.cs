/*
 * Drives the garage upgrade screen. On enable it switches to the garage camera, shows only the
 * model of the car marked current in PlayerData, and fills the three upgrade buttons with that
 * car's engine, brake and steering stats. Picking a button goes through OnUseUpdate to
 * UpdateValues, which highlights it, shows the next level's price and wires the upgrade button to
 * the matching purchase method. Each purchase takes gold, raises the level, redraws the panel and
 * saves. OnDisable restores the main camera and unsubscribes the buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    [SerializeField] private GameObject _cameraGameObject;
    [SerializeField] private GameObject _mainCamera;
    [SerializeField] private List<CarView> _carList;
    [SerializeField] private List<ButtonUpdate> _buttonsUpgrade;

    [SerializeField] private Transform _garageCars;

    [SerializeField] private Text _moneyText;

    [SerializeField] private Text _infoUpgradeText;
    [SerializeField] private Text _infoCountUpgradeText;
    [SerializeField] private Text _goldUpgradeText;

    [SerializeField] private Button _updateButton;

    [SerializeField] private Button _startGameButton;

    [SerializeField] private GameObject _loadingBack;

    /// <summary>
    /// Car whose stats the panel shows, taken from PlayerData by SetCurrentCarUpdate on enable.
    /// </summary>
    private CarInfo _currentCarInfo;
    /// <summary>
    /// Category and button last picked; the purchase methods reuse them to redraw the panel after
    /// buying.
    /// </summary>
    private UpgradeType _currentType;
    private ButtonUpdate _currentUpdate;
    
    private void OnEnable()
    {
        if (_cameraGameObject != null)
        {
            _cameraGameObject.SetActive(true);
        }

        if (_mainCamera != null)
        {
            _mainCamera.SetActive(false);
        }

        _moneyText.text = PlayerData.Gold.ToString();

        _infoUpgradeText.text = "CHOOSE UPGRADE";
        _infoCountUpgradeText.text = string.Empty;

        // An empty or unassigned list is filled from the CarView children of _garageCars; either
        // way every model is hidden so ShowSelectCar can reveal just one.
        if (_carList == null || (_carList != null && _carList.Count == 0))
        {
            _carList = new List<CarView>(_garageCars.GetComponentsInChildren<CarView>());
            foreach (var item in _carList)
            {
                item.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (var item in _carList)
            {
                item.gameObject.SetActive(false);
            }
        }

        // Must run before the Init calls and ShowSelectCar, which both read _currentCarInfo.
        SetCurrentCarUpdate();

        _updateButton.gameObject.SetActive(false);

        // Shown stat is base plus a fixed step per level: +20 for engine and tires, +15 for
        // brakes. For example, engineOriginal 100 with EngineUpgrade 3 shows 160. The 15 passed
        // here is the same number the Max properties use as the level limit.
        _buttonsUpgrade[0].Init(_currentCarInfo.engineOriginal + _currentCarInfo.EngineUpgrade * 20, _currentCarInfo.EngineUpgrade, 15, "ENGINE", UpgradeType.engine);
        _buttonsUpgrade[1].Init(_currentCarInfo.brakeOriginal + _currentCarInfo.BrakeUpgrade * 15, _currentCarInfo.BrakeUpgrade, 15, "BREAKS", UpgradeType.brake);
        _buttonsUpgrade[2].Init(_currentCarInfo.steerOriginal + _currentCarInfo.SteerUpgrade * 20, _currentCarInfo.SteerUpgrade, 15, "TIRES", UpgradeType.steer);

        ShowSelectCar();

        // Subscribed on each enable and removed in OnDisable, so a click reaches OnUseUpdate once.
        foreach (var item in _buttonsUpgrade)
        {
            item.UseUpdateAction += OnUseUpdate;
        }

        // Clearing first keeps repeated enables from stacking LoadGameLevel listeners.
        _startGameButton.onClick.RemoveAllListeners();
        _startGameButton.onClick.AddListener(LoadGameLevel);
    }

    private void OnUseUpdate(UpgradeType type, ButtonUpdate update)
    {
        _currentType = type;
        _currentUpdate = update;
        UpdateValues(_currentType, _currentUpdate);
    }

    /// <summary>
    /// Redraws the panel for one category. It refreshes the highlight and gold, then either shows
    /// the next price and stat gain with the upgrade button enabled, or at the level limit keeps
    /// the button hidden with the default prompt.
    /// </summary>
    private void UpdateValues(UpgradeType type, ButtonUpdate update)
    {
        UpdateUpgradesColor(update);

        // The old listener is removed so the upgrade button runs only the purchase for the
        // category now shown.
        _updateButton.onClick.RemoveAllListeners();
        _moneyText.text = PlayerData.Gold.ToString();
        _infoCountUpgradeText.text = string.Empty;
        _updateButton.gameObject.SetActive(false);

        switch (type)
        {
            case UpgradeType.engine:
                
                _updateButton.onClick.AddListener(UpgradeEngine);
                update.UpdateData(_currentCarInfo.engineOriginal + _currentCarInfo.EngineUpgrade * 20, _currentCarInfo.EngineUpgrade, 15);

                if (MaxEngineUpgrade == false)
                {
                    // Price rises by 50 per level owned: level 0 costs 300, level 4 costs 500.
                    _goldUpgradeText.text = (300 + (_currentCarInfo.EngineUpgrade * 50)).ToString();
                    // Shows the current stat; the gain of the next level goes in the count text.
                    _infoUpgradeText.text = "ENGINE " + (_currentCarInfo.engineOriginal + _currentCarInfo.EngineUpgrade * 20);
                    _infoCountUpgradeText.text = "+ 20";
                    _updateButton.gameObject.SetActive(true);  
                }
                else
                {
                    _infoUpgradeText.text = "CHOOSE UPGRADE";
                }

                break;
            case UpgradeType.brake:

                _updateButton.onClick.AddListener(UpgradeBreaks);
                update.UpdateData(_currentCarInfo.brakeOriginal + _currentCarInfo.BrakeUpgrade * 15, _currentCarInfo.BrakeUpgrade, 15);

                if (MaxBreaksUpgrade == false)
                {
                    _goldUpgradeText.text = (300 + (_currentCarInfo.BrakeUpgrade * 50)).ToString();
                    _infoUpgradeText.text = "BREAKS " + (_currentCarInfo.brakeOriginal + _currentCarInfo.BrakeUpgrade * 15);
                    _infoCountUpgradeText.text = "+ 15";
                    _updateButton.gameObject.SetActive(true);
                }
                else
                {
                    _infoUpgradeText.text = "CHOOSE UPGRADE";
                }

                break;
            case UpgradeType.steer:

                _updateButton.onClick.AddListener(UpgradeSteering);
                update.UpdateData(_currentCarInfo.steerOriginal + _currentCarInfo.SteerUpgrade * 20, _currentCarInfo.SteerUpgrade, 15);

                if (MaxTiresUpgrade == false)
                {
                    _goldUpgradeText.text = (300 + (_currentCarInfo.SteerUpgrade * 50)).ToString();
                    _infoUpgradeText.text = "TIRES " + (_currentCarInfo.steerOriginal + _currentCarInfo.SteerUpgrade * 20);
                    _infoCountUpgradeText.text = "+ 20";
                    _updateButton.gameObject.SetActive(true);
                }
                else
                {
                    _infoUpgradeText.text = "CHOOSE UPGRADE";
                }

                break;
        }
    }

    private void OnDisable()
    {
        if (_mainCamera != null)
        {
            _mainCamera.SetActive(true);
        }

        if (_cameraGameObject != null)
        {
            _cameraGameObject.SetActive(false);
        }

        foreach (var item in _buttonsUpgrade)
        {
            item.UseUpdateAction -= OnUseUpdate;
        }
    }

    /// <summary>
    /// Clears the highlight on all buttons, then marks the one equal to update; if none matches,
    /// none stays highlighted.
    /// </summary>
    private void UpdateUpgradesColor(ButtonUpdate update)
    {
        foreach (var item in _buttonsUpgrade)
        {
            item.ResetUse();
        }

        foreach (var item in _buttonsUpgrade)
        {
            if (item == update)
            {
                item.Use();
                return;
            }
        }
    }

    private void SetCurrentCarUpdate()
    {
        // Picks the first car whose current flag is set.
        _currentCarInfo = PlayerData.carInformation.carInfo.FirstOrDefault(car => car.current == true);
    }

    private void ShowSelectCar()
    {
        // Reveals the garage model whose type equals the current car's type; if none matches,
        // IndexOf gives -1 and the list indexer throws.
        var showCar = _carList.FirstOrDefault(car => car.type == _currentCarInfo.type);
        _carList[_carList.IndexOf(showCar)].gameObject.SetActive(true);
    }

    /// <summary>
    /// Level 15 or more counts as maxed; UpdateValues then leaves the upgrade button hidden.
    /// </summary>
    private bool MaxEngineUpgrade
    {
        get
        {
            return _currentCarInfo.EngineUpgrade >= 15;
        }
    }

    private bool MaxBreaksUpgrade
    {
        get
        {
            return _currentCarInfo.BrakeUpgrade >= 15;
        }
    }

    private bool MaxTiresUpgrade
    {
        get
        {
            return _currentCarInfo.SteerUpgrade >= 15;
        }
    }

    private void UpgradeEngine()
    {
        // Pays the price of the current level only if gold covers it, then raises the level,
        // redraws the panel with the new price and saves.
        if(_currentCarInfo.EngineUpgrade <= 15 && (300 + (50 * _currentCarInfo.EngineUpgrade)) <= PlayerData.Gold)
        {
            PlayerData.Gold -= (300 + (50 * _currentCarInfo.EngineUpgrade));
            _currentCarInfo.EngineUpgrade++;
            UpdateValues(_currentType, _currentUpdate);
            PlayerData.instance.SaveData();
        }
    }
    
    private void UpgradeBreaks()
    {
        if (_currentCarInfo.BrakeUpgrade <= 15 && (300 + (50 * _currentCarInfo.BrakeUpgrade)) <= PlayerData.Gold)
        {
            PlayerData.Gold -= (300 + (50 * _currentCarInfo.BrakeUpgrade));
            _currentCarInfo.BrakeUpgrade++;
            UpdateValues(_currentType, _currentUpdate);
            PlayerData.instance.SaveData();
        }
    }

    private void UpgradeSteering()
    {
        if (_currentCarInfo.SteerUpgrade <= 15 && (300 + (50 * _currentCarInfo.SteerUpgrade)) <= PlayerData.Gold)
        {
            PlayerData.Gold -= (300 + (50 * _currentCarInfo.SteerUpgrade));
            _currentCarInfo.SteerUpgrade++;
            UpdateValues(_currentType, _currentUpdate);
            PlayerData.instance.SaveData();
        }
    }

    public void LoadGameLevel()
    {
        Debug.Log("PlayerData.missionPack " + PlayerData.missionPack);
        Debug.Log("PlayerData.missionLevel " + PlayerData.missionLevel);

        string sceneName = PlayerData.levelPackInformation.CurrentLevelPackInfo.SceneName;

        // Regular packs load through Loading.LoadLevel; DLC packs first show the loading backdrop
        // and load by scene name through the DLC manager.
        if (PlayerData.levelPackInformation.CurrentLevelPackInfo.isDLC == false)
        {
            Loading.LoadLevel(sceneName);
        }
        else
        {
            _loadingBack.SetActive(true);
            DLCSystem.DLCManager.Instance.LoadSceneFromDLC(sceneName);
        }
    }
}
