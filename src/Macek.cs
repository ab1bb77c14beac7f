/*
 * Stretches a body sprite and head along local y toward a target length. Resize sets the target
 * and speed. Each Update then changes the body sprite's height and moves body and head to match,
 * until the height equals the target. Reset restores the positions and size recorded in Awake.
 * ExpandSmoothly switches from a constant-speed change to easing.
 */
using UnityEngine;

public class Macek : MonoBehaviour
{
    public bool ExpandSmoothly;
    public Transform Head;
    public GameObject Body;

    public float targetLength { get; private set; }
    public float speed { get; private set; }
    public bool IsExpanding { get; set; }

    Transform bodyTransform;
    SpriteRenderer bodySprite;
    Vector3 bodyNewPosition;
    Vector2 bodyNewSize;

    Vector3 headNewPosition;
    Transform headTransform;

    Vector3 headInitialPosition;
    Vector3 bodyInitialPosition;
    Vector3 bodyInitialSize;

    void Awake()
    {
        IsExpanding = false;

        bodyTransform = Body.gameObject.GetComponent<Transform>();
        bodySprite = Body.gameObject.GetComponent<SpriteRenderer>();

        bodyNewPosition = bodyInitialPosition = bodyTransform.localPosition;
        bodyNewSize = bodyInitialSize = bodySprite.size;

        headTransform = Head.gameObject.GetComponent<Transform>();
        headNewPosition = headInitialPosition = headTransform.localPosition;
    }

    void Update()
    {
        if (!IsExpanding)
        {
            return;
        }

        if (ExpandSmoothly)
        {
            // Lerp covers a fraction of the remaining gap each frame, so it slows near the target.
            // MoveTowards moves a fixed amount per second and lands exactly on the target.
            bodyNewSize.y = Mathf.Lerp(bodyNewSize.y, targetLength, Time.deltaTime * speed);
        }
        else
        {
            bodyNewSize.y = Mathf.MoveTowards(bodyNewSize.y, targetLength, Time.deltaTime * speed);
        }
        bodySprite.size = bodyNewSize;

        // The body centre drops by half its growth beyond 1: a height of 5 puts it at y -2.
        bodyNewPosition.y = -(bodyNewSize.y - 1) / 2;
        bodyTransform.localPosition = bodyNewPosition;

        // Equals 1 minus the height, so a height of 5 places the head at y -4.
        headNewPosition.y = (bodyNewSize.y - 2 * (bodyNewSize.y - 1) - 1);
        headTransform.localPosition = headNewPosition;

        if (bodyNewSize.y == targetLength)
        {
            IsExpanding = false;
        }
    }

    public void Resize(float length, float speed)
    {
        IsExpanding = true;
        targetLength = length;
        this.speed = speed;
    }

    public void Reset()
    {
        // Stopping the expansion first keeps Update from moving the parts again after they are
        // restored.
        IsExpanding = false;

        headTransform.localPosition = headNewPosition = headInitialPosition;
        bodyTransform.localPosition = bodyNewPosition = bodyInitialPosition;
        bodySprite.size = bodyNewSize = bodyInitialSize;
    }
}
