using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public float destrucitonForce;
    bool blocked;
    void Start()
    {
        blocked = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Blocked is set before adding the Rigidbody, so a second trigger never adds another one.
        if (other.tag == "Player" && !blocked)
        {
            blocked = true;
            Rigidbody t = gameObject.AddComponent<Rigidbody>();
            t.mass = 100;
            t.angularDrag = 5;
            t.isKinematic = false;
            t.useGravity = true;
            // The push follows the line from the player to the object.
            t.AddForce((transform.position - other.gameObject.transform.position).normalized * destrucitonForce, ForceMode.Impulse);
        }
    }
}
