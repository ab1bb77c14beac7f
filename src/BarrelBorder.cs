/*
 * Ends the game and freezes the owning barrel when an undocked blob collides with this border.
 */
using UnityEngine;

public class BarrelBorder : MonoBehaviour
{
    Barrel barrel;

    void Awake()
    {
        barrel = gameObject.GetComponentInParent<Barrel>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (barrel.ReceivedObject != null)
        {
            // Destroy(this) takes effect after the current frame, so the checks below still run
            // for this collision.
            Destroy(this);
        }

        var hit = other.gameObject.GetComponent<Blob>();
        if (hit.IsDocked)
        {
            return;
        }

        GameController.Instance.GameOver(true);
        barrel.OnBlobDestroyed(true);
    }
}
