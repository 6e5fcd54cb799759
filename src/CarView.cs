using UnityEngine;

/// <summary>
/// A truck's model and the point under it that is dropped onto the ground.
/// </summary>
public class CarView : MonoBehaviour
{
    public GameObject view;
    public Transform FloorTransform;
    public CarType type;
}
