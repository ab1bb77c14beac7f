/*
 * Keeps the game's started and game-over flags and places the Blob on the first barrel at Start.
 * It also routes pause and continue events from the external gameplay API. A pause event goes
 * through the OnPause delegate; DoPause is subscribed to it, so the event sets Time.timeScale to 0
 * or 1. A continue event calls GameOver(false), which clears the flag and notifies OnGameOver
 * listeners.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject Blob;
    public delegate void GameOvered(bool state);
    public GameOvered OnGameOver;

    public delegate void Paused(bool paused);
    public Paused OnPause;

    public bool IsGameOver { get; private set; }
    public bool GameHasStarted { get; private set; }

    public static GameController Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        Init();
    }

    void Start()
    {
        Transform blobTransform = Blob.GetComponent<Transform>();
        blobTransform.position = BarrelController.Instance.GetFirstOrDefaultBarrel().GetComponent<Transform>().position;
    }

    void Init()
    {
        GameHasStarted = false;
        IsGameOver = false;
        Barrel.ResetBarrelCount();

        OnPause += DoPause;

        CalsaLio.API.HApi.Gameplay.OnGamePause += Pause;

        CalsaLio.API.HApi.Gameplay.OnGameContinue += OnContinue;

        // Time.timeScale is global, so this resets it to 1 in case a pause left it at 0.
        DoPause(false);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the API's events no longer call into this destroyed object.
        CalsaLio.API.HApi.Gameplay.OnGamePause -= Pause;

        CalsaLio.API.HApi.Gameplay.OnGameContinue -= OnContinue;
    }

    void Pause(bool paused)
    {
        if (OnPause == null)
        {
            return;
        }

        OnPause(paused);
    }

    void DoPause(bool paused)
    {
        if (paused)
        {
            Time.timeScale = 0f;
            return;
        }

        Time.timeScale = 1f;
    }

    public void GameOver(bool state)
    {
        IsGameOver = state;

        if (state)
        {
            // On game over, the blob is stopped before the API is told of the loss.
            Blob.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            CalsaLio.API.HApi.Gameplay.LoseGame();
        }

        // Listeners are notified for both true and false states.
        if (OnGameOver != null)
        {
            OnGameOver(state);
        }
    }

    void OnContinue()
    {
        GameOver(false);
    }

    public void StartGame()
    {
        GameHasStarted = true;
    }
}
