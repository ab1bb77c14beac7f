/*
 * Controls the player blob, which either rides a barrel or flies freely. While docked it copies
 * the barrel's target position and rotation each physics step; while flying it faces along its
 * velocity. Dock and Undock switch between the states, hiding or showing the body and resetting or
 * expanding the child MacekController objects. Die is subscribed to the game-over event: true
 * shows the splash and dead face and disables the collider, while false restores the blob at the
 * last barrel. Face animations are passed on to a child BlobFace.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Blob : MonoBehaviour
{
    public float DockSpeed = 5f;
    public Transform Body;
    public Transform Face;

    public GameObject FaceDead;
    public Transform Torso;
    public GameObject Splash;
    private Rigidbody2D rigid;

    private Quaternion quaternionZero;
    private TrailRenderer trail;
    private Transform currentBarrelTransform;

    private List<MacekController> macekControllers;
    public bool IsDocked { get; private set; }

    private new CircleCollider2D collider;
    private BlobFace blobFace;

    private void Awake()
    {
        IsDocked = false;
        // The Vector2 (0, 1) becomes the Euler angles (0, 1, 0), a one-degree turn about Y, which
        // is used as the rest rotation.
        quaternionZero = Quaternion.Euler(new Vector2(0, 1));

        rigid = gameObject.GetComponent<Rigidbody2D>();
        trail = gameObject.GetComponentInChildren<TrailRenderer>();
        macekControllers = gameObject.GetComponentsInChildren<MacekController>().ToList();

        Splash.SetActive(false);
        FaceDead.SetActive(false);

        collider = gameObject.GetComponent<CircleCollider2D>();
        collider.enabled = true;

        blobFace = gameObject.GetComponentInChildren<BlobFace>();
    }

    private void Start()
    {
        GameController.Instance.OnGameOver += Die;
    }

    private void OnDestroy()
    {
        // Unsubscribing here matches the subscription made in Start, so the event does not keep
        // calling a destroyed blob.
        GameController.Instance.OnGameOver -= Die;
    }

    private void FixedUpdate()
    {
        Rotate();
        Move();
    }

    private void Move()
    {
        if (IsDocked)
        {
            transform.position = currentBarrelTransform.position;
        }
    }

    private void Rotate()
    {
        if (GameController.Instance.IsGameOver)
        {
            Face.rotation = quaternionZero;
            return;
        }

        if (IsDocked)
        {
            transform.rotation = currentBarrelTransform.rotation;
            return;
        }

        // Zero velocity gives LookRotation no up direction, so a still blob takes the rest
        // rotation instead.
        if (rigid.velocity == Vector2.zero)
        {
            transform.rotation = quaternionZero;
        }
        else
        {
            // With forward fixed on Z, the velocity becomes the up axis, pointing the blob's top
            // toward its direction of travel.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, rigid.velocity);
        }
    }

    private void ToggleBody(bool show)
    {
        Body.gameObject.SetActive(show);
    }

    public void BehaveLikeInBarrel()
    {
        ToggleBody(false);
    }

    public void BehaveLikeFlying()
    {
        ToggleBody(true);
        trail.enabled = true;
    }

    public void Dock(Barrel barrel)
    {
        // After game over, docking is ignored and the blob stays as it is.
        if (GameController.Instance.IsGameOver) return;
        currentBarrelTransform = barrel.BlobTargetPosition;
        IsDocked = true;

        foreach (var mc in macekControllers)
        {
            // Only active controllers are reset here, whereas Undock expands every controller.
            if (mc.isActiveAndEnabled)
            {
                mc.Reset();
            }
        }
        BehaveLikeInBarrel();
    }

    public void Undock()
    {
        BehaveLikeFlying();
        currentBarrelTransform = null;
        IsDocked = false;

        foreach (var mc in macekControllers)
        {
            mc.Expand();
        }
    }

    public void Die(bool state)
    {
        foreach (var mc in macekControllers)
        {
            mc.gameObject.SetActive(!state);
        }

        if (state)
        {
            // A death request while docked and with the game still running returns here, leaving
            // the splash, faces and collider as they were.
            if (!GameController.Instance.IsGameOver && IsDocked)
            {
                Debug.Log("Tried to die, but was docked already. That's great.");
                return;
            }

            Splash.SetActive(true);
            
            collider.enabled = false;
            IsDocked = false;

            Face.gameObject.SetActive(false);
            FaceDead.SetActive(true);
            AudioController.Instance.PlaySound(SoundType.Kill);
        }
        else
        {
            Splash.SetActive(false);
            Face.gameObject.SetActive(true);
            FaceDead.SetActive(false);

            transform.rotation = quaternionZero;
            // On revival the blob is placed on the last barrel's position but is not docked, since
            // IsDocked stays false.
            transform.position = BarrelController.Instance.GetLastBarrel().transform.position;

            collider.enabled = true;
        }
    }

    public void AnimatePerfect()
    {
        blobFace.AnimatePerfect();
    }

    public void AnimateTypical()
    {
        blobFace.AnimateTypical();
    }

    public void AnimateFlying()
    {
        blobFace.AnimateFlying();
    }

    public void ResetLook()
    {
        blobFace.AnimateIdle();
    }
}
