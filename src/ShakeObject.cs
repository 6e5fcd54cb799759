/*
 * Sets the local z rotation to a random angle every frame for timeShake seconds, then zeroes the
 * rotation, pauses and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeObject : MonoBehaviour
{
    [SerializeField] private float minRazbros = -1f;
    [SerializeField] private float maxRazbros = 1f;
    [SerializeField] private float timeShake = 1f;
    [SerializeField] private float timePauseShake = 2.0f;
    void Start()
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        float timer = 0;
        while (timer < timeShake)
        {
            // The angle is in degrees, from -1 to 1 by default; x and y keep their current values.
            float ofsetZ = Random.Range(minRazbros, maxRazbros);
            Vector3 rotation = transform.localRotation.eulerAngles;
            rotation.z = ofsetZ;
            transform.localRotation = Quaternion.Euler(rotation);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Resets all three axes, not only z.
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        yield return new WaitForSeconds(timePauseShake);
        StartCoroutine(Shake());
    }

    private void OnEnable()
    {
        // Runs before Start on first enable, so the first loop is not affected.
        StopAllCoroutines();
    }
}
