/*
 * Keeps objectTransform facing the same way as the car camera, and completes the mission when an
 * evacuated car is decoupled inside its trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishMission : MonoBehaviour
{
    public Transform Floor;

    private Transform cameraTransform;
    [SerializeField] private Transform objectTransform;

    void Start()
    {
        var carCamera = FindObjectOfType<RCCCarCamera>();
        cameraTransform = carCamera != null ? carCamera.transform : null;

        // With no camera or no object, nothing is aligned, but the trigger check below still runs.
        if (cameraTransform == null || objectTransform == null)
        {
            return;
        }

        StartCoroutine(AlignSprite());
        objectTransform.forward = cameraTransform.forward;
    }

    IEnumerator AlignSprite()
    {
        // One wait object is reused for every cycle. The small random extra staggers instances, so
        // each waits between 1.5 and 1.6 seconds.
        WaitForSeconds wfs = new WaitForSeconds(1.5f + Random.Range(0f, 0.1f));
        while(true)
        {
            objectTransform.forward = cameraTransform.forward;
            yield return wfs;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        var carEvacuation = other.GetComponent<CarEvacuation>();
        // OnTriggerStay fires on each physics step, so this runs again and again while the
        // decoupled car stays inside.
        if (carEvacuation && carEvacuation.State == EvacuationState.Decoupled)
        {
            GameManager.instance.taskController.CompleteMission();
            GameManager.instance.OpenHelper("Keep up the good work");
        }
    }
}
