/*
 * Holds one shared Timer, destroying any later copy, and copies Unity's time since the level
 * loaded into TimeSinceLevelLoad once per frame, which Score reads to time the gap between scores.
 */
using UnityEngine;

namespace Barrels
{
    public class Timer : MonoBehaviour
    {
        public static Timer Instance;

        public float TimeSinceLevelLoad { get; private set; }

        void Awake()
        {
            //Destroy duplicates
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Update()
        {
            TimeSinceLevelLoad = Time.timeSinceLevelLoad;
        }
    }
}
