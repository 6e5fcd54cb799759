/*
 * Pulses the object's x and y scale between two values, then resets it to unit scale, pauses and
 * starts the cycle again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScileObject : MonoBehaviour
{
    [SerializeField] private float minRazbros = 1f;
    [SerializeField] private float maxRazbros = 1.03f;
    [SerializeField] private float timeSceles = 1f;
    [SerializeField] private float timeFixSceles = 0.5f;
    [SerializeField] private float timePauseScale = 2.0f;

    void Start()
    {
        StartCoroutine(Scile());
    }

    IEnumerator Scile()
    {
        float timer = 0;
        while (timer < timeSceles)
        {
            var scile = transform.localScale;
            scile.x = minRazbros;
            scile.y = minRazbros;
            transform.localScale = scile; 
            // The pulses use real time, unaffected by Time.timeScale, while the pause below uses
            // scaled time.
            yield return new WaitForSecondsRealtime(timeFixSceles);
            scile.x = maxRazbros;
            scile.y = maxRazbros;
            transform.localScale = scile;
            yield return new WaitForSecondsRealtime(timeFixSceles);
            // Each pulse counts two waits, so the defaults of 1 and 0.5 give one pulse per cycle.
            timer += 2 * timeFixSceles;
        }
        transform.localScale = Vector3.one;
        yield return new WaitForSeconds(timePauseScale);
        // Each cycle starts a fresh coroutine and lets the current one end.
        StartCoroutine(Scile());
    }

    private void OnEnable()
    {
        // On first enable this runs before Start, so it does not stop the loop that Start
        // launches.
        StopAllCoroutines();
    }
}
