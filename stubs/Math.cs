// Stand-in for Unity's math types (UnityEngine): only the members that the game's scripts and the
// example call. Rotations and the matrix inverse are done for real by System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        /// <summary>
        /// In this stub a vector of length 1e-5 or less is left unchanged, while Unity's Normalize
        /// sets it to zero.
        /// </summary>
        public void Normalize() { float m = magnitude; if (m > 1e-5f) this = this / m; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
        internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
    }

    /// <summary>Unity's quaternion; Euler applies z, then x, then y, as Unity does.</summary>
    public struct Quaternion
    {
        const float deg = (float)(180 / Math.PI);
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(Math.PI / 180);
            return From(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        /// <summary>The angles that Euler turns back into this rotation, each in 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float ax = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * deg;
                float ay = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * deg;
                float az = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * deg;
                return new Vector3((ax + 360) % 360, (ay + 360) % 360, (az + 360) % 360);
            }
        }
        public static Quaternion Inverse(Quaternion q) { return From(N.Quaternion.Inverse(q.Num)); }
        /// <summary>The rotation whose forward is f, with no roll.</summary>
        public static Quaternion LookRotation(Vector3 f)
        {
            f.Normalize();
            return Euler((float)Math.Asin(-f.y) * deg, (float)Math.Atan2(f.x, f.z) * deg, 0);
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.Num * b.Num); }
        public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.Num, q.Num)); }
        internal N.Quaternion Num { get { return new N.Quaternion(x, y, z, w); } }
        static Quaternion From(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
    }

    /// <summary>Unity's matrix for column vectors; the single indexer is column-major, as Unity's.</summary>
    public struct Matrix4x4
    {
        // System.Numerics uses row vectors, so its matrix is this one transposed.
        internal N.Matrix4x4 t;
        public float this[int index] { get { return this[index % 4, index / 4]; } set { this[index % 4, index / 4] = value; } }
        public float this[int row, int column] { get { return t[column, row]; } set { t[column, row] = value; } }
        public Matrix4x4 inverse { get { var r = new Matrix4x4(); N.Matrix4x4.Invert(t, out r.t); return r; } }
        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            var r = new float[4];
            for (int i = 0; i < 4; i++) r[i] = a[i, 0] * v.x + a[i, 1] * v.y + a[i, 2] * v.z + a[i, 3] * v.w;
            return new Vector4(r[0], r[1], r[2], r[3]);
        }
        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
            return new Vector3(r.x, r.y, r.z) / r.w;
        }
        public Vector3 MultiplyVector(Vector3 v)
        {
            Vector4 r = this * v;
            return new Vector3(r.x, r.y, r.z);
        }
        public override string ToString()
        {
            var rows = new string[4];
            for (int i = 0; i < 4; i++) rows[i] = string.Format("{0:F3} {1:F3} {2:F3} {3:F3}", this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
            return string.Join(" | ", rows);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public bool Intersects(Bounds b)
        {
            Vector3 d = center - b.center, e = extents + b.extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }
    }

    public enum KeyCode { None, Escape }
    public enum QueueMode { CompleteOthers, PlayNow }
    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// This stub ignores the type; Unity adds the named component to any object the script is
        /// added to.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
