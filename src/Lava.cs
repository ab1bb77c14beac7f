/*
 * Ends the game through GameController when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    const string PlayerTag = "Player";


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals(PlayerTag))
        {
            GameController.Instance.GameOver(true);
        }
    }
}
