// Stand-in for the Unity engine (UnityEngine): Vector4, plain C# with Unity's formulas.
using System;

namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z + w * w);

        public Vector4 normalized
        {
            get
            {
                float mag = magnitude;
                if (mag > 1e-5f)
                {
                    return new Vector4(x / mag, y / mag, z / mag, w / mag);
                }
                return new Vector4(0f, 0f, 0f, 0f);
            }
        }
    }
}
