/*
 * Stands in for the Unity engine's Vector2, Vector3 and Quaternion: public fields, so that they
 * save as JSON, and the arithmetic that transforms need.
 */
using System.Globalization;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Quaternion math copies into System.Numerics.Quaternion and back; ToString uses the invariant
    /// culture, with two decimals for vectors and five for quaternions, so new Vector3(1.5f, 0, 0)
    /// prints (1.50, 0.00, 0.00) in any locale.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        static Num.Quaternion ToNum(Quaternion q)
        {
            return new Num.Quaternion(q.x, q.y, q.z, q.w);
        }

        static Quaternion FromNum(Num.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }

        /// <summary>
        /// Rotation by the given angles in degrees about z, then x, then y, as in Unity.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(System.Math.PI / 180.0);
            // Unity's y angle becomes the yaw, x the pitch and z the roll.
            return FromNum(Num.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return FromNum(Num.Quaternion.Inverse(ToNum(q)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return FromNum(ToNum(a) * ToNum(b));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Num.Vector3 r = Num.Vector3.Transform(new Num.Vector3(v.x, v.y, v.z), ToNum(q));
            return new Vector3(r.X, r.Y, r.Z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }
}
