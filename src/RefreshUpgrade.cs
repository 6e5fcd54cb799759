/*
 * Applies the current car's upgrades once for each spawned car: each engine or brake level adds
 * 300 to torque or brake, so level 2 adds 600, and then the component removes itself.
 */
using UnityEngine;

public class RefreshUpgrade : MonoBehaviour
{
    void Start()
    {
        RCCCarControllerV2 car = GetComponent<RCCCarControllerV2>();
        var current = PlayerData.carInformation.currentCar;
        if (current != null)
        {
            car.engineTorque += 300 * current.EngineUpgrade;
            car.brake += 300 * current.BrakeUpgrade;

        }
        Destroy(this);
    }

}
