/*
 * Keeps the scene's single CameraController in the static Instance and finds the CameraColor among
 * the object's children.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public CameraTarget CameraTarget;
    public CameraColor CameraColor { get; private set; }

    public static CameraController Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Init below still runs on a duplicate whose object is being destroyed.
            Destroy(gameObject);
        }

        Init();
    }

    void Init()
    {
        CameraColor = gameObject.GetComponentInChildren<CameraColor>();
    }
}
