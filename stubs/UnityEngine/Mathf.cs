// Stand-in for the Unity engine (UnityEngine): Mathf, plain C# with Unity's formulas.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Asin(float f) => MathF.Asin(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Max(float a, float b) => a > b ? a : b;

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        // Wraps t into 0..length.
        public static float Repeat(float t, float length)
        {
            return Clamp(t - MathF.Floor(t / length) * length, 0f, length);
        }

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f)
            {
                delta -= 360f;
            }
            return a + delta * Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (MathF.Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return target > current ? current + maxDelta : current - maxDelta;
        }

        /// <summary>
        /// Within maxDelta this gives current + DeltaAngle, which can differ from target by whole
        /// turns, whereas Unity returns target itself.
        /// </summary>
        public static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            // Returns the adjusted target (current + delta) exactly once within maxDelta.
            return MoveTowards(current, current + DeltaAngle(current, target), maxDelta);
        }
    }
}
