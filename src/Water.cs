/*
 * Animates two wave transforms inside a barrel with sine motion, either rotating them around Z or
 * sliding them sideways; Rotating chooses the mode each frame.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public float Speed = 0.1f;
    public bool Rotating;

    public Transform WaveFront;
    public Transform WaveBack;

    public Vector3 MaxFrontRotation = new Vector3(0f, 0f, 5f);
    public Vector3 MaxBackRotation = new Vector3(0f, 0f, 5f);
    public Vector3 MaxFrontMovement = new Vector3(10f, 0f, 0f);
    public Vector3 MaxBackMovement = new Vector3(10f, 0f, 0f);

    private Vector3 frontRotation;
    private Vector3 backRotation;
    private Vector3 frontMovement;
    private Vector3 backMovement;

    float speed;

    void Awake()
    {
        frontRotation = MaxFrontRotation;
        backRotation = MaxBackRotation;
        // Speed is copied once here, so changing it after Awake has no effect.
        speed = Speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Rotating)
        {
            Rotate();
        }
        else
        {
            Move();
        }
    }

    void Rotate()
    {
        frontRotation = MaxFrontRotation * Mathf.Sin(Time.timeSinceLevelLoad * speed);
        // The back wave uses the opposite sign so the two waves tilt against each other. Example:
        // Speed 0.1 gives one full cycle every 2π/0.1 ≈ 63 s.
        backRotation = MaxBackRotation * -Mathf.Sin(Time.timeSinceLevelLoad * speed);

        WaveBack.rotation = Quaternion.Euler(backRotation);
        WaveFront.rotation = Quaternion.Euler(frontRotation);
    }

    void Move()
    {
        frontMovement = MaxFrontMovement * -Mathf.Sin(Time.timeSinceLevelLoad * speed);
        // The back wave runs at 0.6 of the front wave's frequency. Local positions are set
        // outright, so both waves oscillate around their parent's origin.
        backMovement = MaxBackMovement * Mathf.Sin(Time.timeSinceLevelLoad * speed * 0.6f);

        WaveBack.localPosition = backMovement;
        WaveFront.localPosition = frontMovement;
    }
}
