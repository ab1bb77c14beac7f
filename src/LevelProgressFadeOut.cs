/*
 * Fades all child Images together to transparent at speed alpha units per second, then destroys
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class LevelProgressFadeOut : MonoBehaviour
{
    List<Image> images;

    public void FadeOut(float speed, Vector2 dir)
    {

        images = gameObject.GetComponentsInChildren<Image>().ToList();

        if (images == null || images.Count == 0)
            return;

        StartCoroutine(SmoothFadeOut(speed, dir));
    }

    IEnumerator SmoothFadeOut(float speed, Vector2 dir)
    {
        // Every image is set to the first image's colour, RGB included. The loop ends once alpha
        // is 0.01 or below.
        Color currentColor = images[0].color;
        while (currentColor.a > 0.01f)
        {
            currentColor.a = Mathf.MoveTowards(currentColor.a, 0f, Time.deltaTime * speed);
            foreach (var item in images)
            {
                item.color = currentColor;
            }
            yield return null;
        }

        Destroy(gameObject);
    }
}
