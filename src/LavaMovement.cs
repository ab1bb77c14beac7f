/*
 * Moves the first child upward toward Target at RiseSpeed units per second, snapping it to just
 * under 20 units below when it lags further.
 */
using UnityEngine;

public class LavaMovement : MonoBehaviour
{
    public float RiseSpeed = 1f;

    public Transform Target;

    Transform lavaTransform;
    Vector3 currentPosition;

    void Awake()
    {
        lavaTransform = transform.GetChild(0);
        currentPosition = lavaTransform.position;

    }

    void Start()
    {
        currentPosition.y = Target.position.y - 100f;
    }

    void Update()
    {
        if (Target.position.y - lavaTransform.position.y > 20f)
        { //to prevent game viewport wiggle bug
  
            // Target at 50, lava at 20: the gap of 30 exceeds 20, so the lava jumps to 30.01.
            currentPosition.y = Target.position.y - 19.99f;
        }
        else
        {
            currentPosition.y = Mathf.MoveTowards(currentPosition.y, Target.position.y, Time.deltaTime * RiseSpeed);
        }

        lavaTransform.position = currentPosition;
    }

}
