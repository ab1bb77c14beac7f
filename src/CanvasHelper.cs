/*
 * Converts a world position, via the main camera's viewport, into canvas units measured from the
 * canvas centre.
 */
using UnityEngine;

public class CanvasHelper
{
    public static Vector2 WorldToCanvas(Vector2 worldPosition, RectTransform canvasRect)
    {
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(worldPosition);
        // Example: viewport (0.75, 0.5) on an 800x600 canvas gives (600-400, 300-300) = (200, 0).
        Vector2 proportionalPos = new Vector2(viewportPos.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f),
                                              viewportPos.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f));
        return proportionalPos;
    }
}
