/*
 * Deactivates its game object when the game controller raises game over, whatever the state flag.
 */
using UnityEngine;

    public class DisableOnGameOver : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            GameController.Instance.OnGameOver += OnGameOver;
        }

        void OnGameOver(bool state)
        {
            gameObject.SetActive(false);
        }

    }
