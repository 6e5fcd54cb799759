using UnityEngine;

/// <summary>
/// The crane's hook tip: knows the car whose join point is inside its trigger.
/// </summary>
public class Hook : MonoBehaviour
{
    public CarEvacuation carToEvacuate;

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<JoinCarEvacuation>())
        {
            carToEvacuate = other.GetComponentInParent<CarEvacuation>();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<JoinCarEvacuation>() && carToEvacuate == other.GetComponentInParent<CarEvacuation>())
        {
            carToEvacuate = null;
        }
    }
}
