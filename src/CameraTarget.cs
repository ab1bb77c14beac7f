/*
 * Moves the object to the height of the active barrel's centre of movement. x and z stay 0,
 * because only targetPosition.y is ever set.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
    Transform transform;
    Vector3 targetPosition;

    void Start()
    {
        transform = gameObject.GetComponent<Transform>();
    }

    public void UpdateHeight()
    {
        targetPosition.y = BarrelController.Instance.ActiveBarrel.BarrelMovement.CenterOfMovement.y;
        transform.position = targetPosition;
    }
}
