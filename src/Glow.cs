/*
 * Shows a sprite at full alpha each time its object is enabled, holds it for Duration seconds,
 * then fades it out and deactivates the object. OnEnable resets the state, Update runs the fade,
 * and WaitAndFade resumes Update after the hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Glow : MonoBehaviour
{
    public float GlowSpeed = 5f;
    public float FadeSpeed = 2f;

    public float Duration = 1f;

    float targetAlpha = 1f;

    Color currentColor;
    bool isTransforming;

    SpriteRenderer sprite;

    // Use this for initialization
    void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTransforming)
        {
            return;
        }

        currentColor.a = Mathf.Lerp(currentColor.a, targetAlpha, Time.deltaTime * GlowSpeed);
        sprite.color = currentColor;

        // OnEnable already sets alpha to 1, so the first frame matches and the hold starts at
        // once. GlowSpeed is replaced by FadeSpeed for the fade and is not restored.
        if (currentColor.a == targetAlpha)
        {
            if (targetAlpha == 0f)
            {
                isTransforming = false;
                // Deactivating lets the next SetActive(true) run OnEnable again and replay the
                // glow.
                gameObject.SetActive(false);
                return;
            }

            targetAlpha = 0f;
            isTransforming = false;
            GlowSpeed = FadeSpeed;
            StartCoroutine(WaitAndFade());
        }
    }

    void OnEnable()
    {
        isTransforming = true;
        targetAlpha = 1f;
        currentColor = sprite.color;
        currentColor.a = targetAlpha;
        sprite.color = currentColor;
    }

    IEnumerator WaitAndFade()
    {
        yield return new WaitForSeconds(Duration);
        isTransforming = true;
    }
}
