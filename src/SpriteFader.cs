/*
 * Fades the sprite from fully opaque to transparent when Fade is called, lowering alpha by
 * FadeSpeed per second each frame, so the default 5 takes about 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class SpriteFader : MonoBehaviour
{
	SpriteRenderer sprite;
	public float FadeSpeed = 5;

	void Awake()
	{
		sprite = gameObject.GetComponent<SpriteRenderer>();
	}

	public void Fade()
	{
		StartCoroutine(SmoothFade());
	}

	IEnumerator SmoothFade()
	{
		var currentColor = sprite.color;
		currentColor.a = 1;


		while (currentColor.a != 0)
		{
			currentColor.a = Mathf.MoveTowards(currentColor.a, 0, Time.deltaTime * FadeSpeed);
			sprite.color = currentColor;
			yield return null;
		}
	}
}
