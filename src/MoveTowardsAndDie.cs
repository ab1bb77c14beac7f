using UnityEngine;

/// <summary>
/// Flies from a start point to a target at Speed units a second and destroys itself there.
/// </summary>
public class MoveTowardsAndDie : MonoBehaviour
{
    public float Speed = 30f;

    Vector3 target;
    bool isMoving;

    public void Move(Vector3 target, Vector3 start)
    {
        transform.position = start;
        this.target = target;
        isMoving = true;
    }

    void Update()
    {
        if (!isMoving)
        {
            return;
        }

        // MoveTowards lands exactly on the target, so the arrival test is exact.
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * Speed);
        if (transform.position.Equals(target))
        {
            isMoving = false;
            Destroy(gameObject);
        }
    }
}
