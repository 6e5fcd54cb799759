/*
 * Fires once, when a collider tagged Player enters: it hands newTarget to the task controller,
 * activates it and deactivates this checkpoint.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    [SerializeField] private Transform newTarget;
    
    bool reached;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !reached)
        {
            reached = true;
            GameManager.instance.taskController.SetNewTarget(newTarget);
            newTarget.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
