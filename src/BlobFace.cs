/*
 * Plays face animation states on the Animator fetched in Awake. For each kind of reaction it picks
 * a random state name from an inspector-set list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlobFace : MonoBehaviour
{
    public List<string> TypicalAnimations;
    public List<string> PerfectAnimations;
    public List<string> FlyingAnimations;

    Animator animator;

    void Awake()
    {
        animator = this.gameObject.GetComponent<Animator>();
    }

    public void AnimateIdle()
    {
        animator.Play("idle");
    }

    public void AnimateTypical()
    {
        animator.Play(ListHelper.GetRandomItem(TypicalAnimations));
    }

    public void AnimatePerfect()
    {
        animator.Play(ListHelper.GetRandomItem(PerfectAnimations));
    }

    public void AnimateFlying()
    {
        // The integer Random.Range excludes 10, so only 0 or 1 get past this check. That means a
        // flying animation starts on about 2 of every 10 calls.
        if (Random.Range(0, 10) > 1)
        {
            return;
        }

        animator.Play(ListHelper.GetRandomItem(FlyingAnimations));
    }
}
