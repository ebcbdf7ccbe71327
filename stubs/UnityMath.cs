// Stand-in for the engine's Vector3 and Quaternion: only the members the game's scripts and the other
// stand-ins call, in the engine's conventions (left-handed, y up, angles in degrees).
using System;

namespace UnityEngine
{
    /// <summary>
    /// There is no == operator here; Unity's treats vectors closer than about 1e-5 as equal.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

        public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }

        // Zero when the vector is too short to have a direction.
        public Vector3 normalized { get { return magnitude < 1e-5f ? new Vector3 () : this * (1 / magnitude); } }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }

        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

        public static Vector3 operator * (float d, Vector3 a) { return a * d; }

        public static float Dot (Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static float Distance (Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString ()
        {
            return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // The default value is all zeros, as in the engine; identity is the unrotated one.
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

        public static Quaternion AngleAxis (float angle, Vector3 axis)
        {
            Vector3 unit = axis.normalized;
            float half = (float)(angle * Math.PI / 360), sin = (float)Math.Sin (half);
            return new Quaternion (unit.x * sin, unit.y * sin, unit.z * sin, (float)Math.Cos (half));
        }

        // The engine's order: about z first, then x, then y.
        public static Quaternion Euler (float x, float y, float z)
        {
            return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
        }

        public Vector3 eulerAngles {
            get {
                double pitch = Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
                double yaw = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double roll = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3 (Degrees (pitch), Degrees (yaw), Degrees (roll));
            }
        }

        // Faces forward, then turns about it until the up side is as near upwards as it can be.
        public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
        {
            Vector3 facing = forward.normalized;
            if (facing.magnitude == 0)
                return identity;
            Quaternion turn = Euler (-Degrees (Math.Asin (facing.y)), Degrees (Math.Atan2 (facing.x, facing.z)), 0);
            float right = Vector3.Dot (upwards, turn * new Vector3 (1, 0, 0)), up = Vector3.Dot (upwards, turn * Vector3.up);
            return turn * AngleAxis (Degrees (Math.Atan2 (-right, up)), Vector3.forward);
        }

        // The result is normalised, so a blend toward the all-zero default leaves a as it was.
        public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp (t, 0, 1);
            float cos = Dot (a, b), sign = cos < 0 ? -1 : 1;
            double angle = Math.Acos (Math.Min (cos * sign, 1)), sin = Math.Sin (angle);
            float weightA = sin < 1e-6 ? 1 - t : (float)(Math.Sin ((1 - t) * angle) / sin);
            float weightB = sign * (sin < 1e-6 ? t : (float)(Math.Sin (t * angle) / sin));
            Quaternion mix = new Quaternion (a.x * weightA + b.x * weightB, a.y * weightA + b.y * weightB,
                                             a.z * weightA + b.z * weightB, a.w * weightA + b.w * weightB);
            float length = (float)Math.Sqrt (Dot (mix, mix));
            return new Quaternion (mix.x / length, mix.y / length, mix.z / length, mix.w / length);
        }

        public static Quaternion Inverse (Quaternion rotation)
        {
            return new Quaternion (-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        public static float Dot (Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                   a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                   a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                   a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator * (Quaternion rotation, Vector3 point)
        {
            Vector3 axis = new Vector3 (rotation.x, rotation.y, rotation.z);
            Vector3 twice = 2 * Vector3.Cross (axis, point);
            return point + rotation.w * twice + Vector3.Cross (axis, twice);
        }

        private static float Degrees (double radians)
        {
            double degrees = radians * 180 / Math.PI;
            return (float)(degrees < 0 ? degrees + 360 : degrees);
        }
    }
}
