// Stand-in for the Unity engine's math types (UnityEngine, Unity 5 API): Vector3, Quaternion, Color,
// Mathf and Random, with the members that the game's scripts call. Quaternions use System.Numerics.
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        internal Numerics.Vector3 N
        {
            get { return new Numerics.Vector3(x, y, z); }
        }

        internal static Vector3 From(Numerics.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public float magnitude
        {
            get { return N.Length(); }
        }

        public Vector3 normalized
        {
            // Only an exact zero length gives zero here; Unity also returns zero for a length
            // below 1e-5.
            get { return magnitude > 0 ? this / magnitude : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }
        public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return Numerics.Vector3.Dot(a.N, b.N);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        Numerics.Quaternion q;

        Quaternion(Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(Numerics.Quaternion.Identity); }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.q * b.q);
        }

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            return Vector3.From(Numerics.Vector3.Transform(v.N, a.q));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
        }

        // The rotation that turns Vector3.forward to forward, keeping Vector3.up above.
        public static Quaternion LookRotation(Vector3 forward)
        {
            Numerics.Vector3 z = Numerics.Vector3.Normalize(forward.N);
            Numerics.Vector3 x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z));
            Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
            return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
                x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.N), angle * (float)System.Math.PI / 180));
        }

        // Turns about z, then x, then y, as the engine's Euler angles do.
        internal static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }

        internal static Quaternion Inverse(Quaternion a)
        {
            return new Quaternion(Numerics.Quaternion.Inverse(a.q));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)System.Math.Round(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        internal static float Clamp01(float t)
        {
            return t < 0 ? 0 : t > 1 ? 1 : t;
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        // Both bounds can come up.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (source.Next(16777217) / 16777216f);
        }
    }
}
