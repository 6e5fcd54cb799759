using UnityEngine;

/// <summary>
/// Marks a truck parked on the tutorial's position.
/// </summary>
public class TutorialPosition : MonoBehaviour
{
}
