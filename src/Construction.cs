using UnityEngine;

namespace Construction
{
    /// <summary>
    /// Crane of the logging truck; its sensitivity grows with the steering upgrade.
    /// </summary>
    public class LoggingTruckManipulator : MonoBehaviour
    {
        public float sensitivity = 1f;
    }

    /// <summary>
    /// Crane controls that the manipulator tutorial refers to.
    /// </summary>
    public class ManipulatorControl : MonoBehaviour
    {
    }
}
