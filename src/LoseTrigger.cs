/*
 * Calls GameManager.GameOver when an object tagged Player enters this trigger collider.
 */
using UnityEngine;

public class LoseTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.instance.GameOver();
        }
    }
}
