/*
 * Keeps a tiled sprite stretched from a fixed bottom edge up to the top of the camera's view.
 * Awake records that bottom in world units from the starting position, height and scale. Each
 * Resize takes the top from the camera target's height plus the orthographic size, sets the
 * height, and recentres the sprite.
 */
using UnityEngine;

/// <summary>
/// Stretches the tiled backdrop up to the top of the camera's view; its bottom edge stays put.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    public static BackgroundController Instance;

    SpriteRenderer spriteRenderer;
    float bottom;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        bottom = transform.position.y - spriteRenderer.size.y * transform.lossyScale.y / 2;
    }

    public void Resize()
    {
        var top = CameraController.Instance.CameraTarget.transform.position.y + Camera.main.orthographicSize;
        // For example, with the scene's 40-unit backdrop at y 0 and scale 1, bottom is -20. A
        // target at y 0 gives top 12, height 32 and centre -4.
        var height = top - bottom;

        var size = spriteRenderer.size;
        size.y = height / transform.lossyScale.y;
        spriteRenderer.size = size;

        var position = transform.position;
        position.y = bottom + height / 2;
        transform.position = position;
    }
}
