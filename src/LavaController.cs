/*
 * Turns the lava's LavaMovement on once enough barrels exist and off at game over, or disables
 * itself when Settings turns lava off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LavaController : MonoBehaviour
{
    LavaMovement lavaMovement;
    public int StartMovingAfterBarrel = 3;

    // Use this for initialization
    void Start()
    {
        if (!Settings.Instance.UseLava)
        {
            gameObject.SetActive(false);
            return;
        }

        GameController.Instance.OnGameOver += StopMoving;
        lavaMovement = gameObject.GetComponent<LavaMovement>();
        BarrelController.Instance.OnBarrelGenerated += StartMoving;

    }

    void StartMoving()
    {
        // Runs on each generated barrel and unsubscribes once the barrel count reaches the
        // threshold.
        if (BarrelController.Instance.Barrels.Count < StartMovingAfterBarrel)
        {
            return;
        }
        lavaMovement.enabled = true;
        BarrelController.Instance.OnBarrelGenerated -= StartMoving;
    }

    void StopMoving(bool state)
    {
        if (!state)
        {
            lavaMovement.enabled = false;
            // A false game-over pauses the lava and re-arms the start two barrels ahead: with 7
            // barrels it resumes at 9.
            StartMovingAfterBarrel = BarrelController.Instance.Barrels.Count + 2;
            BarrelController.Instance.OnBarrelGenerated += StartMoving;
        }
        else
        {
            lavaMovement.enabled = false;
        }
    }

    IEnumerator StartDelayed(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        lavaMovement.enabled = true;

    }
}
