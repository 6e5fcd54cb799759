/*
 * Snaps the object to the origin, unrotated, whenever it is enabled.
 */
using UnityEngine;

public class AlignCar : MonoBehaviour {

    void OnEnable()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.zero);
    }
}
