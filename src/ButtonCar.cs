/*
 * Drives one car entry in a garage list. It finds the PlayerData record whose type matches
 * carType, then shows that car's name, price and three upgraded stats. It also switches the buy,
 * use and selected markers from the record's bought and current flags. Buying takes the gold and
 * then selects the car; selecting clears the current flag on every car, marks this one, fires
 * UseCarAction and saves. Each change ends in SetCharacteristics, so the UI is redrawn from the
 * shared record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ButtonCar : MonoBehaviour
{
    [SerializeField] private Button buyCarButton;
    [SerializeField] private Button UseCarButton;
    [SerializeField] private Button SecondUseCarButton;
    [SerializeField] private CarType carType;
    [SerializeField] private Text NameCarText;
    [SerializeField] private Text CostCarText;
    [SerializeField] private Image SelectedCar;
    [SerializeField] private List<GuiCharacteristicsInfo> listCharacteristics;
    [SerializeField] private List<string> NameCharacteristics;

    [SerializeField]
    private CarInfo _infoCar;
    public Action UseCarAction;
    private void Awake()
    {
        // Removing script-added listeners first means a repeated Awake does not wire each handler
        // twice.
        buyCarButton.onClick.RemoveAllListeners();
        buyCarButton.onClick.AddListener(BuyCar);
        UseCarButton.onClick.RemoveAllListeners();
        UseCarButton.onClick.AddListener(UseCar);
        SecondUseCarButton.onClick.RemoveAllListeners();
        SecondUseCarButton.onClick.AddListener(UpdateCar);
    }

    void Start()
    {
        SetCharacteristics();
    }

    private void SetCharacteristics()
    {
        // Takes the first matching record. With no match the result is null and the text
        // assignment below throws, so every carType shown needs a record.
        _infoCar = PlayerData.carInformation.carInfo.FirstOrDefault(car => car.type == carType);

        NameCarText.text = _infoCar.name;
        CostCarText.text = _infoCar.Priсe.ToString();

        // An unbought car shows only the buy button; a bought one shows only the use button.
        buyCarButton.gameObject.SetActive(!_infoCar.Bougth);
        UseCarButton.gameObject.SetActive(_infoCar.Bougth);
        UseCarButton.interactable = _infoCar.Bougth;
        SelectedCar.gameObject.SetActive(_infoCar.current);

        Characteristics();
    }

    private void Characteristics()
    {
        listCharacteristics[0].NameCharacteristicsText.text = NameCharacteristics[0];
        // The shown value is the base plus a fixed step per upgrade level: engineOriginal 100 with
        // EngineUpgrade 2 gives 100 + 2*20 = 140. Brake uses steps of 15 and steer uses 20, and
        // both lists need at least three entries.
        listCharacteristics[0].CountText.text = (_infoCar.engineOriginal + _infoCar.EngineUpgrade*20).ToString();

        listCharacteristics[1].NameCharacteristicsText.text = NameCharacteristics[1];
        listCharacteristics[1].CountText.text = (_infoCar.brakeOriginal + _infoCar.BrakeUpgrade*15).ToString();

        listCharacteristics[2].NameCharacteristicsText.text = NameCharacteristics[2];
        listCharacteristics[2].CountText.text = (_infoCar.steerOriginal + _infoCar.SteerUpgrade*20).ToString();
    }

    private void BuyCar()
    {
        // Gold equal to the price is enough; only a shortfall stops the purchase.
        if (PlayerData.Gold < _infoCar.Priсe) return;

        // Set before UseCar runs, because UseCar returns early for unbought cars.
        _infoCar.Bougth = true;

        Debug.Log(PlayerData.Gold);
        PlayerData.Gold -= _infoCar.Priсe;
        Debug.Log(PlayerData.Gold);

        SetCharacteristics();
        GameObject helper = Instantiate(Resources.Load("Prefabs/Helper")) as GameObject;
        if (helper != null)
        {
            helper.GetComponentInChildren<Text>().text = "Good choice! I’ll definitely help you work better.";
        }
        
        UseCar();
        PlayerData.instance.SaveData();
        
    }

    private void UseCar()
    {
        if (!_infoCar.Bougth) return;
        // Clears the current flag on all cars so that only the matching car is left selected after
        // the loop.
        PlayerData.carInformation.carInfo.ForEach(car => { car.current = false; });

        foreach (var car in PlayerData.carInformation.carInfo)
        {
            if (car.type != carType) continue;
            car.current = true;
            _infoCar.current = true;
            SetCharacteristics();
            break;
        }

        if (UseCarAction != null)
        {
            UseCarAction.Invoke();
        }

        PlayerData.instance.SaveData();
    }

    private void UpdateCar()
    {
        UseCar();
    }

    private void OnEnable()
    {
        if (_infoCar == null) return;
        SetCharacteristics();
    }
}
