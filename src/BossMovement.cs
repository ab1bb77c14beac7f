/*
 * Keeps the boss at the midpoint of the two transforms given to SetTargets and turns it each frame
 * toward the second one. The animator stays disabled until MovementDelay seconds after Start.
 * Enabling the component shows the boss-fight message.
 */
using UnityEngine;
using System.Collections;

public class BossMovement : MonoBehaviour
{
    public float MovementDelay = 1;
    /// <summary>
    /// This field hides the inherited transform property, and Start fills it from the same object.
    /// </summary>
    private Transform transform;
    private Transform t1;
    private Transform t2;

    private Vector3 currentRotation;

    private Animator anim;

    private void Start()
    {
        transform = gameObject.GetComponent<Transform>();
        currentRotation = transform.rotation.eulerAngles;

        anim = gameObject.GetComponentInChildren<Animator>();
        anim.enabled = false;
        
        
        StartCoroutine(StartMoving());
    }

    private void OnEnable()
    {
        GUIMessageManager.Instance.ShowBossFightMessage();
    }

    void Update ()
    {
        // SetTargets must be called before the first Update, because Rotate and Move read both
        // targets on every frame.
        Rotate();
        Move();
    }

    private void Rotate()
    {
        // Only the Z angle changes; the X and Y angles keep the values read in Start.
        currentRotation.z = DegreeHelper.DegreeBetween(transform.position, t2.position);
        transform.rotation = Quaternion.Euler(currentRotation);
    }

    private void Move()
    {
        transform.position = VectorHelper.AddVector(t1.position, t2.position) / 2;
    }

    public void SetTargets(Transform t1, Transform t2)
    {
        this.t1 = t1;
        this.t2 = t2;
    }

    private IEnumerator StartMoving()
    {
        yield return new WaitForSeconds(MovementDelay);
        anim.enabled = true;
    }
}
