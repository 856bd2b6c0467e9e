// Stand-in for UnityEngine.Quaternion (the engine's rotation value type).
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

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Rotation by z degrees about Z, then x about X, then y about Y (the engine's order).
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis.Normalize();
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        // Angles in degrees, each in [0, 360); the inverse of Euler. A non-unit rotation is read as its unit form.
        public Vector3 eulerAngles
        {
            get
            {
                float[,] m = Matrix();
                float sx = Mathf.Clamp(-m[1, 2], -1, 1);
                double ax = Math.Asin(sx), ay, az;
                if (Math.Abs(sx) < 0.99999f)
                {
                    ay = Math.Atan2(m[0, 2], m[2, 2]);
                    az = Math.Atan2(m[1, 0], m[1, 1]);
                }
                else
                {
                    ay = Math.Atan2(-m[2, 0], m[0, 0]);
                    az = 0;
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
            set
            {
                this = Euler(value);
            }
        }

        static float Degrees(double radians)
        {
            float d = (float)(radians * 180.0 / Math.PI) % 360f;
            if (d < 0) d += 360f;
            if (d >= 360f) d -= 360f;
            return d == 0 ? 0 : d;
        }

        // The 3x3 rotation matrix of this rotation (row, column), normalised; zero gives the identity.
        internal float[,] Matrix()
        {
            float n = x * x + y * y + z * z + w * w;
            float s = n > 0 ? 2f / n : 0;
            return new float[,]
            {
                { 1 - s * (y * y + z * z), s * (x * y - z * w), s * (x * z + y * w) },
                { s * (x * y + z * w), 1 - s * (x * x + z * z), s * (y * z - x * w) },
                { s * (x * z - y * w), s * (y * z + x * w), 1 - s * (x * x + y * y) },
            };
        }

        // Straight blend with t clamped to [0, 1], along the shorter way round, normalised.
        public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float sign = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0 ? -1 : 1;
            Quaternion q = new Quaternion(
                from.x + (sign * to.x - from.x) * t,
                from.y + (sign * to.y - from.y) * t,
                from.z + (sign * to.z - from.z) * t,
                from.w + (sign * to.w - from.w) * t);
            float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (len < 1e-6f) return identity;
            return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
        }

        // Rotation b followed by rotation a.
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>
        /// The vector is turned by the normalised form of q, so a non-unit q still gives a pure
        /// rotation, and zero leaves the vector unchanged; Unity uses the raw components, so a
        /// non-unit q also scales and skews the result there.
        /// </summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float[,] m = q.Matrix();
            return new Vector3(
                m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z,
                m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z,
                m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z);
        }
    }
}
