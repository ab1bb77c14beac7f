/*
 * Trigger on a boss's child. When the player enters it while a score chain is active, the parent
 * boss is destroyed with PrettyDestroy.
 */
using UnityEngine;


    public class DestroyOnEnter : MonoBehaviour
    {
        private Boss boss;

        // Use this for initialization
        void Start()
        {
            boss = gameObject.GetComponentInParent<Boss>();
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.tag.Equals("Player"))
                return;

            if (!Score.Instance.IsChain)
                return;

            boss.PrettyDestroy();
        }
    }
