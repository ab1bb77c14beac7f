// Stand-in for the Unity engine (UnityEngine): Quaternion, plain C# with Unity's formulas.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // The C# default (all zeros) means "no rotation".
        private static Quaternion Fix(Quaternion q)
        {
            return q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f ? identity : q;
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            // Through Fix, a default (all zero) operand acts as identity, so default * q gives q
            // here. Unity's formula multiplies the zeros through and gives an all-zero quaternion.
            Quaternion a = Fix(lhs);
            Quaternion b = Fix(rhs);
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // v' = v + w*t + q.xyz x t, with t = 2 * (q.xyz x v).
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Quaternion q = Fix(rotation);
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, point);
            return point + q.w * t + Vector3.Cross(u, t);
        }

        public static bool operator ==(Quaternion lhs, Quaternion rhs)
        {
            // The Abs makes q and -q, which are the same rotation, compare equal, and Fix makes
            // default(Quaternion) equal identity. Unity's == tests the plain dot product against
            // the same tolerance, so both pairs compare unequal there: -q gives a dot near -1, and
            // a default against identity gives a dot of 0.
            return MathF.Abs(Dot(Fix(lhs), Fix(rhs))) > 1f - 1e-6f;
        }

        public static bool operator !=(Quaternion lhs, Quaternion rhs) => !(lhs == rhs);

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion qx = AngleAxis(x, Vector3.right);
            Quaternion qy = AngleAxis(y, Vector3.up);
            Quaternion qz = AngleAxis(z, Vector3.forward);
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Fix(this);
                float n = MathF.Sqrt(Dot(q, q));
                float qx = q.x / n, qy = q.y / n, qz = q.z / n, qw = q.w / n;
                // Elements of R = Ry * Rx * Rz: row 1 is (cos x sin z, cos x cos z, -sin x).
                float m12 = 2f * (qy * qz - qw * qx);
                float m02 = 2f * (qx * qz + qw * qy);
                float m22 = 1f - 2f * (qx * qx + qy * qy);
                float m10 = 2f * (qx * qy + qw * qz);
                float m11 = 1f - 2f * (qx * qx + qz * qz);
                float ex = MathF.Atan2(-m12, MathF.Sqrt(m10 * m10 + m11 * m11));
                float ey, ez;
                if (MathF.Abs(m12) < 0.99999f)
                {
                    ey = MathF.Atan2(m02, m22);
                    ez = MathF.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock (x = +/-90): put all of the free rotation into y, z = 0.
                    float m00 = 1f - 2f * (qy * qy + qz * qz);
                    float m20 = 2f * (qx * qz - qw * qy);
                    ey = MathF.Atan2(-m20, m00);
                    ez = 0f;
                }
                return new Vector3(Wrap360(ex * Mathf.Rad2Deg), Wrap360(ey * Mathf.Rad2Deg), Wrap360(ez * Mathf.Rad2Deg));
            }
        }

        private static float Wrap360(float angle)
        {
            float a = angle % 360f;
            if (a < 0f)
            {
                a += 360f;
            }
            return a >= 360f || a == 0f ? 0f : a;
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            Quaternion q = Fix(rotation);
            float n = Dot(q, q);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            if (n.sqrMagnitude == 0f)
            {
                return identity;
            }
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = MathF.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude == 0f)
            {
                // A zero forward gives identity silently here. Unity logs a "Look rotation viewing
                // vector is zero" message before returning identity.
                return identity;
            }
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)
            {
                // forward parallel to upwards: shortest rotation taking +z onto forward.
                if (f.z < -0.999999f)
                {
                    return new Quaternion(0f, 1f, 0f, 0f);
                }
                return Normalize(new Quaternion(-f.y, f.x, 0f, 1f + f.z));
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            // Matrix with columns r, u, f converted to a quaternion.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            if (trace > 0f)
            {
                float s = MathF.Sqrt(trace + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                float s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            float s2 = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            Quaternion qa = Fix(a);
            Quaternion qb = Fix(b);
            t = Math.Clamp(t, 0f, 1f);
            float cos = Dot(qa, qb);
            if (cos < 0f)
            {
                qb = new Quaternion(-qb.x, -qb.y, -qb.z, -qb.w);
                cos = -cos;
            }
            float wa, wb;
            if (cos > 0.9995f)
            {
                // Nearly equal: normalized lerp.
                wa = 1f - t;
                wb = t;
            }
            else
            {
                float theta = MathF.Acos(cos);
                float sin = MathF.Sin(theta);
                wa = MathF.Sin((1f - t) * theta) / sin;
                wb = MathF.Sin(t * theta) / sin;
            }
            return Normalize(new Quaternion(
                wa * qa.x + wb * qb.x, wa * qa.y + wb * qb.y, wa * qa.z + wb * qb.z, wa * qa.w + wb * qb.w));
        }

        private static Quaternion Normalize(Quaternion q)
        {
            float n = MathF.Sqrt(Dot(q, q));
            return n < 1e-12f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public override bool Equals(object obj)
        {
            return obj is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        }

        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }
}
