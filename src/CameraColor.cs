/*
 * Fades the attached camera's background colour toward a target over several frames, and each
 * SetColor call restarts the fade.
 */
using System.Collections;
using UnityEngine;

public class CameraColor : MonoBehaviour
{
    private new Camera camera;
    public float ColorSwitchSpeed = 5f;

    private void Awake()
    {
        camera = gameObject.GetComponent<Camera>();
    }

    public void SetColor(Color color)
    {
        // A fade still running toward an older colour stops here.
        StopAllCoroutines();
        StartCoroutine(SmoothColorSwitch(color));
    }

    private IEnumerator SmoothColorSwitch(Color targetColor)
    {
        while (camera.backgroundColor != targetColor)
        {
            // Each frame the colour moves a fraction deltaTime * speed of the remaining gap, so
            // the steps get smaller as it nears the target.
            camera.backgroundColor = Color.Lerp(camera.backgroundColor, targetColor,
                Time.deltaTime * ColorSwitchSpeed);
            yield return null;
        }
        // At the end of the fade, the background is set to the target colour with its alpha forced
        // to zero.
        targetColor.a = 0f;
        camera.backgroundColor = targetColor;
    }
}
