// Stand-in for the car-controller plug-in (RCC* types): plain fields and the calls the scripts
// make; no car physics.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The truck's controller: drive settings the scripts set and read.</summary>
public class RCCCarControllerV2 : MonoBehaviour
{
    public float engineTorque = 300f;
    public float brake = 100f;
    public float maxspeed = 100f;
    public float steerHelper = 0.1f;
    public float speed;
    public int currentGear;
    public bool reverseGear;
    public bool automaticGear = true;
    public bool difflock;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    // Starts on, so a car can be attached before the tow button is touched.
    public bool towOn = true;
    public bool towCoupled;

    /// <summary>Started by name: 0 puts in drive, -1 puts in reverse (gear 0, reverseGear set).</summary>
    public IEnumerator ChangingGear(int gear)
    {
        reverseGear = gear == -1;
        currentGear = gear == -1 ? 0 : gear;
        yield break;
    }
}

/// <summary>The follow camera; towPosition and distance tell its place.</summary>
public class RCCCarCamera : MonoBehaviour
{
    public static RCCCarCamera instance;
    public Transform playerCar;
    public bool towPosition;
    public float distance = 6f;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>Moves to the towing place.</summary>
    public void SetNewPositionCamera()
    {
        towPosition = true;
        distance = 10f;
    }

    /// <summary>Moves back to the usual place.</summary>
    public void SetOldPositionCamera()
    {
        towPosition = false;
        distance = 6f;
    }
}

/// <summary>Switches between camera objects by count.</summary>
public class RCCCamManager : MonoBehaviour
{
    public GameObject[] cameras = new GameObject[0];
    public int cameraChangeCount;
    public int currentCamera;

    /// <summary>Activates camera count % length only; with no cameras just records the count.</summary>
    public void ChangeCamera()
    {
        if (cameras == null || cameras.Length == 0)
        {
            currentCamera = cameraChangeCount;
            return;
        }
        currentCamera = cameraChangeCount % cameras.Length;
        for (int i = 0; i < cameras.Length; i++)
        {
            if (cameras[i] != null)
            {
                cameras[i].SetActive(i == currentCamera);
            }
        }
    }
}

/// <summary>The tow button: a click toggles towOn of the truck (tagged Player); CarDecouple fires when it goes off.</summary>
public class RCCUIDashboardButton : MonoBehaviour
{
    public Action CarDecouple;

    private void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(ToggleTow);
        }
    }

    private void ToggleTow()
    {
        GameObject truck = GameObject.FindGameObjectWithTag("Player");
        RCCCarControllerV2 car = truck != null ? truck.GetComponent<RCCCarControllerV2>() : null;
        if (car == null)
        {
            return;
        }
        car.towOn = !car.towOn;
        if (!car.towOn && CarDecouple != null)
        {
            CarDecouple();
        }
    }
}
