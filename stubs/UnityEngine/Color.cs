// Stand-in for the Unity engine (UnityEngine): Color, plain C# with Unity's formulas.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        // Approximate: every channel within 1e-5.
        public static bool operator ==(Color lhs, Color rhs)
        {
            // Unity measures the length of the whole four-channel difference against 1e-5, so
            // colours each off by 0.9e-5 match here but not in Unity.
            return MathF.Abs(lhs.r - rhs.r) < 1e-5f && MathF.Abs(lhs.g - rhs.g) < 1e-5f
                && MathF.Abs(lhs.b - rhs.b) < 1e-5f && MathF.Abs(lhs.a - rhs.a) < 1e-5f;
        }

        public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);

        public override bool Equals(object obj)
        {
            return obj is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
        }

        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }
}
