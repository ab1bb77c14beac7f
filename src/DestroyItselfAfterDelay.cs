/*
 * Each time the object is enabled, waits DestroyDelay seconds of scaled time, then deactivates the
 * object; the object itself is not destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyItselfAfterDelay : MonoBehaviour
{
    public float DestroyDelay = 2f;

    void OnEnable()
    {
        StartCoroutine(DestroyAfterDelay(DestroyDelay));
    }

    IEnumerator DestroyAfterDelay(float seconds)
    {
        // WaitForSeconds follows Time.timeScale, so the wait stalls while timeScale is 0.
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
