/*
 * Deactivates its object in LateUpdate, so once enabled it stays active for at most one frame.
 */
using UnityEngine;

public class DisableItself : MonoBehaviour
{
    void LateUpdate()
    {
        gameObject.SetActive(false);
    }
}
