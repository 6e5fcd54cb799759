using UnityEngine;
using Construction;

[RequireComponent(typeof(LoggingTruckManipulator))]
public class LoggingTruckModification : Modifications {
    protected override void DoModification()
    {
        rcc.engineTorque += engineModification;
        rcc.brake += brakeModification;
        LoggingTruckManipulator manip = gameObject.GetComponent<LoggingTruckManipulator>();
        // Steering upgrade is scaled down by 5 for the manipulator, e.g. 10 adds 2 to sensitivity.
        manip.sensitivity += (steerModification / 5);
    }
}
