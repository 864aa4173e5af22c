// Stand-in for the game engine's vector, rotation and matrix types, handing the math on to
// System.Numerics. Euler angles are in degrees, turned about Z, then X, then Y. The engine's
// matrices act on column vectors, System.Numerics' on row vectors, so a matrix here holds the
// transpose.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return ((Num.Vector3)this).Length(); } }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 delta = target - current;
            float distance = delta.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + delta / distance * maxDistanceDelta;
        }

        public static implicit operator Num.Vector3(Vector3 v)
        {
            return new Num.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(Num.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return (Num.Vector3)a + (Num.Vector3)b; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return (Num.Vector3)a - (Num.Vector3)b; }
        public static Vector3 operator *(Vector3 a, float d) { return (Num.Vector3)a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return (Num.Vector3)a / d; }
        /// <summary>
        /// This comparison is exact; Unity's == also counts two vectors as equal when they lie
        /// within a tiny distance of each other.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (Num.Vector3)a == (Num.Vector3)b; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object other)
        {
            return other is Vector3 && this == (Vector3)other;
        }

        public override int GetHashCode()
        {
            return ((Num.Vector3)this).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        private const float Radians = (float)(Math.PI / 180);
        internal Num.Quaternion value;

        private Quaternion(Num.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), angle * Radians));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(Num.Quaternion.Inverse(q.value));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Num.Quaternion q = value;
                float sinX = Math.Clamp(-2 * (q.Y * q.Z - q.W * q.X), -1, 1);
                float x = MathF.Asin(sinX);
                float y, z;
                if (MathF.Abs(sinX) < 0.99999f)
                {
                    y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                    z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                }
                else
                {
                    y = MathF.Atan2(-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                    z = 0;
                }
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        private static float Degrees(float radians)
        {
            float degrees = radians / Radians % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.value * b.value);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return Num.Vector3.Transform(v, q.value);
        }
    }

    public struct Matrix4x4
    {
        internal Num.Matrix4x4 value;

        private Matrix4x4(Num.Matrix4x4 value)
        {
            this.value = value;
        }

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4(Num.Matrix4x4.CreateScale(scale) * Num.Matrix4x4.CreateFromQuaternion(rotation.value) * Num.Matrix4x4.CreateTranslation(position));
        }

        public Matrix4x4 inverse
        {
            get
            {
                Num.Matrix4x4 result;
                Num.Matrix4x4.Invert(value, out result);
                return new Matrix4x4(result);
            }
        }

        public Vector3 MultiplyPoint(Vector3 point)
        {
            return Num.Vector3.Transform(point, value);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4(b.value * a.value);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }
}
