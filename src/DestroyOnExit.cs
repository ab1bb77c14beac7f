/*
 * On any trigger exit it destroys its boss, and on game over it destroys the whole object. The
 * game-over subscription is dropped both on exit and on destroy.
 */
using UnityEngine;


    public class DestroyOnExit : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            GameController.Instance.OnGameOver += OnGameOver;
        }

        void OnTriggerExit2D(Collider2D other)
        {
            GameController.Instance.OnGameOver -= OnGameOver;
            gameObject.GetComponent<Boss>().PrettyDestroy();
        }

        void OnGameOver(bool state)
        {
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            GameController.Instance.OnGameOver -= OnGameOver;
        }
    }
