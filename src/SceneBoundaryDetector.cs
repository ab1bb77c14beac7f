/*
 * Ends the game with GameOver(true) when a Player-tagged collider enters this trigger after the
 * game has started and its Blob is not docked.
 */
using UnityEngine;

public class SceneBoundaryDetector : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!GameController.Instance.GameHasStarted)
		{
			return;
		}

		if (!other.tag.Equals("Player"))
		{
			return;
		}
		if (other.gameObject.GetComponent<Blob>().IsDocked)
		{
			return;
		}

		GameController.Instance.GameOver(true);
	}
}
