/*
 * Ends the game when anything other than a docked blob collides with this border.
 */
using UnityEngine;

public class BossBorder : MonoBehaviour
{
    private Boss boss;
    private void Start()
    {
        boss = gameObject.GetComponentInParent<Boss>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        var b = other.gameObject.GetComponent<Blob>();
        if (b != null && b.IsDocked) return;
        GameController.Instance.GameOver(true);
    }
}
