/*
 * Any collider entering this trigger clears the parent barrel's perfect-shot flag.
 */
using UnityEngine;

public class PerfectDetector : MonoBehaviour
{

    Barrel barrel;

    void Awake()
    {
        barrel = gameObject.GetComponentInParent<Barrel>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        barrel.NotPerfect();
    }
}
