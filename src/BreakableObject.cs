/*
 * Turns the object into a falling physics body the first time a Player-tagged collider enters its
 * trigger, pushing it away from that collider with an impulse.
 */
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
        if (other.tag == "Player" && !blocked)
        {
            // Set before the Rigidbody is added so a later trigger cannot add a second one.
            blocked = true;
            Rigidbody body = gameObject.AddComponent<Rigidbody>();
            body.mass = 100;
            body.angularDrag = 5;
            body.isKinematic = false;
            body.useGravity = true;
            // The push follows the line from the player to the object.
            body.AddForce((transform.position - other.gameObject.transform.position).normalized * destrucitonForce, ForceMode.Impulse);
        }
    }
}
