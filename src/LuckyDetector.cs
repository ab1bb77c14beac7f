/*
 * Any collider entering this trigger shows the particle and marks the parent barrel's catch as
 * lucky, which changes the message only when the shot is neither ultra-fast nor perfect.
 */
using UnityEngine;

public class LuckyDetector : MonoBehaviour
{
    public GameObject Particle;

    Barrel barrel;

    void Awake()
    {
        barrel = gameObject.GetComponentInParent<Barrel>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Particle.SetActive(true);
        barrel.Lucky();
    }
}
