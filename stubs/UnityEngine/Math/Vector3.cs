// Stand-in for Unity's Vector3: a 3D float vector. The scripts rely on == holding for points that
// are nearly the same, on MoveTowards landing exactly on its target, and on Unity's printed form.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        // Points closer than about 3e-5 (the square root of this) count as the same point.
        const float SameSquared = 1e-9f;

        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 positiveInfinity => one * float.PositiveInfinity;
        public static Vector3 negativeInfinity => one * float.NegativeInfinity;

        // Axis 0, 1, 2 is x, y, z.
        public float this[int axis]
        {
            get { return axis == 0 ? x : axis == 1 ? y : axis == 2 ? z : throw Axis(axis); }
            set
            {
                if (axis == 0) x = value;
                else if (axis == 1) y = value;
                else if (axis == 2) z = value;
                else throw Axis(axis);
            }
        }

        static IndexOutOfRangeException Axis(int axis) { return new IndexOutOfRangeException("a Vector3 has axes 0 to 2, not " + axis); }

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);

        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length < 1e-6f ? zero : this / length;
            }
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
        public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        // A step of at most maxDistanceDelta from current toward target; the step that would reach
        // or pass the target gives the target itself, so a mover ends exactly on it.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float left = way.magnitude;
            if (left == 0f || left <= maxDistanceDelta) return target;
            return current + way * (maxDistanceDelta / left);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < SameSquared;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        // Equals is exact, unlike ==.
        public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public override string ToString() => ToString("F1");
        public string ToString(string format) =>
            "(" + MathFormat.F(x, format) + ", " + MathFormat.F(y, format) + ", " + MathFormat.F(z, format) + ")";
    }

    internal static class MathFormat
    {
        // Formats like Unity's Mono runtime: the float is first cut to 7 significant digits, then an
        // "F<n>" format rounds half away from zero (2.25 -> "2.3"); invariant culture, no "-0.0".
        internal static string F(float v, string format)
        {
            var inv = CultureInfo.InvariantCulture;
            if (format != null && format.Length >= 1 && (format[0] == 'F' || format[0] == 'f') && !float.IsNaN(v) && !float.IsInfinity(v)
                && Math.Abs(v) < 1e27f && int.TryParse(format.Length == 1 ? "2" : format.Substring(1), NumberStyles.None, inv, out int digits) && digits <= 20)
            {
                decimal d = decimal.Parse(v.ToString("E6", inv), NumberStyles.Float, inv);
                d = Math.Round(d, Math.Min(digits, 28), MidpointRounding.AwayFromZero);
                if (d == 0m) d = 0m;
                return d.ToString("F" + digits, inv);
            }
            return v.ToString(format, inv);
        }
    }
}
