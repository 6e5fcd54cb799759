/*
 * Shows the tutorial window at indexOfTutorial when a player enters, then disables its own
 * BoxCollider so the trigger fires only once. The player is recognised by the tag on a child
 * BoxCollider of the entering object.
 */
using UnityEngine;

public class OnTutorialTriggerEnter : MonoBehaviour
{
    [SerializeField] private int indexOfTutorial;
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInChildren<BoxCollider>() && other.GetComponentInChildren<BoxCollider>().CompareTag("Player"))
        {
            ShowTutor(indexOfTutorial);
            GetComponent<BoxCollider>().enabled = false;
        }
    }
    private static void ShowTutor(int index)
    {
        TutorialControllerV2.instance.ShowTutorialWindow(index);
    }
}
