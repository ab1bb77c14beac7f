/*
 * Removes its object the first time SimpleInput reports a touch. It unsubscribes first, so the
 * handler runs once.
 */
using UnityEngine;

    public class DestroyOnFirstTouch : MonoBehaviour
    {
        public SimpleInput SimpleInput;

        // Use this for initialization
        void Start()
        {
            SimpleInput.OnTouch += DestroyOnTouch;
        }

        void DestroyOnTouch()
        {
            // Unregister from OnTouch
            SimpleInput.OnTouch -= DestroyOnTouch;
            Destroy(gameObject);
        }
    }
