// Replacement for the publishing SDK (CalsaLio): its game-state API with the best score kept in
// PlayerPrefs, and its developer menu. The host side stands for the SDK's own pause and continue
// buttons and its menu.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.API
{
    public static class HApi
    {
        public static class Gameplay
        {
            const string BestScoreKey = "HApi.BestScore";
            static bool lost;

            public static event Action<bool> OnGamePause;
            public static event Action OnGameContinue;

            public static void StartGame()
            {
                lost = false;
            }

            public static void LoseGame()
            {
                lost = true;
            }

            public static int GetBestScore()
            {
                return PlayerPrefs.GetInt(BestScoreKey);
            }

            public static void SetCurrentScore(int score)
            {
                if (score > GetBestScore())
                {
                    PlayerPrefs.SetInt(BestScoreKey, score);
                }
            }

            /// <summary>
            /// Host side: the SDK's pause button.
            /// </summary>
            public static void Pause(bool paused)
            {
                OnGamePause?.Invoke(paused);
            }

            /// <summary>
            /// Host side: the SDK's continue offer, taken; it is made only after a loss.
            /// </summary>
            public static bool Continue()
            {
                if (!lost)
                {
                    return false;
                }
                lost = false;
                OnGameContinue?.Invoke();
                return true;
            }
        }

        public static class Development
        {
            static readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();

            public static void AddCustomDevAction(string name, Action action)
            {
                actions[name] = action;
            }

            public static void RemoveCustomDevAction(string name)
            {
                actions.Remove(name);
            }

            /// <summary>
            /// Host side: the names the developer menu lists.
            /// </summary>
            public static IEnumerable<string> Actions
            {
                get { return actions.Keys; }
            }

            /// <summary>
            /// Host side: a press on one entry of the developer menu.
            /// </summary>
            public static bool Run(string name)
            {
                if (!actions.TryGetValue(name, out var action))
                {
                    return false;
                }
                action();
                return true;
            }
        }
    }
}

namespace CalsaLio.Config
{
    public abstract class AbstractConfig : ScriptableObject
    {
    }
}

namespace CalsaLio.Utils
{
    using System.Collections;

    public static class CoroutineManager
    {
        static Runner runner;

        /// <summary>
        /// Runs the routine on the SDK's own object, made when first needed and again after a
        /// scene load destroyed it.
        /// </summary>
        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            if (runner == null)
            {
                runner = new GameObject("CoroutineManager").AddComponent<Runner>();
            }
            return runner.StartCoroutine(routine);
        }

        class Runner : MonoBehaviour
        {
        }
    }
}
