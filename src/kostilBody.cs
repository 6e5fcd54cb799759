/*
 * Damps sudden velocity jumps on a rigidbody: a coroutine started on enable compares the velocity
 * against the one kept from the previous pass and, on a jump, replaces it with a scaled copy of
 * the old velocity. Each pass spans two physics steps.
 */
using System.Collections;
using UnityEngine;

public class kostilBody : MonoBehaviour
{
    public Rigidbody SelfRigidbody;
    public Vector3   curentVelosVector3 = new Vector3();
    public Vector3   oldVelosVector3    = new Vector3();

    public float RangeLimitChange = 0.5f;
    public float downChange       = 0.9f;

    void OnEnable()
    {
        StartCoroutine(updte());
    }

    IEnumerator updte()
    {
        while (true)
        {
            curentVelosVector3 = SelfRigidbody.velocity;
            yield return new WaitForFixedUpdate();
            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);
            // Jumps above RangeLimitChange but below twice it scale by downChange, larger ones by
            // its square: old (10,0,0) and current (10.7,0,0) give a jump of 0.7, so with 0.5 and
            // 0.9 the velocity becomes (9,0,0); a jump of 1.2 gives (8.1,0,0).
            if (distansDelta > RangeLimitChange)
            {
                if (distansDelta < RangeLimitChange*2)
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange,
                                                         oldVelosVector3.y * downChange,
                                                         oldVelosVector3.z * downChange);
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange,
                                                         oldVelosVector3.y * downChange * downChange,
                                                         oldVelosVector3.z * downChange * downChange);
                }
            }
               
                oldVelosVector3 = SelfRigidbody.velocity;
            yield return new WaitForFixedUpdate();
        }
    }
}
