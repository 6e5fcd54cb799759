using UnityEngine;

/// <summary>
/// Load progress shown while a scene loads.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public float value;
}
