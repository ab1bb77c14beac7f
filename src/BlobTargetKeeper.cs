/*
 * Slides the object's local y from InitialPosition to the local position it had at Awake, at
 * TransitionSpeed units per second, then removes this component. Update does nothing until
 * InitialToTarget starts the move.
 */
using UnityEngine;


public class BlobTargetKeeper : MonoBehaviour
{
    public Vector3 InitialPosition;
    public float TransitionSpeed;

    bool isTransitioning;
    Vector3 targetPosition;
    Vector3 currentPosition;

    void Awake()
    {
        targetPosition = transform.localPosition;
        isTransitioning = false;
    }

    void Update()
    {
        if (!isTransitioning)
        {
            return;
        }

        // Only y moves: x and z keep InitialPosition's values, because currentPosition was copied
        // from it.
        currentPosition.y = Mathf.MoveTowards(currentPosition.y, targetPosition.y, Time.deltaTime * TransitionSpeed);

        transform.localPosition = currentPosition;

        // MoveTowards lands exactly on the target, so this equality ends the move. Destroy(this)
        // removes only the component.
        if (currentPosition.y == targetPosition.y)
        {
            Destroy(this);
        }
    }

    public void InitialToTarget()
    {
        transform.localPosition = InitialPosition;
        currentPosition = InitialPosition;

        isTransitioning = true;
    }
}
