/*
 * Asset holding the car list with ownership, selection and upgrade levels, plus tuning factors and
 * a driving mode; PlayerData loads it from Resources and replaces its list with the saved one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName ="CarInfo",menuName = "Data/CarInfo")]
public class CarInformation : ScriptableObject
{
    public enum DrivingMode
    {
        DRIVEMODE,
        WORKMODE
    }

    public List<CarInfo> carInfo;
    public float engineKoef;
    public float brakeKoef;
    public float steerKoef;
    public DrivingMode currentDriveMode;

    /// <summary>
    /// Leaves every car unowned, unselected and at upgrade 0; ClearData then runs LoadDefault,
    /// whose Initialize owns and selects the first car again.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < carInfo.Count; i++)
        {
            carInfo[i].Bougth = false;
            carInfo[i].current = false;
            carInfo[i].EngineUpgrade = 0;
            carInfo[i].BrakeUpgrade = 0;
            carInfo[i].SteerUpgrade = 0;
        }
    }

    public CarInfo GetCarOfType(CarType type) { return carInfo.FirstOrDefault(car => car.type == type); }

    /// <summary>
    /// Returns the first car flagged current, or null when none is, which is why RefreshUpgrade
    /// checks for null.
    /// </summary>
    public CarInfo currentCar { get { return carInfo.FirstOrDefault(car => car.current == true); } }


}
