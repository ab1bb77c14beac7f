/*
 * Sets a sprite's color either at once or as a fade-in. The smooth path starts fully transparent
 * and eases alpha toward opaque each frame.
 */
using System.Collections;
using UnityEngine;


    public class ColorSmoothSwitcher : MonoBehaviour
    {
        public float ColorSwitchSpeed = 4.0f;

        private SpriteRenderer spriteRenderer;

        private void Awake()
        {
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        }

        public void SetColor(Color color)
        {
            spriteRenderer.color = color;
        }

        public void SetColorSmoothly(Color color)
        {
            StartCoroutine(SmoothSetColor(color));
        }

        IEnumerator SmoothSetColor(Color targetColor)
        {
            targetColor.a = 0.0f;
            SetColor(targetColor);

            // Lerp with a per-frame factor only approaches 1, so the loop stops once alpha passes
            // 0.99. Alpha usually ends just below full.
            while (targetColor.a <= 0.99f)
            {
                targetColor.a = Mathf.Lerp(targetColor.a, 1.0f, Time.deltaTime * ColorSwitchSpeed);
                SetColor(targetColor);
                yield return null;
            }
        }
    }
