/*
 * Plays a barrel's entry or exit particle sets for a short burst: Emit starts every system in the
 * set, and a coroutine stops them after EmmisionTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EdgeSplash : MonoBehaviour
{
    public ParticleSystem[] ParticlesIn;
    public ParticleSystem[] ParticlesOut;

    public float EmmisionTime = 0.3f;
    // Use this for initialization
    void Awake()
    {
        // Both sets are stopped in Awake so nothing emits until a blob enters or leaves.
        Stop(ParticlesIn);
        Stop(ParticlesOut);
    }

    public void EmitForExit()
    {
        Emit(ParticlesOut);
    }

    public void EmitForEnter()
    {
        Emit(ParticlesIn);
    }


    void Emit(ParticleSystem[] particles)
    {
        foreach (var particle in particles)
        {
            particle.Play();
        }
        StartCoroutine(ParticlesTimeout(EmmisionTime, particles));
    }

    IEnumerator ParticlesTimeout(float time, ParticleSystem[] particles)
    {
        yield return new WaitForSeconds(time);
        // Stop halts emission; with default settings, particles already emitted live out their
        // lifetime.
        Stop(particles);
    }

    void Stop(ParticleSystem[] particles)
    {
        foreach (var particle in particles)
        {
            particle.Stop();
        }
    }
}
