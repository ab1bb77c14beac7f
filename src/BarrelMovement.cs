/*
 * Moves a barrel along a movement pattern chosen by the level and turns it. While empty it turns
 * toward the previous barrel; while holding a blob it swings in a sine around the direction to the
 * next barrel. Awake takes the pattern from ItemFactory, converts its points to world positions
 * (mirrored for barrels on the right) and records the start as CenterOfMovement. Rotation begins
 * when SetInitialRotationAndRotate is called, directly for the first barrel or through
 * Barrel.Activate for later ones, and Barrel stops it on throw. Update rotates before it moves
 * each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarrelMovement : MonoBehaviour
{

    [Header("Movement")]
    public float RotationSpeed = 5f;
    public float RotationMaxAngle = 20f;

    [Header("Position")]
    public Vector2 BarrelOffset;
    public float initialEulerZ;

    public bool IsRotating
    {
        get; set;
    }

    public MovementPattern Pattern
    {
        get; private set;
    }

    Vector3 targetEuler;
    Transform transform;
    bool isMoving;

    ListLooper<Vector3> pointsFeed;
    Vector3 currentTarget;
    Barrel barrel;
    /// <summary>
    /// Holds the negated time of Activate, so the swing's sine starts at phase 0 at that moment.
    /// </summary>
    float initialPositionModifier;
    Barrel nextBarrel;
    Barrel prevBarrel;

    public Vector3 CenterOfMovement
    {
        get; private set;
    }

    public List<Vector3> MovementPoints
    {
        get; private set;
    }

    void Awake()
    {
        isMoving = true;
        IsRotating = false;
        barrel = gameObject.GetComponentInParent<Barrel>();
        transform = gameObject.GetComponent<Transform>();
        // BarrelOffset is added before the pattern points and CenterOfMovement are taken, so both
        // include it.
        transform.localPosition = VectorHelper.AddVector(transform.localPosition, BarrelOffset);

        targetEuler = transform.localRotation.eulerAngles;
        initialEulerZ = targetEuler.z;


        Pattern = ItemFactory.Instance.GetMovementPattern();

        // An empty point list marks a static barrel: it never moves, and MovementPoints stays
        // null.
        if (Pattern.MovementPoints.Count == 0)
        {
            isMoving = false;
        }
        else
        {
            CheckIfMovable();
        }

        CenterOfMovement = transform.position;
        // The level's angle replaces the Inspector value.
        RotationMaxAngle = LevelController.Instance.CurrentLevel.RotationAngle;
    }

    void Start()
    {
        if (barrel.BarrelId > 0)
        {
            prevBarrel = BarrelController.Instance.GetPreviousBarrel(barrel);
            if (barrel.BossBarrel)
            {
                // Spawning a boss barrel gradually calms the previous barrel's swing.
                prevBarrel.GetComponent<BarrelMovement>().DecreaseRotationMaxAngle();
            }
        }

        GameController.Instance.OnGameOver += StopMovingOnGameOver;
    }

    void DecreaseRotationMaxAngle()
    {
        StartCoroutine(SmoothDecreaseRotationMaxAngle());
    }

    IEnumerator SmoothDecreaseRotationMaxAngle()
    {
        // Lowers the amplitude at 20 degrees per second and stops once it is at or below 1, so a
        // swing of up to 1 degree can remain. Example: starting from 20 takes about 0.95 s.
        while (RotationMaxAngle > 1f)
        {
            RotationMaxAngle = Mathf.MoveTowards(RotationMaxAngle, 0f, Time.deltaTime * 20f);
            yield return null;
        }
    }

    bool CheckIfMovable()
    {
        MovementPoints = VectorHelper.VectorList2to3(Pattern.MovementPoints);

        // Barrels at x >= 0 have their pattern points mirrored through
        // VectorHelper.MirrorVectorsOnX.
        if (transform.position.x >= 0f)
        {
            MovementPoints = VectorHelper.MirrorVectorsOnX(MovementPoints, -1f);
        }

        // Points become world positions around the barrel's current position, and the ping-pong
        // looper visits them back and forth.
        MovementPoints = VectorHelper.AddVectorToAllListItems(MovementPoints, transform.position);
        pointsFeed = new ListLooper<Vector3>(MovementPoints, ListLooper<Vector3>.LoopType.PingPong);
        currentTarget = pointsFeed.Pull();

        return true;
    }

    void Update()
    {
        Rotate();
        Move();
    }

    void Move()
    {
        if (!isMoving)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, currentTarget, Time.deltaTime * LevelController.Instance.CurrentLevel.BarrelMovementSpeed);
        // MoveTowards returns exactly the target once it is within one step, so exact equality is
        // reached and the next point is pulled.
        if (transform.position.Equals(currentTarget))
        {
            currentTarget = pointsFeed.Pull();
        }
    }

    void Rotate()
    {
        if (!IsRotating)
        {
            return;
        }

        // Before it holds a blob, the barrel turns toward the previous barrel at up to 100 degrees
        // per second; it does nothing until Start has found that barrel.
        if (barrel.ReceivedObject == null)
        {
            if (prevBarrel == null)
            {
                return;
            }

            initialEulerZ = CalculateZRotation(prevBarrel);
            targetEuler.z = Mathf.MoveTowardsAngle(targetEuler.z, initialEulerZ, Time.deltaTime * 100);
        }
        else
        {
            initialEulerZ = CalculateZRotation(nextBarrel);
            // While loaded, the target angle swings by RotationMaxAngle * sin((t - tActivate) *
            // RotationSpeed) around the direction to the next barrel, smoothed by Lerp. Example:
            // 20 degrees at speed 5 repeats every 2π/5 ≈ 1.26 s.
            targetEuler.z = Mathf.Lerp(targetEuler.z, initialEulerZ + RotationMaxAngle * Mathf.Sin((initialPositionModifier + Barrels.Timer.Instance.TimeSinceLevelLoad) * RotationSpeed), Time.deltaTime * 5);
        }

        transform.eulerAngles = targetEuler;
    }

    public void SetInitialRotationAndRotate(float zRotation)
    {
        initialEulerZ = zRotation;
        targetEuler.z = initialEulerZ;
        // Sets the rotation at once so the barrel starts aimed before any smoothing in Rotate.
        transform.localEulerAngles = targetEuler;
        IsRotating = true;
    }

    public Vector2 CountCenterOfMovement()
    {
        if (pointsFeed == null)
        {
            // Static barrels have no point loop, so their current position serves as the centre.
            return transform.position;
        }
        return VectorHelper.GetCenterOfWeight(pointsFeed.ListToLoopThrough);
    }

    public void Activate(Barrel nextBarrel)
    {
        this.nextBarrel = nextBarrel;
        var nextRotation = CalculateZRotation(nextBarrel);
        initialPositionModifier = -Barrels.Timer.Instance.TimeSinceLevelLoad;

        if (transform.position.x > 0)
        {
            // Barrels on the right swing with the opposite sign, mirroring those on the left.
            RotationSpeed = -RotationSpeed;
        }

        // Only barrel 0 starts rotating here; later barrels are started by Barrel.Activate when
        // they spawn.
        if (barrel.BarrelId == 0)
        {
            SetInitialRotationAndRotate(nextRotation);
        }
    }

    float CalculateZRotation(Barrel barrel)
    {
        if (barrel == null)
        {
            // With no barrel given, the current Z angle is kept.
            return transform.eulerAngles.z;
        }
        return DegreeHelper.DegreeBetween(this.transform.position, barrel.transform.position);
    }

    void StopMovingOnGameOver(bool state)
    {
        enabled = !state;
    }

    void OnDestroy()
    {
        // Unsubscribes so game-over events no longer reach a destroyed barrel.
        GameController.Instance.OnGameOver -= StopMovingOnGameOver;
    }
}
