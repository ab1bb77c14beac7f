/*
 * Receives a flying blob in a barrel, scores the catch, docks the blob and aims the barrel at the
 * next one. On a touch it launches the blob along the barrel's up axis and fades the barrel out.
 * Entry comes through the trigger collider. The BarrelController singleton supplies neighbouring
 * barrels and records the active one, and PerfectDetector and LuckyDetector children set the shot
 * flags before entry. Throw is reachable only after a trigger entry has subscribed it to touch
 * input, and the touch and game-over subscriptions are dropped on throw or game over.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public delegate void Thrown();

    public Thrown OnThrow;
    /// <summary>
    /// Shared by all barrels and post-incremented in Awake, so ids run 0, 1, 2 in spawn order until
    /// ResetBarrelCount sets it back to 0.
    /// </summary>
    public static int BarrelCount { get; private set; }

    public float ThrowForce = 5f;
    public float DestroyDelay = 3f;

    public BarrelMovement BarrelMovement;
    public Transform BlobTargetPosition;
    public AnimateRecoil AnimateRecoil;
    public List<BoxCollider2D> CollidersOuter;
    public GameObject Arrows;

    private GlowManager glowManager;
    private Transform transform;
    private BlobTargetKeeper targetKeeper;

    private Blob blob;
    private EdgeSplash edgeSplash;
    private GameObject water;

    /// <summary>
    /// Starts true in Awake and is cleared by a PerfectDetector trigger before the blob reaches the
    /// entry trigger; luckyShot is set the same way by LuckyDetector.
    /// </summary>
    private bool perfectShot;
    private bool luckyShot;

    private StormStriker storm;

    public int BarrelId
    {
        get; private set;
    }

    public bool BossBarrel
    {
        get; set;
    }

    public GameObject ReceivedObject
    {
        get;
        private set;
    }

    void Awake()
    {
        // BarrelController looks up neighbours using this id as its dictionary key, so it must
        // match the order in which the controller adds barrels.
        BarrelId = BarrelCount++;

        transform = gameObject.GetComponent<Transform>();
        BarrelMovement = gameObject.GetComponent<BarrelMovement>();
        targetKeeper = BlobTargetPosition.gameObject.GetComponent<BlobTargetKeeper>();
        edgeSplash = gameObject.GetComponentInChildren<EdgeSplash>();
        water = gameObject.GetComponentInChildren<Water>().gameObject;
        // Water stays hidden until a blob is docked, and is hidden again on throw and during the
        // fade.
        water.SetActive(false);
        perfectShot = true;
        luckyShot = false;
        glowManager = gameObject.GetComponentInChildren<GlowManager>();
    }

    private void Start()
    {
        storm = gameObject.GetComponent<StormStriker>();
        GameController.Instance.OnGameOver += OnBlobDestroyed;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Subscribes Throw so the next touch launches the blob; Throw removes itself on its first
        // call, so one entry leads to at most one throw.
        TouchController.Instance.Input.OnTouch += Throw;

        if (GameController.Instance.IsGameOver)
        {
            return;
        }

        AddScore();
        BarrelController.Instance.ActiveBarrel = this;
        // Spawns one more barrel per catch, so this barrel's successor normally exists by the time
        // GetNextBarrel is called below.
        BarrelController.Instance.CreateBarrel(false);

        // The main and outer colliders are switched off so the docked blob cannot trigger this
        // barrel again or hit its edges.
        DisableColliders();
        Arrows.SetActive(false);

        ReceivedObject = other.gameObject;
        blob = ReceivedObject.GetComponent<Blob>();
        blob.Dock(this);
        var receivedObjectBody = ReceivedObject.GetComponent<Rigidbody2D>();
        // Zeroing the velocity stops the blob where it is docked instead of letting it keep its
        // flight speed.
        receivedObjectBody.velocity = Vector2.zero;

        var nextBarrel = BarrelController.Instance.GetNextBarrel(this).GetComponent<Barrel>();
        BarrelMovement.Activate(nextBarrel);

        AnimateBlob();
        OnBarrelChanged();

        AnimateRecoil.Animate();
        edgeSplash.EmitForEnter();
        water.SetActive(true);

        targetKeeper.InitialToTarget();
        AudioController.Instance.PlaySound(SoundType.BarrelIn);
    }

    void DisableColliders()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        foreach (var collider in CollidersOuter)
        {
            collider.enabled = false;
        }
    }

    void AddScore()
    {
        // Barrel 0 is skipped, so the starting barrel earns no score.
        if (BarrelId == 0)
        {
            return;
        }

        var type = Score.ScoreType.Default;
        if (perfectShot)
        {
            type = Score.ScoreType.PerfectShot;
        }
        Score.Instance.AddScore(type);

        // Messages go in priority order: an ultra-fast modifier wins, then a perfect shot, then a
        // lucky shot, then the plain score message. AddScore runs first so the Last* values
        // describe this catch.
        if (Score.Instance.LastScoreModifier.Equals(Score.ScoreModifier.UltraFastShot))
        {
            AudioController.Instance.PlaySound(SoundType.UltraShot);
            glowManager.Flash();
            if (Score.Instance.IsChain)
            {
                // During a chain the storm strikes at the barrel before this one.
                var position = BarrelController.Instance.GetPreviousBarrel(this).transform.position;
                storm.Strike(position);
            }
            GUIMessageManager.Instance.ShowSpeedMessage();
            GUIMessageManager.Instance.ShowScoreMessage(transform.position);
        }
        else if (Score.Instance.LastScoreType.Equals(Score.ScoreType.PerfectShot))
        {
            AudioController.Instance.PlaySound(SoundType.PerfectShot);
            GUIMessageManager.Instance.ShowScoreMessage(transform.position);
            glowManager.Stars();
        }
        else if (luckyShot)
        {
            GUIMessageManager.Instance.ShowLuckyMessage(transform.position);
        }
        else
        {
            GUIMessageManager.Instance.ShowScoreMessage(transform.position);
        }
    }

    void AnimateBlob()
    {
        // Reads the score type that AddScore recorded earlier in the same trigger handler, so the
        // call order in OnTriggerEnter2D matters.
        if (Score.Instance.LastScoreType.Equals(Score.ScoreType.PerfectShot))
        {
            blob.AnimatePerfect();
        }
        else
        {
            blob.AnimateTypical();
        }
    }

    void OnBarrelChanged()
    {
        CameraController.Instance.CameraTarget.UpdateHeight();
        BackgroundController.Instance.Resize();
    }

    public void Throw()
    {
        // Unsubscribing first keeps further touches from calling Throw again while this barrel
        // fades out.
        TouchController.Instance.Input.OnTouch -= Throw;

        if (ReceivedObject == null)
        {
            Debug.Log("This barrel has no blob to throw");
            return;
        }

        GetComponent<Collider2D>().enabled = false;

        ThrowTheBlob();
        ToggleBarrelRotation(false);
        blob.Undock();

        // ActiveBarrel is cleared only if it still points here, so a newer active barrel is left
        // in place.
        if (BarrelController.Instance.ActiveBarrel == this)
        {
            BarrelController.Instance.ActiveBarrel = null;
        }

        SmoothDestroy();
        edgeSplash.EmitForExit();
        water.SetActive(false);
        AudioController.Instance.PlaySound(SoundType.BarrelOut);
        blob.AnimateFlying();

        this.BarrelMovement.enabled = false;

        GameController.Instance.OnGameOver -= OnBlobDestroyed;
    }

    void ThrowTheBlob()
    {
        var body = ReceivedObject.GetComponent<Rigidbody2D>();
        // The force is applied along the barrel's current up vector, so the launch direction is
        // whatever angle the swing has reached at the touch.
        body.AddForce(transform.up * ThrowForce);
    }

    public void Activate(Barrel barrel)
    {
        // Aims at the given barrel's CenterOfMovement, its position when its Awake ran, rather
        // than where it is now.
        var nextRotation = DegreeHelper.DegreeBetween(this.transform.position, barrel.BarrelMovement.CenterOfMovement);
        BarrelMovement.SetInitialRotationAndRotate(nextRotation);
    }

    void ToggleBarrelRotation(bool state)
    {
        BarrelMovement.IsRotating = state;
    }

    public void SmoothDestroy()
    {
        Debug.Log("Smooth destroy");
        StartCoroutine(DestroyAfterDelay(DestroyDelay));
    }

    IEnumerator DestroyAfterDelay(float seconds)
    {

        // In normal play the barrel waits half the delay before fading; on game over the fade
        // starts at once. With DestroyDelay 3 that is a 1.5 s wait, then the fade, then another
        // 1.5 s before destruction.
        if (!GameController.Instance.IsGameOver)
        {
            yield return new WaitForSeconds(seconds / 2);
        }

        gameObject.GetComponentsInChildren<SpriteFader>().ToList().ForEach(s => s.Fade());
        water.SetActive(false);
        yield return new WaitForSeconds(seconds / 2);
        // The path line and its end caps are removed through MovementPathRenderer before the
        // object is destroyed.
        gameObject.GetComponent<MovementPathRenderer>().DestroyLine();
        this.BarrelMovement.enabled = false;
        Destroy(gameObject);
    }

    public static void ResetBarrelCount()
    {
        BarrelCount = 0;
    }

    public void NotPerfect()
    {
        perfectShot = false;
    }

    public void Lucky()
    {
        luckyShot = true;
    }


    public void OnBlobDestroyed(bool state)
    {
        // A true state freezes the barrel's movement and this component. Both subscriptions are
        // dropped so later game-over or touch events no longer reach this barrel.
        this.BarrelMovement.enabled = !state;
        this.enabled = !state;
        GameController.Instance.OnGameOver -= OnBlobDestroyed;
        TouchController.Instance.Input.OnTouch -= Throw;
    }
}
