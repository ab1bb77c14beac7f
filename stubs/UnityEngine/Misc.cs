// Stand-in for the Unity engine (UnityEngine): ScriptableObject, PlayerPrefs kept in memory,
// Random, Debug, Input axes set by the host, UnityException and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Runs Awake and OnEnable, as loading the asset does.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned here. Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            // An axis that was never set reads as 0 here. Unity throws an ArgumentException for an
            // axis that is not set up in its input settings.
            return axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        /// <summary>
        /// Host side: the value a stick or the keys give the axis.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped. Unity keeps it in the attribute's header field for the
        /// inspector to draw.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
