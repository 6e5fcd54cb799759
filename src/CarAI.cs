using UnityEngine;

/// <summary>
/// Marks a traffic car.
/// </summary>
public class CarAI : MonoBehaviour
{
}
