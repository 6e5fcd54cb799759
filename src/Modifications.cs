using UnityEngine;

[RequireComponent(typeof(RCCCarControllerV2))]
public abstract class Modifications : MonoBehaviour {
    protected RCCCarControllerV2 rcc;
    protected float engineModification;
    protected float brakeModification;
    protected float steerModification;

    /// <summary>
    /// Applies upgrades once in Start; values add onto the controller's current torque and brake.
    /// </summary>
    private void Start()
    {
        rcc = gameObject.GetComponent<RCCCarControllerV2>();
        Debug.Log("применение модификаций");
        DoModification();
    }

    protected virtual void DoModification()
    {
        // Assigned, not added, so any existing steerHelper value is replaced.
        rcc.steerHelper = steerModification;
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;
    }
}
