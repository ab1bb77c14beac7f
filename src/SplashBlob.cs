/*
 * Shows a random sprite from Sprites each time the object is enabled; the array needs at least one
 * entry.
 */
using UnityEngine;

public class SplashBlob : MonoBehaviour {
	public Sprite[] Sprites;
	private SpriteRenderer spriteRenderer;

	private void Awake()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		spriteRenderer.sprite = Sprites[Random.Range(0, Sprites.Length)];
	}
}
