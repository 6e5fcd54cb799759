using UnityEngine;

/// <summary>
/// Guide arrow that turns towards its target every frame.
/// </summary>
public class TargetArrow : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
    }
}
