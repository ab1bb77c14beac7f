/*
 * Turns touches into game events. The first TouchAction starts the game through HApi and
 * GameController, raises OnFirstTouch and unsubscribes itself. Later touches run only OnTouch's
 * remaining handlers, and touches are ignored while paused or after game over.
 */
using CalsaLio;
using CalsaLio.API;
using UnityEngine;
using UnityEngine.Events;

public class SimpleInput : MonoBehaviour
{
	public UnityAction OnFirstTouch;
	public delegate void Touched();
	public Touched OnTouch;

    bool touchEnabled = true;

	void Awake()
	{
		OnTouch += FirstTouch;
	}

	void Start()
	{
		GameController.Instance.OnPause += OnPause;
		GameController.Instance.OnGameOver += OnGameOver;
	}

	void FirstTouch()
	{
		HApi.Gameplay.StartGame();
		GameController.Instance.StartGame();
		if (OnFirstTouch != null)
		{
			OnFirstTouch();
		}

		if (OnTouch != null)
		{
			// Removing the handler does not affect the invocation already in progress.
			OnTouch -= FirstTouch;
		}
	}

	public void TouchAction()
	{
		if (!touchEnabled || OnTouch == null)
		{
			return;
		}


		OnTouch();
    }

    void OnPause(bool paused)
    {
        if (paused)
        {
            touchEnabled = false;
        }
        else
        {
            touchEnabled = true;
        }
    }

    void OnGameOver(bool state)
    {
        touchEnabled = !state;
    }
}
